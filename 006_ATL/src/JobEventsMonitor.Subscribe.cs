/*
 * Points one static set of monitor fields at a single spooled job. Initialize clears the previous
 * job's state, records the printer and spooler id, and registers a handler for each of the nine
 * job event types. Reset can also be called alone, and it unsubscribes only while a subscription
 * is active.
 */
using System.Collections.Generic;
using Maestro.Interface;

internal partial class JobEventsMonitor
{
    /// <summary>
    /// Starts monitoring one spooled job: the state is reset and every job event is routed to its handler.
    /// </summary>
    public static void Initialize(string printerName, uint spoolerId)
    {
        // Reset runs first, so a job still subscribed is unsubscribed and the completion state is
        // cleared before the new job's fields are set.
        Reset();
        m_printerName = printerName;
        m_spoolerId = spoolerId;
        m_eventMonitor.ErrorHandler = ErrorHandler;
        m_eventMonitor.SubscribeJobEvents(printerName, spoolerId, new Dictionary<JobEventType, JobEventHandler>
        {
            { JobEventType.Spooled, OnJobSpooled }, { JobEventType.Started, OnJobStarted }, { JobEventType.Sent, OnJobSent },
            { JobEventType.Printed, OnJobPrinted }, { JobEventType.Paused, OnJobPaused }, { JobEventType.Resumed, OnJobResumed },
            { JobEventType.Error, OnJobError }, { JobEventType.Cancelled, OnJobCancelled }, { JobEventType.Completed, OnJobCompleted },
        });
        m_initialized = true;
        // Reset does not clear m_wasInitialized, so it stays true once any job has been
        // initialized.
        m_wasInitialized = true;
    }

    public static void Reset()
    {
        if (m_initialized) UnsubscribeEvents();
        m_completedEvent.Reset();
        m_initialized = false;
        m_completed = false;
        m_lastStatus = string.Empty;
    }
}
