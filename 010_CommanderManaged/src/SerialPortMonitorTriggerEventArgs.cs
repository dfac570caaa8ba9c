using System;

namespace Commander.Managed
{
    /// <summary>
    /// The characters collected since the previous trigger.
    /// </summary>
    public class SerialPortMonitorTriggerEventArgs : EventArgs
    {
        public SerialPortMonitorTriggerEventArgs(string receivedString)
        {
            ReceivedString = receivedString;
        }

        public string ReceivedString { get; private set; }
    }
}
