/*
 * Recurrence of a maintenance plan; anything but Week or Month schedules daily.
 */
namespace Seagull.BtSystem.Support
{
    public enum EMaintenancePeriods
    {
        Day,
        Week,
        Month
    }
}
