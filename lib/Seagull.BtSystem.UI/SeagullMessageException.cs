using System;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// An error that carries one of the suite's numbered messages and its arguments.
    /// </summary>
    public class SeagullMessageException : Exception
    {
        public SeagullMessageException(SeagullMessage.MsgNum msgNum, params string[] parameters)
            : base(SeagullMessage.GetDescription(msgNum, parameters))
        {
            MsgNum = msgNum;
            Parameters = parameters;
        }

        public SeagullMessage.MsgNum MsgNum { get; private set; }
        public string[] Parameters { get; private set; }
    }
}
