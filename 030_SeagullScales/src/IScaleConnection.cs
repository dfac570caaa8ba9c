using System;

namespace Seagull.Scales
{
    /// <summary>
    /// A link to a scale (serial port or TCP) that sends bytes and reports the bytes it receives.
    /// </summary>
    public interface IScaleConnection
    {
        event EventHandler<ScaleDataReceivedEventArgs> DataReceived;
        void OpenConnection(PortSettings settings);
        void CloseConnection();
        void Send(byte[] data, int startIndex, int count);
    }

    /// <summary>
    /// Bytes received from or sent to a scale. The bytes are copied, so the sender may reuse its buffer.
    /// </summary>
    public class ScaleDataReceivedEventArgs : EventArgs
    {
        private readonly byte[] _dataBuffer;
        private readonly int _count;

        public ScaleDataReceivedEventArgs(byte[] dataBuffer, int count)
        {
            _dataBuffer = new byte[count];
            Array.Copy(dataBuffer, _dataBuffer, count);
            _count = count;
        }

        public byte[] DataBuffer { get { return _dataBuffer; } }
        public int Count { get { return _count; } }
    }
}
