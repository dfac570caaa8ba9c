/*
 * Describes a SystemData entity for KeyedDataEntity: an int key, a Name string, a byte-array Data
 * blob and a LastWriteTime.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class SystemDataEntity : KeyedDataEntity
	{
		private DbField<int> m_systemDataID = new DbField<int>("SystemDataID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		/// <summary>
		/// Data goes through a DbBlob, as SecondaryKey does in MessageStringsEntity.
		/// </summary>
		private DbBlob m_data = new DbBlob("Data", 0);
		/// <summary>
		/// This is the only field among these entities typed DbField&lt;DateTime&gt;; the event and
		/// job times in the other entities are long.
		/// </summary>
		private DbField<DateTime> m_lastWriteTime = new DbField<DateTime>("LastWriteTime", 0);

		public SystemDataEntity() : base("SystemData")
		{
			m_dbFields = new IDbField[] {
				m_systemDataID, m_name, m_data, m_lastWriteTime };
		}

		public int SystemDataID { get { return m_systemDataID.Val; } set { m_systemDataID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public byte[] Data { get { return m_data.Val; } set { m_data.Val = value; } }
		public DateTime LastWriteTime { get { return m_lastWriteTime.Val; } set { m_lastWriteTime.Val = value; } }
	}
}
