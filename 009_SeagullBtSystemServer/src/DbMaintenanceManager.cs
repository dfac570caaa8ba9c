using System;
using System.Collections.Generic;
using System.Threading;
using System.Data.Common;

using Seagull.Framework;
using Seagull.Framework.Threading;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;			
using Seagull.BtSystem.BtStringResources;
using Seagull.Librarian.Core;
using ServiceProperties = Seagull.BtSystem.Server.Properties;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Manages all database maintenance plans.
	/// </summary>
	internal class DbMaintenanceManager : IThreadWorker
	{
		#region private redeclarations...
		// Types
		private const int cnMonitorPeriod = 60 * 1000;
		/// <summary>
		/// Timeout in seconds for refreshing or initializing the purge-all plan on each monitor
		/// pass.
		/// </summary>
		private const int cnPurgeAllTimeoutSecs = 30;

		private const int cnWorkerShutdownPeriod = 1000;
		/// <summary>
		/// A worker running longer than this makes Execute request a reset, which replaces the
		/// worker thread.
		/// </summary>
		private static readonly TimeSpan cnMaxWorkTime = TimeSpan.FromHours(23);
		private const string cnsDataSource = "data source";
		private const string cnsCatalog = "initial catalog";
		#endregion

		#region private member variables...
		////
		// Static members

		private static readonly DbMaintenanceManager m_Instance = null;

		////
		// Thread members

		protected TemplateThread m_monitorThread;
		protected TemplateThread m_workerThread;
		protected DbMaintenanceWorker m_worker;

		////
		// Plan related

		protected List<DbMaintenancePlan> m_plans;
		protected DbPurgeAllPlan m_purgeAllPlan;
		protected List<PlanTracker> m_executingPlans;

		////
		// Lock and synchronization objects

		protected ReaderWriterLock m_rwPlanLock;
		protected TimeSpan m_synchroTimeout = TimeSpan.FromSeconds(1);
		protected AutoResetEvent m_planRefreshEvent;
		protected AutoResetEvent m_runImmediateEvent;

		////
		// Runtime Variables

		protected bool m_bNeedReset;
		/// <summary>
		/// Starts at int.MinValue; NextPlanId increments before returning, so ids are never this
		/// starting value.
		/// </summary>
		protected int m_nextPlanId = int.MinValue;
		protected object m_idLock = new object();
		protected bool m_bPlansLoaded;
		#endregion

		#region Constructor...
		protected DbMaintenanceManager()
		{
			m_monitorThread = new TemplateThread();
			
			m_worker = new DbMaintenanceWorker();
			m_workerThread = new TemplateThread();
			m_workerThread.Worker = m_worker;

			m_plans = new List<DbMaintenancePlan>();
			m_executingPlans = new List<PlanTracker>();

			m_rwPlanLock = new ReaderWriterLock();
			m_planRefreshEvent = new AutoResetEvent(false);
			m_runImmediateEvent = new AutoResetEvent(false);

			// Short timeout used until Start replaces it with the one-minute monitor period.
			m_monitorThread.SyncroTimeout = m_synchroTimeout;
			m_monitorThread.AddWaitHandle(m_planRefreshEvent, false);
			m_monitorThread.AddWaitHandle(m_runImmediateEvent, false);
		}

		static DbMaintenanceManager()
		{
			m_Instance = new DbMaintenanceManager();
		}
		#endregion

		#region public properties...
		public static DbMaintenanceManager Instance
		{
			get { return DbMaintenanceManager.m_Instance; }
		}
		#endregion

		#region public methods...
		public static bool IsValidPlanId(int id)
		{
			return !DbMaintenanceInfo.IsUninitializedId(id);
		}

		public static bool IsLocalDbServer()
		{
			string sDataSource = string.Empty;
			string sDatabase = string.Empty;
			DbMaintenanceManager.GetDatabaseDatasource(out sDatabase, out sDataSource);

			return Seagull.BtSystem.Support.MsSqlSearcher.IsLocalServer(sDataSource);
		}

		public bool Start()
		{
			// The monitor runs Execute once a minute, or sooner when a refresh or run-now event is
			// set.
			m_monitorThread.SyncroTimeout = TimeSpan.FromMilliseconds(cnMonitorPeriod);
			m_monitorThread.Worker = this;
			return m_monitorThread.Start();
		}

		public bool Stop()
		{
			// There is no point in waiting. Stop as soon as you can.
			return m_monitorThread.Stop(TimeSpan.FromSeconds(5));
		}

		/// <summary>
		/// Returns int.MaxValue when any plan is still waiting or running, so only one maintenance
		/// job is queued at a time.
		/// </summary>
		public int RunBackup(string sConnectionString, string sBackupFile, bool bIsDifferential)
		{
			if (IsMaintenanceRunning())
			{
				// int.MaxValue is the busy result shared by all Run methods; callers must not
				// treat it as a plan id.
				return int.MaxValue;
			}

			DbMaintenancePlan plan = PreparePlan(EMaintenanceTypes.BACKUP);
			plan.ConnectionString = sConnectionString;
			plan.BackupDevice = sBackupFile;
			plan.Differential = bIsDifferential;
		
			// Queued without copying, so the returned id matches the tracked plan; the event wakes
			// the monitor to submit it now.
			QueuePlanForExecution(plan, false);
			m_runImmediateEvent.Set();

			return plan.ID;
		}

		public string GetBackupPath(string sConnectionString)
		{
			DbGetBackupPathCommand cmd = new DbGetBackupPathCommand();
			// An empty connection string falls back to the data access default.
			cmd.ConnectionString = string.IsNullOrEmpty(sConnectionString) ? DataAccess.EntityFactory.ConnectionString : sConnectionString;

			cmd.Execute();
			return cmd.BackupPath;
		}

		public int RunRestore(string sBackupFile)
		{
			if (IsMaintenanceRunning())
			{
				return int.MaxValue;
			}

			DbMaintenancePlan plan = PreparePlan(EMaintenanceTypes.RESTORE);
			plan.BackupDevice = sBackupFile;
			plan.Differential = false;
			
			QueuePlanForExecution(plan, false);
			m_runImmediateEvent.Set();

			return plan.ID;
		}

		public int RunPurge()
		{
			// Also refused before plans are loaded, since the purge-all plan is only created by
			// LoadMaintenancePlans.
			if (IsMaintenanceRunning() || m_purgeAllPlan == null)
			{
				return int.MaxValue;
			}

			string sDataSource = string.Empty;
			string sDatabase = string.Empty;
			DbMaintenanceManager.GetDatabaseDatasource(out sDatabase, out sDataSource);
			m_purgeAllPlan.UpdateDBInformation(sDataSource, sDatabase);

			// The shared purge plan gets a fresh id on each run so status queries refer to this
			// run only.
			m_purgeAllPlan.ID = NextPlanId();
			QueuePlanForExecution(m_purgeAllPlan, false);
			m_runImmediateEvent.Set();

			return m_purgeAllPlan.ID;
		}

		public void RefreshPlans()
		{
			m_planRefreshEvent.Set();
		}

		public int RunImmediately()
		{
			if (IsMaintenanceRunning())
			{
				return int.MaxValue;
			}

			// Only the first scheduled plan is run; a copy is queued so the schedule itself is not
			// marked as executing.
			int iPlanId = DbMaintenanceInfo.UninitializedId;

			lock (m_plans)
			{
				if (m_plans.Count == 0)
				{
					// No scheduled plans: returns the uninitialized id, which IsValidPlanId
					// rejects.
					return DbMaintenanceInfo.UninitializedId;
				}

				DbMaintenancePlan planCopy = new DbMaintenancePlan(m_plans[0]);
				// Database name and source are filled from the current connection settings only
				// when the plan lacks them.
				if (string.IsNullOrEmpty(planCopy.DbName) || string.IsNullOrEmpty(planCopy.DbSource))
				{
					string sDatasource = string.Empty;
					string sDatabase = string.Empty;
					DbMaintenanceManager.GetDatabaseDatasource(out sDatabase, out sDatasource);
					planCopy.UpdateDBInformation(sDatasource, sDatabase);
				}

				iPlanId = planCopy.ID;
				QueuePlanForExecution(planCopy, false);
			}

			m_runImmediateEvent.Set();
			return iPlanId;
		}

		public bool IsMaintenanceRunning()
		{
			bool isRunning = false;
			m_rwPlanLock.AcquireReaderLock(-1);

			if (m_executingPlans.Count > 0)
			{
				EPlanRunStatus status;
				foreach (PlanTracker planTracker in m_executingPlans)
				{
					status = planTracker.RunStatus;
					// NEW, waiting and running all count as busy; completed plans stay listed but
					// do not block new work.
					if (status == EPlanRunStatus.NEW
						|| status == EPlanRunStatus.WAITING_TO_EXECUTE
						|| status == EPlanRunStatus.RUNNING
						)
					{
						isRunning = true;
						break;
					}
				}
			}
			m_rwPlanLock.ReleaseReaderLock();
			return isRunning;
		}

		public bool IsPlanComplete(int planID)
		{
			if (!IsValidPlanId(planID))
			{
				return false;
			}

			bool isComplete = false;
			m_rwPlanLock.AcquireReaderLock(-1);
			foreach (PlanTracker planTracker in m_executingPlans)
			{
				if (planTracker.Plan.ID == planID)
				{
					// INFO_REQUESTED counts as complete; it is only set on a completed plan after
					// its info was read.
					isComplete = (planTracker.RunStatus == EPlanRunStatus.COMPLETE || planTracker.RunStatus == EPlanRunStatus.INFO_REQUESTED);
					break;
				}
			}
		
			m_rwPlanLock.ReleaseReaderLock();
			return isComplete;
		}

		public EPlanRunStatus GetPlanRunStatus(int planID)
		{
			if (!IsValidPlanId(planID))
			{
				// Unknown or invalid ids report NEW, the same as a plan not yet tracked.
				return EPlanRunStatus.NEW;
			}

			EPlanRunStatus status = EPlanRunStatus.NEW;
			m_rwPlanLock.AcquireReaderLock(-1);
			foreach (PlanTracker planTracker in m_executingPlans)
			{
				if (planTracker.Plan.ID == planID)
				{
					status = planTracker.RunStatus;
					break;
				}
			}
		
			m_rwPlanLock.ReleaseReaderLock();
			return status;
		}

		public DbMaintenanceInfo GetQueuedPlanInfo(int planID)
		{
			DbMaintenanceInfo maintInfo = null;

			m_rwPlanLock.AcquireReaderLock(-1);
			if (m_executingPlans.Count > 0)
			{
				bool bFound;
				foreach (PlanTracker planTracker in m_executingPlans)
				{
					bFound = false;
					// The uninitialized id means the plan that is currently running, whatever its
					// id.
					if (planID == DbMaintenanceInfo.UninitializedId)
					{
						if (planTracker.RunStatus == EPlanRunStatus.RUNNING)
						{
							bFound = true;
						}
					}
					else if (planID == planTracker.Plan.ID)
					{
						bFound = true;
					}

					if (bFound)
					{
						// Changes state while only a reader lock is held; reading info marks a
						// finished plan as reported.
						if (planTracker.RunStatus == EPlanRunStatus.COMPLETE)
						{
							planTracker.RunStatus = EPlanRunStatus.INFO_REQUESTED;
						}

						maintInfo = new DbMaintenanceInfo();
						planTracker.Plan.GetInfo(maintInfo);
						break;
					}
				}
			}
		
			m_rwPlanLock.ReleaseReaderLock();
			return maintInfo;
		}

		public DbMaintenanceInfo GetScheduledPlanInfo(int planID, int timeout)
		{
			DbMaintenanceInfo maintInfo = null;
			if (m_plans == null || m_plans.Count == 0)
			{
				return maintInfo;
			}

			DbMaintenancePlan plan = null;
			lock (m_plans)
			{
				// Works on a copy so the database refresh runs outside the lock on the plan list.
				plan = new DbMaintenancePlan(m_plans[0]);
			}

			plan.RefreshStatusFromDb(timeout);
			maintInfo = new DbMaintenanceInfo();
			plan.GetInfo(maintInfo);
			return maintInfo;
		}
		#endregion

		#region IThreadWorker...
		/// <summary>
		/// Request the IThreadWorker to reset its state.  In the case
		/// of the DbMaintenanceManager, the current worker is aborted
		/// and a new worker is restarted.  It is up to the implementor
		/// to clean up any unused resources before "resetting."
		/// </summary>
		public bool NeedsReset
		{
			get { return m_bNeedReset; }
		}

		/// <summary>
		/// This method is called when the maintenance manager must manage its previous
		/// state after deserialization by the engine.  It is also used
		/// for the run at very start of the Engine.
		/// </summary>
		public bool Initialize(TemplateThread context)
		{
			// Loads plans with a three-second timeout before starting the worker thread.
			LoadMaintenancePlans(3);
			return m_workerThread.Start();
		}

		/// <summary>
		/// This method is periodically called by the template thread's
		/// internals, as defined by IWorkerThread.SleepMilliseconds.
		/// Each implementor is free to perform whatever (is appropriate)
		/// thread work that is necessary.
		/// </summary>
		public bool Execute(TemplateThread context)
		{
			bool bDbConnected = false;
			bool bEnabled = CanRunPlans(out bDbConnected);
			// Plans are loaded on the first pass that has a connection; with no connection nothing
			// else is done this pass.
			if (bDbConnected && !m_bPlansLoaded)
			{
				LoadMaintenancePlans(3);
			}

			else if (!bDbConnected)
			{
				return true;
			}

			TimeSpan timeSpan = m_worker.ElapsedRunTime;
			if (timeSpan > cnMaxWorkTime)
			{
				m_bNeedReset = true;
				// Returning false with NeedsReset set leads the thread to call Reset and start a
				// new worker.
				return false;
			}

			if (context.TriggeredHandle == m_planRefreshEvent)
			{
				// Timeout 0 on a refresh request.
				LoadMaintenancePlans(0);
			}

			// Finished plans are dropped before queuing and submitting, keeping the executing list
			// short.
			DequeueCompletePlans();
			
			if (bEnabled)
			{
				QueueScheduledPlans();
			}
			
			SubmitQueuedPlans();

			if (m_purgeAllPlan != null)
			{
				// For a remote server the purge plan refreshes from the database each pass; for a
				// local one it is initialized once a database name is known.
				if (!DbMaintenanceManager.IsLocalDbServer())
				{
					m_purgeAllPlan.Refresh(cnPurgeAllTimeoutSecs);
				}
				else if (!m_purgeAllPlan.LoadedFromDb)
				{
					string sDataSource = string.Empty;
					string sDatabase = string.Empty;
					DbMaintenanceManager.GetDatabaseDatasource(out sDatabase, out sDataSource);

					if (!string.IsNullOrEmpty(sDatabase))
					{
						m_purgeAllPlan.UpdateDBInformation(sDataSource, sDatabase);
						m_purgeAllPlan.Initialize(cnPurgeAllTimeoutSecs);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// This methods is called by a thread when it is signalled to
		/// needing a reset.  In this case, when the thread picks up
		/// this condition, it will abort and not loop.
		/// There is no guarantee this will ever be called unless
		/// the condition of ! NeedsReset is false.  This is difficult 
		/// to do agnostically, but it is the responsibility of the engine.
		/// </summary>
		public bool Reset(TemplateThread context)
		{
			// Cleared first so the next pass does not reset again; the old worker gets one second
			// to stop before being replaced.
			m_bNeedReset = false;

			m_workerThread.Stop(TimeSpan.FromMilliseconds(cnWorkerShutdownPeriod));
			m_workerThread = null;
			m_worker = null;

			m_worker = new DbMaintenanceWorker();
			m_workerThread = new TemplateThread();
			m_workerThread.Worker = m_worker;

			return m_workerThread.Start();
		}

		/// <summary>
		/// This methods is called by the Shutdown template method.  It is not nessesarily
		/// the same called by IWorkerThread.OnShutdown.  Any final clean up
		/// is required should be performed here. 
		/// </summary>
		public bool Shutdown(TemplateThread context)
		{
			m_workerThread.Stop(TimeSpan.FromMilliseconds(cnWorkerShutdownPeriod));
			m_workerThread = null;
			m_worker = null;
			return true;
		}

		/// <summary>
		/// This method is called whenever an exception is caught by the Threadmanager
		/// that is not a ThreadAbortException.  You are free to decide what you want
		/// to do with it, such as log it or kill the thread.
		/// </summary>
		public void OnException(Exception ex)
		{
			DataServiceTrace.TraceError(
				MsgNum.E_MAINTENANCETASKFAIL,
				BtStrings.IDS_MAINTENANCETASKFAIL,
				ex);
		}
		#endregion

		#region private methods
		private void QueuePlanForExecution(DbMaintenancePlan plan, bool bCopyPlan)
		{
			// With bCopyPlan the tracker holds its own copy; in both cases the tracked plan is set
			// to waiting to execute.
			PlanTracker planTracker = new PlanTracker(plan, bCopyPlan);
			try
			{
				m_rwPlanLock.AcquireWriterLock(-1);
				m_executingPlans.Add(planTracker);
			}
			finally
			{
				m_rwPlanLock.ReleaseWriterLock();
			}
		}

		private void DequeueCompletePlans()
		{
			try
			{
				m_rwPlanLock.AcquireWriterLock(-1);
				if (m_executingPlans.Count > 0)
				{
					List<PlanTracker> planRemove = new List<PlanTracker>();
					foreach(PlanTracker planTracker in m_executingPlans)
					{
						// A tracker is removed when it has no plan, or its plan finished more than
						// five minutes ago, leaving time for the result to be read.
						if (planTracker.CanRemove)
						{
							planRemove.Add(planTracker);
						}
					}
					foreach (PlanTracker disposed in planRemove)
					{
						m_executingPlans.Remove(disposed);
					}
				planRemove.Clear();
				}
			}
			finally
			{
				m_rwPlanLock.ReleaseWriterLock();
			}
		}

		private void SubmitQueuedPlans()
		{
			m_rwPlanLock.AcquireReaderLock(-1);

			foreach (PlanTracker planTracker in m_executingPlans)
			{
				if (planTracker.RunStatus == EPlanRunStatus.WAITING_TO_EXECUTE)
				{
					// Hands every waiting plan to the worker on each pass; the worker is expected
					// to change its status once taken.
					m_worker.QueuePlan(planTracker.Plan);
				}
			}
			
			m_rwPlanLock.ReleaseReaderLock();
		}

		private void LoadMaintenancePlans(int timeout)
		{
			DataServiceMaintenance settings = GetMaintenanceSettings();
			if (settings == null || settings.Tasks == null)
			{
				return;
			}

			lock (m_plans)
			{
				// Settings with no task list leave the old plans in place; otherwise the list is
				// rebuilt from scratch.
				m_plans.Clear();
			}

			foreach (DataServiceMaintenanceTasksTask task in settings.Tasks)
			{
				DbMaintenancePlan plan = new DbMaintenancePlan(task, timeout);
				// Holds the last task's value only, so one loaded task among several does not
				// guarantee the flag.
				m_bPlansLoaded = plan.LoadedFromDb;
				AddPlan(plan);
			}

			// Recreated on every load, replacing any purge plan queued earlier.
			m_purgeAllPlan = new DbPurgeAllPlan(timeout);
		}

		private int AddPlan(DbMaintenancePlan plan)
		{
			int iPlanID;
			lock (m_plans)
			{
				plan.ID = NextPlanId();
				m_plans.Add(plan);
				iPlanID = plan.ID;
			}

			return iPlanID;
		}

		private void QueueScheduledPlans()
		{
			lock (m_plans)
			{			
				string sDataSource;
				string sDatabase;

				foreach (DbMaintenancePlan plan in m_plans)
				{
					// Each due plan gets current database details, file location and next run time
					// before a copy is queued, so the schedule keeps its own state.
					if (!plan.IsTimeToRun)
					{
						continue;
					}

					sDatabase = string.Empty;
					sDataSource = string.Empty;
					GetDatabaseDatasource(out sDatabase, out sDataSource);

					plan.UpdateDBInformation(sDataSource, sDatabase);
					plan.UpdateFileLocation();
					plan.CalculateNextRunTime();
					plan.UpdateNextRunTime();

					QueuePlanForExecution(plan, true);
				}
			}
		}

		private bool CanRunPlans(out bool bConnected)
		{
			bConnected = false;
			DbConnectionStringBuilder connectionBuilder = new DbConnectionStringBuilder();
			DataServiceDatabase database = GetDatabaseSettings();

			if (database == null || database.ConnectionString == null || string.IsNullOrEmpty(database.ConnectionString.Value))
			{
				return false;
			}
			connectionBuilder.ConnectionString = database.ConnectionString.Value;

			// Both keys must be present; without them GetDatabaseDatasource finds no database or server.
			if (!connectionBuilder.ContainsKey(cnsDataSource) || !connectionBuilder.ContainsKey(cnsCatalog))
			{
				return false;
			}

			/**
			 * This flag is necessary because we cannot actually perform any maintenance plans unless and
			 * until we can connect.  This is because we need to know what the database is so that we can
			 * disallow maintenance plans on the central database server.  Also because we need to
			 * know where the database instance is on which we are to perform the plan (i.e. database name
			 * does not yet tell you this).  We still want to know if a plan is enabled or not, so that we
			 * can perform the plans as soon as we do connect (at least some time within a minute or so).
			 * However, we cannot execute any plans until we know our connection is good.  Invariably, we
			 * cannot even query the Maintenance plan information from the datase beforehand.
			 */
			bConnected = true;

			DataServiceMaintenance maintSettings = GetMaintenanceSettings();
			// An explicit disable stops scheduled plans, but connection is still reported so plans
			// load and manual runs are unaffected.
			if (maintSettings != null && maintSettings.Enable == false)	// This is not a mistake!
			{
				return false;	//Will already have loaded plans first.
			}

			return true;
		}

		private int NextPlanId()
		{
			int iValue;
			lock (m_idLock)
			{
				// Wraps before overflow to just above the uninitialized id, so the next id is that
				// value plus two and never the uninitialized one.
				if (m_nextPlanId >= int.MaxValue - 1)
				{
					m_nextPlanId = DbMaintenanceInfo.UninitializedId + 1;
				}

				++m_nextPlanId;
				iValue = m_nextPlanId;
			}

			return iValue;
		}

		private DbMaintenancePlan PreparePlan(EMaintenanceTypes planType)
		{
			DbMaintenancePlan plan = new DbMaintenancePlan();

			string sDataSource = string.Empty;
			string sDatabase = string.Empty;

			plan.ID = NextPlanId();
			// Manual backups and restores are one-shot plans with the database details taken from
			// the current connection.
			plan.IsOneShot = true;
			plan.PlanType = planType;
			GetDatabaseDatasource(out sDatabase, out sDataSource);
			plan.UpdateDBInformation(sDataSource, sDatabase);

			return plan;
		}

		private DataServiceMaintenance GetMaintenanceSettings()
		{
			XmlDataService dataService = ServiceProperties.DataServiceOptions;
			return dataService.Maintenance;
		}

		private static DataServiceDatabase GetDatabaseSettings()
		{
			XmlDataService dataService = ServiceProperties.DataServiceOptions;
			return dataService.Database;
		}

		private static void GetDatabaseDatasource(out string sDatabase, out string sDatasource)
		{
			sDatabase = string.Empty;
			sDatasource = string.Empty;

			DbConnectionStringBuilder connectionBuilder = new DbConnectionStringBuilder();
			DataServiceDatabase database = GetDatabaseSettings();

			if (database == null || database.ConnectionString == null)
			{
				return;
			}
		
			connectionBuilder.ConnectionString = database.ConnectionString.Value;
			if (string.IsNullOrEmpty(connectionBuilder.ConnectionString))
			{
				return;
			}

			object oValue;
			if (connectionBuilder.TryGetValue(DbMaintenanceManager.cnsCatalog, out oValue) && oValue != null)
			{
				sDatabase = oValue.ToString();
			}
			// localhost is replaced by the machine name so local server checks and plan targets
			// see a real server name.
			if (connectionBuilder.TryGetValue(DbMaintenanceManager.cnsDataSource, out oValue) && oValue != null)
			{
				sDatasource = oValue.ToString().Replace("localhost", Environment.MachineName);
			}
		}
		#endregion
	}

	internal class PlanTracker
	{
		#region member variables...
		private DbMaintenancePlan m_plan;
		#endregion

		#region public properties...
		public DbMaintenancePlan Plan
		{
			get { return m_plan; }
			set { m_plan = value; }
		}

		public EPlanRunStatus RunStatus
		{
			// A tracker without a plan reports NEW and ignores status writes.
			get { return (m_plan != null) ? m_plan.RunStatus : EPlanRunStatus.NEW; }
			set { if (m_plan != null) { m_plan.RunStatus = value; } }
		}

		public bool IsRunning
		{
			get { return (m_plan != null) ? m_plan.RunStatus == EPlanRunStatus.RUNNING : false; }
		}

		public bool CanRemove
		{
			get
			{
				if (m_plan != null)
				{
					if (m_plan.RunStatus == EPlanRunStatus.COMPLETE || m_plan.RunStatus == EPlanRunStatus.INFO_REQUESTED)
					{
						// Measured against local time; the plan must have stored its completion
						// time as local time too.
						TimeSpan dateDiff = DateTime.Now - m_plan.CompleteTime;
						if (dateDiff > TimeSpan.FromMinutes(5))
						{
							return true;
						}
					}

					return false;
				}
				return true;
			}
		}
		#endregion

		#region Constructor...
		public PlanTracker()
		{
		}

		public PlanTracker(DbMaintenancePlan plan, bool bMakeCopy)
		{
			if (bMakeCopy)
			{
				m_plan = new DbMaintenancePlan(plan);
			}
			else
			{
				m_plan = plan;
			}

			if (m_plan != null)
			{
				m_plan.RunStatus = EPlanRunStatus.WAITING_TO_EXECUTE;
			}
		}
		#endregion
	}
}
