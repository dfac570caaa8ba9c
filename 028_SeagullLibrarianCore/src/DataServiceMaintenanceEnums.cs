namespace Seagull.Librarian.Core
{
    /// <summary>Unit of a maintenance task's period.</summary>
    public enum PeriodUnitType
    {
        Day,
        Week,
        Month
    }

    /// <summary>Where a maintenance task writes its data.</summary>
    public enum DataServiceMaintenanceTasksTaskActionType
    {
        DataFile,
        ArchiveFile,
        Tape
    }

    /// <summary>How often a maintenance task runs.</summary>
    public enum DataServiceMaintenanceTasksTaskFrequencyType
    {
        Once,
        Daily,
        Weekly,
        Monthly
    }

    /// <summary>What a maintenance task's action does.</summary>
    public enum DataServiceMaintenanceTasksTaskActionCategory
    {
        Backup,
        Purge,
        Restore
    }
}
