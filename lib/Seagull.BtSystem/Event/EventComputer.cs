/*
 * Holds one computer's part of an event document for XML serialization: its name, domain or
 * workgroup, user and message, with an optional printer and inventory item.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Part of the event XML document.
    /// </summary>
    [Serializable]
    public class EventComputer
    {
        public string Name { get; set; }
        public string DnsDomain { get; set; }
        public string Workgroup { get; set; }
        public string User { get; set; }
        public string Message { get; set; }
        public EventComputerPrinter Printer { get; set; }
        public EventComputerItem InventoryItem { get; set; }
    }
}
