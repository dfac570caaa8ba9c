/*
 * Describes one print job in an event document for XmlSerializer. The four counters paired with an
 * XmlIgnore Specified flag are written only when that flag is true, so a zero count and an absent
 * count stay distinct. The other numbers and times have no such flag and are written even when
 * left at their defaults.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Part of the event XML document.
    /// </summary>
    [Serializable]
    public class EventComputerPrinterJob
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string Status { get; set; }
        public string User { get; set; }
        public string Computer { get; set; }
        public string Document { get; set; }
        public string DataType { get; set; }
        public string NotifyUser { get; set; }
        public string PrintProcessor { get; set; }
        public int Size { get; set; }
        public int TotalPages { get; set; }
        [XmlIgnore] public bool TotalPagesSpecified { get; set; }
        public int PrintedPages { get; set; }
        [XmlIgnore] public bool PrintedPagesSpecified { get; set; }
        public int NumberOfErrors { get; set; }
        [XmlIgnore] public bool NumberOfErrorsSpecified { get; set; }
        public int NumberOfWarnings { get; set; }
        [XmlIgnore] public bool NumberOfWarningsSpecified { get; set; }
        public int SchedulePriority { get; set; }
        /// <summary>
        /// Unset DateTime members hold DateTime.MinValue, and that value is serialized like any
        /// other.
        /// </summary>
        public DateTime ScheduleStartTime { get; set; }
        public DateTime ScheduleUntilTime { get; set; }
        public DateTime SubmittedTime { get; set; }
    }
}
