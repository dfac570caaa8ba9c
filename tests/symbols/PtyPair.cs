using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace Seagull.Tests.Symbols
{
    /// <summary>
    /// A pseudo-terminal pair made by socat: what is written to one end is read at the other.
    /// Mono's SerialPort needs LD_PRELOAD=ptyshim.so (tests/scales/ptyshim.c, built by .ci/run) to open a
    /// pseudo-terminal, and it never raises DataReceived; Pump raises it while bytes are waiting,
    /// as the .NET Framework's event thread does. Its ReadExisting waits while nothing is buffered,
    /// so SendStale puts a byte there before SerialPortMonitor.Open drops it.
    /// </summary>
    internal sealed class PtyPair : IDisposable
    {
        private readonly Process _socat;
        private readonly string _dir;
        private volatile bool _stop;

        public PtyPair()
        {
            _dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            PortA = Path.Combine(_dir, "ttyA");
            PortB = Path.Combine(_dir, "ttyB");
            _socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + PortA + " pty,raw,echo=0,link=" + PortB) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(PortA) && File.Exists(PortB)); i++)
                Thread.Sleep(50);
        }

        public string PortA { get; private set; }
        public string PortB { get; private set; }

        /// <summary>Writes raw bytes to the B end, to be read at the A end.</summary>
        public void SendFromB(string text)
        {
            using (FileStream b = new FileStream(PortB, FileMode.Open, FileAccess.Write))
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
                b.Write(bytes, 0, bytes.Length);
            }
        }

        public void SendStale()
        {
            SendFromB("~");
            Thread.Sleep(100);
        }

        public void Pump(object monitor)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            SerialPort port = (SerialPort)monitor.GetType().GetField("_port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monitor);
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);
            Thread t = new Thread(() =>
            {
                while (!_stop)
                {
                    try
                    {
                        if (port.IsOpen && port.BytesToRead > 0)
                            raise.Invoke(port, new[] { args });
                    }
                    catch (Exception) { }
                    Thread.Sleep(5);
                }
            }) { IsBackground = true };
            t.Start();
        }

        public void Dispose()
        {
            _stop = true;
            if (!_socat.HasExited)
                _socat.Kill();
            _socat.WaitForExit(2000);
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}
