/*
 * Holds a sub-string value: an integer key, the String text, and a SecondaryKey kept as bytes in a
 * DbBlob.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtSubStringValuesEntity : KeyedDataEntity
	{
		private DbField<int> m_subStringValueID = new DbField<int>("SubStringValueID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_string = new DbField<string>("String", 0);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);

		public BtSubStringValuesEntity() : base("BtSubStringValues")
		{
			// The order follows the declarations, and every wrapper must appear here to be part of
			// m_dbFields.
			m_dbFields = new IDbField[] {
				m_subStringValueID, m_string, m_secondaryKey };
		}

		public int SubStringValueID { get { return m_subStringValueID.Val; } set { m_subStringValueID.Val = value; } }
		public string String { get { return m_string.Val; } set { m_string.Val = value; } }
		public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
	}
}
