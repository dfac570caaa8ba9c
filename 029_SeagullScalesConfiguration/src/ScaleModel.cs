/*
 * Describes a scale model for XML storage: its name, manufacturer and earlier names, the protocols
 * it supports and the defaults given to a new scale of this model. The list setters turn null into
 * an empty list, so both lists stay non-null after deserialization or assignment. Clone gives an
 * independent copy: it copies the lists and clones the settings objects, while strings and enum
 * values are shared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// A kind of scale: its maker, the protocols it speaks and the defaults given to a new scale
    /// of this model.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ScaleModel : ICloneable
    {
        private string _name = string.Empty;
        private string _manufacturerName = string.Empty;
        private List<string> _supportedProtocols = new List<string>();
        private List<string> _oldNames = new List<string>();

        public string Name { get { return _name; } set { _name = value; } }

        public string ManufacturerName { get { return _manufacturerName; } set { _manufacturerName = value; } }

        /// <summary>Earlier names of the model; scales saved under them still find it.</summary>
        [XmlArrayItem("OldName")]
        public List<string> OldNames { get { return _oldNames; } set { _oldNames = value ?? new List<string>(); } }

        [XmlArrayItem("Protocol")]
        public List<string> SupportedProtocols { get { return _supportedProtocols; } set { _supportedProtocols = value ?? new List<string>(); } }

        public string DefaultProtocol { get; set; }

        public ScaleDefinition.ConnectionType DefaultConnectionType { get; set; }

        public SerialPortSettings DefaultSerialPortSettings { get; set; }

        public TcpPortSettings DefaultTcpIpPortSettings { get; set; }

        /// <summary>
        /// Starts as a default instance, unlike the two port settings, which stay null until set;
        /// Clone therefore checks all three for null.
        /// </summary>
        public ProtocolSettings DefaultProtocolSettings { get; set; } = new ProtocolSettings();

        /// <summary>Built-in models come from the resources and are not written back.</summary>
        [XmlIgnore]
        public bool BuiltIn { get; set; }

        public object Clone()
        {
            // MemberwiseClone copies only references, so the lists and settings objects below must
            // be replaced, or edits to either copy would show in the other.
            ScaleModel clone = (ScaleModel)MemberwiseClone();
            clone._supportedProtocols = new List<string>(_supportedProtocols);
            clone._oldNames = new List<string>(_oldNames);
            // A model with no default port settings keeps null in the clone.
            if (DefaultSerialPortSettings != null)
                clone.DefaultSerialPortSettings = (SerialPortSettings)DefaultSerialPortSettings.Clone();
            if (DefaultTcpIpPortSettings != null)
                clone.DefaultTcpIpPortSettings = (TcpPortSettings)DefaultTcpIpPortSettings.Clone();
            if (DefaultProtocolSettings != null)
                clone.DefaultProtocolSettings = (ProtocolSettings)DefaultProtocolSettings.Clone();
            return clone;
        }
    }
}
