/*
 * Declares the time-span choices and five XPO classes that map database views of logged
 * application, security, printer, inventory and spooler events. Each class is keyed by an integer
 * identifier and carries a UTC time.
 */
using System;
using DevExpress.Xpo;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>The periods that the viewer's time-span selector limits the rows to.</summary>
    public enum TimeSpans
    {
        /// <summary>
        /// All is 0, so a default TimeSpans value is All; the other periods follow as 1 to 3.
        /// </summary>
        All = 0,
        Today,
        LastWeek,
        LastMonth
    }





    /// <summary>An application message (view LogMessage).</summary>
    [Persistent("LogMessage")]
    public class LogMessage : XPLiteObject
    {
        /// <summary>
        /// XPLiteObject adds no OID or optimistic-locking column, so the class maps the view's
        /// columns as they are, with the [Key] property as identity; XPO creates loaded rows
        /// through this Session constructor.
        /// </summary>
        public LogMessage(Session session) : base(session) { }
        [Key] public int MessageEventID { get; set; }
        public string Application { get; set; }
        public string Computer { get; set; }
        public int Number { get; set; }
        public string Severity { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }
        public string Response { get; set; }
        public DateTime EventTimeUTC { get; set; }
    }

    /// <summary>A permission check (view SecurityEvent).</summary>
    [Persistent("SecurityEvent")]
    public class SecurityEvent : XPLiteObject
    {
        public SecurityEvent(Session session) : base(session) { }
        [Key] public int SecurityEventID { get; set; }
        /// <summary>
        /// Application and Permission are plain integers here, not references, so criteria compare
        /// them as numbers.
        /// </summary>
        public int Application { get; set; }
        public int Permission { get; set; }
        public string UserName { get; set; }
        public string Computer { get; set; }
        public string EventType { get; set; }
        public bool Denied { get; set; }
        public DateTime EventTimeUTC { get; set; }
    }

    /// <summary>A printer-monitor event (view PrinterEvent).</summary>
    [Persistent("PrinterEvent")]
    public class PrinterEvent : XPLiteObject
    {
        public PrinterEvent(Session session) : base(session) { }
        [Key] public int Id { get; set; }
        public string Computer { get; set; }
        public string Printer { get; set; }
        public string Severity { get; set; }
        public string Category { get; set; }
        public string Message { get; set; }
        public string PrinterState { get; set; }
        /// <summary>
        /// PrintJobId is a plain number rather than a reference to a print job object, so linking
        /// it to a job takes criteria on that number.
        /// </summary>
        public int PrintJobId { get; set; }
        public DateTime EventTimeUTC { get; set; }
    }

    /// <summary>An inventory event (view InventoryEvent).</summary>
    [Persistent("InventoryEvent")]
    public class InventoryEvent : XPLiteObject
    {
        public InventoryEvent(Session session) : base(session) { }
        [Key] public int Id { get; set; }
        public string Computer { get; set; }
        public string UserName { get; set; }
        public string Severity { get; set; }
        public string Message { get; set; }
        public string ItemType { get; set; }
        public string Description { get; set; }
        public string PartNumber { get; set; }
        public int QuantityDelta { get; set; }
        public int TotalQuantity { get; set; }
        public int ItemId { get; set; }
        public DateTime EventTimeUTC { get; set; }
    }

    /// <summary>A spooler job seen by the printer monitor (view MaestroJob).</summary>
    [Persistent("MaestroJob")]
    public class MaestroJob : XPLiteObject
    {
        public MaestroJob(Session session) : base(session) { }
        [Key] public int Id { get; set; }
        public string Computer { get; set; }
        public string Printer { get; set; }
        public string UserName { get; set; }
        public string Client { get; set; }
        public string Document { get; set; }
        public int TotalPages { get; set; }
        public int PrintedPages { get; set; }
        public int NumberOfErrors { get; set; }
        public int NumberOfWarnings { get; set; }
        /// <summary>
        /// JobState is stored as text here, unlike the numeric state keys of the logged print jobs.
        /// </summary>
        public string JobState { get; set; }
        /// <summary>
        /// This class is stamped with CreatedTimeUTC rather than EventTimeUTC, so a time-span
        /// criteria on it must name that field.
        /// </summary>
        public DateTime CreatedTimeUTC { get; set; }
    }
}

