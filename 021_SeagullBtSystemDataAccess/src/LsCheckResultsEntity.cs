/*
 * Holds a check result: a CheckResultID key and one Result flag in a DbBit, exposed as bool.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class LsCheckResultsEntity : KeyedDataEntity
	{
		private DbField<int> m_checkResultID = new DbField<int>("CheckResultID", int.MinValue, FindMode.FindByKey);
		private DbBit m_result = new DbBit("Result", 0);

		public LsCheckResultsEntity() : base("LsCheckResults")
		{
			// Both wrappers go into m_dbFields, with the key first.
			m_dbFields = new IDbField[] {
				m_checkResultID, m_result };
		}

		public int CheckResultID { get { return m_checkResultID.Val; } set { m_checkResultID.Val = value; } }
		public bool Result { get { return m_result.Val; } set { m_result.Val = value; } }
	}
}
