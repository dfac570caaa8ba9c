/*
 * Watches a serial port, collects received text and raises OnTrigger with that text when the rule
 * in MonitorType is met: a character count, an ending sequence, every character, or an idle gap
 * timed by a one-shot timer. Open hooks the port's data-received event to OnSerialDataReceived,
 * which appends characters one at a time and decides whether to fire. FireTriggerEvent hands the
 * buffer to the handler and then empties it. A static pool maps IntPtr keys to instances so they
 * can be looked up again by key.
 */
using System;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Collections.Generic;

namespace Commander.Managed
{
    public class SerialPortMonitor
    {
        public delegate void OnTriggerEventHandler(object sender, SerialPortMonitorTriggerEventArgs args);

        /// <summary>
        /// Pool key for this instance; changing it through the key property does not move an entry
        /// already in the pool, because AddToObjectPool and RemoveFromObjectPool both use the
        /// current value.
        /// </summary>
        private IntPtr _key;
        private SerialPort _port;
        private System.Text.Encoding _encoding;
        private SerialPortMonitorType _type;
        /// <summary>
        /// Text received since the last trigger; it is locked on itself because the port's event
        /// thread and the timer callback both read and clear it.
        /// </summary>
        private StringBuilder _receivedString;
        private Timer _timer;

        public OnTriggerEventHandler OnTrigger;

