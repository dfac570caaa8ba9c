using System;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// An error of the system programs with its message number and the name of the program.
    /// </summary>
    [Serializable]
    public class BtSystemException : Exception
    {
        private readonly MsgNum m_number;

        public BtSystemException(string message, MsgNum number) : base(message)
        {
            m_number = number;
        }

        protected BtSystemException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public MsgNum Number
        {
            get { return m_number; }
        }

        protected virtual string AppName
        {
            get { return AppDomain.CurrentDomain.FriendlyName; }
        }

        public override string ToString()
        {
            return AppName + " (" + (int)m_number + "): " + base.ToString();
        }
    }
}
