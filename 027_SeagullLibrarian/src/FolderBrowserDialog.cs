using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
using LogicNP.FolderViewControl;
using System.IO;
using Seagull.Librarian.Core;
using Seagull.Librarian.Properties;

namespace Seagull.Librarian
{
    internal partial class FolderBrowserDialog : Form
    {
        /// <summary>
        /// Mirrors vaultTree.ShowVault; ProcessDirectory reads this flag rather than the tree's, so
        /// the two must be set together through ShowVault.
        /// </summary>
        private bool _showVault;
        /// <summary>
        /// Once set, FolderView_AfterSelect skips expansion, collapse and path updates, so
        /// selection changes caused by closing leave the typed path alone.
        /// </summary>
        private bool _closing;  // True, if 'Cancel' or 'OK' button was pushed.
        /// <summary>
        /// While true, FolderView_AfterSelect does not overwrite pathTextBox, so a typed path
        /// survives the selection it triggers.
        /// </summary>
        private bool _userInput;  // True, if user typed in path in pathTextBox.  False, if path was changed by selecting a node in the tree.
        private string _selectedPath = string.Empty;
        private string _rootFolder = string.Empty;
        /// <summary>
        /// Used to restore the selection when the new node is inaccessible or fails to load, and to
        /// decide which hierarchy to collapse.
        /// </summary>
        private LogicNP.FolderViewControl.FOVTreeNode _currentSelected;   // Save the previously selected node in a tree.
        private bool _showNewFolderButton = true;
        private string _description = string.Empty;

        public FolderBrowserDialog()
        {
            InitializeComponent();
            vaultTree.ShowVault = false;
            vaultTree.FolderView.ShowSpecialFolders = false;
            vaultTree.FolderView.AfterSelect += FolderView_AfterSelect;

            vaultTree.AfterLabelEdit += vaultTree_AfterLabelEdit;
            vaultTree.BeforeLabelEdit += vaultTree_BeforeLabelEdit;

            // Without trapping Return, the form's AcceptButton would consume Enter before
            // pathTextBox_KeyDown could process the typed path.
            pathTextBox.TrappedKeys.Add(Keys.Return);
        }

        // Disable 'ok' and 'cancel' because FileView is in editing mode such that 'enter' and 'escape' key means something.
        private void vaultTree_BeforeLabelEdit(object sender, FolderViewNodeLabelEditEventArgs e)
        {
            // Disable shortcuts
            this.AcceptButton = null;
            // Enter and Escape must reach the label editor to commit or abandon a rename instead
            // of closing the dialog.
            this.CancelButton = null;
        }

        // User has make changed to folder name.  Update pathTextBox and enable folderView button shortcut
        private void vaultTree_AfterLabelEdit(object sender, FolderViewNodeLabelEditEventArgs e)
        {
            // Enable accept button, escape button.
            AcceptButton = selectButton;
            CancelButton = cancelButton;

            // Reselecting the edited node refreshes SelectedPath to the folder being renamed
            // before the text is rebuilt from it.
            vaultTree.FolderView.SelectedNode = e.Node;

            string newPath = vaultTree.SelectedPath;
            if (string.IsNullOrEmpty(e.Label))
            {
                // The rename was abandoned, so the folder keeps its current name.
                pathTextBox.Text = newPath;
                return;
            }
            // Both separators are searched because vault paths use '/' and file system paths use
            // '\'; e.g. "C:\Docs\Old" with label "New" gives "C:\Docs\New".
            int lastSlashLoc = newPath.LastIndexOfAny(new char[] { '/', '\\' });
            if (lastSlashLoc >= 0)
            {
                pathTextBox.Text = vaultTree.SelectedPath.Substring(0, lastSlashLoc + 1) + e.Label;
            }
            else
            {
                pathTextBox.Text = e.Label;
            }
        }

