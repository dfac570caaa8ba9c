/*
 * Holds one scale's configuration in a form the XML serializer can write and read, with defaults
 * of no name, units taken from the scale, serial port settings and default protocol settings.
 * GuessWeightUnits adjusts the units to what a protocol's reply patterns can report, and Clone
 * gives a copy whose port and protocol settings can change without touching the original.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Seagull.Scales
{
    /// <summary>
    /// One configured scale: its name, model, protocol, connection and protocol settings.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    public class ScaleDefinition : ICloneable
    {
        public enum ConnectionType
        {
            Serial,
            TcpIp
        }

        private string _scaleName = string.Empty;
        private string _comment = string.Empty;
        private string _scaleModel = string.Empty;
        private string _protocolName;
        /// <summary>
        /// FromScale means the weight's units come from the scale's replies; GuessWeightUnits turns
        /// this into Unknown for protocols whose patterns name no units.
        /// </summary>
        private Weight.WeightUnits _weightUnits = Weight.WeightUnits.FromScale;
        private PortSettings _portSettings = new SerialPortSettings();
        private ProtocolSettings _protocolSettings = new ProtocolSettings();

        [XmlElement("ScaleName")]
        public string ScaleName { get { return _scaleName; } set { _scaleName = value; } }

        [XmlElement("Comment")]
        public string Comment { get { return _comment; } set { _comment = value; } }

        [XmlElement("ScaleModel")]
        public string ScaleModel { get { return _scaleModel; } set { _scaleModel = value; } }

        [XmlElement("ProtocolName")]
        public string ProtocolName { get { return _protocolName; } set { _protocolName = value; } }

        [XmlElement("WeightUnits")]
        public Weight.WeightUnits WeightUnits { get { return _weightUnits; } set { _weightUnits = value; } }

        /// <summary>
        /// The two attributes pick the XML element name from the object's runtime type, so either
        /// subclass is written and read back as itself.
        /// </summary>
        [XmlElement("SerialPortSettings", typeof(SerialPortSettings))]
        [XmlElement("TcpPortSettings", typeof(TcpPortSettings))]
        public PortSettings PortSettings { get { return _portSettings; } set { _portSettings = value; } }

        [XmlElement("ProtocolSettings")]
        public ProtocolSettings ProtocolSettings { get { return _protocolSettings; } set { _protocolSettings = value; } }

        /// <summary>
        /// A protocol whose replies name their units gives FromScale; otherwise units taken from
        /// the scale are no longer possible, and FromScale becomes Unknown until the user picks one.
        /// </summary>
        public void GuessWeightUnits(IScale protocol)
        {
            // With no protocol the units stay as they are.
            if (protocol == null)
                return;
            // The regex is run over the protocol's pattern strings themselves, not over any scale
            // reply.
            Regex unitsRegex = new Regex(Generic.FindUnitsPattern);
            bool repliesNameUnits = (protocol.HasImmediateWeightResponsePattern && unitsRegex.IsMatch(protocol.ImmediateWeightResponsePattern))
                || (protocol.HasStableWeightResponsePattern && unitsRegex.IsMatch(protocol.StableWeightResponsePattern));
            // Three cases: a units-naming pattern sets FromScale even over a unit the user picked;
            // no units and FromScale gives Unknown; no units and a picked unit keeps that unit.
            if (repliesNameUnits)
                WeightUnits = Weight.WeightUnits.FromScale;
            else if (WeightUnits == Weight.WeightUnits.FromScale)
                WeightUnits = Weight.WeightUnits.Unknown;
        }

        /// <summary>
        /// MemberwiseClone already shares the strings and copies the enum; the two settings objects
        /// are cloned so edits to the copy stay in the copy, and a null one stays null.
        /// </summary>
        public object Clone()
        {
            ScaleDefinition clone = (ScaleDefinition)MemberwiseClone();
            if (_portSettings != null)
                clone._portSettings = (PortSettings)_portSettings.Clone();
            if (_protocolSettings != null)
                clone._protocolSettings = (ProtocolSettings)_protocolSettings.Clone();
            return clone;
        }
    }
}
