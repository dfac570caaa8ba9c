/*
 * Tracks the status of a print job through static state that every instance of the class shares.
 * Job event handlers set LastStatus to a fixed literal. They set LastStatusDescription to a
 * localized string fetched by resource id, or to the printer status for job errors. Completion and
 * cancellation go through FinalizeJob, and monitor errors go through ErrorHandler. Both paths
 * signal CompletedEvent, unsubscribe from m_eventMonitor, detach the error handler and clear
 * m_initialized, so a caller can wait on the event and then read the status properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using Maestro.Interface;

internal partial class JobEventsMonitor : IDisposable
{
    unsafe public JobEventsMonitor()
    {
    }
    /// <summary>
    /// One monitor serves all instances; FinalizeJob, ErrorHandler and UnsubscribeEvents all
    /// unsubscribe through it with the stored printer name and spooler id.
    /// </summary>
    private static unsafe EventMonitor m_eventMonitor = new EventMonitor();
    /// <summary>
    /// ManualReset, so once Set the event stays signaled for every waiter until it is reset.
    /// </summary>
    private static EventWaitHandle m_completedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
    private static bool m_initialized = false;
    private static bool m_wasInitialized = false;
    private static bool m_completed = false;
    private static uint m_spoolerId = 0;
    private static string m_printerName = null;
    /// <summary>
    /// Starts empty and changes only when one of the handlers below runs.
    /// </summary>
    private static string m_lastStatus = String.Empty;
    private static string m_lastStatusDescription;
    private static int m_printedPages;

    /// <summary>
    /// The initial description comes from string resource 34149, the same one ErrorHandler uses for
    /// ErrorType.Unknown.
    /// </summary>
    static unsafe JobEventsMonitor()
    {
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34149))));
    }

    private static unsafe void FinalizeJob(JobEventInfo eventInfo)
    {
        // Once teardown has cleared m_initialized this guard turns FinalizeJob into a no-op, so a
        // second completion or cancellation event does nothing.
        if (IsInitialized())
        {
            XMLReturnPrintDataSingleton* b = Module1.krr();
            // The page count is handed on only when Module1.krr returns an object and Module1.krq
            // accepts it; PagesPrinted is cast to int on the way.
            if (b != null && Module1.krq(b))
            {
                Module1.krp(b, 0, (int)eventInfo.PagesPrinted);
            }
            m_completedEvent.Set();
            m_eventMonitor.UnsubscribeJobEvents(m_printerName, m_spoolerId);
            m_eventMonitor.ErrorHandler = null;
            m_initialized = false;
        }
    }

    static void OnJobCompleted(JobEventInfo eventInfo)
    {
        // Set even when the monitor is not initialized; OnJobCancelled does not set it, so a
        // cancelled job leaves IsCompleted unchanged.
        m_completed = true;
        FinalizeJob(eventInfo);
    }
    private static unsafe void OnJobCancelled(JobEventInfo eventInfo)
    {
        m_lastStatus = "Cancelled";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34151))));

        FinalizeJob(eventInfo);

    }
    /// <summary>
    /// Started, sent, printed, paused, resumed and spooled events only update the two status fields
    /// and leave the subscription in place.
    /// </summary>
    private static unsafe void OnJobStarted(JobEventInfo eventInfo)
    {
        m_lastStatus = "Sending";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34152))));

    }
    private static unsafe void OnJobSent(JobEventInfo eventInfo)
    {
        m_lastStatus = "Sent";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34153))));

    }
    private static unsafe void OnJobPrinted(JobEventInfo eventInfo)
    {
        m_lastStatus = "Sent (Printing Verified)";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34154))));

    }
    private static unsafe void OnJobPaused(JobEventInfo eventInfo)
    {
        m_lastStatus = "Paused";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34155))));

    }
    private static unsafe void OnJobResumed(JobEventInfo eventInfo)
    {
        m_lastStatus = "Resumed";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34156))));

    }
    private static void OnJobError(JobEventInfo eventInfo)
    {
        m_lastStatus = "Error";
        // The event object must be a PrinterEventInfo, since the explicit cast throws
        // InvalidCastException otherwise; its printer status text replaces the resource string.
        m_lastStatusDescription = ((PrinterEventInfo)eventInfo).PrinterStatus;
    }
    private static unsafe void OnJobSpooled(JobEventInfo eventInfo)
    {
        m_lastStatus = "Queued";
        m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34157))));

    }
    /// <summary>
    /// Runs the same teardown as FinalizeJob but skips the IsInitialized check, does not set
    /// m_completed and does not report printed pages. Each listed ErrorType picks its own resource
    /// string; any other value trips Debug.Assert in debug builds and keeps the previous
    /// description.
    /// </summary>
    unsafe static private void ErrorHandler(ErrorInfo errorInfo)
    {
        m_lastStatus = "Unknown";
        if (errorInfo.Type == ErrorType.ConnectionLost)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34158))));

        }
        else if (errorInfo.Type == ErrorType.OutOfDiskSpace)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34161))));
        }
        else if (errorInfo.Type == ErrorType.PermissionDenied)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34160))));
        }
        else if (errorInfo.Type == ErrorType.TransferFailed)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34159))));
        }
        else if (errorInfo.Type == ErrorType.Unknown)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new System.IntPtr(Module1.jng((ATL.ba*)Module1.GetString(34149))));
        }
        else
        {
            System.Diagnostics.Debug.Assert(false);
        }
        m_completedEvent.Set();
        m_eventMonitor.UnsubscribeJobEvents(m_printerName, m_spoolerId);

        m_eventMonitor.ErrorHandler = null;
        m_initialized = false;
    }
    /// <summary>
    /// Unsubscribes and detaches the error handler but, unlike the two teardown paths, neither
    /// signals CompletedEvent nor clears m_initialized.
    /// </summary>
    private static void UnsubscribeEvents()
    {
        m_eventMonitor.UnsubscribeJobEvents(m_printerName, m_spoolerId);
        m_eventMonitor.ErrorHandler = null;
    }
    public static unsafe EventWaitHandle CompletedEvent
    {
        get
        {
            return m_completedEvent;
        }
    }

    public static string LastStatus
    {
        get
        {
            return m_lastStatus;
        }
    }

    public static string LastStatusDescription
    {
        get
        {
            return m_lastStatusDescription;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool IsInitialized()
    {
        return m_initialized;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool WasInitialized()
    {
        return m_wasInitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool IsCompleted()
    {
        return m_completed;
    }

    /// <summary>
    /// Reads a null-terminated UTF-16 string from the pointer, where a null pointer yields a null
    /// name, then leaves all the work to the string overload of Initialize.
    /// </summary>
    public static unsafe void Initialize(char* printerName, uint spoolerId)
    {
        string prntName = Marshal.PtrToStringUni(new System.IntPtr(printerName));
        Initialize(prntName, spoolerId);
    }


    /// <summary>
    /// Only explicit disposal while initialized unsubscribes, and m_initialized stays set; because
    /// the state is static, disposing one instance affects every instance.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_eventMonitor != null)
            {
                if (IsInitialized())
                {
                    UnsubscribeEvents();
                }
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
