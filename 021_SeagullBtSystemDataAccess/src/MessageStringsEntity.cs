/*
 * Describes a MessageStrings entity for KeyedDataEntity as an int key, a string and a byte-array
 * secondary key, each held in its own field object.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class MessageStringsEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key field: the only one built with FindMode.FindByKey, and with int.MinValue where
		/// the other fields pass 0.
		/// </summary>
		private DbField<int> m_messageStringID = new DbField<int>("MessageStringID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_string = new DbField<string>("String", 0);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);

		public MessageStringsEntity() : base("MessageStrings")
		{
			m_dbFields = new IDbField[] {
				m_messageStringID, m_string, m_secondaryKey };
		}

		public int MessageStringID { get { return m_messageStringID.Val; } set { m_messageStringID.Val = value; } }
		public string String { get { return m_string.Val; } set { m_string.Val = value; } }
		public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
	}
}
