/*
 * Start binds one UDP socket to the listen port on all local addresses, then runs Listen on a
 * background thread that decodes each datagram as UTF-8 and passes it to the subclass's OnMessage.
 * Stop ends the loop through the shared m_udp field. Send uses its own short-lived client, so
 * replies leave from a port the system picks, not the listen port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Seagull.BtSystem.Network
{
    /// <summary>
    /// A UDP endpoint of the peer discovery protocol: it listens on one port on a background
    /// thread and hands each datagram to OnMessage.
    /// </summary>
    public abstract class PeerDiscovery
    {
        private readonly int m_listenPort;
        private UdpClient m_udp;
        private Thread m_thread;

        protected PeerDiscovery(int listenPort)
        {
            m_listenPort = listenPort;
        }

        public void Start()
        {
            if (m_udp != null)
                return;
            UdpClient udp = new UdpClient();
            // Set before Bind so the port can be bound even while another socket already holds it.
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(IPAddress.Any, m_listenPort));
            udp.EnableBroadcast = true;
            m_udp = udp;
            m_thread = new Thread(Listen);
            m_thread.IsBackground = true;
            m_thread.Name = GetType().Name;
            m_thread.Start();
        }

        public void Stop()
        {
            UdpClient udp = m_udp;
            // Cleared before Close so Listen's m_udp == udp test fails; whichever exception the
            // blocked Receive then throws, the loop ends.
            m_udp = null;
            if (udp != null)
                udp.Close();
            // No join when Stop runs on the listener thread itself, as from OnMessage, which would
            // wait on itself; otherwise waits at most two seconds.
            if (m_thread != null && m_thread != Thread.CurrentThread)
                m_thread.Join(2000);
            m_thread = null;
        }

        protected void Send(string message, IPEndPoint to)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            using (UdpClient udp = new UdpClient())
            {
                udp.EnableBroadcast = true;
                udp.Send(bytes, bytes.Length, to);
            }
        }

        protected abstract void OnMessage(string message, IPEndPoint from);

        private void Listen()
        {
            UdpClient udp = m_udp;
            while (udp != null && m_udp == udp)
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] bytes = udp.Receive(ref from);
                    OnMessage(Encoding.UTF8.GetString(bytes), from);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
            }
        }
    }
}
