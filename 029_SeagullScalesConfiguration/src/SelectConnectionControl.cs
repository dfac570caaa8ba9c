/*
 * Lets the user choose a serial or TCP/IP scale connection and edit its settings. Initialize
 * stores the given settings for their own type and clones the default for the other type. It then
 * fills both combo boxes and selects the matching entries, with _initializingControls set so the
 * selection handlers stay quiet. Later edits to the host name, port number and serial port are
 * written into the live settings objects, and PortSettings returns the one matching the selected
 * type. ValidateUserInputs checks the current selection, and UpdateButtonStates switches which
 * fields are visible, then notifies listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using Seagull.Framework.Utility;
using Seagull.Framework.Weights;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    public class SelectConnectionControl : UserControl
    {
        #region Events
        public delegate void UpdateButtonHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised at the end of every UpdateButtonStates call, after visibility has changed, so a
        /// host can refresh its own buttons.
        /// </summary>
        public event UpdateButtonHandler OnUpdateButtonStates;
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Read once in the constructor. Initialize sorts this array in place, so the port list is
        /// alphabetical from then on.
        /// </summary>
        private string[] _localSerialPortNames;
        private SerialPortSettings _serialPortSettings;
        private TcpPortSettings _tcpPortSettings;
        /// <summary>
        /// True only while Initialize runs. Both combo box handlers test it, so selections made
        /// during setup neither push port names nor refresh the layout early.
        /// </summary>
        private bool _initializingControls = false;
        /// <summary>
        /// These two fixed instances are compared by reference in Initialize and
        /// UpdateButtonStates, so the same objects must be added and selected.
        /// </summary>
        private ConnectionItem _serialConnectionItem = new ConnectionItem(ScaleDefinition.ConnectionType.Serial);
        private ConnectionItem _tcpIpConnectionItem = new ConnectionItem(ScaleDefinition.ConnectionType.TcpIp);
        #endregion

        #region Designer Member Variables
        private IContainer components;
        private GroupBox connectionsGroupBox;
        private TableLayoutPanel mainTableLayoutPanel;
        private ComboBox portComboBox;
        private Label hostNameLabel;
        private Label portNumberLabel;
        private TextBox hostNameTextBox;
        private DevExpress.XtraEditors.TextEdit portNumberTextEdit;
        private Label connectionLabel;
        private ComboBox connectionComboBox;
        private Label portLabel;
        private Label addressSampleLabel;
        private SerialPortControl serialPortControl;
        #endregion

        public SelectConnectionControl()
        {
            InitializeComponent();
            // Enumerate all serial ports
            _localSerialPortNames = SerialPort.GetPortNames();
        }

        #region Properties
        /// <summary>
        /// Hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public ScaleDefinition.ConnectionType SelectedConnectionType
        {
            // Needs a selected ConnectionItem. With nothing selected, the cast yields null and
            // reading PortType throws.
            get { return (connectionComboBox.SelectedItem as ConnectionItem).PortType; }
        }

        [Browsable(false)]
        public PortSettings PortSettings
        {
            get
            {
                // Returns the live object that the edit handlers change, not a copy. If Initialize
                // got no default for that type, it can be null.
                if (SelectedConnectionType == ScaleDefinition.ConnectionType.Serial)
                {
                    return _serialPortSettings;
                }
                return _tcpPortSettings;
            }
        }
        #endregion

        /// <summary>
        /// When portSettings is null, neither settings field is assigned here. On a first call no
        /// connection items are added, and nothing ends up selected.
        /// </summary>
        public void Initialize(PortSettings portSettings, SerialPortSettings defaultSerialPortSettings, TcpPortSettings defaultTcpIpPortSettings)
        {
            _initializingControls = true;
            connectionComboBox.Items.Clear();

            #region Serial and TCP Port Settings Initialization
            if (portSettings != null)
            {
                // The passed settings are edited in place. The other type gets a clone of its
                // default, so edits never alter the caller's default object.
                if (portSettings is SerialPortSettings)
                {
                    _serialPortSettings = portSettings as SerialPortSettings;
                    if (defaultTcpIpPortSettings != null)
                    {
                        _tcpPortSettings = defaultTcpIpPortSettings.Clone() as TcpPortSettings;
                    }
                }
                else
                {
                    _tcpPortSettings = portSettings as TcpPortSettings;
                    if (defaultSerialPortSettings != null)
                    {
                        _serialPortSettings = defaultSerialPortSettings.Clone() as SerialPortSettings;
                    }
                }
            }
            #endregion

            #region Serial Port Setting Initialization
            if (_serialPortSettings != null)
            {
                serialPortControl.InitializeSerialPortSettings(_serialPortSettings);

                
                portComboBox.Items.Clear();

                // The Serial item is offered only when the machine reports at least one serial
                // port. With none, serial settings are loaded but cannot be chosen.
                if (_localSerialPortNames != null && _localSerialPortNames.Length > 0)
                {
                    Array.Sort(_localSerialPortNames);
                    connectionComboBox.Items.Add(_serialConnectionItem);
                    portComboBox.Items.AddRange(_localSerialPortNames);

                    // Matching ignores case. If the stored port name is absent, nothing is
                    // selected and UpdateButtonStates keeps serialPortControl hidden.
                    foreach (string localSerialPort in _localSerialPortNames)
                    {
                        if (StringUtility.EqualInvariantCultureIgnoreCase(_serialPortSettings.PortName, localSerialPort))
                        {
                            portComboBox.SelectedItem = localSerialPort;
                            break;
                        }
                    }
                }
            }
            #endregion


            if (_tcpPortSettings != null)
            {
                // TCP settings always carry the fixed port name "TCP/IP", replacing whatever was
                // stored.
                if (_tcpPortSettings.PortName != "TCP/IP")
                {
                    _tcpPortSettings.PortName = "TCP/IP";
                }
                connectionComboBox.Items.Add(_tcpIpConnectionItem);
                // Setting this text fires hostNameTextBox_TextChanged, which does not check
                // _initializingControls and writes the same value back.
                hostNameTextBox.Text = _tcpPortSettings.HostNameOrIpAddress;
                portNumberTextEdit.Text = _tcpPortSettings.PortNumber.ToString();
            }

            // When portSettings is null this prefers the TCP/IP item. The fallback below covers a
            // preferred item that was never added.
            if (portSettings is SerialPortSettings)
            {
                connectionComboBox.SelectedItem = _serialConnectionItem;
            }
            else
            {
                connectionComboBox.SelectedItem = _tcpIpConnectionItem;
            }

            // Example: serial settings on a machine with no serial ports add only the TCP/IP item.
            // The serial selection then finds nothing, and index 0 picks TCP/IP.
            if (connectionComboBox.SelectedItem == null && connectionComboBox.Items.Count > 0)
            {
                connectionComboBox.SelectedIndex = 0;
            }

            // Called directly because the selection handlers were suppressed during setup.
            UpdateButtonStates();

            _initializingControls = false;
        }


        /// <summary>
        /// Checks only the fields of the selected connection type and stops at the first failure.
        /// It shows an error box, focuses the field at fault where there is one, and returns false.
        /// It returns true only when every check passes.
        /// </summary>
        public bool ValidateUserInputs()
        {
            #region Get Input Values
            int port = 0;
            // Empty or non-numeric text leaves port at 0, which the TCP/IP branch rejects.
            int.TryParse(portNumberTextEdit.Text, out port);
            ConnectionItem connection = connectionComboBox.SelectedItem as ConnectionItem;
            #endregion

            #region Connection Configuration
            if (connection != null)
            {
                #region Specify serial port settings
                if (connection.PortType == ScaleDefinition.ConnectionType.Serial)
                {
                    // The list is DropDownList style, so any selected item is one of the port name
                    // strings. This therefore fails only when no port is selected.
                    if (!(portComboBox.SelectedItem is string))
                    {
                        MessageBox.Show(Seagull.Scales.Configuration.Properties.Resources.IdsSelectCOMPort,
                            Resources.IdsCOMPortSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        portComboBox.Focus();
                        return false;
                    }
                }
                #endregion

                #region Specify Tcp port settings
                else
                {
                    // A host name made only of whitespace counts as empty.
                    if (string.IsNullOrEmpty(hostNameTextBox.Text.Trim()))
                    {
                        MessageBox.Show(Resources.IdsEnterValidHostName, Resources.IdsTcpPortSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        hostNameTextBox.Focus();
                        return false;
                    }
                    if (port == 0)
                    {
                        MessageBox.Show(Resources.IdsEnterValidPort, Resources.IdsTcpPortSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        portNumberTextEdit.Focus();
                        return false;
                    }
                }
                #endregion
            }
            else
            {
                MessageBox.Show(Resources.IdsSelectConnectionType, Resources.IdsConnectionOptions, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            #endregion

            return true;
        }


        private void UpdateButtonStates()
        {
            // Anything other than the TCP/IP item, including no selection, gets the serial layout.
            bool isTcpIpConnection = connectionComboBox.SelectedItem == _tcpIpConnectionItem;
            // Suspending layout applies all the visibility changes in one layout pass.
            mainTableLayoutPanel.SuspendLayout();
            portLabel.Visible = !isTcpIpConnection;
            portComboBox.Visible = !isTcpIpConnection;
            // The serial settings panel appears only once a port has been chosen.
            serialPortControl.Visible = !isTcpIpConnection && (portComboBox.SelectedIndex >= 0);
            hostNameLabel.Visible = isTcpIpConnection;
            hostNameTextBox.Visible = isTcpIpConnection;
            portNumberLabel.Visible = isTcpIpConnection;
            portNumberTextEdit.Visible = isTcpIpConnection;
            addressSampleLabel.Visible = isTcpIpConnection;
            mainTableLayoutPanel.ResumeLayout();

            if (OnUpdateButtonStates != null) OnUpdateButtonStates(this, new EventArgs());
        }


        private void connectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_initializingControls)
            {
                UpdateButtonStates();
            }
        }

        private void portComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_initializingControls)
            {
                // A null _serialPortSettings means Initialize had no serial settings, so no name
                // is pushed. The layout is still refreshed.
                string selectedPortName = portComboBox.SelectedItem as string;
                if (selectedPortName != null && _serialPortSettings != null)
                {
                    serialPortControl.PortName = selectedPortName;
                }
                UpdateButtonStates();
            }
        }

        private void hostNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke goes straight into the object that PortSettings returns for TCP/IP.
            if (_tcpPortSettings != null)
            {
                _tcpPortSettings.HostNameOrIpAddress = hostNameTextBox.Text;
            }
        }

        private void portNumberTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (_tcpPortSettings != null)
            {
                int port = 0;
                // Empty or non-numeric text stores port 0, which ValidateUserInputs later rejects.
                int.TryParse(portNumberTextEdit.Text, out port);
                _tcpPortSettings.PortNumber = port;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer's component container, then lets the base class dispose the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid places the connection picker in row 0, the serial port picker in row 1 and the
        /// TCP fields in rows 2 to 4. serialPortControl spans both columns of row 5, and four
        /// change handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectConnectionControl));
            this.connectionsGroupBox = new GroupBox();
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.portNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.hostNameTextBox = new TextBox();
            this.portNumberLabel = new Label();
            this.portComboBox = new ComboBox();
            this.hostNameLabel = new Label();
            this.connectionLabel = new Label();
            this.connectionComboBox = new ComboBox();
            this.portLabel = new Label();
            this.addressSampleLabel = new Label();
            this.serialPortControl = new SerialPortControl();
            this.connectionsGroupBox.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.portNumberTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // connectionsGroupBox
            // 
            resources.ApplyResources(this.connectionsGroupBox, "connectionsGroupBox");
            this.connectionsGroupBox.Controls.Add(this.mainTableLayoutPanel);
            this.connectionsGroupBox.Name = "connectionsGroupBox";
            this.connectionsGroupBox.TabStop = false;
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.portNumberTextEdit, 1, 4);
            this.mainTableLayoutPanel.Controls.Add(this.hostNameTextBox, 1, 2);
            this.mainTableLayoutPanel.Controls.Add(this.portNumberLabel, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.portComboBox, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.hostNameLabel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.connectionLabel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.connectionComboBox, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.portLabel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.serialPortControl, 0, 5);
            this.mainTableLayoutPanel.Controls.Add(this.addressSampleLabel, 1, 3);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // portNumberTextEdit
            // 
            resources.ApplyResources(this.portNumberTextEdit, "portNumberTextEdit");
            this.portNumberTextEdit.Name = "portNumberTextEdit";
            this.portNumberTextEdit.Properties.DisplayFormat.FormatString = "D";
            this.portNumberTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.portNumberTextEdit.Properties.EditFormat.FormatString = "D";
            this.portNumberTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.portNumberTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.portNumberTextEdit.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.portNumberTextEdit.Properties.Mask.EditMask = resources.GetString("portNumberTextEdit.Properties.Mask.EditMask");
            this.portNumberTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("portNumberTextEdit.Properties.Mask.MaskType")));
            this.portNumberTextEdit.EditValueChanged += new EventHandler(this.portNumberTextEdit_EditValueChanged);
            // 
            // hostNameTextBox
            // 
            resources.ApplyResources(this.hostNameTextBox, "hostNameTextBox");
            this.hostNameTextBox.Name = "hostNameTextBox";
            this.hostNameTextBox.TextChanged += new EventHandler(this.hostNameTextBox_TextChanged);
            // 
            // portNumberLabel
            // 
            resources.ApplyResources(this.portNumberLabel, "portNumberLabel");
            this.portNumberLabel.Name = "portNumberLabel";
            // 
            // portComboBox
            // 
            resources.ApplyResources(this.portComboBox, "portComboBox");
            this.portComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.portComboBox.FormattingEnabled = true;
            this.portComboBox.Name = "portComboBox";
            this.portComboBox.SelectedIndexChanged += new EventHandler(this.portComboBox_SelectedIndexChanged);
            // 
            // hostNameLabel
            // 
            resources.ApplyResources(this.hostNameLabel, "hostNameLabel");
            this.hostNameLabel.Name = "hostNameLabel";
            // 
            // connectionLabel
            // 
            resources.ApplyResources(this.connectionLabel, "connectionLabel");
            this.connectionLabel.Name = "connectionLabel";
            // 
            // connectionComboBox
            // 
            resources.ApplyResources(this.connectionComboBox, "connectionComboBox");
            this.connectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.connectionComboBox.FormattingEnabled = true;
            this.connectionComboBox.Name = "connectionComboBox";
            this.connectionComboBox.SelectedIndexChanged += new EventHandler(this.connectionComboBox_SelectedIndexChanged);
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // addressSampleLabel
            // 
            resources.ApplyResources(this.addressSampleLabel, "addressSampleLabel");
            this.mainTableLayoutPanel.SetColumnSpan(this.addressSampleLabel, 1);
            this.addressSampleLabel.Name = "addressSampleLabel";
            // 
            // serialPortControl
            // 
            resources.ApplyResources(this.serialPortControl, "serialPortControl");
            this.mainTableLayoutPanel.SetColumnSpan(this.serialPortControl, 2);
            this.serialPortControl.GroupName = " Port Settings";
            this.serialPortControl.Name = "serialPortControl";
            this.serialPortControl.PortName = null;
            // 
            // SelectConnectionControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.connectionsGroupBox);
            this.Name = "SelectConnectionControl";
            this.connectionsGroupBox.ResumeLayout(false);
            this.connectionsGroupBox.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.portNumberTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
