/*
 * Job-event plumbing between the print spooler and its listeners. EventMonitor keeps one handler
 * table per printer and job id. Raise finds the table for the event's job and calls the handler
 * for that event type, and RaiseError passes errors to the single ErrorHandler.
 */
using System;
using System.Collections.Generic;

namespace Maestro.Interface
{
    public enum ErrorType { Unknown, ConnectionLost, OutOfDiskSpace, PermissionDenied, TransferFailed }

    public class ErrorInfo
    {
        public ErrorType Type;
        public ErrorInfo(ErrorType type) { Type = type; }
    }

    public class JobEventInfo
    {
        public string PrinterName;
        public uint JobId;
        public uint PagesPrinted;
    }

    public class PrinterEventInfo : JobEventInfo
    {
        public string PrinterStatus;
    }

    public delegate void JobEventHandler(JobEventInfo eventInfo);
    public delegate void ErrorEventHandler(ErrorInfo errorInfo);

    public enum JobEventType { Spooled, Started, Sent, Printed, Paused, Resumed, Error, Cancelled, Completed }

    /// <summary>
    /// Keeps the handlers subscribed per printer job; the print spooler raises the events through Raise.
    /// </summary>
    public class EventMonitor
    {
        readonly Dictionary<string, Dictionary<JobEventType, JobEventHandler>> subscriptions = new Dictionary<string, Dictionary<JobEventType, JobEventHandler>>();

        public ErrorEventHandler ErrorHandler { get; set; }

        /// <summary>
        /// Printer "P1" with job 42 gives the key "P1|42".
        /// </summary>
        static string Key(string printerName, uint jobId) => printerName + "|" + jobId;

        public void SubscribeJobEvents(string printerName, uint jobId, Dictionary<JobEventType, JobEventHandler> handlers)
        {
            // Subscribing again for the same printer and job replaces the whole earlier handler
            // table.
            lock (subscriptions) subscriptions[Key(printerName, jobId)] = handlers;
        }

        public void UnsubscribeJobEvents(string printerName, uint jobId)
        {
            lock (subscriptions) subscriptions.Remove(Key(printerName, jobId));
        }

        public void Raise(JobEventType type, JobEventInfo info)
        {
            Dictionary<JobEventType, JobEventHandler> handlers;
            // Only the lookup holds the lock. The handler runs outside it, so a handler can
            // subscribe or unsubscribe without blocking on the lock.
            lock (subscriptions) subscriptions.TryGetValue(Key(info.PrinterName, info.JobId), out handlers);
            // Events for a job with no subscription, or for a type missing from its table, are
            // dropped without notice.
            if (handlers != null && handlers.TryGetValue(type, out var handler)) handler(info);
        }

        /// <summary>
        /// When no ErrorHandler is set, the error is dropped.
        /// </summary>
        public void RaiseError(ErrorInfo error) => ErrorHandler?.Invoke(error);
    }
}
