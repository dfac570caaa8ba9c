/*
 * Serial port settings for a scale connection, defaulting to 9600 baud, 8 data bits, no parity,
 * one stop bit and XOn/XOff handshaking. Each setter marks the settings modified only when the
 * value actually changes.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO.Ports;

namespace Seagull.Scales
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    public sealed class SerialPortSettings : PortSettings
    {
        private int _baudRate = 9600;
        private int _dataBits = 8;
        private Parity _parity = System.IO.Ports.Parity.None;
        private StopBits _stopBits = System.IO.Ports.StopBits.One;
        private Handshake _handshake = System.IO.Ports.Handshake.XOnXOff;

        /// <summary>
        /// XML deserialization needs this parameterless constructor; it names COM1 as the port.
        /// </summary>
        public SerialPortSettings()
        {
            PortName = "COM1";
        }

        /// <summary>
        /// Only the port name is set, so the line settings keep their defaults.
        /// </summary>
        public SerialPortSettings(string portName)
        {
            PortName = portName;
        }

        /// <summary>
        /// The fields are written directly, so a fully specified object starts with IsModified
        /// false.
        /// </summary>
        public SerialPortSettings(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits, Handshake handshake)
        {
            PortName = portName;
            _baudRate = baudRate;
            _dataBits = dataBits;
            _parity = parity;
            _stopBits = stopBits;
            _handshake = handshake;
        }

        [XmlElement("BaudRate")]
        public int BaudRate
        {
            get { return _baudRate; }
            set
            {
                // Comparing first keeps IsModified false when the same value is assigned again.
                if (_baudRate != value)
                {
                    _baudRate = value;
                    IsModified = true;
                }
            }
        }

        [XmlElement("DataBits")]
        public int DataBits
        {
            get { return _dataBits; }
            set
            {
                if (_dataBits != value)
                {
                    _dataBits = value;
                    IsModified = true;
                }
            }
        }

        [XmlElement("Parity")]
        public Parity Parity
        {
            get { return _parity; }
            set
            {
                if (_parity != value)
                {
                    _parity = value;
                    IsModified = true;
                }
            }
        }

        [XmlElement("StopBits")]
        public StopBits StopBits
        {
            get { return _stopBits; }
            set
            {
                if (_stopBits != value)
                {
                    _stopBits = value;
                    IsModified = true;
                }
            }
        }

        [XmlElement("Handshake")]
        public Handshake Handshake
        {
            get { return _handshake; }
            set
            {
                if (_handshake != value)
                {
                    _handshake = value;
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Returns a shallow copy without clearing IsModified, so the copy keeps the source's flag,
        /// unlike the base Clone.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
