/*
 * Kinds of maintenance plan; the later names are aliases sharing values with the five TYPE_
 * members, so BACKUP equals TYPE_BACKUPONLY.
 */
namespace Seagull.BtSystem.Support
{
    public enum EMaintenanceTypes
    {
        TYPE_BACKUPONLY,
        TYPE_BACKUPPURGE,
        TYPE_PURGEONLY,
        TYPE_FORCE_PURGE,
        TYPE_RESTORE,
        BackupOnly = TYPE_BACKUPONLY,
        BackupAndPurge = TYPE_BACKUPPURGE,
        PurgeOnly = TYPE_PURGEONLY,
        PurgeAll = TYPE_FORCE_PURGE,
        BACKUP = TYPE_BACKUPONLY,
        RESTORE = TYPE_RESTORE
    }
}
