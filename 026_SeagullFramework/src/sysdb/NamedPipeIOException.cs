using System;
using System.IO;

namespace Seagull.Framework.IPC.NamedPipes
{
    /// <summary>
    /// A named pipe operation failed: the system error code, and whether the pipe server exists.
    /// </summary>
    [Serializable]
    public class NamedPipeIOException : IOException
    {
        private readonly int m_errorCode;
        private readonly bool m_bServerAvailable;

        public NamedPipeIOException(string message, int errorCode, bool bServerAvailable)
            : base(message)
        {
            m_errorCode = errorCode;
            m_bServerAvailable = bServerAvailable;
        }

        protected NamedPipeIOException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The Win32 error code of the failed call (231 is ERROR_PIPE_BUSY).
        /// </summary>
        public new int ErrorCode
        {
            get { return m_errorCode; }
        }

        public bool IsServerAvailable
        {
            get { return m_bServerAvailable; }
        }
    }
}
