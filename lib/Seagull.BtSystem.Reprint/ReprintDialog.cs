/*
 * Lists the items of a reprint request, takes a printer name and on OK sends the whole request
 * through ReprintJobBase.Send, closing only when the send does not throw. The job object is
 * shared: the dialog reads its Items and DefaultPrinter when built, and after a send both
 * ReprintMessages and SupportDialogProvider.CreateResultsDialog read the LastMessages list that
 * Send refilled. MultiMessageDialog shows such a list as severity, id and text rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
    /// <summary>
    /// The reprint dialog: lists what will be printed again, lets the user pick the printer and
    /// sends the reprint on OK; the messages of the result are kept for the results dialog.
    /// </summary>
    public class ReprintDialog : Form
    {
        public delegate void DelegateHelp(string topicName);

        /// <summary>Makes the dialog that lists a reprint's messages.</summary>
        public static class SupportDialogProvider
        {
            public static Form CreateResultsDialog(ReprintJobBase job)
            {
                // The job's current messages are copied into the dialog's own list here, so a
                // later Send does not change a dialog already made.
                MultiMessageDialog dialog = new MultiMessageDialog { Text = "Reprint" };
                dialog.Messages.AddRange(job.LastMessages);
                return dialog;
            }
        }

        public const string HelpTopic = "Reprint";
        private readonly ReprintJobBase _job;
        private readonly ListView _list = new ListView { View = View.Details, FullRowSelect = true, Location = new Point(12, 12), Size = new Size(460, 150), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
        private readonly ComboBox _printer = new ComboBox { Location = new Point(80, 172), Width = 392, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
        private readonly Button _ok = new Button { Text = "Reprint", Location = new Point(236, 206), Width = 75, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };

        public event DelegateHelp OnHelpTopic;

        public ReprintDialog(ReprintJobBase job)
        {
            _job = job;
            Text = "Reprint";
            ClientSize = new Size(484, 240);
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            _list.Columns.Add("Print job", 200);
            _list.Columns.Add("Labels", 120);
            _list.Columns.Add("Printer", 130);
            // A null LabelIds means the whole job and shows All; otherwise the ids are joined, so
            // { 3, 7 } shows as 3, 7.
            foreach (ReprintItem item in job.Items)
                _list.Items.Add(new ListViewItem(new[] { item.JobName, item.LabelIds == null ? "All" : string.Join(", ", Array.ConvertAll(item.LabelIds, i => i.ToString())), item.Printer }));
            // Starts from the job's default printer; no list items are added to the combo box, so
            // the name is typed or kept.
            _printer.Text = job.DefaultPrinter;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(317, 206), Width = 75, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Button help = new Button { Text = "Help", Location = new Point(398, 206), Width = 75, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            // Raises OnHelpTopic with the Reprint topic; with no listener the button does nothing.
            help.Click += (s, e) => { if (OnHelpTopic != null) OnHelpTopic(HelpTopic); };
            _ok.Click += OnOkClick;
            Controls.AddRange(new Control[] { _list, new Label { Text = "Printer:", Location = new Point(12, 175), AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Bottom }, _printer, _ok, cancel, help });
            // Enter clicks Reprint, but since that button has no DialogResult the dialog closes
            // only when OnOkClick sets one.
            AcceptButton = _ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The name handed to Send; when empty, CreateRequest keeps each item's own printer.
        /// </summary>
        public string Printer { get { return _printer.Text; } set { _printer.Text = value; } }

        /// <summary>The messages of the reprint's result (none before it is sent).</summary>
        public PmtMessage[] ReprintMessages { get { return _job.LastMessages.ToArray(); } }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Send calls the service synchronously on the UI thread, so the wait cursor shows
            // until it returns, and finally restores it on success and failure alike.
            Cursor = Cursors.WaitCursor;
            try
            {
                _job.Send(Printer);
                // Setting DialogResult closes the modal dialog; this is reached only when Send did
                // not throw.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the dialog stays open, so the user can change
                // the printer and try again or cancel.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }

    /// <summary>A list of messages: severity, number and text.</summary>
    public class MultiMessageDialog : Form
    {
        private readonly ListView _list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };

        public MultiMessageDialog()
        {
            Messages = new List<PmtMessage>();
            ClientSize = new Size(520, 260);
            StartPosition = FormStartPosition.CenterParent;
            _list.Columns.Add("Severity", 90);
            _list.Columns.Add("Id", 60);
            _list.Columns.Add("Message", 350);
            Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The fill list is added before the bottom button, so the button takes its strip first
            // and the list fills what is left.
            Controls.Add(_list);
            Controls.Add(close);
            AcceptButton = close;
        }

        public List<PmtMessage> Messages { get; set; }

        /// <summary>
        /// Rows are made at load, so messages added to Messages after construction but before the
        /// dialog is shown still appear; null entries are skipped.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (PmtMessage message in Messages)
                if (message != null)
                    _list.Items.Add(new ListViewItem(new[] { message.Severity, message.Id.ToString(), message.Text }));
        }
    }
}
