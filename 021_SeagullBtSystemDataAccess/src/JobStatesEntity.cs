/*
 * Holds a job state entry: a JobStateID key with a Code string and a Description string.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class JobStatesEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only this key passes int.MinValue and FindMode.FindByKey.
		/// </summary>
		private DbField<int> m_jobStateID = new DbField<int>("JobStateID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_code = new DbField<string>("Code", 0);
		private DbField<string> m_description = new DbField<string>("Description", 0);

		public JobStatesEntity() : base("JobStates")
		{
			// All three wrappers must be listed here to be included in m_dbFields.
			m_dbFields = new IDbField[] {
				m_jobStateID, m_code, m_description };
		}

		public int JobStateID { get { return m_jobStateID.Val; } set { m_jobStateID.Val = value; } }
		public string Code { get { return m_code.Val; } set { m_code.Val = value; } }
		public string Description { get { return m_description.Val; } set { m_description.Val = value; } }
	}
}
