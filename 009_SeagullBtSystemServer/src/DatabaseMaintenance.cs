/*
 * Exposes the service's maintenance manager to remote callers. As a MarshalByRefObject it is used
 * by reference, and each IMaintainDb member forwards its arguments unchanged to the shared manager
 * and returns that manager's result.
 */
using System;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Remote access to the maintenance plans of the service (DbMaintenanceManager).
	/// </summary>
	public class DatabaseMaintenance : MarshalByRefObject, IMaintainDb
	{
		/// <summary>
		/// Read on every call, so each request reaches whatever instance
		/// DbMaintenanceManager.Instance holds at that moment. This class keeps no state of its
		/// own.
		/// </summary>
		private static DbMaintenanceManager Manager
		{
			get { return DbMaintenanceManager.Instance; }
		}

		public int RunBackup(string sConnectionString, string sBackupFile, bool bIsDifferential)
		{
			return Manager.RunBackup(sConnectionString, sBackupFile, bIsDifferential);
		}

		public string GetBackupPath(string sConnectionString)
		{
			return Manager.GetBackupPath(sConnectionString);
		}

		public int RunRestore(string sBackupFile)
		{
			return Manager.RunRestore(sBackupFile);
		}

		public int RunPurge()
		{
			return Manager.RunPurge();
		}

		public void RefreshPlans()
		{
			Manager.RefreshPlans();
		}

		public int RunImmediately()
		{
			return Manager.RunImmediately();
		}

		public bool IsMaintenanceRunning()
		{
			return Manager.IsMaintenanceRunning();
		}

		public EPlanRunStatus GetPlanRunStatus(int planID)
		{
			return Manager.GetPlanRunStatus(planID);
		}

		public DbMaintenanceInfo GetQueuedPlanInfo(int planID)
		{
			return Manager.GetQueuedPlanInfo(planID);
		}

		public DbMaintenanceInfo GetScheduledPlanInfo(int planID, int timeout)
		{
			return Manager.GetScheduledPlanInfo(planID, timeout);
		}
	}
}
