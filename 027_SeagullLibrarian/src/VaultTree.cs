/*
 * Wraps a folder view control and adds a branch of library directories to it. Those nodes are
 * custom nodes whose UserData is a VaultItem. SelectedPath, rename and new-folder handling each
 * check IsCustom plus that VaultItem, then act on the repository for library nodes or on the disk
 * otherwise. AddRootVaultNode must run before AddVaultTreeNodes or SelectVaultNodeByPath can reach
 * library nodes. Renames happen in the control's AfterLabelEdit handler, which then raises this
 * control's own AfterLabelEdit event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LogicNP.FolderViewControl;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// Folder tree of the local file system with the library's directories as one more branch
    /// (custom nodes carrying their VaultItem in UserData).
    /// </summary>
    public class VaultTree : UserControl
    {
        private FolderView _folderView;
        private bool _showVault;
        /// <summary>
        /// Stays null until AddRootVaultNode runs; every library node search starts here.
        /// </summary>
        private FOVTreeNode _rootVaultNode;
        private IFileRepository _repository;

        public event FolderViewNodeLabelEditEventHandler BeforeLabelEdit;
        public event FolderViewNodeLabelEditEventHandler AfterLabelEdit;

        public VaultTree()
        {
            _folderView = new FolderView();
            _folderView.Dock = DockStyle.Fill;
            // Forwards the control's event with the node cast to the control's node type.
            _folderView.BeforeLabelEdit += delegate(object sender, NodeLabelEditEventArgs e)
            {
                if (BeforeLabelEdit != null)
                    BeforeLabelEdit(this, new FolderViewNodeLabelEditEventArgs(e.Node as FOVTreeNode, e.Label));
            };
            _folderView.AfterLabelEdit += FolderView_AfterLabelEdit;
            Controls.Add(_folderView);
        }

        public FolderView FolderView
        {
            get { return _folderView; }
        }

        public Utilities Utilities
        {
            get { return _folderView.Utilities; }
        }

        /// <summary>The library the vault branch shows (by default the one the registry names).</summary>
        public IFileRepository Repository
        {
            // Created on first use, so a repository assigned before then is used instead.
            get { return _repository ?? (_repository = new Vault()); }
            set { _repository = value; }
        }

        public bool ShowVault
        {
            get { return _showVault; }
            set { _showVault = value; }
        }

        public FOVTreeNode RootVaultNode
        {
            get { return _rootVaultNode; }
            set { _rootVaultNode = value; }
        }

        public FOVTreeNode SelectedNode
        {
            get { return _folderView.SelectedNode; }
            set { _folderView.SelectedNode = value; }
        }

        /// <summary>
        /// File system path of the selected folder, or its library path for a library folder.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                FOVTreeNode node = SelectedNode;
                if (node == null)
                    return string.Empty;
                VaultItem item = node.UserData as VaultItem;
                // A custom node without a VaultItem falls back to its file system Path.
                return node.IsCustom() && item != null ? item.Path : node.Path;
            }
        }

        public void AddRootVaultNode()
        {
            // Repeated calls are ignored, so the branch is added only once.
            if (_rootVaultNode != null)
                return;
            VaultItem item = new VaultItem();
            item.Name = FileDialog.VaultRootName;
            item.Path = Constants.VaultRootString;
            item.IsDirectory = true;
            _rootVaultNode = new FOVTreeNode(FileDialog.VaultRootName);
            _rootVaultNode.UserData = item;
            // Placed under the desktop node, beside the file system entries.
            _folderView.DesktopNode.Nodes.Add(_rootVaultNode);
        }

        /// <summary>
        /// Adds the library directories below path as child nodes of parent.
        /// </summary>
        public void AddVaultTreeNodes(FOVTreeNode parent, string path)
        {
            // Maps paths to the nodes already placed, ignoring case and with trailing '/' removed,
            // seeded with parent. For path "/Lib/": "/Lib/A" finds owner "/Lib"; "/Lib/A/B" then
            // finds "/Lib/A". A directory whose parent has not been placed yet, or is absent, is
            // skipped.
            Dictionary<string, FOVTreeNode> nodes = new Dictionary<string, FOVTreeNode>(StringComparer.OrdinalIgnoreCase);
            nodes[path.TrimEnd('/')] = parent;
            foreach (VaultItem item in Repository.GetDirectoryListing(path, ListingFlags.Decending))
            {
                if (!item.IsDirectory)
                    continue;
                FOVTreeNode owner;
                if (!nodes.TryGetValue(item.Path.Substring(0, item.Path.LastIndexOf('/')).TrimEnd('/'), out owner))
                    continue;
                FOVTreeNode node = new FOVTreeNode(item.Name);
                node.UserData = item;
                owner.Nodes.Add(node);
                nodes[item.Path] = node;
            }
        }

        public bool SelectVaultNodeByPath(string path)
        {
            // Trailing '/' is removed because FindVaultNode compares against item paths trimmed
            // the same way. Returns false while the root node is absent.
            FOVTreeNode node = FindVaultNode(_rootVaultNode, path.TrimEnd('/'));
            if (node == null)
                return false;
            SelectedNode = node;
            node.Expand();
            return true;
        }

        /// <summary>
        /// Whether the library directory parentPath holds a directory called name; newPath gets
        /// its path.
        /// </summary>
        public bool IsVaultNode(string name, string parentPath, out string newPath)
        {
            // Set before the try so the caller gets the path even when the answer is false.
            newPath = VaultPath.Combine(parentPath, name);
            try
            {
                // Checks existence before fetching, and a library error counts as not a directory.
                return Repository.Exists(newPath) && Repository.Get(newPath, VaultItem.Property.IsDirectory).IsDirectory;
            }
            catch (VaultException)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a folder below the selected one and starts editing its name.
        /// </summary>
        public void AddNewFolder()
        {
            FOVTreeNode parent = SelectedNode;
            if (parent == null)
                return;
            string name = Properties.Resources.newFolder;
            FOVTreeNode node;
            if (parent.IsCustom())
            {
                string parentPath = ((VaultItem)parent.UserData).Path;
                string path = VaultPath.Combine(parentPath, name);
                // Picks the first free name: the resource name, then "<name> (2)", "(3)" and so
                // on.
                for (int i = 2; Repository.Exists(path); i++)
                    path = VaultPath.Combine(parentPath, name + " (" + i + ")");
                Repository.CreateDirectory(path);
                // Reads the item back so the node carries the repository's own name and path.
                VaultItem item = Repository.Get(path, VaultItem.Property.Name, VaultItem.Property.Path, VaultItem.Property.IsDirectory);
                node = new FOVTreeNode(item.Name);
                node.UserData = item;
                parent.Nodes.Add(node);
            }
            else
            {
                string path = Path.Combine(parent.Path, name);
                for (int i = 2; Directory.Exists(path); i++)
                    path = Path.Combine(parent.Path, name + " (" + i + ")");
                Directory.CreateDirectory(path);
                // Clearing and re-expanding makes the control list the disk folder again, so the
                // new folder gets a node to find by name.
                parent.Nodes.Clear();
                parent.Collapse();
                parent.Expand();
                node = FindChild(parent, Path.GetFileName(path));
            }
            // No node is found, for example when the re-listing did not show the folder, so
            // editing is skipped.
            if (node == null)
                return;
            SelectedNode = node;
            // Label editing is switched on only for this edit; the AfterLabelEdit handler switches
            // it off.
            _folderView.LabelEdit = true;
            node.BeginEdit();
        }

        private void FolderView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            _folderView.LabelEdit = false;
            FOVTreeNode node = e.Node as FOVTreeNode;
            // A null label means the edit was cancelled, and an empty one is ignored; both skip
            // the rename.
            if (e.Label != null && e.Label.Length > 0 && node != null)
            {
                try
                {
                    VaultItem item = node.UserData as VaultItem;
                    if (node.IsCustom() && item != null)
                    {
                        // Keeps the parent part of the path and swaps the last segment:
                        // "/Lib/A/Old" renamed to "New" gives "/Lib/A/New". The item is updated
                        // only after Rename returns.
                        string newPath = VaultPath.Combine(item.Path.Substring(0, item.Path.LastIndexOf('/')), e.Label);
                        Repository.Rename(item.Path, newPath, null);
                        item.Path = newPath;
                        item.Name = e.Label;
                    }
                    else
                    {
                        // Renames the folder on disk within the same parent directory.
                        Directory.Move(node.Path, Path.Combine(Path.GetDirectoryName(node.Path), e.Label));
                    }
                }
                catch (Exception ex)
                {
                    // Cancelling the edit restores the old label after a failed rename.
                    e.CancelEdit = true;
                    Support.HandleException(ex);
                }
            }
            // Raised whether or not a rename happened, with the node's current text when no label
            // was given.
            if (AfterLabelEdit != null)
                AfterLabelEdit(this, new FolderViewNodeLabelEditEventArgs(node, e.Label ?? node.Text));
        }

        private static FOVTreeNode FindChild(FOVTreeNode parent, string text)
        {
            // Returns the first direct child whose text matches exactly, case included.
            foreach (TreeNode child in parent.Nodes)
            {
                if (child.Text == text)
                    return child as FOVTreeNode;
            }
            return null;
        }

        /// <summary>
        /// Searches depth-first from node, matching item paths without case and ignoring a trailing
        /// '/'.
        /// </summary>
        private static FOVTreeNode FindVaultNode(FOVTreeNode node, string path)
        {
            if (node == null)
                return null;
            VaultItem item = node.UserData as VaultItem;
            if (item != null && string.Equals(item.Path.TrimEnd('/'), path, StringComparison.OrdinalIgnoreCase))
                return node;
            foreach (TreeNode child in node.Nodes)
            {
                FOVTreeNode found = FindVaultNode(child as FOVTreeNode, path);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
