/*
 * An editor that changes a SecurityXmlDoc in place. The account list box and the application combo
 * each have a parallel list that holds the object behind each visible item at the same index. The
 * grid is rebuilt with one row per permission of the chosen application, and each row's Tag holds
 * its permission. Ticking a cell flips one bit, either in the selected account's Allow or Deny
 * mask or in the document-wide Logging or DigitalSignatures mask, and raises Modified. OK copies
 * the two option boxes into the document and saves it through StorageManager.Save. Cancel does not
 * undo edits already made to the document object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Security.Configuration.Properties;

namespace Seagull.Security.Configuration
{
    /// <summary>
    /// The security center: the accounts of the security document and, for the chosen account
    /// and application, which actions are allowed, denied, logged and need a signature. OK saves
    /// the document. Logging and signatures can be changed only in the Enterprise Automation
    /// edition.
    /// </summary>
    internal class SecurityCenterForm : Form
    {
        /// <summary>
        /// Grid_CellValueChanged compares the changed column's Name against these constants to
        /// choose which mask to change.
        /// </summary>
        const string AllowColumn = "Allow", DenyColumn = "Deny", LogColumn = "Log", SignatureColumn = "Signature";

        readonly SecurityXmlDoc _xmlDoc;
        readonly BtEdition _edition;
        readonly ListBox _accounts = new ListBox();
        readonly TextBox _newAccount = new TextBox();
        readonly ComboBox _applications = new ComboBox();
        readonly DataGridView _grid = new DataGridView();
        readonly CheckBox _loginOverride = new CheckBox();
        readonly CheckBox _encrypt = new CheckBox();
        /// <summary>
        /// Parallel to _accounts.Items: index i in both refers to the same account. Every add and
        /// remove must touch both lists together.
        /// </summary>
        readonly List<UserRightElement> _accountList = new List<UserRightElement>();
        /// <summary>
        /// Parallel to _applications.Items, filled in the same loop in ApplicationMap order.
        /// </summary>
        readonly List<SecurityApplication> _applicationList = new List<SecurityApplication>();
        /// <summary>
        /// True while FillGrid adds rows. Without it, filling the grid would fire CellValueChanged,
        /// write the bits back and raise Modified.
        /// </summary>
        bool _filling;

        public event ModifiedEventHandler Modified;

        public SecurityCenterForm(SecurityXmlDoc doc, BtEdition edition)
        {
            _xmlDoc = doc;
            _edition = edition;
            Text = Resources.SecurityCenterName;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(760, 460);

            Label accountsLabel = new Label { Text = Resources.SelectUser, Location = new Point(12, 12), Size = new Size(220, 18) };
            _accounts.SetBounds(12, 32, 220, 300);
            // Any change of account or application rebuilds the grid from the document.
            _accounts.SelectedIndexChanged += delegate { FillGrid(); };
            _newAccount.SetBounds(12, 340, 220, 22);
            Button add = new Button { Text = "Add" };
            add.SetBounds(12, 368, 105, 26);
            add.Click += Add_Click;
            Button remove = new Button { Text = "Remove" };
            remove.SetBounds(127, 368, 105, 26);
            remove.Click += Remove_Click;

            Label applicationLabel = new Label { Text = Resources._Application, Location = new Point(244, 12), Size = new Size(120, 18) };
            _applications.DropDownStyle = ComboBoxStyle.DropDownList;
            _applications.SetBounds(370, 8, 378, 24);
            foreach (KeyValuePair<SecurityApplication, string> application in SecurityPermissions.ApplicationMap)
            {
                _applicationList.Add(application.Key);
                _applications.Items.Add(application.Value);
            }
            _applications.SelectedIndexChanged += delegate { FillGrid(); };

            _grid.SetBounds(244, 40, 504, 322);
            _grid.AllowUserToAddRows = _grid.AllowUserToDeleteRows = false;
            _grid.RowHeadersVisible = false;
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Action", HeaderText = Resources._Action, ReadOnly = true, Width = 220 });
            AddCheckColumn(AllowColumn, Resources._Allow, false);
            AddCheckColumn(DenyColumn, Resources._Deny, false);
            // In other editions the Log and Signature columns still show the document's bits but
            // are read-only.
            bool enterprise = _edition == BtEdition.EnterpriseAutomation;
            AddCheckColumn(LogColumn, Resources._Log, !enterprise);
            AddCheckColumn(SignatureColumn, Resources._SignatureRequired, !enterprise);
            // A check-box cell normally commits only when the cell loses focus. Committing on
            // dirty makes CellValueChanged fire on each click, so the bit changes at once.
            _grid.CurrentCellDirtyStateChanged += delegate { if (_grid.IsCurrentCellDirty) _grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            _grid.CellValueChanged += Grid_CellValueChanged;

            _loginOverride.Text = "Allow login override";
            _loginOverride.SetBounds(244, 370, 250, 22);
            // Both options are read once here and written back only in Ok_Click.
            _loginOverride.Checked = doc.SecurityOptions.AllowLoginOverride;
            _encrypt.Text = "Encrypt label formats when saving";
            _encrypt.SetBounds(498, 370, 250, 22);
            _encrypt.Checked = doc.EncryptWhenSaving;

            Button ok = new Button { Text = Resources.OK };
            ok.SetBounds(592, 424, 75, 26);
            ok.Click += Ok_Click;
            Button cancel = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel };
            cancel.SetBounds(673, 424, 75, 26);
            CancelButton = cancel;

            Controls.AddRange(new Control[] { accountsLabel, _accounts, _newAccount, add, remove, applicationLabel, _applications, _grid, _loginOverride, _encrypt, ok, cancel });

            foreach (UserRightElement account in doc.UserRights.Values)
                AddAccountItem(account);

            // Setting SelectedIndex raises SelectedIndexChanged, which fills the grid. With no
            // accounts, Allow and Deny show unticked. Selecting account 0 then fills the grid
            // again for that account.
            _applications.SelectedIndex = 0;
            if (_accounts.Items.Count > 0)
                _accounts.SelectedIndex = 0;
        }

        void AddCheckColumn(string name, string header, bool readOnly)
        {
            // Every '&' is removed from the resource text before it becomes the column header.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = name, HeaderText = header.Replace("&", string.Empty), ReadOnly = readOnly, Width = 70 });
        }

        void AddAccountItem(UserRightElement account)
        {
            _accountList.Add(account);
            _accounts.Items.Add(string.IsNullOrEmpty(account.Domain) ? account.Name : account.Domain + "\\" + account.Name);
        }

        UserRightElement SelectedAccount
        {
            // With no selection (index -1) this returns null, which FillGrid and the Allow and
            // Deny edits treat as "no account".
            get { return _accounts.SelectedIndex < 0 ? null : _accountList[_accounts.SelectedIndex]; }
        }

        SecurityApplication SelectedApplication
        {
            // An index of -1 is read as the first application.
            get { return _applicationList[Math.Max(_applications.SelectedIndex, 0)]; }
        }

        /// <summary>
        /// One row per action of the chosen application, ticked from the document's bits.
        /// </summary>
        void FillGrid()
        {
            _filling = true;
            _grid.Rows.Clear();

            SecurityApplication application = SelectedApplication;
            UserRightElement account = SelectedAccount;

            foreach (KeyValuePair<SecurityPermission, string> permission in SecurityPermissions.PermissionMap)
            {
                // Only permissions that belong to the chosen application get a row, in
                // PermissionMap order.
                if (SecurityManager.GetSecurityApplication(permission.Key) != application)
                    continue;

                uint bit = SecurityManager.GetPermissionBit(permission.Key);
                // With no account, rights is null, so Allow and Deny show unticked. Log and
                // Signature come from document-wide masks, so they are the same for every account.
                ApplicationRightElement rights = account == null ? null : account.Application[application];
                // Each box is ticked when its mask has the permission's bit. For example, bit 4
                // with Allow 6 gives 6 & 4 = 4, so it is ticked; Deny 1 gives 1 & 4 = 0, so it is
                // unticked.
                int row = _grid.Rows.Add(permission.Value,
                    rights != null && (rights.Allow & bit) != 0,
                    rights != null && (rights.Deny & bit) != 0,
                    (_xmlDoc.Logging[application].Actions & bit) != 0,
                    (_xmlDoc.DigitalSignatures[application].Actions & bit) != 0);
                // The handler reads the permission back from the Tag rather than from the row's
                // position.
                _grid.Rows[row].Tag = permission.Key;
            }

            _filling = false;
        }

        void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means the header row, which holds no permission.
            if (_filling || e.RowIndex < 0)
                return;

            DataGridViewRow row = _grid.Rows[e.RowIndex];
            SecurityPermission permission = (SecurityPermission)row.Tag;
            SecurityApplication application = SecurityManager.GetSecurityApplication(permission);
            uint bit = SecurityManager.GetPermissionBit(permission);
            bool set = Convert.ToBoolean(row.Cells[e.ColumnIndex].Value);
            string column = _grid.Columns[e.ColumnIndex].Name;
            UserRightElement account = SelectedAccount;

            // Allow and Deny are set independently; ticking one does not clear the other. A Log or
            // Signature change applies to the application as a whole, for every account.
            if (column == AllowColumn && account != null)
                account.Application[application].Allow = Apply(account.Application[application].Allow, bit, set);
            else if (column == DenyColumn && account != null)
                account.Application[application].Deny = Apply(account.Application[application].Deny, bit, set);
            else if (column == LogColumn)
                _xmlDoc.Logging[application].Actions = Apply(_xmlDoc.Logging[application].Actions, bit, set);
            else if (column == SignatureColumn)
                _xmlDoc.DigitalSignatures[application].Actions = Apply(_xmlDoc.DigitalSignatures[application].Actions, bit, set);

            OnModified();
        }

        static uint Apply(uint bits, uint bit, bool set)
        {
            // Sets or clears a single bit. For example, set with bits 0b0001 and bit 0b0100 gives
            // 0b0101; clear with bits 0b0110 and bit 0b0100 gives 0b0010.
            return set ? bits | bit : bits & ~bit;
        }

        void OnModified()
        {
            if (Modified != null)
                Modified(this, EventArgs.Empty);
        }

        void Add_Click(object sender, EventArgs e)
        {
            string name = _newAccount.Text.Trim();
            if (name.Length == 0)
                return;

            UserRightElement account = new UserRightElement { Name = name, AccountType = AccountType.User };
            int slash = name.IndexOf('\\');
            if (slash > 0)
            {
                account.Domain = name.Substring(0, slash);
                account.Name = name.Substring(slash + 1);
            }

            // The document gets the account first, then both parallel lists. Selecting the new
            // last item fills the grid for it.
            _xmlDoc.AddUserRight(account);
            AddAccountItem(account);
            _accounts.SelectedIndex = _accounts.Items.Count - 1;
            _newAccount.Clear();
            OnModified();
        }

        void Remove_Click(object sender, EventArgs e)
        {
            UserRightElement account = SelectedAccount;
            if (account == null)
                return;

            // Add creates only User accounts, but accounts already in the document may be groups,
            // so the question depends on the type.
            string question = account.AccountType == AccountType.Group ? Resources.ConfirmRemoveGroup : Resources.ConfirmRemoveUser;
            if (MessageBox.Show(this, question, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            _xmlDoc.RemoveUserRight(account);
            // Both parallel lists lose the same index, so they stay aligned. FillGrid is then
            // called directly to show whichever account is now selected, or none.
            int index = _accounts.SelectedIndex;
            _accountList.RemoveAt(index);
            _accounts.Items.RemoveAt(index);
            FillGrid();
            OnModified();
        }

        void Ok_Click(object sender, EventArgs e)
        {
            // Both option boxes reach the document only here, so Cancel leaves these two settings
            // unchanged.
            _xmlDoc.SecurityOptions.AllowLoginOverride = _loginOverride.Checked;
            _xmlDoc.EncryptWhenSaving = _encrypt.Checked;

            try
            {
                // Save writes the shared storage that the document names, then the local cache
                // file.
                StorageManager.Save(_xmlDoc);
            }
            catch (Exception ex)
            {
                // On failure the exception's message is shown and the form stays open with
                // DialogResult unset, so the edits can be retried or cancelled.
                SecurityMessage.Show(SecurityMessage.MsgNum.E1004_MethodThrewException, new string[] { ex.Message });
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
