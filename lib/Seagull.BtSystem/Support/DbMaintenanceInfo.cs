/*
 * Carries one maintenance plan's state between the service and its callers as a serializable set
 * of public fields. Unset ids and times hold sentinel values that the IsUninitialized helpers
 * test. CopyVitals overwrites every field from another instance, and CalculateNextRunTime derives
 * NextRunTime from the time of day in ScheduledTime, Recurrence and, for weekly plans, Weekday.
 */
using System;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// The state of one maintenance plan as the service reports it: type, schedule, last and next
    /// run, result.
    /// </summary>
    [Serializable]
    public class DbMaintenanceInfo
    {
        /// <summary>
        /// int.MinValue marks an unset id; Utils.IsValidID rejects it too, since it accepts only
        /// positive ids.
        /// </summary>
        public const int UninitializedId = int.MinValue;
        public static readonly DateTime UninitializedTime = DateTime.MinValue;

        /// <summary>
        /// How a queued plan ended up.
        /// </summary>
        public enum RunningStatus
        {
            New,
            Waiting,
            Running,
            Complete,
            InfoRequested,
            Aborted
        }

        public int ID = UninitializedId;
        public string Name = string.Empty;
        public EMaintenanceTypes PlanType;
        public EPlanRunStatus RunStatus = EPlanRunStatus.NEW;
        public DateTime CompleteTime = UninitializedTime;
        public DateTime LastAttemptTime = UninitializedTime;
        public DateTime LastRunTime = UninitializedTime;
        public DateTime NextRunTime = UninitializedTime;
        public DateTime ScheduledTime = UninitializedTime;
        public DayOfWeek Weekday = DayOfWeek.Sunday;
        public EMaintenancePeriods Recurrence = EMaintenancePeriods.Day;
        public bool Passed;
        public string ErrorMessage = string.Empty;
        public string DbName = string.Empty;
        public string DbSource = string.Empty;
        public string File = string.Empty;

        public static bool IsUninitialized(DateTime time)
        {
            return time == UninitializedTime;
        }

        public static bool IsUninitializedId(int id)
        {
            return id == UninitializedId;
        }

        /// <summary>
        /// Copies all sixteen fields, strings by reference; rhs must not be null.
        /// </summary>
        public void CopyVitals(DbMaintenanceInfo rhs)
        {
            ID = rhs.ID;
            Name = rhs.Name;
            PlanType = rhs.PlanType;
            RunStatus = rhs.RunStatus;
            CompleteTime = rhs.CompleteTime;
            LastAttemptTime = rhs.LastAttemptTime;
            LastRunTime = rhs.LastRunTime;
            NextRunTime = rhs.NextRunTime;
            ScheduledTime = rhs.ScheduledTime;
            Weekday = rhs.Weekday;
            Recurrence = rhs.Recurrence;
            Passed = rhs.Passed;
            ErrorMessage = rhs.ErrorMessage;
            DbName = rhs.DbName;
            DbSource = rhs.DbSource;
            File = rhs.File;
        }

        /// <summary>
        /// The first moment after now at the scheduled time of day that falls on the recurrence:
        /// every day, on the weekday each week, or on the scheduled day of the month.
        /// </summary>
        public void CalculateNextRunTime()
        {
            DateTime now = DateTime.Now;
            // Starts from today at the scheduled time of day; an unset ScheduledTime gives
            // midnight.
            DateTime next = now.Date + ScheduledTime.TimeOfDay;
            switch (Recurrence)
            {
                case EMaintenancePeriods.Week:
                    // Moves forward 0 to 6 days to the target weekday: from a Wednesday (3) to a
                    // Monday (1), (1 - 3 + 7) % 7 = 5 days.
                    next = next.AddDays(((int)Weekday - (int)next.DayOfWeek + 7) % 7);
                    // Same weekday with the time already reached today moves on to next week.
                    if (next <= now)
                        next = next.AddDays(7);
                    break;
                case EMaintenancePeriods.Month:
                    // An unset ScheduledTime means the first of the month.
                    int day = IsUninitialized(ScheduledTime) ? 1 : ScheduledTime.Day;
                    // The day is clamped to the month's length: a plan on the 31st runs on 30
                    // April.
                    next = new DateTime(now.Year, now.Month, Math.Min(day, DateTime.DaysInMonth(now.Year, now.Month))) + ScheduledTime.TimeOfDay;
                    if (next <= now)
                    {
                        // Same day next month, clamped again; from 31 January, AddMonths(1) lands
                        // in February, and only its year and month are used.
                        DateTime m = now.AddMonths(1);
                        next = new DateTime(m.Year, m.Month, Math.Min(day, DateTime.DaysInMonth(m.Year, m.Month))) + ScheduledTime.TimeOfDay;
                    }
                    break;
                default:
                    // Daily, and any other Recurrence value: tomorrow when today's time is not
                    // after now.
                    if (next <= now)
                        next = next.AddDays(1);
                    break;
            }
            NextRunTime = next;
        }
    }
}
