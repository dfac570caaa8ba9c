/*
 * Edits the five line settings of a serial port settings object in place. The constructor builds
 * one combo per setting; only the baud rate combo accepts typed text, and the others hold fixed
 * values or Choice items. InitializeSerialPortSettings binds the object and loads its values with
 * _loading set. After that, any text or selection change writes all five values straight back to
 * the same object, so edits take effect without a separate save. PortName goes to the bound object
 * when there is one, and is kept locally as well.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Edits the line settings (baud rate, data bits, parity, stop bits, flow control) of a serial
    /// port settings object in place.
    /// </summary>
    public class SerialPortControl : UserControl
    {
        private readonly GroupBox _groupBox = new GroupBox();
        private readonly ComboBox _baudRateComboBox = new ComboBox();
        private readonly ComboBox _dataBitsComboBox = new ComboBox();
        private readonly ComboBox _parityComboBox = new ComboBox();
        private readonly ComboBox _stopBitsComboBox = new ComboBox();
        private readonly ComboBox _handshakeComboBox = new ComboBox();
        /// <summary>
        /// The object edited in place; null until InitializeSerialPortSettings, and while null,
        /// OnValueChanged writes nothing.
        /// </summary>
        private SerialPortSettings _settings;
        /// <summary>
        /// Keeps the last value given to PortName. Once settings are bound, the getter returns the
        /// settings' port name instead of this field.
        /// </summary>
        private string _portName;
        /// <summary>
        /// True while InitializeSerialPortSettings sets the combos. Without it, the first combo set
        /// would trigger OnValueChanged and write the other combos' old values into the new
        /// settings.
        /// </summary>
        private bool _loading;

        public SerialPortControl()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // The listed rates are suggestions only: this combo is the one made editable in
            // AddRow, so a rate such as 28800 can be typed in.
            AddRow(table, "&Baud rate:", _baudRateComboBox, new object[] { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200 });
            AddRow(table, "&Data bits:", _dataBitsComboBox, new object[] { 5, 6, 7, 8 });
            AddRow(table, "&Parity:", _parityComboBox, new object[] {
                new Choice(Parity.None, Resources.IdsNone), new Choice(Parity.Odd, Resources.IdsOdd), new Choice(Parity.Even, Resources.IdsEven),
                new Choice(Parity.Mark, Resources.IdsMark), new Choice(Parity.Space, Resources.IdsSpace) });
            AddRow(table, "&Stop bits:", _stopBitsComboBox, new object[] {
                new Choice(StopBits.One, Resources.IdsOne), new Choice(StopBits.OnePointFive, Resources.IdsOnePointFive), new Choice(StopBits.Two, Resources.IdsTwo) });
            AddRow(table, "&Flow control:", _handshakeComboBox, new object[] {
                new Choice(Handshake.None, Resources.IdsNone), new Choice(Handshake.XOnXOff, Resources.IdsXOnXOff),
                new Choice(Handshake.RequestToSend, Resources.IdsHardware), new Choice(Handshake.RequestToSendXOnXOff, Resources.IdsBoth) });
            _groupBox.Dock = DockStyle.Fill;
            _groupBox.Controls.Add(table);
            Controls.Add(_groupBox);
            Size = new System.Drawing.Size(300, 170);
        }

        public string GroupName
        {
            get { return _groupBox.Text; }
            set { _groupBox.Text = value; }
        }

        /// <summary>The port name, written to the settings being edited.</summary>
        public string PortName
        {
            get { return _settings != null ? _settings.PortName : _portName; }
            set
            {
                _portName = value;
                // A null name is kept in _portName but not written to the settings.
                if (_settings != null && value != null)
                    _settings.PortName = value;
            }
        }

        public void InitializeSerialPortSettings(SerialPortSettings settings)
        {
            _settings = settings;
            _loading = true;
            // The boxed int matches a list item by value. For a rate not in the list, such as
            // 28800, the index stays -1 and the number is put in the text instead.
            _baudRateComboBox.SelectedItem = settings.BaudRate;
            if (_baudRateComboBox.SelectedIndex < 0)
                _baudRateComboBox.Text = settings.BaudRate.ToString();
            // A data-bits value outside 5 to 8 matches no item, so the combo keeps its current
            // selection.
            _dataBitsComboBox.SelectedItem = settings.DataBits;
            // These three combos hold Choice items, which Select matches by their Value.
            Select(_parityComboBox, settings.Parity);
            Select(_stopBitsComboBox, settings.StopBits);
            Select(_handshakeComboBox, settings.Handshake);
            _loading = false;
        }

        private void AddRow(TableLayoutPanel table, string label, ComboBox comboBox, object[] items)
        {
            // Only the baud rate combo gets DropDown, which allows typing; all other combos allow
            // picking from the list only.
            comboBox.DropDownStyle = comboBox == _baudRateComboBox ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            comboBox.Items.AddRange(items);
            comboBox.Dock = DockStyle.Fill;
            // Both events are needed: typing in the baud rate combo raises only TextChanged, while
            // picking an item raises SelectedIndexChanged.
            comboBox.TextChanged += OnValueChanged;
            comboBox.SelectedIndexChanged += OnValueChanged;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(comboBox);
        }

        private static void Select(ComboBox comboBox, object value)
        {
            // Every item is cast to Choice, so this suits only the parity, stop bits and flow
            // control combos. Boxed enums compare equal only when both type and value match.
            foreach (Choice choice in comboBox.Items)
            {
                if (choice.Value.Equals(value))
                    comboBox.SelectedItem = choice;
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // Writes nothing until settings are bound, and nothing during loading.
            if (_settings == null || _loading)
                return;
            // All five fields are copied from the current combo state on every change, not only
            // the one that changed.
            int baudRate;
            // Text that does not parse as an int, such as empty text, leaves the previous baud
            // rate in place.
            if (int.TryParse(_baudRateComboBox.Text, out baudRate))
                _settings.BaudRate = baudRate;
            if (_dataBitsComboBox.SelectedItem != null)
                _settings.DataBits = (int)_dataBitsComboBox.SelectedItem;
            if (_parityComboBox.SelectedItem != null)
                _settings.Parity = (Parity)((Choice)_parityComboBox.SelectedItem).Value;
            if (_stopBitsComboBox.SelectedItem != null)
                _settings.StopBits = (StopBits)((Choice)_stopBitsComboBox.SelectedItem).Value;
            if (_handshakeComboBox.SelectedItem != null)
                _settings.Handshake = (Handshake)((Choice)_handshakeComboBox.SelectedItem).Value;
        }

        /// <summary>
        /// Pairs an enum value, kept as object, with the display name passed to the ComboBoxItem
        /// base.
        /// </summary>
        private class Choice : ComboBoxItem
        {
            public Choice(object value, string name) : base(name) { Value = value; }
            public object Value { get; private set; }
        }
    }
}
