using System;

namespace Seagull.BtSystem.DataAccess
{
	public class SystemDataEntity : BaseDataEntity
	{
		private DbField<int> m_systemDataID = new DbField<int>("SystemDataID", -2147483648, 1);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbBlob m_data = new DbBlob("Data", 0);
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

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_systemDataID.Val = FindKey(bTransactional, bUseLock, false);
			return m_systemDataID.Val;
		}

		public int Save()
		{
			m_systemDataID.Val = Insert(true);
			return m_systemDataID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_systemDataID.Val = InsertIfNotFound(true, 3, out bExisted);
			return m_systemDataID.Val;
		}

		public override void SaveEntity()
		{
			m_systemDataID.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_systemDataID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
