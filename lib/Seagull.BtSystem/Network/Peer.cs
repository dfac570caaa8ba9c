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
