/*
 * Describes one inventory item in an event document. XmlSerializer writes each quantity only when
 * its Specified flag is true, and sets that flag when reading finds the element.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Part of the event XML document.
    /// </summary>
    [Serializable]
    public class EventComputerItem
    {
        public Guid Guid { get; set; }
        public string Type { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string PartNumber { get; set; }
        public string Notes { get; set; }
        public int QuantityDelta { get; set; }
        [XmlIgnore] public bool QuantityDeltaSpecified { get; set; }
        public int TotalQuantity { get; set; }
        [XmlIgnore] public bool TotalQuantitySpecified { get; set; }
        /// <summary>
        /// Serialized as repeated Attribute elements directly inside the item, with no wrapping
        /// element.
        /// </summary>
        [XmlElement("Attribute")] public EventComputerItemAttribute[] Attributes { get; set; }
    }
}
