/*
 * TCP endpoint settings for a scale connection: a host name or address and a port, with PortName
 * fixed to a constant label. Setters mark the settings modified only on a real change, and Clone
 * returns a shallow copy that keeps IsModified.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using System.Net;
using System.Net.Sockets;

namespace Seagull.Scales
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    public sealed class TcpPortSettings : PortSettings
    {
        public const string TcpPortName = "TCP/IP";
        public const int DefaultTcpPort = 7979;
        /// <summary>
        /// Each new instance defaults to this machine's host name in upper case, resolved by
        /// Dns.GetHostName at construction.
        /// </summary>
        private string _hostNameOrIpAddress = Dns.GetHostName().ToUpperInvariant();
        private int _portNumber = DefaultTcpPort;

        public TcpPortSettings()
        {
            PortName = TcpPortName;
        }

        [XmlElement("HostNameOrIpAddress")]
        public string HostNameOrIpAddress
        {
            get { return _hostNameOrIpAddress; }
            set
            {
                if (_hostNameOrIpAddress != value)
                {
                    _hostNameOrIpAddress = value;
                    IsModified = true;
                }
            }
        }

        [XmlElement("PortNumber")]
        public int PortNumber
        {
            get { return _portNumber; }
            set
            {
                if (_portNumber != value)
                {
                    _portNumber = value;
                    IsModified = true;
                }
            }
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
