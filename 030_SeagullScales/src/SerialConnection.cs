/*
 * Opens a serial port from SerialPortSettings and starts a background thread that reads it in a
 * loop, raising DataReceived on that thread for each non-empty read. Open, close and send all take
 * one lock, so a send never meets a port being replaced. Closing ends the reader: the flag stops
 * the loop after its next timeout, and the closed port makes a pending read throw.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Seagull.Scales
{
    /// <summary>
    /// Connects to a scale over a serial port and raises DataReceived from a background thread
    /// for every chunk of bytes read from the port.
    /// </summary>
    public class SerialConnection : IScaleConnection
    {
        private SerialPort _port;
        /// <summary>
        /// Written under the lock but read by the reader thread without it, so it is volatile.
        /// </summary>
        private volatile bool _stopReading;
        private readonly object _portSyncObject = new object();

        public event EventHandler<ScaleDataReceivedEventArgs> DataReceived;

        public void OpenConnection(PortSettings settings)
        {
            // Any settings that are not SerialPortSettings throw InvalidCastException here.
            SerialPortSettings serialSettings = (SerialPortSettings)settings;
            lock (_portSyncObject)
            {
                // Reopening first closes the old port; that close is what ends the old reader,
                // since its next read throws.
                CloseConnection();
                _port = new SerialPort(serialSettings.PortName, serialSettings.BaudRate, serialSettings.Parity,
                                       serialSettings.DataBits, serialSettings.StopBits);
                _port.Handshake = serialSettings.Handshake;
                // With a 200 ms timeout a read with no data returns by TimeoutException, letting
                // the loop recheck the stop flag at least that often.
                _port.ReadTimeout = 200;
                _port.Open();
                // Reset only after the new port is open, so the new reader does not stop at once.
                _stopReading = false;
                Thread readThread = new Thread(ReadData);
                readThread.IsBackground = true;
                // The thread gets the port as its own reference, so it keeps reading that port
                // even after _port is replaced or set to null.
                readThread.Start(_port);
            }
        }

        public void CloseConnection()
        {
            lock (_portSyncObject)
            {
                _stopReading = true;
                if (_port != null)
                {
                    _port.Close();
                    _port = null;
                }
            }
        }

        /// <summary>
        /// Does nothing when no port is open.
        /// </summary>
        public void Send(byte[] data, int startIndex, int count)
        {
            lock (_portSyncObject)
            {
                if (_port != null)
                    _port.Write(data, startIndex, count);
            }
        }

        private void ReadData(object state)
        {
            SerialPort port = (SerialPort)state;
            byte[] buffer = new byte[4096];
            while (!_stopReading)
            {
                int count;
                try
                {
                    count = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    // No data in 200 ms: loop again and recheck the stop flag.
                    continue;
                }
                catch (Exception e) when (e is IOException || e is InvalidOperationException || e is ObjectDisposedException)
                {
                    // The port was closed or failed; the thread ends and no event reports it.
                    break;
                }
                // Copied to a local so an unsubscribe between the null check and the call cannot
                // leave a null handler.
                EventHandler<ScaleDataReceivedEventArgs> handler = DataReceived;
                if (count > 0 && handler != null)
                    handler(this, new ScaleDataReceivedEventArgs(buffer, count));
            }
        }
    }
}
