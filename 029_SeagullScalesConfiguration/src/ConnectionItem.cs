namespace Seagull.Scales.Configuration 
{
    using Seagull.Scales;

    public class ConnectionItem : ComboBoxItem
    {
        private ScaleDefinition.ConnectionType _connectionType;

        // methods
        private static string GetConnectionName(ScaleDefinition.ConnectionType connectionType)
        {
            // Only Serial gets its own label; every other connection type, including any added
            // later, falls through to the TCP/IP text.
            if (connectionType == ScaleDefinition.ConnectionType.Serial)
            {
                return Properties.Resources.IdsSerialPort ;
            }
            return Properties.Resources.IdsTcpIpPort ;
        }

        /// <summary>
        /// The display name is resolved once, with the resource culture in effect at construction
        /// time.
        /// </summary>
        public ConnectionItem(ScaleDefinition.ConnectionType connectionType) : base(GetConnectionName(connectionType))
        {
            this._connectionType = connectionType;
        }

        // properties
        public ScaleDefinition.ConnectionType PortType
        {
            get
            {
                return this._connectionType;
            }
        }
    }
}