        /// <summary>
        /// Open/close folders.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FolderView_AfterSelect(object sender, FolderViewEventArgs e)
        {
            // DoEvents lets the wait cursor paint before the potentially slow access check and
            // vault loading below.
            this.UseWaitCursor = true;
            Application.DoEvents();
            if (e.Node == null)
            {
                return;
            }
            //  This is to handle a user entered path to a folder for which he/she does 
            //  not have access to. Don't select or expand this folder.
            try
            {
                // Check if we have access to directory. Even though error is generated, fovTreeNode.Nodes.Count property
                // will return 1 for directories that we don't have read permission to.
                if (!testAccessToDirectory(e.Node.Path))
                {
                    // If exception is thrown then set the currentFolder back to the previous path.
                    this.vaultTree.SelectedNode = _currentSelected;
                    // Assumes a previous selection exists; the surrounding empty catch absorbs the
                    // failure if _currentSelected is still null.
                    pathTextBox.Text = _currentSelected.Path;
                    _userInput = false;
                    return;
                }
            }
            catch { }

            // Every path through the vault-loading branch and the normal path must reach an
            // EndUpdate, otherwise the tree stops repainting.
            vaultTree.FolderView.BeginUpdate();                

            if (!_closing)
            {
                if (e.Node.IsCustom())
                {
                    try
                    {
                        if(e.Node.Text == vaultTree.RootVaultNode.Text)
                        {
                            if(!e.Node.HasChildren)
                            {
                                // Vault children are loaded lazily, only the first time the root
                                // vault node is selected while still empty.
                                vaultTree.AddVaultTreeNodes(vaultTree.RootVaultNode, Constants.VaultRootString);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Support.HandleException(ex);
                        vaultTree.FolderView.SelectedNode = _currentSelected;
                        vaultTree.FolderView.EndUpdate(false);
                        this.UseWaitCursor = false;
                        return;
                    }
                }

                try
                {
                    // If the new node is not a relative of the old node (child or parent), then collapse
                    // the old hierarchy.
                    if (_currentSelected != null && !_currentSelected.IsDesktop() && !isParentOf(_currentSelected, e.Node))
                    {
                        collapseToSelectedNode(_currentSelected, e.Node);
                    }
                }
                catch (System.Exception)
                {
                    // Forgetting the previous node means the next selection will not try to
                    // collapse a hierarchy that could not be walked.
                    _currentSelected = null;
                }
                
                // The Desktop node is not expanded here.
                if (!e.Node.IsDesktop() && !e.Node.Expanded)
                {
                    // Only expands; a node that is already expanded is never collapsed by
                    // selecting it.
                    e.Node.Expanded = !e.Node.Expanded;
                }
                vaultTree.FolderView.EndUpdate(true);
                
                if (!_userInput)
                {
                    pathTextBox.Text = vaultTree.SelectedPath;
                }
                // A typed path is kept only for the selection it triggers; later tree clicks
                // update pathTextBox again.
                _userInput = false;

                // Prohibit selection of the 'drives' and 'network' folders.
                if (e.Node.IsSpecialFolder(SpecialFolders.Drives) || e.Node.IsSpecialFolder(SpecialFolders.Network))
                {
                    // These virtual folders have no file system path, so neither selecting them
                    // nor creating a folder inside them is allowed.
                    selectButton.Enabled = newFolderButton.Enabled = false;
                }
                else
                {
                    selectButton.Enabled = newFolderButton.Enabled = true;
                }
                // Updated only when not closing, so a restore or collapse always refers to the
                // last selection the user actually made.
                _currentSelected = e.Node;                
            }
            this.UseWaitCursor = false;
        }

        #region Public members
        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string RootFolder
        {
            get { return _rootFolder; }
            set { _rootFolder = value; }
        }

        public bool ShowNewFolderButton
        {
            get { return _showNewFolderButton; }
            set { _showNewFolderButton = value; }
        }

        public bool ShowVault
        {
            get { return _showVault; }
            set
            {
                _showVault = value;
                vaultTree.ShowVault = value;
            }
        }

        public string SelectedPath
        {
            get { return _selectedPath; }
            set { _selectedPath = value; }
        }
        
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string SelectButtonText
        {
            set { selectButton.Text = value; }
        }
        #endregion Public members

        private void FolderBrowser_Load(object sender, EventArgs e)
        {
            // Must run before ProcessDirectory so that a vault RootFolder can be resolved against
            // an existing root node.
            if (vaultTree.ShowVault)
                vaultTree.AddRootVaultNode();

            if (!String.IsNullOrEmpty(RootFolder))
                ProcessDirectory(_rootFolder);  // Load a specifc node using the path specified and select it.

            if (!String.IsNullOrEmpty(_description))
                descriptionLabel.Text = _description;

            newFolderButton.Visible = _showNewFolderButton;

            using (RegistryKey key = RegistryUtility.OpenKey("UserRoot:Folder Browser"))
            {
                Point location = new Point();
                // -1 and 0 are defaults for a missing key; a zero size fails the minimum-size
                // check and falls back to the designer size.
                location.X = RegistryUtility.GetInt(key, "Location.X", -1);
                location.Y = RegistryUtility.GetInt(key, "Location.Y", -1);

                Size size = new Size();
                size.Width = RegistryUtility.GetInt(key, "Size.Width", 0);
                size.Height = RegistryUtility.GetInt(key, "Size.Height", 0);

                // Make sure the new size is not less then the regular window size
                if (size.Width < MinimumSize.Width || size.Height < MinimumSize.Height)
                    size = this.Size;

                Rectangle formRect = new Rectangle(location, size);

                // Check to make sure form's rectangle (location and size) are within bounds. 
                // This prevents the form to open way outside of the user's primary screen.

                // Currently this does not check for dual monitor setup because the PrimaryScreen
                // will not know about secondary monitors. It also doesn't seem that there is a
                // quick way to get a collection of all of the displays. As a result the monitor
                // defaults to the primary monitor.
                if (Screen.PrimaryScreen.Bounds.Contains(formRect))
                {
                    // Manual placement is used only when the whole saved rectangle fits the
                    // primary screen; otherwise the dialog is centred on its owner.
                    this.StartPosition = FormStartPosition.Manual;                                                           
                    this.Size = size;
                    this.Location = location;
                }
                else
                    this.StartPosition = FormStartPosition.CenterParent;
            }
        }

        private void FolderBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Position and size are saved on every close, including Cancel, so the next Load
            // restores them.
            using (RegistryKey key = RegistryUtility.CreateKey("UserRoot:Folder Browser"))
            {
                RegistryUtility.SaveInt(key, "Location.X", this.Location.X);
                RegistryUtility.SaveInt(key, "Location.Y", this.Location.Y);
                RegistryUtility.SaveInt(key, "Size.Width", this.Size.Width);
                RegistryUtility.SaveInt(key, "Size.Height", this.Size.Height);
            }
        }

        private void selectButton_Click(object sender, EventArgs e)
        {
            // browseToFolder is false so validation does not move the tree selection just before
            // the dialog closes.
            if (ProcessDirectory(pathTextBox.Text, false))
            {
                AcceptAndClose();
            }
            else
            {
                pathTextBox.SelectAll();
            }
        }
        
        private void AcceptAndClose()
        {
            _closing = true;
            // The text box, not the tree, supplies the result, so a typed path or a vault path is
            // returned exactly as shown.
            SelectedPath = pathTextBox.Text; // pathTextBox.Text is used to produce the Vault path of the specified node.
            DialogResult = DialogResult.OK;
            Close();
        }

        private bool ProcessDirectory(string directory)
        {
            return ProcessDirectory(directory, true);
        }

        /// <summary>
        /// Returns true only when the path resolves to an existing directory, or is exactly the
        /// vault root; a file or a missing path returns false.
        /// </summary>
        private bool ProcessDirectory(string directory, bool browseToFolder)
        {
            if (string.IsNullOrEmpty(directory))
            {
                return false;
            }

            string verified;
            bool isDirectory = false;
            if (directory.StartsWith(Constants.VaultPrefix))
            {
                if (_showVault)
                {
                    try
                    {
                        // A path of exactly the vault root length is the root itself and is
                        // accepted without walking the tree.
                        if(directory.Length == Constants.VaultRootLength)
                        {
                            return true;
                        }
                        verified = VerifyVaultNodeOrFile(directory, string.Empty, out isDirectory);

                        if (isDirectory)
                        {
                            if (browseToFolder)
                            {
                                if (this.vaultTree.RootVaultNode != null && !this.vaultTree.RootVaultNode.HasChildren)
                                {
                                    this.vaultTree.AddVaultTreeNodes(this.vaultTree.RootVaultNode, Constants.VaultRootString);
                                }
                                this.vaultTree.SelectVaultNodeByPath(verified);
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Exceptions are reported and then the method falls through to return
                        // isDirectory, which is false unless verification finished.
                        Support.HandleException(e);
                    }
                }
                else
                {
                    // Vault paths are rejected outright when the vault is hidden.
                    return false;
                }
            }
            else
            {
                verified = VerifyDirectoryOrFile(directory, string.Empty, out isDirectory);
                // Return true if test of directory is accessible and false otherwise
                try
                {
                    if (!testAccessToDirectory(verified))
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
                
                if (isDirectory)
                {
                    if (browseToFolder)
                    {
                        // UNC paths are selected by string; local paths are first matched against
                        // special folders so the tree selects the shell node.
                        if (verified.StartsWith(@"\\"))
                        {
                            vaultTree.FolderView.SelectNode(verified, true, true);
                        }
                        else
                        {
                            // Look to see if this matches one of the special folders
                            PIDL pidl = this.GetSpecialFolderPIDLForPath(verified);
                            if (pidl != null)
                            {
                                vaultTree.FolderView.SelectNode(pidl, true);
                            }
                            else
                            {
                                vaultTree.FolderView.SelectNode(verified, true);
                            }
                        }
                    }
                }                
            }
            return isDirectory;
        }

        /// <summary>
        /// Recursively resolves one '/' segment at a time against vault nodes, accumulating the
        /// resolved prefix in verifiedPath; ".." steps up but never above the root.
        /// </summary>
        private string VerifyVaultNodeOrFile(string path, string verifiedPath, out bool isDirectory)
        {
            if (string.IsNullOrEmpty(path))
            {
                isDirectory = false;
                return verifiedPath;
            }

            if(path.StartsWith(Constants.VaultRootString))
            {
                // Strip the vault root and continue verifying from it.
                return VerifyVaultNodeOrFile(path.Substring(Constants.VaultRootLength), Constants.VaultRootString, out isDirectory);
            }

            int sepLoc = path.IndexOf("/");
            string fileName = string.Empty;
            if (sepLoc == -1)
            {
                if (path == "..")
                {
                    string up;
                    if (verifiedPath == Constants.VaultRootString)
                    {
                        up = verifiedPath;
                    }
                    else
                    {
                        // Clamps to the root length so ".." from a first-level node yields the
                        // root, not a shorter string.
                        int lastSep = (verifiedPath.LastIndexOf("/") < Constants.VaultRootLength) ? Constants.VaultRootLength : verifiedPath.LastIndexOf("/");
                        up = verifiedPath.Substring(0, lastSep);
                    }
                    // A trailing ".." reports not-a-directory even though it returns a valid
                    // parent.
                    isDirectory = false;
                    return up;
                }
                else
                {
                    // Last file in the path. See if it's a directory and return. If no directory found return false.
                    String newPath;
                    isDirectory = vaultTree.IsVaultNode(path, verifiedPath, out newPath);
                    if (isDirectory)
                        return newPath;
                    else
                    {
                        string invalidPath = VaultPath.Combine(verifiedPath, path);
                        // Shows an error for the first missing segment and returns the deepest
                        // prefix that did resolve.
                        MessageBox.Show(string.Format(Resources.pathDoesNotExist, invalidPath), Resources.notFound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return verifiedPath;
                    }
                }
            }

            fileName = path.Substring(0, sepLoc);

            if (fileName == "..")
            {
                string up;
                if (verifiedPath == Constants.VaultRootString)
                {
                    up = verifiedPath;
                }
                else
                {
                    int lastSep = (verifiedPath.LastIndexOf("/") < Constants.VaultRootLength) ? Constants.VaultRootLength : verifiedPath.LastIndexOf("/");
                    up = verifiedPath.Substring(0, lastSep);
                }
                return VerifyVaultNodeOrFile(path.Substring(sepLoc + 1), up, out isDirectory);
            }
            String newPath2;
            if (vaultTree.IsVaultNode(fileName, verifiedPath, out newPath2))
            {
                return VerifyVaultNodeOrFile(path.Substring(sepLoc + 1), newPath2, out isDirectory);
            }
            else
            {
                string invalidPath = VaultPath.Combine(verifiedPath, fileName);
                MessageBox.Show(string.Format(Resources.pathDoesNotExist, invalidPath), Resources.notFound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                isDirectory = false;
                return verifiedPath;
            }
        }

        /// <summary>
        /// Recursively resolves one '\' segment at a time with Directory.Exists, building
        /// verifiedPath; e.g. "C:\A\B" checks "C:\", then "C:\A\", then "C:\A\B".
        /// </summary>
        private string VerifyDirectoryOrFile(string path, string verifiedPath, out bool isDirectory)
        {
            if (string.IsNullOrEmpty(path))
            {
                // Example: path == ""  
                if (string.IsNullOrEmpty(verifiedPath))
                    isDirectory = false;
                else
                    isDirectory = true;
                // An empty remainder means every segment resolved, so a non-empty prefix is a
                // directory; this covers paths ending in '\'.
                return verifiedPath;
            }

            // Get the first path element.  Verify that it is a directory.
            // Then repeat on the remainder of the path relative to the first path element

            int sepLoc;
            string tmpPath, verifiedDirectory;
            
            // Check to see if we are dealing with UNC path
            if (path.StartsWith(@"\\"))
            {
                // The separator search starts at 2 to skip the leading "\\", so "\\server\share\x"
                // takes "\\server" as the first element.
                sepLoc = path.IndexOf(Path.DirectorySeparatorChar, 2);
                if (sepLoc == -1)
                {
                    isDirectory = false;
                    return path;
                }
                // Get the first path element that forms the UNC path. Call Verify Directory On the rest of the (remainder) path.
                tmpPath = path.Substring(0, sepLoc);
                verifiedDirectory = path.Substring(sepLoc + 1);
                return VerifyDirectoryOrFile(verifiedDirectory, tmpPath, out isDirectory);
            }

            // Normal file or directory

            sepLoc = path.IndexOf(Path.DirectorySeparatorChar);

            // Is there a directory separator in the path?
            if (sepLoc == -1)
            {
                // Example: path == "Level_1_A"  
                string newPath = Path.Combine(verifiedPath, path);
                if (Directory.Exists(newPath))
                {
                    isDirectory = true;
                    return newPath;
                }
                else
                {
                    MessageBox.Show(string.Format(Resources.pathDoesNotExist, newPath), Resources.notFound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    isDirectory = false;
                    return verifiedPath;
                }
            }

            // do normal directory/file
            tmpPath = path.Substring(0, sepLoc + 1);
            verifiedDirectory = Path.Combine(verifiedPath, tmpPath);
            if (Directory.Exists(verifiedDirectory))
            {
                return VerifyDirectoryOrFile(path.Substring(sepLoc + 1), verifiedDirectory, out isDirectory);
            }
            else
            {
                MessageBox.Show(string.Format(Resources.pathDoesNotExist, verifiedDirectory), Resources.notFound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                isDirectory = false;
                return verifiedPath;
            }
        }

        private PIDL GetSpecialFolderPIDLForPath(string path)
        {
            // If the path ends in either a \ or a /, we need to strip it off
            string properPath = path;
            if (path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) || path.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
            {
                // GetDirectoryName drops the trailing separator, e.g. "C:\Docs\" becomes
                // "C:\Docs"; for a root such as "C:\" it returns null.
                properPath = System.IO.Path.GetDirectoryName(path);
                if (properPath == null)
                {
                    // this is a root path, probably
                    return null;
                }
            }

            string root;
            root = vaultTree.Utilities.GetSpecialFolderPath(SpecialFolders.Desktop);
            if (properPath.Equals(root, StringComparison.CurrentCultureIgnoreCase))
                return vaultTree.Utilities.GetSpecialFolderPIDL(SpecialFolders.Desktop);

            root = vaultTree.Utilities.GetSpecialFolderPath(SpecialFolders.Personal); 
            if (properPath.Equals(root, StringComparison.CurrentCultureIgnoreCase))
                return vaultTree.Utilities.GetSpecialFolderPIDL(SpecialFolders.Personal);

            root = vaultTree.Utilities.GetSpecialFolderPath(SpecialFolders.Recent);
            if (properPath.Equals(root, StringComparison.CurrentCultureIgnoreCase))
                return vaultTree.Utilities.GetSpecialFolderPIDL(SpecialFolders.Recent);

            return null;
        }

        private class PathTextBox : TextBox
        {
            private List<Keys> _trappedKeys = new List<Keys>();

            public List<Keys> TrappedKeys
            {
                get { return _trappedKeys; }
            }

            protected override bool IsInputKey(Keys keyData)
            {
                // Keys added to TrappedKeys are reported as input keys so KeyDown sees them
                // instead of the form's button handling.
                if (_trappedKeys != null && _trappedKeys.Contains(keyData))
                    return true;
                return base.IsInputKey(keyData);
            }
        }

        private void pathTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _userInput = true;
                if (!ProcessDirectory(pathTextBox.Text))
                {
                    pathTextBox.SelectAll();
                }
                else
                {
                    AcceptAndClose();
                }
                _userInput = false;
            }
            else if (e.KeyValue == (int)Keys.OemPipe)
            {
                _userInput = true;
                if (Directory.Exists(pathTextBox.Text))
                {
                    vaultTree.FolderView.SelectNode(pathTextBox.Text + @"\", true);
                }
                _userInput = false;
            }
            else if (e.Control && e.KeyCode == Keys.A)
            {
                pathTextBox.SelectAll();
            }
        }

        private void newFolderButton_Click(object sender, EventArgs e)
        {
            // Enter must commit the new folder's name edit rather than press Select;
            // AfterLabelEdit restores the button.
            AcceptButton = null;

            // Expand the node so the new folder is seen. 
            if (!vaultTree.SelectedNode.Expanded)
            {
                vaultTree.SelectedNode.Expanded = true;
            }
            vaultTree.AddNewFolder();
        }

        /// <summary>
        /// Find least common ancestors (LCA) between node1 and node2.
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <returns></returns>
        private FOVTreeNode CommonAncestor(FOVTreeNode node1, FOVTreeNode node2)
        {
            FOVTreeNode node2Copy = node2;
            while (node1.Parent != null) // Is node1 the Desktop?
            {
                while (node2.Parent != null) // Is node2 the Desktop?
                {
                    // If paths turn out to be the same, node1 is the common ancestor.
                    if (node2.Path.Equals(node1.Path))
                    {
                        return node1; // This is the LCA
                    }
                    node2 = node2.Parent;
                }
                // Reset node2
                node1 = node1.Parent;
                node2 = node2Copy;
            }
            return null;
        }

        /// <summary>
        /// If the new selected node is not a descendent of the previously selected node, collapse the
        /// previously selected node and its parents, up to the common ancestor of both nodes.
        /// </summary>
        /// <param name="toCollapse"></param>
        /// <param name="stopNode"></param>
        private void collapseToSelectedNode(FOVTreeNode toCollapse, FOVTreeNode stopNode)
        {
            // Collapse the previously selected node.
            toCollapse.Toggle();
            FOVTreeNode parent = toCollapse;
            if (stopNode == null)
            {
                while (parent != null)
                {
                    if (parent.Parent != null)
                    {
                        parent.Expanded = false;
                        parent = parent.Parent;
                    }
                    else
                        break;
                }
            }
            else if (parent.IsCustom() && stopNode.IsCustom())  // Are the two nodes in the Vault?
            {
                FOVTreeNode commonAncestor = CommonAncestor(parent, stopNode);

                while (parent != null)
                {
                    // Assumes every custom node carries a VaultItem in UserData; vault nodes are
                    // compared by item path rather than node path.
                    VaultItem stopNodeItem = stopNode.UserData as VaultItem;
                    VaultItem parentItem2 = parent.UserData as VaultItem;

                    // Stops when the walk reaches the new selection, so an ancestor of it stays
                    // expanded.
                    if (stopNodeItem.Path.Equals(parentItem2.Path))
                        break;

                    parent.Expanded = false;
                    parent = parent.Parent;
                    // Don't collapse node common node for all movements up the tree.
                    if (commonAncestor != null)
                    {
                        VaultItem commonAncestorItem = commonAncestor.UserData as VaultItem;
                        VaultItem parentItem = parent.UserData as VaultItem;

                        if (parentItem.Path.Equals(commonAncestorItem.Path))
                        {
                            break;
                        }
                    }
                }
            }
            else if (!parent.IsCustom() && !stopNode.IsCustom())
            {
                // File system nodes
                FOVTreeNode commonAncestor = CommonAncestor(parent, stopNode);
                // Stops at the Desktop, at the new node, or just after collapsing the child of the
                // common ancestor, leaving the ancestor open.
                while (parent != null && !parent.IsDesktop() && !stopNode.Path.Equals(parent.Path))
                {
                    parent.Expanded = false;
                    parent = parent.Parent;
                    // Don't collapse node common node for all movements up the tree.
                    if (commonAncestor != null)
                    {
                        // Paths are unique within a given file system
                        if (parent.Path.Equals(commonAncestor.Path))
                        {
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Discern whether possibleParent is an ancestor of the childNode.
        /// </summary>
        /// <param name="possibleParent"></param>
        /// <param name="childNode"></param>
        /// <returns></returns>
        private bool isParentOf(FOVTreeNode possibleParent, FOVTreeNode childNode)
        {
            // Check to see if childNode is in the vault or file system
            if (childNode.IsCustom())
            {
                // No vault item is a parent to a file system item.
                if (!possibleParent.IsCustom())
                {
                    return false;
                }

                // The walk includes childNode itself, so a node counts as its own parent.
                FOVTreeNode current = childNode;
                VaultItem parentItem = possibleParent.UserData as VaultItem;
                while (current != null)
                {
                    VaultItem currItem = current.UserData as VaultItem;
                    if (currItem.Path.Equals(parentItem.Path))
                    {
                        return true; // true because possibleParent is an ancestor of childNode
                    }
                    current = current.Parent;
                }
            }
            else // File system node
            {
                // No file system item is a parent to a vault item.
                if (possibleParent.IsCustom())
                {
                    return false;
                }
                FOVTreeNode current = childNode;
                while (current != null)
                {
                    if (Object.Equals(possibleParent.Path, current.Path))
                        return true;
                    current = current.Parent;
                }
            }
            return false;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            _closing = true;
        }

        /// <summary>
        /// Listing subdirectories is the access test; only UnauthorizedAccessException yields
        /// false, and other exceptions reach the caller.
        /// </summary>
        private bool testAccessToDirectory(string path)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                dir.GetDirectories();
                return true;
            }
            catch (UnauthorizedAccessException e)
            {
                Support.HandleException(e);
            }
            return false;
        }
    }
}
