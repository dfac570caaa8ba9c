using System;

namespace Seagull.BtSystem.DataAccess
{
	public class LsCheckResultsEntity : BaseDataEntity
	{
		private DbField<int> m_checkResultID = new DbField<int>("CheckResultID", -2147483648, 1);
		private DbBit m_result = new DbBit("Result", 0);

		public LsCheckResultsEntity() : base("LsCheckResults")
		{
			m_dbFields = new IDbField[] {
				m_checkResultID, m_result };
		}

		public int CheckResultID { get { return m_checkResultID.Val; } set { m_checkResultID.Val = value; } }
		public bool Result { get { return m_result.Val; } set { m_result.Val = value; } }

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_checkResultID.Val = FindKey(bTransactional, bUseLock, false);
			return m_checkResultID.Val;
		}

		public int Save()
		{
			m_checkResultID.Val = Insert(true);
			return m_checkResultID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_checkResultID.Val = InsertIfNotFound(true, 3, out bExisted);
			return m_checkResultID.Val;
		}

		public override void SaveEntity()
		{
			m_checkResultID.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_checkResultID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
