using System;
using System.Drawing;
using System.Windows.Forms;
using Librarian.Directories;
using Librarian.Files;
using Librarian.History;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Refresh;
using Seagull.Security;

namespace Librarian
{
    /// <summary>
    /// The main window of the document library program: the folder tree, the files of the
    /// selected folder and the history of the selected file, over one library.
    /// </summary>
    public class VaultManagerForm : Form
    {
        public const string ViewName = "Default";
        private static readonly SecurityManager _security = new SecurityManager();
        private readonly Timer _updateTimer = new Timer();
        private readonly MenuStrip _mainMenu = new MenuStrip();
        private readonly ToolStripMenuItem _fileMenu = new ToolStripMenuItem();
        private readonly ToolStripStatusLabel _status = new ToolStripStatusLabel();

        public VaultManagerForm(Vault vault, IWorkflow workflow)
        {
            Instance = this;
            Interface = vault;
            WorkflowInterface = workflow;
            DataManager = new DataManager(vault);

            Text = Identity.Product.Name;
            Size = new Size(1000, 700);
            DirectoryPane = new DirectoryPane { Dock = DockStyle.Fill };
            FilesPane = new FilePane { Dock = DockStyle.Fill };
            HistoryPane = new HistoryPane { Dock = DockStyle.Fill };

            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            right.Panel1.Controls.Add(FilesPane);
            right.Panel2.Controls.Add(HistoryPane);
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill };
            main.Panel1.Controls.Add(DirectoryPane);
            main.Panel2.Controls.Add(right);

            _fileMenu.Text = Properties.Resources.menuFile;
            ToolStripSeparator exitSeparator = new ToolStripSeparator();
            ToolStripMenuItem exit = new ToolStripMenuItem(Properties.Resources.menuExit, null, delegate { Close(); });
            _fileMenu.DropDownItems.Add(exit);
            // The file commands are lent by the files pane while the menu is open.
            _fileMenu.DropDownOpening += delegate
            {
                _fileMenu.DropDownItems.Clear();
                FilesPane.AddMenuItems(_fileMenu);
                _fileMenu.DropDownItems.Add(exitSeparator);
                _fileMenu.DropDownItems.Add(exit);
            };
            ToolStripMenuItem edit = new ToolStripMenuItem(Properties.Resources.menuEdit);
            edit.DropDownItems.Add(new ToolStripMenuItem("Cu&t", null, delegate { FilesPane.editMenu_Cut_Click(null, null); }, Keys.Control | Keys.X));
            edit.DropDownItems.Add(new ToolStripMenuItem("&Copy", null, delegate { FilesPane.editMenu_Copy_Click(null, null); }, Keys.Control | Keys.C));
            edit.DropDownItems.Add(new ToolStripMenuItem("&Paste", null, delegate { FilesPane.editMenu_Paste_Click(null, null); }, Keys.Control | Keys.V));
            edit.DropDownItems.Add(new ToolStripMenuItem("Select &All", null, delegate { FilesPane.editMenu_SelectAll_Click(null, null); }, Keys.Control | Keys.A));
            ToolStripMenuItem view = new ToolStripMenuItem(Properties.Resources.menuView);
            view.DropDownItems.Add(new ToolStripMenuItem(Properties.Resources.menuRefresh, null, delegate { RefreshView(true); }, Keys.F5));
            _mainMenu.Items.AddRange(new ToolStripItem[] { _fileMenu, edit, view });
            StatusStrip status = new StatusStrip();
            status.Items.Add(_status);

            Controls.Add(main);
            Load += delegate
            {
                main.SplitterDistance = 220;
                right.SplitterDistance = right.Height * 11 / 20;
            };
            Controls.Add(_mainMenu);
            Controls.Add(status);
            MainMenuStrip = _mainMenu;

            // Changes made by others show up without a refresh by hand.
            _updateTimer.Interval = 10000;
            _updateTimer.Tick += delegate { RefreshView(false); };
        }

        public static VaultManagerForm Instance { get; private set; }

        public IFileRepository Interface { get; private set; }
        public IWorkflow WorkflowInterface { get; private set; }
        public DataManager DataManager { get; private set; }
        public DirectoryPane DirectoryPane { get; private set; }
        public FilePane FilesPane { get; private set; }
        public HistoryPane HistoryPane { get; private set; }

        public static bool HasPermission(SecurityPermission permission)
        {
            return _security.HasPermission(permission);
        }

        public static bool HasPotentialPermission(SecurityPermission permission)
        {
            return _security.HasPotentialPermission(permission);
        }

        /// <summary>The user's display name, else the user name, else the domain user name.</summary>
        public static string GetUserNameFormat(VaultItem item)
        {
            foreach (VaultItem.Property property in new[] { VaultItem.Property.UserDisplayName, VaultItem.Property.UserName, VaultItem.Property.DomainUserName })
            {
                object name;
                if (item.TryGetValue(property, out name) && !string.IsNullOrEmpty(name as string))
                    return (string)name;
            }
            return string.Empty;
        }

        /// <summary>Limited mode: only getting files is offered.</summary>
        public bool IsExpiredTrial
        {
            get { return Licensing.ExpiredTrial; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FilesPane.LoadView(ViewName);
            HistoryPane.LoadView(ViewName);
            RefreshView(true);
            _updateTimer.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _updateTimer.Stop();
            FilesPane.SaveView(ViewName);
            HistoryPane.SaveView(ViewName);
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Reads the items of one pane again and shows the differences.
        /// </summary>
        public void RefreshView(ItemType type)
        {
            RefreshChange<VaultItem> change;
            try
            {
                change = DataManager.Refresh(type);
                if (change != null)
                    _status.Text = Interface.GetConnectionString().Split(';')[0];
            }
            catch (Exception ex)
            {
                _status.Text = ex.Message;
                return;
            }
            switch (type)
            {
                case ItemType.Directory: DirectoryPane.ApplyChanges(change); break;
                case ItemType.File: FilesPane.ApplyChanges(change); break;
                case ItemType.Transaction: HistoryPane.ApplyChanges(change); break;
            }
        }

        /// <summary>
        /// Reads all panes again; with reload the panes are emptied and filled anew.
        /// </summary>
        public void RefreshView(bool reload)
        {
            if (reload)
            {
                DataManager.Clear(ItemType.Directory);
                FilesPane.ClearFiles(true);
            }
            RefreshView(ItemType.Directory);
            // The panes follow the folder and file the data manager was pointed at (e.g. after a rename).
            FilesPane.RefreshView(DataManager.FilesPath ?? DirectoryPane.SelectedDirectory);
            if (DataManager.HistoryPath != null)
                HistoryPane.RefreshView(DataManager.HistoryPath);
        }

        /// <summary>
        /// Stops (true) or resumes (false) the automatic refresh, e.g. while a name is edited.
        /// </summary>
        public void SuppressUpdate(bool suppress)
        {
            _updateTimer.Enabled = !suppress;
        }

        /// <summary>
        /// True once the panes show a library; otherwise tries to read it and tells whether that worked.
        /// </summary>
        public bool EnforcePopulated()
        {
            if (DataManager.FilesPath == null)
                RefreshView(true);
            return DataManager.FilesPath != null;
        }

        /// <summary>
        /// The states are set up in the library's administration; here the user is told so.
        /// </summary>
        public void ShowWorkflowSetup()
        {
            Support.ShowMessage(Properties.Resources.noStatesDefined, MessageBoxIcon.Information);
        }
    }
}
