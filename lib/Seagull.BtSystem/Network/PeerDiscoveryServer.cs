using System.Net;

namespace Seagull.BtSystem.Network
{
    /// <summary>
    /// Answers discovery requests for a service: a datagram naming the service that arrives on
    /// the server port is answered with this machine's name, sent to the client port of the asker.
    /// </summary>
    public class PeerDiscoveryServer : PeerDiscovery
    {
        private readonly string m_serviceName;
        private readonly int m_clientPort;

        public PeerDiscoveryServer(string serviceName, int serverPort, int clientPort)
            : base(serverPort)
        {
            m_serviceName = serviceName;
            m_clientPort = clientPort;
        }

        protected override void OnMessage(string message, IPEndPoint from)
        {
            if (message == m_serviceName)
                Send(Support.Utils.LocalMachineName, new IPEndPoint(from.Address, m_clientPort));
        }
    }
}
