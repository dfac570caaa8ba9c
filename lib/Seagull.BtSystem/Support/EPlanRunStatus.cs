/*
 * Run states of a plan; Queued, Running and Completed alias upper-case members.
 */
namespace Seagull.BtSystem.Support
{
    public enum EPlanRunStatus
    {
        NEW,
        WAITING_TO_EXECUTE,
        RUNNING,
        COMPLETE,
        INFO_REQUESTED,
        Queued = WAITING_TO_EXECUTE,
        Running = RUNNING,
        Completed = COMPLETE
    }
}