        /// <summary>
        /// Shared by every instance and locked on each access, since registrations and lookups may
        /// come from different threads.
        /// </summary>
        private static Dictionary<IntPtr, SerialPortMonitor> _objectPool =
            new Dictionary<IntPtr, SerialPortMonitor>();
        public static string[] GetPortNames() {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Probes a port by opening and closing it; any SystemException from either call, such as a
        /// busy or missing port, yields false.
        /// </summary>
        public static bool IsAvailable(string portName) {
            SerialPort port = new SerialPort(portName);
            try {
                port.Open();
                port.Close();
                return true;
            }
            catch (System.SystemException) { }
            return false;
        }

        public static SerialPortMonitor GetItemFromObjectPool(IntPtr key) {
            SerialPortMonitor theObj;
            lock (_objectPool) {
                // A key that is not registered gives null rather than an exception.
                theObj = _objectPool.ContainsKey(key) ? _objectPool[key] : null;
            }
            return theObj;
        }

        public SerialPortMonitor(IntPtr key) {
            _key = key;
            _port = new SerialPort();
            _type = new SerialPortMonitorType();
            _receivedString = new StringBuilder();
        }
       
        public SerialPortMonitor(IntPtr key, bool addToPool) {
            _key = key;
            _port = new SerialPort();
            _type = new SerialPortMonitorType(); 
            _receivedString = new StringBuilder();
            if (addToPool) {
                lock(_objectPool) {
                    // Assigning through the indexer replaces any monitor already registered under
                    // the same key instead of throwing.
                    _objectPool[key] = this;
                }
            }
        }

        public IntPtr key {
            get { return _key; }
            set { _key = value; }
        }
        public int EncodingCodePage {
            // Reports 0 while no encoding has been set; the chosen encoding is copied to the port
            // only in Open, so setting it on an open port takes effect at the next Open.
            get { return (_encoding == null) ? 0 : _encoding.CodePage; }
            set { _encoding = System.Text.Encoding.GetEncoding(value); }
        }

        public bool Isopened {
            get { return _port.IsOpen; }
        }
        public SerialPortMonitorType MonitorType {
            get {
                SerialPortMonitorType ret;
                lock (_type) {
                    ret = _type;
                }
                return ret;
            }
            set {
                lock (_type) {
                    _type = value;
                }
            }
        }
        public string PortName {
            get { return _port.PortName; }
            set { _port.PortName = value; }
        }
        public int BaudRate {
            get { return _port.BaudRate; }
            set { _port.BaudRate = value; }
        }
        public Parity Parity {
            get { return _port.Parity; }
            set { _port.Parity = value; }
        }
        public int DataBits {
            get { return _port.DataBits; }
            set { _port.DataBits = value; }
        }
        public StopBits StopBits {
            get { return _port.StopBits; }
            set { _port.StopBits = value; }
        }
        public Handshake Handshake {
            get { return _port.Handshake; }
            set { _port.Handshake = value; }
        }

        public void AddToObjectPool() {
            lock (_objectPool) {
                _objectPool[_key] = this;
            }
        }

        public void RemoveFromObjectPool() {
            lock (_objectPool) {
                _objectPool.Remove(_key);
            }
        }

        public bool Open() {

            // Reopening closes first, which also disposes any idle timer.
            if (Isopened)
                Close();

			_port.Open();
			// Discards input the driver had already buffered and clears leftover text, so the
			// first trigger carries only data that arrives after this call.
			_port.ReadExisting();
			_receivedString.Length = 0;
			_port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(OnSerialDataReceived);
			if (_encoding != null)
				_port.Encoding = _encoding;

			if (_port.IsOpen && _type.type == SerialPortMonitorType.MonitorType.ConnectionBecomesIdle
                && _type.idleTimeout > 0) {
                // A timer built with only a callback has an infinite due time, so it stays idle
                // until OnSerialDataReceived arms it with Change.
                _timer = new System.Threading.Timer(new TimerCallback(OnTimer));
            }
            return _port.IsOpen;
        }
        public bool Open(string portName, int baudRate, int dataBits, 
            Parity parity, StopBits stopBits, Handshake handShake) {
                
            PortName = portName;
            BaudRate = baudRate;
            DataBits = dataBits;
            Parity = parity;
            StopBits = stopBits;
            Handshake = handShake;

            // The settings are written to the port before Open so they are in force when it opens.
            return Open();
        }

        public void Close() {
            // The timer is disposed and cleared so that a later Open or data event builds a fresh
            // one; a SystemException from closing the port is swallowed.
            try {
                if (_timer != null) {
                    _timer.Dispose();
                    _timer = null;
                }
               
                _port.Close();
            }
            catch (System.SystemException) {}
        }

        public void WriteString(string strToSend) {
            _port.Write(strToSend);
        }

        private void FireTriggerEvent() {
            if (OnTrigger != null) {
                // The handler runs while the buffer lock is held and the buffer is emptied
                // afterwards, so characters arriving meanwhile wait and begin the next message.
                lock (_receivedString) {
                    OnTrigger(this, new SerialPortMonitorTriggerEventArgs(_receivedString.ToString()));
                    _receivedString.Length = 0;
                }
            }
        }

        private void OnSerialDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs args) {
          
            string strReceived = _port.ReadExisting();

            // Without a handler the loop never runs, so data read at that moment is dropped, not
            // buffered.
            for (int i = 0; i < strReceived.Length && OnTrigger != null; i++) {
                bool fireEvent = false;
                lock (_receivedString) {
                    _receivedString.Append(strReceived[i]);
                }

                lock (_type) {
                    switch (_type.type) {
                        case SerialPortMonitorType.MonitorType.NumberOfCharactersReceived:
                            // Example: with 3 expected, the third appended character fires and the
                            // buffer is cleared, so a 7-character read fires twice and keeps 1
                            // character.
                            if (_receivedString.Length >= _type.numberOfCharacterExpecting)
                                fireEvent = true;

                            break;
                        case SerialPortMonitorType.MonitorType.ConnectionBecomesIdle:

                            if (_type.idleTimeout > 0) {
                                if (_timer == null)
                                    _timer = new System.Threading.Timer(new TimerCallback(OnTimer));
                                // Each character restarts a one-shot countdown of idleTimeout
                                // milliseconds, where period 0 means no repeat; only when no
                                // character arrives for that long does OnTimer fire with
                                // everything gathered.
                                _timer.Change(_type.idleTimeout, 0);
                            }
                            break;
                        case SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedIncluded:
                        case SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedExcluded:
                            bool isExcluded = 
                                (_type.type == SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedExcluded);

                            // The check runs after every character, so the sequence is found as
                            // soon as its last character arrives. Example: with sequence CR LF and
                            // buffer "OK" CR LF, Included mode reports all four characters, while
                            // Excluded trims the last two and reports "OK".
                            if (_receivedString.Length >= _type.sequenceOfCharacter.Length
                                && _receivedString.ToString().EndsWith(_type.sequenceOfCharacter)) {
                                fireEvent = true;
          
                                if (isExcluded) 
                                    _receivedString.Length -= _type.sequenceOfCharacter.Length; 
                            }
                            break;
                        case SerialPortMonitorType.MonitorType.PerCharacter:
                            // Fires once per character, and each time the buffer holds just that
                            // one character.
                            fireEvent = true;
                            break;
                        default:
                            break;
                    }
                }
                if (fireEvent) 
                    FireTriggerEvent();
            }      
        }

        private void OnTimer(object state) {
            // Runs on a thread-pool thread when the idle countdown expires and delivers whatever
            // has built up.
            FireTriggerEvent();
        }
    }
}
