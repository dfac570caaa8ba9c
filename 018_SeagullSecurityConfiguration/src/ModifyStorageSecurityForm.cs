/*
 * A modal dialog that edits three settings of a SecurityXmlDoc: whether security is on, whether
 * the shared copy is kept in the system database or in a file, and that file's path. DataIn must
 * run before OK is pressed, because Ok_Click writes into the document DataIn stored. On OK the
 * changes go into that same document object and the form closes with DialogResult.OK. Cancel
 * closes it without touching the document. The form itself never saves anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Security.Configuration.Properties;

namespace Seagull.Security.Configuration
{
    /// <summary>
    /// Turns security on or off and chooses where the shared security document is kept: in the
    /// system database or in a shared file.
    /// </summary>
    internal class ModifyStorageSecurityForm : Form
    {
        /// <summary>
        /// Stored only to be handed back through Edition; nothing else in this form reads it.
        /// </summary>
        readonly BtEdition _edition;
        readonly CheckBox _enabled = new CheckBox();
        readonly RadioButton _database = new RadioButton();
        readonly RadioButton _file = new RadioButton();
        readonly TextBox _filePath = new TextBox();
        readonly Button _browse = new Button();
        readonly Button _databaseSetup = new Button();
        /// <summary>
        /// Null until DataIn runs. Ok_Click changes this object in place, so any other reference to
        /// the same document sees the new settings.
        /// </summary>
        SecurityXmlDoc _xmlDoc;

        public ModifyStorageSecurityForm(bool enableSecurity, BtEdition edition)
        {
            _edition = edition;
            Text = Resources.SecurityCenterName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 200);

            _enabled.Text = "Enable security";
            // The starting tick comes from the constructor argument, not from the document's
            // SecurityEnabled, and DataIn does not change it.
            _enabled.Checked = enableSecurity;
            _enabled.SetBounds(12, 12, 400, 22);
            _database.Text = "Keep the access rules in the system database";
            _database.SetBounds(12, 44, 400, 22);
            _databaseSetup.Text = Resources._SystemDatabaseSetup;
            _databaseSetup.SetBounds(32, 70, 150, 26);
            _databaseSetup.Click += delegate { SystemDatabase.RunDatabaseSetup(Handle, System.Globalization.CultureInfo.CurrentUICulture.Name); };
            _file.Text = "Keep the access rules in a shared file";
            _file.SetBounds(12, 104, 400, 22);
            _filePath.SetBounds(32, 130, 300, 22);
            _browse.Text = "...";
            _browse.SetBounds(340, 129, 40, 24);
            _browse.Click += Browse_Click;
            // _database has no handler of its own. Checking it unchecks _file, which raises this
            // event, so one handler covers both radio buttons.
            _file.CheckedChanged += delegate { UpdateControls(); };
            _enabled.CheckedChanged += delegate { UpdateControls(); };

            Button ok = new Button { Text = Resources.OK };
            ok.SetBounds(272, 166, 75, 26);
            ok.Click += Ok_Click;
            // Cancel closes the form through its DialogResult. OK has none, so the form stays open
            // unless Ok_Click sets DialogResult after its check passes.
            Button cancel = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel };
            cancel.SetBounds(353, 166, 75, 26);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.AddRange(new Control[] { _enabled, _database, _databaseSetup, _file, _filePath, _browse, ok, cancel });
        }

        /// <summary>
        /// Shows the storage of the given document; sharedFile, when given, is offered as the
        /// shared file.
        /// </summary>
        public void DataIn(string sharedFile, SecurityXmlDoc doc)
        {
            _xmlDoc = doc;
            SecurityStorageElement storage = doc.SecurityStorage;
            // A given sharedFile forces the file choice even when the document says database. For
            // example, Method database with sharedFile "s.xml" selects file and shows "s.xml".
            _file.Checked = storage.Method == SecurityStorageElement.FileMethod || sharedFile != null;
            // Database is selected whenever file is not, so exactly one button is checked, even
            // for a Method that is neither value.
            _database.Checked = !_file.Checked;
            _filePath.Text = sharedFile ?? storage.File;
            UpdateControls();
        }

        /// <summary>
        /// The document with the chosen settings, once the form closed with OK.
        /// </summary>
        public SecurityXmlDoc XmlDoc
        {
            get { return _xmlDoc; }
        }

        public BtEdition Edition
        {
            get { return _edition; }
        }

        void UpdateControls()
        {
            // With security off every storage control is disabled. Their values are still written
            // to the document on OK.
            _database.Enabled = _file.Enabled = _enabled.Checked;
            _databaseSetup.Enabled = _enabled.Checked && _database.Checked;
            _filePath.Enabled = _browse.Enabled = _enabled.Checked && _file.Checked;
        }

        void Browse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Resources.SelectSharedFile;
                dialog.Filter = Resources.XmlFileTypeFilter;
                dialog.OverwritePrompt = false;
                dialog.FileName = _filePath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _filePath.Text = dialog.FileName;
            }
        }

        void Ok_Click(object sender, EventArgs e)
        {
            // An empty path is refused only when security is on and file storage is chosen. With
            // security off an empty path is accepted and stored.
            if (_enabled.Checked && _file.Checked && _filePath.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, Resources.SelectSharedFile, Text);
                return;
            }

            _xmlDoc.Security.SecurityEnabled = _enabled.Checked;
            // Any choice other than file is stored as the database method.
            _xmlDoc.SecurityStorage.Method = _file.Checked ? SecurityStorageElement.FileMethod : SecurityStorageElement.DatabaseMethod;
            // Database storage clears File. File storage stores the trimmed path.
            _xmlDoc.SecurityStorage.File = _file.Checked ? _filePath.Text.Trim() : string.Empty;
            DialogResult = DialogResult.OK;
        }
    }
}
