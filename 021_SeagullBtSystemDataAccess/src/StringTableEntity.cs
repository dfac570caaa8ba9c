using System;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A table of shared strings (Id, Text, SecondaryKey hash); each subclass names its table.
	/// </summary>
	public abstract class StringTableEntity : KeyedDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_text = new DbField<string>("Text", 0);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);

		protected StringTableEntity(string tableName) : base(tableName)
		{
			m_dbFields = new IDbField[] {
				m_id, m_text, m_secondaryKey };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public string Text { get { return m_text.Val; } set { m_text.Val = value; } }
		public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
	}
}
