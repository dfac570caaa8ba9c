/*
 * Extension method that fills a DbMaintenanceInfo from one maintenance task of the service
 * options. The task's actions decide the plan type, and its schedule sets the recurrence, weekday
 * and time.
 */
using System;
using Seagull.BtSystem.Support;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Reads a maintenance task of the service's options into the plan's information.
	/// </summary>
	internal static class DbMaintenanceInfoTask
	{
		public static void LoadFromTask(this DbMaintenanceInfo info, DataServiceMaintenanceTasksTask task)
		{
			bool bBackup = false, bPurge = false, bRestore = false;
			if (task.Actions != null)
			{
				foreach (DataServiceMaintenanceTasksTaskAction action in task.Actions)
				{
					bBackup |= action.Category == DataServiceMaintenanceTasksTaskActionCategory.Backup;
					bPurge |= action.Category == DataServiceMaintenanceTasksTaskActionCategory.Purge;
					bRestore |= action.Category == DataServiceMaintenanceTasksTaskActionCategory.Restore;
				}
			}
			// Restore outranks the other actions. For example, Backup plus Purge gives
			// BackupAndPurge, while a null or empty action list gives PurgeOnly.
			if (bRestore)
				info.PlanType = EMaintenanceTypes.RESTORE;
			else if (bBackup)
				info.PlanType = bPurge ? EMaintenanceTypes.BackupAndPurge : EMaintenanceTypes.BackupOnly;
			else
				info.PlanType = EMaintenanceTypes.PurgeOnly;

			DataServiceMaintenanceTasksTaskSchedule schedule = task.Schedule;
			// Without a schedule, the recurrence, weekday and time keep whatever values info
			// already had.
			if (schedule != null)
			{
				switch (schedule.Frequency)
				{
					case DataServiceMaintenanceTasksTaskFrequencyType.Weekly: info.Recurrence = EMaintenancePeriods.Week; break;
					case DataServiceMaintenanceTasksTaskFrequencyType.Monthly: info.Recurrence = EMaintenancePeriods.Month; break;
					// Any frequency other than weekly or monthly maps to Day.
					default: info.Recurrence = EMaintenancePeriods.Day; break;
				}
				info.Weekday = schedule.DayOfWeek;
				info.ScheduledTime = schedule.Time;
			}
		}
	}
}
