/*
 * Offers a choice between one serial and one TCP/IP connection item in a drop-down list, and
 * exposes that list, the serial port settings control and the port number editor so code elsewhere
 * can read and set the default connection.
 */
using System.Windows.Forms;

namespace Seagull.Scales.Configuration
{
    internal partial class DefaultConnectionControl : UserControl
    {
        /// <summary>
        /// Created once per control and added to the combo box in the constructor, so the combo's
        /// SelectedItem is this same object and can be compared to SerialConnectionItem by
        /// reference.
        /// </summary>
        private ConnectionItem _serialConnectionItem = new ConnectionItem(ScaleDefinition.ConnectionType.Serial);
        public ConnectionItem SerialConnectionItem
        {
            get
            {
                return _serialConnectionItem;
            }
        }
        private ConnectionItem _tcpIpConnectionItem = new ConnectionItem(ScaleDefinition.ConnectionType.TcpIp);
        public ConnectionItem TcpIpConnectionItem
        {
            get
            {
                return _tcpIpConnectionItem;
            }
        }

        //Methods
        public DefaultConnectionControl()
        {
            InitializeComponent();
            // Serial is added first, so it sits at index 0 and TCP/IP at index 1.
            DefaultConnectionComboBox.Items.Add(SerialConnectionItem);
            DefaultConnectionComboBox.Items.Add(TcpIpConnectionItem);
        }

        //Properties
        public ComboBox DefaultConnectionComboBox
        {
            get
            {
                return this.defaultConnectionComboBox;
            }
        }
        public SerialPortControl SerialPortControl
        {
            get
            {
                return this.serialPortControl;
            }
        }
        public DevExpress.XtraEditors.TextEdit PortNumberTextEdit
        {
            get
            {
                return this.portNumberTextEdit;
            }
        }
    }
}
