/*
 * Runs a live connection test against one scale definition and protocol and appends every event to
 * a read-only log. The form holds at most one ScaleCommunicator; a non-null _communicator means a
 * test is running. The start/stop button toggles between StartTest and StopTest, and closing the
 * form always calls StopTest. The communicator's event handlers may fire on other threads, so
 * every log line goes through AddLine, which moves the write onto the UI thread.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Tests a scale definition: connects, polls, and lists what is sent, what is received and the
    /// weights parsed from it.
    /// </summary>
    public class ScaleTestForm : Form
    {
        private readonly ScaleDefinition _scaleDefinition;
        private readonly IScale _protocol;
        private readonly TextBox _logTextBox = new TextBox();
        private readonly Button _startStopButton = new Button();
        private readonly Button _closeButton = new Button();
        /// <summary>
        /// Null while no test is running. It is set only after StartConnection has succeeded, so
        /// the button and StopTest see an open connection only.
        /// </summary>
        private ScaleCommunicator _communicator;

        public ScaleTestForm(ScaleDefinition scaleDefinition, IScale protocol)
        {
            _scaleDefinition = scaleDefinition;
            _protocol = protocol;
            Text = Resources.IdsTestConnectionFormTitle;
            ClientSize = new System.Drawing.Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;

            _logTextBox.Multiline = true;
            _logTextBox.ReadOnly = true;
            _logTextBox.ScrollBars = ScrollBars.Vertical;
            _logTextBox.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            _closeButton.Text = Resources.IdsCancelText;
            // The Cancel result closes the dialog, and setting CancelButton below lets Esc do the
            // same.
            _closeButton.DialogResult = DialogResult.Cancel;
            _startStopButton.Text = Resources.IdsStartTest;
            _startStopButton.AutoSize = true;
            _startStopButton.Click += delegate { if (_communicator == null) StartTest(); else StopTest(); };
            buttons.Controls.Add(_closeButton);
            buttons.Controls.Add(_startStopButton);
            Controls.Add(_logTextBox);
            Controls.Add(buttons);
            CancelButton = _closeButton;
            // Stops any running test on close so the connection is not left open. StopTest does
            // nothing when no test runs.
            FormClosing += delegate { StopTest(); };
        }

        public string Log { get { return _logTextBox.Text; } }

        public void StartTest()
        {
            // Without a protocol, an error is shown and no communicator is created.
            if (_protocol == null)
            {
                MessageBox.Show(this, Resources.IdsProtocolDoesNotExist, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Clears leftover data so bytes from a previous run are not parsed in this one.
            _protocol.ClearDataBuffer();
            ScaleCommunicator communicator = new ScaleCommunicator();
            // The handlers are attached before StartConnection so traffic from the first moment of
            // the connection is logged.
            communicator.DataSent += delegate (object s, ScaleDataReceivedEventArgs e) { AddLine(Resources.IdsSentToScale, Printable(e)); };
            communicator.DataReceived += delegate (object s, ScaleDataReceivedEventArgs e) { AddLine(Resources.IdsReceivedFromScale, Printable(e)); };
            communicator.WeightUpdated += delegate (object s, WeightUpdatedEvendArgs e)
            {
                AddLine(Resources.IdsWeightParsingResult, e.Weight == null ? Resources.IdsNoValue
                    : e.Weight + " (" + (e.Stable ? "stable" : "not stable") + ")");
            };
            try
            {
                // If this throws, the local communicator is dropped without being stored, and the
                // button stays on start, so the next click tries again.
                communicator.StartConnection(_protocol, _scaleDefinition, false);
            }
            catch (Exception ex)
            {
                AddLine(Resources.IdsConnectionFailed, ex.Message);
                return;
            }
            _communicator = communicator;
            AddLine(Resources.IdsConnectionSuccessful, string.Empty);
            _startStopButton.Text = Resources.IdsStopTest;
        }

        public void StopTest()
        {
            if (_communicator == null)
                return;
            // The stop happens before the field is cleared; the button text then changes back so
            // the next click starts a new test.
            _communicator.StopConnection();
            _communicator = null;
            _startStopButton.Text = Resources.IdsStartTest;
        }

        private static string Printable(ScaleDataReceivedEventArgs e)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < e.Count; i++)
            {
                byte b = e.DataBuffer[i];
                // Bytes from 32 to 126 appear as their ASCII characters and all others as two hex
                // digits in angle brackets. For example, the bytes of "12.5" followed by CR LF
                // print as "12.5<0D><0A>". Only the first e.Count bytes of the buffer are used.
                text.Append(b >= 32 && b < 127 ? ((char)b).ToString() : string.Format("<{0:X2}>", b));
            }
            return text.ToString();
        }

        private void AddLine(string label, string text)
        {
            // Lines that arrive after the form is disposed are dropped instead of touching a
            // disposed control.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Posts the same call to the UI thread and returns; the posted call then takes the
                // direct path below.
                BeginInvoke(new Action<string, string>(AddLine), label, text);
                return;
            }
            _logTextBox.AppendText(label + " " + text + Environment.NewLine);
        }
    }
}
