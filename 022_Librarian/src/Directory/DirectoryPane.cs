/*
 * Shows the library's folders as a tree in which each node's key is its full library path and its
 * text is the last path segment, so Nodes.Find on a path locates any folder. ApplyChanges adds and
 * prunes nodes from refresh changes, and Node creates any missing ancestors on the way. Selection
 * changes are sent to the main window's files pane. Local files arrive through the context menu or
 * a drop and pass through VaultActions.AddToFileMap and PutFiles. Items dragged from the files
 * pane are moved with VaultActions.Move. Additions, moves and renames end by asking the main
 * window to refresh its view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.Drawing;
using Seagull.Librarian.Core.UI.Selection;
using Seagull.Librarian.Refresh;
using Seagull.Security;

namespace Librarian.Directories
{
    /// <summary>
    /// The folder tree of the library. Selecting a folder shows its files in the files pane;
    /// local files dropped on a folder, or added through the menu, are added to it.
    /// </summary>
    public class DirectoryPane : UserControl
    {
        /// <summary>
        /// Each node's Name holds the folder's library path, used as the lookup key, and its Text
        /// holds the displayed last segment.
        /// </summary>
        private readonly TreeView _tree = new TreeView();
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private readonly Seagull.Librarian.FileDialog _fileDialog = new Seagull.Librarian.FileDialog();

        public DirectoryPane()
        {
            _tree.Dock = DockStyle.Fill;
            // With HideSelection off, the current folder stays highlighted while focus is
            // elsewhere, for example in the files pane.
            _tree.HideSelection = false;
            _tree.LabelEdit = true;
            _tree.AllowDrop = true;
            // The list holds one image at index 0, so every node shows the folder icon.
            _tree.ImageList = new ImageList();
            _tree.ImageList.Images.Add(ImageManager.CreateIcon(ImageManager.Folder, ImageManager.Variant.Plain));
            _tree.ContextMenuStrip = _menu;
            // Every selection change, including the one ApplyChanges makes, sends the selected
            // path to the files pane.
            _tree.AfterSelect += delegate { VaultManagerForm.Instance.FilesPane.SetCurrentDirectory(SelectedDirectory); };
            // Only the root node has no parent, so the root is the only folder whose label can't
            // be edited.
            _tree.BeforeLabelEdit += delegate(object sender, NodeLabelEditEventArgs e) { e.CancelEdit = e.Node.Parent == null; };
            _tree.AfterLabelEdit += tree_AfterLabelEdit;
            // A right click selects the node first, so the context menu's actions reach the
            // clicked folder through SelectedDirectory.
            _tree.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { if (e.Button == MouseButtons.Right) _tree.SelectedNode = e.Node; };
            _tree.DragOver += tree_DragOver;
            _tree.DragDrop += tree_DragDrop;
            _menu.Items.Add(Properties.Resources.menuAddFiles, null, delegate { AddFiles(); });
            _menu.Items.Add(Properties.Resources.menuNewFolder, null, delegate { NewFolder(); });
            Controls.Add(_tree);
        }

        /// <summary>The library path of the selected folder (the root when none is).</summary>
        public string SelectedDirectory
        {
            // When no node is selected, for example while the tree is still empty, the root path
            // is returned.
            get { return _tree.SelectedNode == null ? Constants.VaultRootString : _tree.SelectedNode.Name; }
            set
            {
                TreeNode[] found = _tree.Nodes.Find(value, true);
                if (found.Length > 0)
                    _tree.SelectedNode = found[0];
            }
        }

        /// <summary>Adds and removes folders as the change tells.</summary>
        public void ApplyChanges(RefreshChange<VaultItem> change)
        {
            // A null change leaves the tree as it is.
            if (change == null)
                return;
            // BeginUpdate and EndUpdate suppress redrawing while many nodes are added or removed.
            _tree.BeginUpdate();
            // The root node must exist before any call to Node, because Node's climb through
            // parent paths stops at this node.
            if (_tree.Nodes.Count == 0)
                _tree.Nodes.Add(Constants.VaultRootString, Constants.VaultRootString).Expand();
            List<RefreshItem<VaultItem>> items = new List<RefreshItem<VaultItem>>(change.Items);
            // Ordinal order puts every folder ahead of its subfolders, for example ".../A" before
            // ".../A/B".
            items.Sort((a, b) => string.CompareOrdinal(a.Data.Path, b.Data.Path));
            foreach (RefreshItem<VaultItem> item in items)
            {
                // Removing a node also removes its subfolder nodes; later deletions of those
                // subfolders find nothing and are skipped.
                if (item.ChangeType == ChangeType.Deleted)
                {
                    TreeNode[] found = _tree.Nodes.Find(item.Data.Path, true);
                    if (found.Length > 0)
                        found[0].Remove();
                }
                else
                {
                    // Every change type other than Deleted makes sure the folder and its missing
                    // ancestors exist; nodes that already exist are left unchanged.
                    Node(item.Data.Path);
                }
            }
            // When nothing is selected, as on the first fill, the root is selected, and
            // AfterSelect then updates the files pane.
            if (_tree.SelectedNode == null)
                _tree.SelectedNode = _tree.Nodes[0];
            _tree.EndUpdate();
        }

        /// <summary>
        /// Returns the node for a library path, creating it if needed. A new node is inserted
        /// before the first sibling whose text compares greater, ignoring case in the current
        /// culture, so siblings stay in alphabetical order. For example, "Beta" inserted among
        /// "alpha" and "Gamma" lands at index 1.
        /// </summary>
        private TreeNode Node(string path)
        {
            TreeNode[] found = _tree.Nodes.Find(path, true);
            if (found.Length > 0)
                return found[0];
            // The climb goes up through GetParent until it meets an existing node; a top-level
            // path gets the root string, which finds the root node.
            TreeNode parent = Node(VaultDirectory.GetParent(path));
            // The text is the part after the last '/'; with no '/', LastIndexOf gives -1 and the
            // whole path is used.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            int index = 0;
            while (index < parent.Nodes.Count && string.Compare(parent.Nodes[index].Text, name, StringComparison.CurrentCultureIgnoreCase) < 0)
                index++;
            return parent.Nodes.Insert(index, path, name);
        }

        /// <summary>
        /// Asks for local files and adds them to the selected folder.
        /// </summary>
        public void AddFiles()
        {
            // Returns before the dialog opens when adding isn't offered: in limited mode, or when
            // the user couldn't hold VaultAdd.
            if (!Actions.CanPotentiallyAddFiles())
                return;
            _fileDialog.Title = Properties.Resources.addFilesTitle;
            // The accept button reuses the menu text without its '&' mnemonic marker and its "..."
            // ellipsis.
            _fileDialog.AcceptButtonText = Properties.Resources.menuAddFiles.Replace("&", string.Empty).Replace("...", string.Empty);
            _fileDialog.Multiselect = true;
            _fileDialog.CheckFileExists = true;
            _fileDialog.SelectOnlyDirectories = false;
            // Clears the previous choice so that a reopened dialog starts empty.
            _fileDialog.FileName = string.Empty;
            _fileDialog.FileNames = null;
            _fileDialog.Filter = string.Empty;
            _fileDialog.ShowVault = false;
            if (_fileDialog.Open(this) != DialogResult.OK)
                return;
            // Uses the single FileName when FileNames is null or empty.
            string[] files = _fileDialog.FileNames != null && _fileDialog.FileNames.Length > 0 ? _fileDialog.FileNames : new string[] { _fileDialog.FileName };
            AddFiles(SelectedDirectory, files);
        }

        /// <summary>
        /// AddToFileMap expands folders among the local paths into their files. PutFiles then shows
        /// its submit form and calls Refresh when it has run.
        /// </summary>
        private void AddFiles(string directory, string[] localPaths)
        {
            Dictionary<string, string> fileMap = new Dictionary<string, string>();
            VaultActions.AddToFileMap(fileMap, directory, localPaths);
            VaultActions.PutFiles(fileMap, Refresh);
        }

        /// <summary>
        /// Completion handler for PutFiles and Move. Its arguments are ignored because
        /// VaultActions.Run has already shown any error.
        /// </summary>
        private void Refresh(object sender, object[] args, Exception ex)
        {
            VaultManagerForm.Instance.RefreshView(false);
        }

        private void NewFolder()
        {
            // Unlike AddFiles, this checks the actual VaultAdd permission, not the potential one.
            if (!VaultManagerForm.HasPermission(SecurityPermission.VaultAdd))
                return;
            string parent = SelectedDirectory;
            string path = VaultDirectory.Combine(parent, Properties.Resources.newFolderName);
            // Picks the first unused name: the plain name, then the name followed by " 2", " 3"
            // and so on.
            for (int i = 2; VaultManagerForm.Instance.Interface.Exists(path); i++)
                path = VaultDirectory.Combine(parent, Properties.Resources.newFolderName + " " + i);
            try
            {
                VaultManagerForm.Instance.Interface.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
                return;
            }
            // The node is added at once, selected and put into label editing so the user can name
            // it; the name is applied through tree_AfterLabelEdit.
            TreeNode node = Node(path);
            _tree.SelectedNode = node;
            node.BeginEdit();
        }

        private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A cancelled edit (null label), an empty label or unchanged text does nothing.
            if (string.IsNullOrEmpty(e.Label) || e.Label == e.Node.Text)
                return;
            // Cancelling the edit keeps the old text on the node, so the tree never shows a name
            // the library did not accept; on success the node is removed and the refresh supplies
            // the renamed folder.
            e.CancelEdit = true;
            try
            {
                // The new path keeps the folder's parent and uses the trimmed label as the name.
                VaultManagerForm.Instance.Interface.Rename(e.Node.Name, VaultDirectory.Combine(VaultDirectory.GetParent(e.Node.Name), e.Label.Trim()), null);
                e.Node.Remove();
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }
            // The view is refreshed after a failure as well.
            VaultManagerForm.Instance.RefreshView(false);
        }

        private void tree_DragOver(object sender, DragEventArgs e)
        {
            bool files = e.Data.GetDataPresent(DataFormats.FileDrop);
            // Files-pane items are recognized through DragTracker, not through the drag data.
            bool items = DragTracker.Source == DragTracker.SourceType.FilesPane && DragTracker.Object is List<VaultItem>;
            // Local files are copied and files-pane items are moved; when IsExpiredTrial is set,
            // no drop is accepted.
            e.Effect = !VaultManagerForm.Instance.IsExpiredTrial && (files || items) ? (files ? DragDropEffects.Copy : DragDropEffects.Move) : DragDropEffects.None;
        }

        /// <summary>
        /// Local files are added to the folder dropped on; files dragged from the files pane move there.
        /// </summary>
        private void tree_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates are screen coordinates, so they are converted before finding the
            // folder under the pointer.
            TreeNode node = _tree.GetNodeAt(_tree.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            if (node == null)
                return;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Local files need only the potential add permission here, while moving files-pane
                // items needs the actual DeleteFile permission.
                if (Actions.CanPotentiallyAddFiles())
                    AddFiles(node.Name, (string[])e.Data.GetData(DataFormats.FileDrop));
            }
            else if (DragTracker.Source == DragTracker.SourceType.FilesPane && VaultManagerForm.HasPermission(SecurityPermission.DeleteFile))
            {
                VaultActions.Move((List<VaultItem>)DragTracker.Object, node.Name, Refresh);
            }
            // The drag state is cleared after any drop on a node, even when nothing was done.
            DragTracker.Source = DragTracker.SourceType.None;
            DragTracker.Object = null;
        }
    }
}
