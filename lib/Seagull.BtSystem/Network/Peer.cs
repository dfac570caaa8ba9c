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
    }
}
