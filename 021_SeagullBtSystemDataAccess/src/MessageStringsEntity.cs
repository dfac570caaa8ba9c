using System;

namespace Seagull.BtSystem.DataAccess
{
	public class MessageStringsEntity : BaseDataEntity
	{
		private DbField<int> m_messageStringID = new DbField<int>("MessageStringID", -2147483648, 1);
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

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_messageStringID.Val = FindKey(bTransactional, bUseLock, false);
			return m_messageStringID.Val;
		}

		public int Save()
		{
			m_messageStringID.Val = Insert(true);
			return m_messageStringID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_messageStringID.Val = InsertIfNotFound(true, 3, out bExisted);
			return m_messageStringID.Val;
		}

		public override void SaveEntity()
		{
			m_messageStringID.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_messageStringID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
