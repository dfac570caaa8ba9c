namespace Commander.Managed
{
    /// <summary>
    /// The rule that decides when the received characters are handed to SerialPortMonitor.OnTrigger.
    /// </summary>
    public class SerialPortMonitorType
    {
        /// <summary>
        /// MatchCount, TransferredCount, Included and Excluded are the names the native bridge uses.
        /// </summary>
        public enum MonitorType
        {
            NumberOfCharactersReceived,
            ConnectionBecomesIdle,
            SequenceOfCharacterReceivedIncluded,
            SequenceOfCharacterReceivedExcluded,
            PerCharacter,
            MatchCount = NumberOfCharactersReceived,
            TransferredCount = NumberOfCharactersReceived,
            Included = SequenceOfCharacterReceivedIncluded,
            Excluded = SequenceOfCharacterReceivedExcluded
        }

        public MonitorType type;
        public int idleTimeout;
        public int numberOfCharacterExpecting;
        public string sequenceOfCharacter = "";

        public SerialPortMonitorType() { }

        /// <summary>
        /// value is the character sequence (string) or, for the idle rule, the timeout in
        /// milliseconds, else the number of characters expected (int).
        /// </summary>
        public SerialPortMonitorType(MonitorType type, object value)
        {
            this.type = type;
            if (value is string)
                sequenceOfCharacter = (string)value;
            else if (type == MonitorType.ConnectionBecomesIdle)
                idleTimeout = (int)value;
            else
                numberOfCharacterExpecting = (int)value;
        }
    }
}
