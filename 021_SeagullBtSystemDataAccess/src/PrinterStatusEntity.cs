/*
 * Describes a PrinterStatus entity for KeyedDataEntity with the same shape as
 * MessageStringsEntity: an int key, one string and a byte-array SecondaryKey kept in a DbBlob.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PrinterStatusEntity : KeyedDataEntity
	{
		/// <summary>
		/// This is the key field, the only one created with FindMode.FindByKey.
		/// </summary>
		private DbField<int> m_printerStatusID = new DbField<int>("PrinterStatusID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_status = new DbField<string>("Status", 0);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);

		public PrinterStatusEntity() : base("PrinterStatus")
		{
			m_dbFields = new IDbField[] {
				m_printerStatusID, m_status, m_secondaryKey };
		}

		public int PrinterStatusID { get { return m_printerStatusID.Val; } set { m_printerStatusID.Val = value; } }
		public string Status { get { return m_status.Val; } set { m_status.Val = value; } }
		public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
	}
}
