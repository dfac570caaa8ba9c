using System;

namespace Seagull.BtSystem.DataAccess
{
	public class UsersEntity : BaseDataEntity
	{
		private DbField<int> m_userID = new DbField<int>("UserID", -2147483648, 1);
		private DbField<string> m_name = new DbField<string>("Name", 0);

		public UsersEntity() : base("Users")
		{
			m_dbFields = new IDbField[] {
				m_userID, m_name };
		}

		public int UserID { get { return m_userID.Val; } set { m_userID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_userID.Val = FindKey(bTransactional, bUseLock, false);
			return m_userID.Val;
		}

		public int Save()
		{
			m_userID.Val = Insert(true);
			return m_userID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_userID.Val = InsertIfNotFound(true, 3, out bExisted);
			return m_userID.Val;
		}

		public override void SaveEntity()
		{
			m_userID.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_userID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
