/*
 * Shows the images of a print job's labels one at a time. LoadLabels reads the job's labels
 * through the shared database connection, ordered by JobLabelNumber, into _labels. Show then picks
 * a label by position, loads its image, updates the navigator text and the panel names, and raises
 * LabelChanged. _index is -1 while nothing is shown, and _printJobID remembers the loaded job so
 * that ChangeLabel reloads only when the job changes. When no image is stored for a label,
 * LoadImage asks a print service to render a preview and keeps the result for the messages dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;
using Label = Seagull.DataViewer.DataAccess.Label;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// The label image pane: the images of the selected job's printed labels, one at a time
    /// with a navigator; an image is the one stored with the label or one the service's engine
    /// renders. Its menu saves or copies the image and shows the preview's messages.
    /// </summary>
    class Preview : UserControl
    {
        public delegate void DelegateLabel(Label label);

        private readonly PreviewEdit _image = new PreviewEdit { Dock = DockStyle.Fill };
        private readonly ToolStrip _navigator = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripLabel _position = new ToolStripLabel();
        private List<Label> _labels = new List<Label>();
        /// <summary>
        /// A value of -1 means no label is shown; PreviewName and ClearSync rely on this.
        /// </summary>
        private int _index = -1;
        /// <summary>
        /// Stays -1 until a job is loaded; PopulateFromNavigator does nothing while it is negative.
        /// </summary>
        private int _printJobID = -1;
        private readonly IPrintJobPlugin _plugin;

        public event DelegateLabel LabelChanged;

        public Preview(IPrintJobPlugin plugin)
        {
            _plugin = plugin;
            // The buttons pass positions past either end straight to Show, which ignores them, so
            // the current label stays in view.
            _navigator.Items.Add(new ToolStripButton("<", null, (s, e) => Show(_index - 1)));
            _navigator.Items.Add(_position);
            _navigator.Items.Add(new ToolStripButton(">", null, (s, e) => Show(_index + 1)));
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Save...", null, (s, e) => _image.SavePreview());
            menu.Items.Add("Copy", null, (s, e) => _image.CopyPreview());
            menu.Items.Add(BtStrings.IDS_PREVIEW_MESSAGES, null, (s, e) => new Seagull.BtSystem.Reprint.PreviewResultsDialog(_image.Result).ShowDialog(this));
            _image.ContextMenuStrip = menu;
            MinimumSize = new Size(120, 80);
            Controls.Add(_image);
            Controls.Add(_navigator);
        }

        public string PreviewName
        {
            // For example, the third of five labels gives the image name followed by (3/5); with
            // nothing shown, only the name appears.
            get { return _index < 0 ? BtStrings.IDS_LABEL_IMAGE : string.Format("{0} ({1}/{2})", BtStrings.IDS_LABEL_IMAGE, _index + 1, _labels.Count); }
        }

        /// <summary>Shows the first label image of the job.</summary>
        public void Populate(int printJobID)
        {
            LoadLabels(printJobID);
            // When the job has no labels, Show(0) is out of range and clears the pane.
            Show(0);
        }

        /// <summary>Shows the navigator's label again (loads the job's labels anew).</summary>
        public void PopulateFromNavigator()
        {
            // The position is saved before reloading and then clamped to the new count: index 4
            // with three labels shows index 2. With zero labels the clamp gives 0, and Show clears
            // the pane.
            int index = _index;
            if (_printJobID < 0)
                return;
            LoadLabels(_printJobID);
            Show(Math.Max(0, Math.Min(index, _labels.Count - 1)));
        }

        private void LoadLabels(int printJobID)
        {
            _printJobID = printJobID;
            // Without a connected database the job simply has no labels.
            _labels = XpoDatabaseConnection.Instance.IsConnected
                ? XpoDatabaseConnection.Instance.Session.Load(typeof(Label), CriteriaOperator.Parse("[PrintJobID] = ?", printJobID), "JobLabelNumber", 0).Cast<Label>().ToList()
                : new List<Label>();
        }

        public void ClearSync()
        {
            // Invoke marshals the call to the UI thread and waits for it, so worker threads can
            // call this method.
            if (InvokeRequired)
                Invoke(new MethodInvoker(ClearSync));
            else
            {
                _labels = new List<Label>();
                _index = -1;
                _image.Image = null;
                _image.Result = null;
                _position.Text = string.Empty;
                // The panel names are refreshed so that PreviewName drops the position.
                _plugin.UpdatePanelNames();
            }
        }

        public void ChangeLabel(LabelObject labelObject)
        {
            if (labelObject != null)
                ChangeLabel(labelObject.PrintJobID, labelObject.PrintedLabelID);
        }

        public void ChangeLabel(LabelDetails label)
        {
            if (label != null)
                ChangeLabel(label.PrintJobID, label.PrintedLabelID);
        }

        private void ChangeLabel(int printJobID, int printedLabelID)
        {
            // A label of another job first loads that job and shows its first label. The requested
            // label is then shown if it is found; an unknown id leaves the first label in view.
            if (printJobID != _printJobID)
                Populate(printJobID);
            int index = _labels.FindIndex(l => l.PrintedLabelID == printedLabelID);
            // Skipping the current index avoids loading the image again and raising LabelChanged a
            // second time.
            if (index >= 0 && index != _index)
                Show(index);
        }

        private void Show(int index)
        {
            // Out-of-range positions are ignored unless the list is empty, in which case the pane
            // is cleared.
            if (index < 0 || index >= _labels.Count)
            {
                if (_labels.Count == 0)
                    ClearSync();
                return;
            }
            _index = index;
            Label label = _labels[index];
            PmtResult result;
            _image.Image = LoadImage(label, out result);
            _image.Result = result;
            _position.Text = string.Format("{0} / {1}", index + 1, _labels.Count);
            _plugin.UpdatePanelNames();
            if (LabelChanged != null)
                LabelChanged(label);
        }

        /// <summary>The stored image of the label, else the one the service renders (with its messages).</summary>
        private static Image LoadImage(Label label, out PmtResult result)
        {
            result = null;
            // A stored LabelImage row with image data is used first; the service is asked only
            // when no such row exists or its blob is null.
            LabelImage stored = XpoDatabaseConnection.Instance.Session.Load(typeof(LabelImage), CriteriaOperator.Parse("[PrintedLabelID] = ?", label.PrintedLabelID), null, 1).Cast<LabelImage>().FirstOrDefault();
            byte[] blob = stored == null ? null : stored.ImageBlob;
            if (blob == null)
            {
                try
                {
                    PrintJob job = PrintJob.GetPrintJob(label.PrintJobID, XpoDatabaseConnection.Instance);
                    // The service is the job's recorded server, or this machine when the job or
                    // its server name is missing. A name equal to this machine's name, compared
                    // without case, connects locally.
                    ServerStatelessConnection connection = new ServerStatelessConnection(new Peer(job == null || string.IsNullOrEmpty(job.ServerName) ? Environment.MachineName : job.ServerName));
                    if (connection.Peer.Name.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                        connection.ConnectLocal();
                    else
                        connection.Connect();
                    // The label's Back flag and template name are passed, with a null template
                    // name sent as an empty string, and a new Guid is created for each request.
                    PreviewResult preview = connection.DataServices.GetReprintJob().GeneratePreview(label.PrintedLabelID, label.Back, label.TemplateName ?? string.Empty, string.Empty, string.Empty, string.Empty, Guid.NewGuid(), null);
                    blob = preview == null ? null : preview.ImageBlob;
                    result = preview == null ? null : PmtResult.Deserialize(preview.Result);
                }
                catch (Exception ex)
                {
                    // Any failure becomes an error message in the result, so the pane shows no
                    // image and the messages dialog reports the error instead of an exception
                    // escaping.
                    result = new PmtResult { Messages = new[] { new PmtMessage { Severity = "Error", Text = ex.Message } } };
                }
            }
            // An empty blob counts as no image.
            if (blob == null || blob.Length == 0)
                return null;
            // The image is copied into a new Bitmap because Image.FromStream needs its stream to
            // stay open, and this stream is disposed here.
            using (MemoryStream stream = new MemoryStream(blob))
                return new Bitmap(System.Drawing.Image.FromStream(stream));
        }
    }
}
