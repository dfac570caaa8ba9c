namespace BatchMaker
{
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>
    /// Batch printing setup (administrators): the folders that the batch file and label format
    /// dialogs open in, kept where the main window reads them.
    /// </summary>
    public class BatchPrintingSetupForm : Form
    {
        private readonly TextBox _batchFolder = new TextBox();
        private readonly TextBox _formatFolder = new TextBox();

        public BatchPrintingSetupForm()
        {
            Text = "Batch Printing Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 120);
            Controls.Add(new Label { Text = "Batch files folder:", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Label formats folder:", Location = new Point(12, 45), AutoSize = true });
            _batchFolder.SetBounds(150, 12, 298, 21);
            _formatFolder.SetBounds(150, 42, 298, 21);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(292, 84) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(373, 84) };
            Controls.AddRange(new Control[] { _batchFolder, _formatFolder, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            // CreateSubKey opens the key, or creates it on first use. Missing or non-string values
            // give null, which leaves the boxes empty.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MainForm.BatchFilesPath))
            {
                _batchFolder.Text = key.GetValue(MainForm.BtBatInitialDirKey) as string;
                _formatFolder.Text = key.GetValue(MainForm.BtwInitialDirKey) as string;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The values are written only after OK. Cancel and the close box leave the registry
            // untouched.
            if (DialogResult != DialogResult.OK)
                return;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MainForm.BatchFilesPath))
            {
                // Both folders are written as typed, with no check that they exist.
                key.SetValue(MainForm.BtBatInitialDirKey, _batchFolder.Text);
                key.SetValue(MainForm.BtwInitialDirKey, _formatFolder.Text);
            }
        }
    }
}
