/*
 * Declares the maintenance contract. Plan queries take a plan ID and answer with an EPlanRunStatus
 * or a DbMaintenanceInfo snapshot, and GetScheduledPlanInfo also takes a timeout.
 */
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Maintenance plans of the system database run by the service.
    /// </summary>
    public interface IMaintainDb
    {
        int RunBackup(string sConnectionString, string sBackupFile, bool bIsDifferential);
        string GetBackupPath(string sConnectionString);
        int RunRestore(string sBackupFile);
        int RunPurge();
        void RefreshPlans();
        int RunImmediately();
        bool IsMaintenanceRunning();
        EPlanRunStatus GetPlanRunStatus(int planID);
        DbMaintenanceInfo GetQueuedPlanInfo(int planID);
        DbMaintenanceInfo GetScheduledPlanInfo(int planID, int timeout);
    }
}
