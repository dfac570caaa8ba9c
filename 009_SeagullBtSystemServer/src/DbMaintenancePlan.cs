using System;
using System.Text;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Server
{
	// Thread-safety: Can be called by worker thread to set last successful time.
	// User thread can can call GetInfo (which uses the monitor).

	internal class DbMaintenancePlan
	{
		private const int cnDefaultStale = 1;
		private const string cnsDefaultPlanName = "Plan01";

		private int m_taskID = int.MinValue;
		private string m_sConnectionStr = string.Empty;
		protected bool m_bDbLoaded = false;
		private string m_sDevice = string.Empty;
		private bool m_bUseTape = false;
		private bool m_bDifferential = false;
		private bool m_bFilesSerialized = true;

		/// <summary>
		/// How categories should be presented.
		/// A string of semi-colon-delimited names.
		/// Current defaults include:
		///		- BTMS, BTLI, BTLD, BTPJ, BTFB, BTFM, APMS, PMPR, PMIN, SCEV
		///  The default is ALLR.
		/// </summary>
		protected BitFlags m_categories = new BitFlags();

		// Backup & Archiving criterion
		private int m_staleCount = cnDefaultStale;							// number of days/weeks/months
		private EMaintenancePeriods m_staleUnits = EMaintenancePeriods.Day;			// number of days/weeks/months
		private DbMaintenanceInfo m_planInfo = new DbMaintenanceInfo();
		private bool m_bOneShot = false;

		public DbMaintenancePlan()
		{
			// Builds the maximum date at whole-second precision, dropping the sub-second ticks
			// that DateTime.MaxValue carries. The attempt time then compares equal to a
			// second-precision copy of the same value.
			DateTime max = DateTime.MaxValue;
			LastAttemptTime = new DateTime(max.Year, max.Month, max.Day, max.Hour, max.Minute, max.Second);
		}

		public DbMaintenancePlan(DataServiceMaintenanceTasksTask task, int timeout)
			: this()
		{
			UpdatePlan(task, timeout);
		}

		/// <summary>
		/// Does not chain to the default constructor. LastAttemptTime and every other plan-info
		/// value come from rhs through CopyVitals.
		/// </summary>
		public DbMaintenancePlan(DbMaintenancePlan rhs)
		{
			// Virtual call, so a derived class's override runs here before that class's own
			// constructor body.
			CopyVitals(rhs);
		}

		public void SelectCategory(EMaintenanceCategoryBits which, bool bOnOff)
		{
			m_categories.Toggle((int)which, bOnOff);
		}

		public void ClearCategories()
		{
			m_categories.Clear();
		}

		public void GetInfo(DbMaintenanceInfo info)
		{
			// Copies under the same monitor the worker thread uses, so the caller gets a
			// consistent snapshot rather than a half-updated one.
			lock (m_planInfo)
			{
				info.CopyVitals(m_planInfo);
			}
		}

		// This method should only be called from the worker thread.
		public bool CalculateNextRunTime()
		{
			lock (m_planInfo)
			{
				m_planInfo.CalculateNextRunTime();
			}
			return true;
		}

		public string GetStaleUnitsString()
		{
			switch (m_staleUnits)
			{
				case EMaintenancePeriods.Day:
					return BtStringResources.BtStrings.IDS_DAYS;
				case EMaintenancePeriods.Week:
					return BtStringResources.BtStrings.IDS_WEEKS;
				case EMaintenancePeriods.Month:
					return BtStringResources.BtStrings.IDS_MONTHS;
				default:
					return string.Empty;
			}
		}

		public void RefreshStatusFromDb(int timeout)
		{
			try
			{
				DsScheduledTasksEntity dsTask = null;

				using (EntityConnection conn = EntityFactory.CreateConnection(true, timeout))
				{
					dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
					// Nothing is changed when no scheduled-task row matches this plan.
					if (LoadScheduledTask(dsTask))
					{
						m_planInfo.Passed = dsTask.LastAttemptPassed;
						m_planInfo.LastRunTime = dsTask.LastSuccessfulTime;
						// A NULL column comes back as DBNull, which is mapped to an empty message
						// here.
						if ((object)dsTask.ErrorMessage == System.DBNull.Value)
						{
							m_planInfo.ErrorMessage = string.Empty;
						}
						else
						{
							m_planInfo.ErrorMessage = dsTask.ErrorMessage;
						}
					}
				}	// end using
			}
			catch (Exception e)
			{
				// Errors are reported and swallowed, so the caller never sees an exception from
				// this method.
				GenericUtils.DebugBreak(e.ToString());
				DbUtility.DbError(e);
			}
		}

		public void UpdateLastAttemptTime()
		{
			// Update the last attempted time.
			try
			{
				DsScheduledTasksEntity dsTask = null;
				using (EntityConnection conn = EntityFactory.CreateConnection(true))
				{

					dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
					// A missing row is skipped silently, so nothing is inserted here. Only
					// UpdateToDb creates rows.
					if (LoadScheduledTask(dsTask))
					{
						dsTask.LastAttemptedTime = LastAttemptTime;
						dsTask.Update(false, true);
					}
				}
			}
			catch (Exception e)
			{
				GenericUtils.DebugBreak(e.ToString());
				DbUtility.DbError(e);
			}
		}

		public void UpdateNextRunTime()
		{
			// Update the next scheduled time.
			try
			{
				DsScheduledTasksEntity dsTask = null;
				using (EntityConnection conn = EntityFactory.CreateConnection(true))
				{
					dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
					if (LoadScheduledTask(dsTask))
					{
						dsTask.NextScheduledTime = m_planInfo.NextRunTime;
						dsTask.Update(false, true);
					}
				}
			}
			catch (Exception e)
			{
				GenericUtils.DebugBreak(e.ToString());
				DbUtility.DbError(e);
			}
		}

		// Called from the worker thread only
		public void UpdateLastSuccessValues(bool bSuccess)
		{
			// Update the result of the last attempt.
			try
			{
				DsScheduledTasksEntity dsTask = null;
				using (EntityConnection conn = EntityFactory.CreateConnection(true))
				{
					dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
					if (LoadScheduledTask(dsTask))
					{
						dsTask.LastAttemptPassed = bSuccess;
						if (bSuccess)
						{
							// Local time. The success time is left untouched on failure, so it
							// keeps the time of the last success.
							dsTask.LastSuccessfulTime = DateTime.Now;
						}

						// Written on both success and failure, so a stale message is stored unless
						// ErrorMessage was reset first.
						dsTask.ErrorMessage = ErrorMessage;
						dsTask.Update(false, true);
					}
				}
			}
			catch (Exception e)
			{
				GenericUtils.DebugBreak(e.ToString());
				DbUtility.DbError(e);
			}

		}

		// Load the plan from the server's Management Studio database.
		protected bool LoadFromDb(int timeout)
		{
			bool bSuccess = false;
			try
			{
				DsScheduledTasksEntity dsTask = null;
				DsMaintenancePlansEntity dsPlan = null;

				using (EntityConnection conn = EntityFactory.CreateConnection(true, timeout))
				{
					dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
					// The plan fields keep their in-memory values when no task row exists, and the
					// method reports false.
					if (!LoadScheduledTask(dsTask))
					{
						// Nothing in the datbase.
						return bSuccess;
					}

					// PlanID in the maintenance plan table is a pointer back to the
					// task ID in 'ScheduledTask' table.
					if (dsTask.PlanID != int.MinValue)
					{
						dsPlan = EntityFactory.CreateEntity<DsMaintenancePlansEntity>(conn);
						dsPlan.PlanID = dsTask.PlanID;
						dsPlan.Find(false, false, ETableLockType.Undefined);
						// If not found, it should be eqivalent to having a zero length string
					}
				}

				// Runs after the connection is disposed, because it only reads the already-loaded
				// entities.
				CopyFromDbPlan(dsTask, dsPlan);
				bSuccess = true;
			}
			catch (Exception e)
			{
				GenericUtils.DebugBreak(e.ToString());
				DbUtility.DbError(e);
			}

			return bSuccess;
		}

		// Modify (or create) our plan in the server's Management Studio database.
		protected bool UpdateToDb(int timeout)
		{
			try
			{
				DsScheduledTasksEntity dsTask = null;
				DsMaintenancePlansEntity dsPlan = null;

				using (EntityConnection conn = EntityFactory.CreateConnection(true, timeout))
				{
					dsTask = EntityFactory.CreateEntity<DsScheduledTasksEntity>(conn);
					dsPlan = EntityFactory.CreateEntity<DsMaintenancePlansEntity>(conn);

					// Besides reporting whether the row exists, this caches the task ID on
					// success. Later lookups then go by ID instead of by name.
					bool bTaskFound = LoadScheduledTask(dsTask);

					bool bPlanFound = false;
					if (bTaskFound)
					{
						dsPlan.PlanID = dsTask.PlanID;
						bPlanFound = dsPlan.Find(false, false, ETableLockType.Undefined) > 0;
					}

					// Must run before the saves so both entities carry the current values.
					CopyToDbPlan(dsTask, dsPlan);
					if (bPlanFound)
					{
						dsPlan.Update(false, true);
					}
					else
					{
						// Save returns the new plan key. It is stored in the task before the task
						// is written, so the task row points at its plan row.
						dsTask.PlanID = dsPlan.Save();
					}

					if (bTaskFound)
					{
						dsTask.Update(false, true);
					}
					else
					{
						dsTask.Save();
					}
				}
			}
			catch (Exception e)
			{
				GenericUtils.DebugBreak(e.ToString());
				DbUtility.DbError(e);
			}
			return true;
		}

		// These values come from the database.
		private void CopyFromDbPlan(DsScheduledTasksEntity dsTask, DsMaintenancePlansEntity dsPlan)
		{
			if (dsTask == null)
			{
				return;
			}

			lock (m_planInfo)
			{
				// The stored integers are cast straight to enums without a range check.
				m_planInfo.Weekday = (DayOfWeek)dsTask.ScheduledDayOfWeek;
				m_planInfo.Recurrence = (EMaintenancePeriods)dsTask.Recurrence;
				m_planInfo.ScheduledTime = dsTask.ScheduledTimeOfDay;
				m_planInfo.NextRunTime = dsTask.NextScheduledTime;
				m_planInfo.LastAttemptTime = dsTask.LastAttemptedTime;
				// LastRunTime is loaded from the successful-time column. DbPurgeAllPlan.Refresh
				// compares against this value.
				m_planInfo.LastRunTime = dsTask.LastSuccessfulTime;
			}
			if ((object)dsTask.ErrorMessage != System.DBNull.Value)
			{
				ErrorMessage = dsTask.ErrorMessage;
			}

			// With no plan row, device, stale settings and plan type keep their current values.
			if (dsPlan == null)
			{
				return;
			}

			EMaintenanceTypes planType;

			m_sDevice = dsPlan.DeviceName;

			m_staleCount = dsPlan.OlderThan;
			m_staleUnits = (EMaintenancePeriods)dsPlan.OlderThanUnits;

			// Only the two flags are stored, so a stored purge-all plan reads back as PurgeOnly.
			// Callers that need PurgeAll set PlanType again after loading.
			if (dsPlan.DoBackup && dsPlan.DoPurge)
			{
				planType = EMaintenanceTypes.BackupAndPurge;
			}
			else if (dsPlan.DoBackup)
			{
				planType = EMaintenanceTypes.BackupOnly;
			}
			else
			{
				planType = EMaintenanceTypes.PurgeOnly;
			}
			// The setter also overwrites Name with the name derived from the type.
			PlanType = planType;
		}

		// These values are chosen by the user, so we put them back to the database.
		private void CopyToDbPlan(DsScheduledTasksEntity dsTask, DsMaintenancePlansEntity dsPlan)
		{
			if (dsTask == null)
			{
				return;
			}

			// Reading PlanType and Name below takes the same monitor again. That works because
			// Monitor locks are re-entrant on the same thread.
			lock (m_planInfo)
			{
				// Backup and purge will get it's answer from our object's member data
				dsTask.Name = (PlanType == EMaintenanceTypes.PurgeAll)? Name: cnsDefaultPlanName;

				dsTask.ScheduledDayOfWeek = (int)m_planInfo.Weekday;
				dsTask.Recurrence = (int)m_planInfo.Recurrence;
				dsTask.ScheduledTimeOfDay = m_planInfo.ScheduledTime;
				dsTask.NextScheduledTime = m_planInfo.NextRunTime;
				dsTask.LastAttemptedTime = m_planInfo.LastAttemptTime;
				dsTask.LastSuccessfulTime = m_planInfo.LastRunTime;
				dsTask.ErrorMessage = m_planInfo.ErrorMessage;
				switch (m_planInfo.PlanType)
				{
					case EMaintenanceTypes.BackupOnly:
						dsPlan.DoBackup = true;
						dsPlan.DoPurge = false;
						break;

					case EMaintenanceTypes.BackupAndPurge:
						dsPlan.DoBackup = true;
						dsPlan.DoPurge = true;
						break;

					case EMaintenanceTypes.PurgeAll:
					case EMaintenanceTypes.PurgeOnly:
						dsPlan.DoPurge = true;
						dsPlan.DoBackup = false;
						break;

					default:
						dsPlan.DoBackup = true;
						dsPlan.DoPurge = true;
						break;
				}
			}	//  end lock
			if (dsPlan == null)
			{
				return;
			}
			dsPlan.DeviceName = m_sDevice;

			dsPlan.OlderThan = m_staleCount;
			dsPlan.OlderThanUnits = (int)m_staleUnits;
			dsPlan.Categories = Categories;
		}

		private bool LoadScheduledTask(DsScheduledTasksEntity entity)
		{
			// Once the ID is known, it wins over the name, so renaming the plan does not break the
			// lookup.
			if (m_taskID != int.MinValue)
			{
				entity.TaskID = m_taskID;
				return entity.Find(false, false, ETableLockType.Undefined) > 0;
			}

			// Name lookup uses the same naming rule as CopyToDbPlan.
			entity.Name = PlanType == EMaintenanceTypes.PurgeAll ? Name : cnsDefaultPlanName;

			bool bResult = false;
			if (entity.Find(false, true, ETableLockType.Undefined) > 0)
			{
				// The first successful name lookup fixes the ID for the life of this object,
				// including copies made with CopyVitals.
				m_taskID = entity.TaskID;
				bResult = true;
			}
			return bResult;
		}

		public string Name
		{
			get
			{
				string retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.Name;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.Name = value;
				}
			}
		}

		public int ID
		{
			get
			{
				int retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.ID;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.ID = value;
				}
			}
		}

		public EMaintenanceTypes PlanType
		{
			get
			{
				EMaintenanceTypes retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.PlanType;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.PlanType = value;
				}
				// Runs outside the lock. Changing the type always replaces any custom Name.
				Name = Utils.NameFromPlanType(value);
			}
		}

		public EPlanRunStatus RunStatus
		{
			get
			{
				EPlanRunStatus retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.RunStatus;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.RunStatus = value;
				}
			}
		}

		public DateTime CompleteTime
		{
			get
			{
				DateTime retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.CompleteTime;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.CompleteTime = value;
				}
			}
		}

		public EMaintenancePeriods Recurrence
		{
			get
			{
				EMaintenancePeriods retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.Recurrence;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.Recurrence = value;
				}
			}
		}

		public DayOfWeek WeekDay
		{
			get
			{
				DayOfWeek retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.Weekday;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.Weekday = value;
				}
			}
		}

		public DateTime ScheduledTime
		{
			get
			{
				DateTime retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.ScheduledTime;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.ScheduledTime = value;
				}
			}
		}

		public DateTime NextRunTime
		{
			get
			{
				DateTime retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.NextRunTime;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.NextRunTime = value;
				}
			}
		}

		public DateTime LastAttemptTime
		{
			get
			{
				DateTime retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.LastAttemptTime;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.LastAttemptTime = value;
				}
			}
		}

		// This is an accessor, not a mutator.
		public DateTime LastRunTime
		{
			get
			{
				DateTime retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.LastRunTime;
				}
				return retval;
			}
		}

		// Set only from within the Worker Thread.
		public bool Passed
		{
			get
			{
				bool retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.Passed;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.Passed = value;
				}
			}
		}

		public string ErrorMessage
		{
			get
			{
				string retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.ErrorMessage;
				}
				return retval;
			}
			set
			{
				lock (m_planInfo)
				{
					m_planInfo.ErrorMessage = value;
				}
			}
		}

		// ========================================
		// These pertain only to a backup operation
		// ========================================

		public string DbName
		{
			get
			{
				string retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.DbName;
				}
				return retval;
			}
		}

		public string DbSource
		{
			get
			{
				string retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.DbSource;
				}

				return retval;
			}
		}

		public string FileLocation
		{
			get
			{
				string retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.File;
				}
				return retval;
			}
		}

		public bool IsBackup
		{
			get
			{
				bool retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.PlanType == EMaintenanceTypes.BackupOnly ||
						m_planInfo.PlanType == EMaintenanceTypes.BackupAndPurge;
				}
				return retval;
			}
		}

		public bool IsPurge
		{
			get
			{
				bool retval;
				lock (m_planInfo)
				{
					retval = m_planInfo.PlanType == EMaintenanceTypes.PurgeAll ||
						m_planInfo.PlanType == EMaintenanceTypes.PurgeOnly ||
						m_planInfo.PlanType == EMaintenanceTypes.BackupAndPurge;
				}
				return retval;
			}
		}

		/// <summary>
		/// Was loaded from the database.
		/// </summary>
		public bool LoadedFromDb
		{
			get
			{
				return m_bDbLoaded;
			}
		}

		/// <summary>
		/// Connection string used for database connection during backup.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return m_sConnectionStr;
			}
			set
			{
				m_sConnectionStr = value;
			}
		}

		/// <summary>
		/// This backup device.
		/// </summary>
		public string BackupDevice
		{
			get
			{
				return m_sDevice;
			}
			set
			{
				m_sDevice = value;
			}
		}

		/// <summary>
		/// Backup operation uses tape.
		/// </summary>
		public bool UseTape
		{
			get
			{
				return m_bUseTape;
			}
			set
			{
				m_bUseTape = value;
			}
		}

		/// <summary>
		/// Backup operation is Differential
		/// </summary>
		public bool Differential
		{
			get
			{
				return m_bDifferential;
			}
			set
			{
				m_bDifferential = value;
			}
		}

		/// <summary>
		/// Back up serialized or rolling file location for the files.
		/// </summary>
		public bool FilesSerialized
		{
			get
			{
				return m_bFilesSerialized;
			}
			set
			{
				m_bFilesSerialized = value;
			}
		}

		public bool IsOneShot
		{
			get
			{
				return m_bOneShot;
			}
			set
			{
				m_bOneShot = value;
			}
		}

		/// <summary>
		/// Number of stale periods.
		/// </summary>
		public int StaleCount
		{
			get
			{
				return m_staleCount;
			}
			set
			{
				m_staleCount = value;
			}
		}

		/// <summary>
		/// Stale Units
		/// </summary>
		public EMaintenancePeriods StaleUnits
		{
			get
			{
				return m_staleUnits;
			}
			set
			{
				m_staleUnits = value;
			}
		}

		public string Categories
		{
			get
			{
				StringBuilder builder = new StringBuilder();
				// Tests bit positions 0 through 10. Each set bit appends its code followed by ';',
				// so two set bits give something like "BTMS;BTLD;". The result ends with ';' and
				// is empty when no bit is set.
				for (int i = 0; i < 11; i++)
				{
					if (m_categories.Test(i))
					{
						builder.Append(GetCategoryName((EMaintenanceCategoryBits)i));
						builder.Append(";");
					}
				}
				return builder.ToString();
			}
		}

		public bool UpdateDBInformation(
			string dbsource,
			string dbname)
		{
			lock (m_planInfo)
			{
				m_planInfo.DbSource = dbsource;
				m_planInfo.DbName = dbname;
			}
			return true;
		}

		public bool UpdateFileLocation()
		{
			lock (m_planInfo)
			{
				m_planInfo.File = BackupDevice;
			}
			return true;
		}

		/// <summary>
		/// Is time to run
		/// </summary>
		public bool IsTimeToRun
		{
			get
			{
				bool bResult;
				lock (m_planInfo)
				{
					// A plan with no computed next run time never reports as due.
					if (DbMaintenanceInfo.IsUninitialized(m_planInfo.NextRunTime))
					{
						bResult = false;
					}
					else
					{
						// Due at or after the scheduled moment, compared in local time.
						bResult = DateTime.Compare(DateTime.Now, m_planInfo.NextRunTime) >= 0;
					}
				}
				return bResult;
			}
		}

		protected virtual void CopyVitals(DbMaintenancePlan rhs)
		{
			// Copy those Maintenance PLan Info vitals
			lock (m_planInfo)
			{
				// Locks only this instance's info. rhs is read without taking its monitor.
				m_planInfo.CopyVitals(rhs.m_planInfo);
			}

			// Class members assignment
			m_taskID = rhs.m_taskID;
			m_sDevice = rhs.m_sDevice;
			m_bUseTape = rhs.m_bUseTape;
			m_bDifferential = rhs.m_bDifferential;
			m_bFilesSerialized = rhs.m_bFilesSerialized;
			// Copies the flag value rather than sharing the BitFlags object, so later toggles on
			// either plan stay separate.
			m_categories.Flags = rhs.m_categories.Flags;
			m_staleCount = rhs.m_staleCount;
			m_staleUnits = rhs.m_staleUnits;
			m_bOneShot = rhs.m_bOneShot;
		}

		private string GetCategoryName(EMaintenanceCategoryBits cat)
		{
			switch (cat)
			{
				case EMaintenanceCategoryBits.BtMessages:
					return "BTMS";
				case EMaintenanceCategoryBits.BtLabelImages:
					return "BTLI";
				case EMaintenanceCategoryBits.BtLabelData:
					return "BTLD";
				case EMaintenanceCategoryBits.BtPrintJobs:
					return "BTPJ";
				case EMaintenanceCategoryBits.BtFormatBlobs:
					return "BTFB";
				case EMaintenanceCategoryBits.BtFormats:
					return "BTFM";
				case EMaintenanceCategoryBits.AppMessages:
					return "APMS";
				case EMaintenanceCategoryBits.PmPrinterEvents:
					return "PMPR";
				case EMaintenanceCategoryBits.PmInventoryEvents:
					return "PMIN";
				case EMaintenanceCategoryBits.ScSecurityEvents:
					return "SCEV";
				case EMaintenanceCategoryBits.AllCategories:
					return "ALLR";
				// Unknown bits fall back to the all-categories code.
				default:
					return "ALLR";
			}
		}

		// ---------------------------------------------
		// Tasks from Management Studio database
		// ---------------------------------------------
		private void UpdatePlan(DataServiceMaintenanceTasksTask task, int timeout)
		{
			// The database is read first so the task values below override what was stored. The
			// derived name is then reapplied, because loading can change PlanType.
			m_bDbLoaded = LoadFromDb(timeout);
			m_planInfo.LoadFromTask(task);
			m_planInfo.Name = Utils.NameFromPlanType(PlanType);
			// Keeps a stored next run time and computes one only when none exists.
			if (DbMaintenanceInfo.IsUninitialized(m_planInfo.NextRunTime))
			{
				CalculateNextRunTime();
			}

			// Set backup parameters
			switch (task.Type)
			{
				case DataServiceMaintenanceTasksTaskActionType.Tape:
				case DataServiceMaintenanceTasksTaskActionType.ArchiveFile:
					m_sDevice = task.ArchiveFile;
					m_bFilesSerialized = task.ArchiveFileSerialized;
					break;
				case DataServiceMaintenanceTasksTaskActionType.DataFile:
				default:
					m_sDevice = string.Empty;
					break;
			}

			// OlderThan and period unit are the same for Backup as well as Purge
			m_staleCount = task.OlderThan;
			switch (task.PeriodUnit)
			{
				case PeriodUnitType.Day:
					m_staleUnits = EMaintenancePeriods.Day;
					break;
				case PeriodUnitType.Week:
					m_staleUnits = EMaintenancePeriods.Week;
					break;
				case PeriodUnitType.Month:
					m_staleUnits = EMaintenancePeriods.Month;
					break;
				default:
					m_staleUnits = EMaintenancePeriods.Day;
					break;
			}

			// Purging item, only 'archive log' category. There is no CONFIG
			// button on the user interface side.
			m_categories.Toggle(10, true);

			// Now, we are going to update the Management Studio database as well
			// which was originally created by the server itself.
			UpdateToDb(timeout);
		}

	}	// end Class DbMaintenancePlan

	/// <summary>
	/// One-Shot plan, also known as Purge-All operation. One shot plan is initialized
	/// with the member variables initialized thus, won't get initialized again except
	/// in constructor.
	/// </summary>
	internal class DbPurgeAllPlan : DbMaintenancePlan
	{
		public DbPurgeAllPlan(int dbTimeout)
		{
			Initialize(dbTimeout);
		}

		public void Initialize(int dbTimeout)
		{
			// Categories
			m_categories.Toggle(10, true);

			// Set before LoadFromDb so the lookup searches by the purge-all name.
			PlanType = EMaintenanceTypes.PurgeAll;
			WeekDay = DayOfWeek.Sunday;
			IsOneShot = false;

			// Initialize with a max datetime, this value won't change except for the very
			// 1st time.
			DateTime dt = DateTime.MaxValue;
			LastAttemptTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);

			// Initial Loading of the maintenance plan
			m_bDbLoaded = LoadFromDb(dbTimeout);
			// Restores PurgeAll, since loading maps the stored flags to PurgeOnly.
			PlanType = EMaintenanceTypes.PurgeAll;

			// First time worker thread tries to use the plan, the server will then be
			// notified. last notify time initialize to max value indicates that we are
			// version one and never notify the server since we just initialized. We can't
			// notify the server from the constructor because it always causes a crash
			// deep inside the code which allows a call back as the result of a method call.
			if (m_bDbLoaded)
			{
				// A successful load starts the notify clock now. Only changes that come later
				// trigger a notice in Refresh.
				m_lastNotifyTime = DateTime.Now;
			}

			// =========================================
			// A one-shot purge was not initialized from
			// the database on the remote server.
			// =========================================
			if (DbMaintenanceManager.IsLocalDbServer())
			{
				UpdateToDb(dbTimeout);
			}
		}

		// Called by the worker thread only.
		public void Refresh(int dbTimeout)
		{
			// On failure the method returns early, so the notify time stays as it was.
			m_bDbLoaded = LoadFromDb(dbTimeout);
			if (!m_bDbLoaded)
			{
				return;
			}

			// Loading turns the type into PurgeOnly, so PurgeAll is set again here, which also
			// restores the name.
			PlanType = EMaintenanceTypes.PurgeAll;

			// Initialzier state, Initialize() method did not get called.
			// This call to refresh was the result of the first call from
			// the worker thread body. Notify the server, but only if the
			// caller was not the server using DoTask method. Therefore,
			// I'm storing a max time value when constructing and store
			// now when I send a notice.
			if (m_lastNotifyTime == DateTime.MaxValue)
			{
				m_lastNotifyTime = DateTime.Now;
				return;
			}

			// If the database has been updated in the last update,
			// send a notification to the server-end so that it can
			// reload its list of maintenance plans.
			if (LastRunTime > m_lastNotifyTime)
			{
				SDSNotifier notifier = SDSNotifier.Instance;
				notifier.NotifyClients(42);
				m_lastNotifyTime = DateTime.Now;
			}
		}

		// Not serialized
		private DateTime m_lastNotifyTime = DateTime.MaxValue;
	}	// end Class DbPurgeAllPlan
}	// end Namespace
