using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Part of the event XML document.
    /// </summary>
    [Serializable]
    public class EventComputerItemAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
