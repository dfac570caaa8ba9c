// Stand-in for a weighing scale: answers each poll with a weight frame of the chosen protocol (NCI, Ohaus, or a generic one) for the weight it is given.
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ScaleStandIn
{
    /// <summary>
    /// Protocols: "nci" (poll "W\r", reply "\n12.50kg\r\n00\r\x03"), "ohaus" (immediate "OS\r\n",
    /// stable "1S\r\n" answered once stable, reply "12.50kg\r\n" or "ES\r\n" over capacity) and
    /// "generic" (poll "P\r\n", reply "S N12.50kg T0.00kg\r\n" with S or U for stability; tare
    /// "T\r\n" and clear tare "C\r\n" answered "TA\r\n"/"CA\r\n").
    /// An unstable scale adds up to 2 % of noise to each reading.
    /// </summary>
    public class ScaleSimulator : IDisposable
    {
        private readonly string _protocol;
        private readonly Random _random = new Random();
        private readonly object _sync = new object();
        private TcpListener _listener;
        private SerialPort _serialPort;
        private volatile bool _stopped;

        public ScaleSimulator(string protocol)
        {
            _protocol = protocol.ToLowerInvariant();
            if (_protocol != "nci" && _protocol != "ohaus" && _protocol != "generic")
                throw new ArgumentException("Unknown protocol: " + protocol);
            Unit = "kg";
            Stable = true;
            Capacity = 1000;
        }

        /// <summary>Weight on the platter, in Unit.</summary>
        public double Gross { get; set; }
        /// <summary>Tare held by the scale (generic protocol).</summary>
        public double Tare { get; set; }
        public string Unit { get; set; }
        public bool Stable { get; set; }
        public double Capacity { get; set; }
        /// <summary>The TCP port listened on, once started.</summary>
        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1 (port 0 picks a free one) and serves each client on its own thread.</summary>
        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptClients) { IsBackground = true };
            thread.Start();
        }

        /// <summary>Serves the scale on a serial port, e.g. one end of a socat pseudo-terminal pair.</summary>
        public void StartSerial(string portName)
        {
            _serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            _serialPort.ReadTimeout = 50;
            _serialPort.Open();
            Thread thread = new Thread(() => Serve(_serialPort.BaseStream, _serialPort, null)) { IsBackground = true };
            thread.Start();
        }

        private void AcceptClients()
        {
            try
            {
                while (!_stopped)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    Thread thread = new Thread(() => { using (client) Serve(client.GetStream(), null, client.Client); }) { IsBackground = true };
                    thread.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>Reads what is there (0 when nothing came within 50 ms); -1 once the link is closed.</summary>
        private static int Read(SerialPort serialPort, Socket socket, byte[] buffer)
        {
            try
            {
                if (serialPort != null)
                    return serialPort.Read(buffer, 0, buffer.Length);
                if (!socket.Poll(50000, SelectMode.SelectRead))
                    return 0;
                int count = socket.Receive(buffer);
                return count == 0 ? -1 : count;
            }
            catch (TimeoutException) { return 0; }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return -1;
            }
        }

        private void Serve(Stream stream, SerialPort serialPort, Socket socket)
        {
            StringBuilder received = new StringBuilder();
            byte[] buffer = new byte[256];
            bool stableRequested = false;
            while (!_stopped)
            {
                int count = Read(serialPort, socket, buffer);
                if (count < 0)
                    return;
                received.Append(Encoding.ASCII.GetString(buffer, 0, count));
                string command;
                while ((command = TakeCommand(received)) != null)
                {
                    if (command == "1S")
                        stableRequested = true;
                    else
                        Write(stream, Answer(command));
                }
                if (stableRequested && Stable)
                {
                    stableRequested = false;
                    Write(stream, Answer("1S"));
                }
            }
        }

        /// <summary>Takes one command, ended by CR (and an optional LF), off the front of the text.</summary>
        private static string TakeCommand(StringBuilder received)
        {
            string text = received.ToString();
            int end = text.IndexOf('\r');
            if (end < 0)
                return null;
            int length = end + 1 < text.Length && text[end + 1] == '\n' ? end + 2 : end + 1;
            received.Remove(0, length);
            return text.Substring(0, end).Trim();
        }

        private static void Write(Stream stream, string reply)
        {
            if (reply == null)
                return;
            byte[] bytes = Encoding.ASCII.GetBytes(reply);
            try
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) { }
        }

        /// <summary>The reply to one command, or null for a command the protocol does not know.</summary>
        public string Answer(string command)
        {
            lock (_sync)
            {
                double gross = Reading();
                double net = gross - Tare;
                string unit = Unit;
                bool over = gross > Capacity;
                switch (_protocol)
                {
                    case "nci":
                        if (command != "W")
                            return null;
                        string weight = over ? "^^^^^^" : Format(Math.Abs(net)) + (unit == "g" ? " g" : unit);
                        return "\n" + weight + "\r\n" + (Stable ? "00" : "10") + "\r\x03";
                    case "ohaus":
                        if (command != "OS" && command != "1S")
                            return null;
                        return over ? "ES\r\n" : Format(net) + unit + "\r\n";
                    default:
                        if (command == "T")
                        {
                            Tare = Gross;
                            return "TA\r\n";
                        }
                        if (command == "C")
                        {
                            Tare = 0;
                            return "CA\r\n";
                        }
                        if (command != "P")
                            return null;
                        return (Stable ? "S" : "U") + " N" + Format(net) + unit + " T" + Format(Tare) + unit + "\r\n";
                }
            }
        }

        private double Reading()
        {
            return Stable ? Gross : Gross + (_random.NextDouble() * 2 - 1) * 0.02 * Math.Max(1.0, Math.Abs(Gross));
        }

        private static string Format(double value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            _stopped = true;
            if (_listener != null)
                _listener.Stop();
            if (_serialPort != null)
                _serialPort.Close();
        }
    }
}
