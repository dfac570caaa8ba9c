/*
 * Holds one scheduled task: a TaskID key, a PlanID, a name and the last error message. It also
 * records whether the last attempt passed, the attempt, success and next-run times, and a
 * recurrence with a day of week and time of day. The times are DateTime wrappers, unlike the long
 * timestamps of the job and message entities.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class DsScheduledTasksEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key alone is built with int.MinValue and FindMode.FindByKey.
		/// </summary>
		private DbField<int> m_taskID = new DbField<int>("TaskID", int.MinValue, FindMode.FindByKey);
		/// <summary>
		/// PlanID shares the name of DsMaintenancePlansEntity's key but is stored here only as an
		/// int.
		/// </summary>
		private DbField<int> m_planID = new DbField<int>("PlanID", 0);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbField<string> m_errorMessage = new DbField<string>("ErrorMessage", 0);
		private DbBit m_lastAttemptPassed = new DbBit("LastAttemptPassed", 0);
		private DbField<DateTime> m_lastAttemptedTime = new DbField<DateTime>("LastAttemptedTime", 0);
		private DbField<DateTime> m_lastSuccessfulTime = new DbField<DateTime>("LastSuccessfulTime", 0);
		private DbField<DateTime> m_nextScheduledTime = new DbField<DateTime>("NextScheduledTime", 0);
		/// <summary>
		/// Recurrence and ScheduledDayOfWeek are bare ints. ScheduledTimeOfDay is a full DateTime,
		/// and nothing here trims its date part.
		/// </summary>
		private DbField<int> m_recurrence = new DbField<int>("Recurrence", 0);
		private DbField<int> m_scheduledDayOfWeek = new DbField<int>("ScheduledDayOfWeek", 0);
		private DbField<DateTime> m_scheduledTimeOfDay = new DbField<DateTime>("ScheduledTimeOfDay", 0);

		public DsScheduledTasksEntity() : base("DsScheduledTasks")
		{
			// Every wrapper appears once, in declaration order.
			m_dbFields = new IDbField[] {
				m_taskID, m_planID, m_name, m_errorMessage, m_lastAttemptPassed, m_lastAttemptedTime, m_lastSuccessfulTime, m_nextScheduledTime, m_recurrence, m_scheduledDayOfWeek, m_scheduledTimeOfDay };
		}

		public int TaskID { get { return m_taskID.Val; } set { m_taskID.Val = value; } }
		public int PlanID { get { return m_planID.Val; } set { m_planID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public string ErrorMessage { get { return m_errorMessage.Val; } set { m_errorMessage.Val = value; } }
		public bool LastAttemptPassed { get { return m_lastAttemptPassed.Val; } set { m_lastAttemptPassed.Val = value; } }
		public DateTime LastAttemptedTime { get { return m_lastAttemptedTime.Val; } set { m_lastAttemptedTime.Val = value; } }
		public DateTime LastSuccessfulTime { get { return m_lastSuccessfulTime.Val; } set { m_lastSuccessfulTime.Val = value; } }
		public DateTime NextScheduledTime { get { return m_nextScheduledTime.Val; } set { m_nextScheduledTime.Val = value; } }
		public int Recurrence { get { return m_recurrence.Val; } set { m_recurrence.Val = value; } }
		public int ScheduledDayOfWeek { get { return m_scheduledDayOfWeek.Val; } set { m_scheduledDayOfWeek.Val = value; } }
		public DateTime ScheduledTimeOfDay { get { return m_scheduledTimeOfDay.Val; } set { m_scheduledTimeOfDay.Val = value; } }
	}
}
