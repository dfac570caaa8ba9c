using Seagull.BtSystem.Client;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Where clients reach the system data service over IPC, and how long they wait for it.
    /// </summary>
    public class Settings
    {
        public string IpcPortDataService { get { return ServerStatelessConnection.LocalPortName; } }

        public string DataServiceSingleton { get { return ServerStatelessConnection.ObjectUri; } }

        /// <summary>
        /// Milliseconds a client waits to connect before giving up.
        /// </summary>
        public int IpcChannelConnectionTimeout { get { return 5000; } }
    }
}
