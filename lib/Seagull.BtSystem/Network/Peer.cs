using System;

namespace Seagull.BtSystem.Network
{
    /// <summary>
    /// A machine that runs the system database service.
    /// </summary>
    [Serializable]
    public class Peer
    {
        string _name;

        public Peer(string name)
        {
            _name = name;
        }

        /// <summary>A peer with its DNS domain or workgroup and the address it was found at (may be null).</summary>
        public Peer(string name, string domain, bool partOfDomain, string address) : this(name)
        {
            Domain = domain;
            PartOfDomain = partOfDomain;
            Address = address;
        }

        public string Domain { get; private set; }
        public bool PartOfDomain { get; private set; }
        public string Address { get; private set; }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>The peer's fully qualified DNS name, or its name when it can't be resolved.</summary>
        public string GetFullName()
        {
            try
            {
                return System.Net.Dns.GetHostEntry(_name).HostName;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return _name;
            }
        }
    }
}
