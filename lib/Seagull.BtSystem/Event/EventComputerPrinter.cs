/*
 * Describes a printer in an event document: its identity, status text and, optionally, one print
 * job nested as a child element.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Part of the event XML document.
    /// </summary>
    [Serializable]
    public class EventComputerPrinter
    {
        public string Name { get; set; }
        public string Model { get; set; }
        public string Port { get; set; }
        public string Comment { get; set; }
        public string Status { get; set; }
        public EventComputerPrinterJob Job { get; set; }
    }
}
