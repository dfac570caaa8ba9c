/*
 * Counts down once a second in a modal dialog and closes itself when the count reaches zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// Shown after a failed sign-in: counts down the given number of seconds, then closes.
    /// </summary>
    internal class DelayMessageForm : Form
    {
        readonly Label _message = new Label();
        readonly Timer _timer = new Timer();
        int _remaining;

        public DelayMessageForm(int seconds)
        {
            _remaining = seconds;
            Text = Resources.DelayTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box, the dialog has no close button, so the countdown runs to the
            // end.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 90);
            _message.Location = new Point(12, 12);
            _message.Size = new Size(336, 66);
            Controls.Add(_message);

            _timer.Interval = 1000;
            // Each tick lowers the count before showing it. Starting from 3, the ticks show 2 and
            // 1, and the third tick closes the dialog after about three seconds.
            _timer.Tick += delegate { _remaining--; ShowRemaining(); };
            // Shows the first number before the form appears.
            ShowRemaining();
        }

        void ShowRemaining()
        {
            if (_remaining <= 0)
            {
                _timer.Stop();
                Close();
                return;
            }

            _message.Text = Resources.DelayMessage + Environment.NewLine + _remaining;
        }

        /// <summary>
        /// The timer starts only when the form is shown, so time before display does not count.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in a components container, so it is disposed here.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
