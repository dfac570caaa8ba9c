// Stand-in for the shell folder view control: a tree of the desktop, the user's folders and the local drives.
using System;
using System.IO;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    /// <summary>
    /// Unlike the shell control, the tree holds only a Desktop node with Documents and a Computer
    /// node of drives, and paths are found by walking the loaded folder nodes, not the shell
    /// namespace.
    /// </summary>
    public class FolderView : TreeView
    {
        private bool _showSpecialFolders = true;
        private Utilities _utilities = new Utilities();

        public FolderView()
        {
            HideSelection = false;
            Fill();
        }

        /// <summary>Raised after a node is selected.</summary>
        public new event FolderViewEventHandler AfterSelect;

        public bool ShowSpecialFolders
        {
            get { return _showSpecialFolders; }
            set
            {
                _showSpecialFolders = value;
                Fill();
            }
        }

        public Utilities Utilities
        {
            get { return _utilities; }
        }

        public new FOVTreeNode SelectedNode
        {
            get { return base.SelectedNode as FOVTreeNode; }
            set { base.SelectedNode = value; }
        }

        public FOVTreeNode DesktopNode
        {
            get { return Nodes.Count > 0 ? Nodes[0] as FOVTreeNode : null; }
        }

        public new void EndUpdate()
        {
            base.EndUpdate();
        }

        public void EndUpdate(bool refresh)
        {
            base.EndUpdate();
            if (refresh)
                Refresh();
        }

        public bool SelectNode(string path, bool expand)
        {
            return SelectNode(path, expand, false);
        }

        /// <summary>
        /// Walks down from the local drives (or the home folder) to the folder of the path and
        /// selects it.
        /// </summary>
        public bool SelectNode(string path, bool expand, bool network)
        {
            string full = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar);
            FOVTreeNode best = null;
            foreach (FOVTreeNode node in AllLoadedRoots())
            {
                FOVTreeNode found = Find(node, full);
                if (found != null && (best == null || found.Path.Length > best.Path.Length))
                    best = found;
            }
            if (best == null)
                return false;
            SelectedNode = best;
            if (expand)
                best.Expand();
            return string.Equals(best.Path.TrimEnd(Path.DirectorySeparatorChar), full, StringComparison.Ordinal) || (full.Length == 0 && best.Path == "/");
        }

        public bool SelectNode(PIDL pidl, bool expand)
        {
            foreach (TreeNode root in Nodes)
            {
                foreach (TreeNode child in root.Nodes)
                {
                    FOVTreeNode node = child as FOVTreeNode;
                    if (node != null && node.IsSpecialFolder(pidl.Folder))
                    {
                        SelectedNode = node;
                        if (expand)
                            node.Expand();
                        return true;
                    }
                }
            }
            return SelectNode(pidl.Path, expand);
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            FOVTreeNode node = e.Node as FOVTreeNode;
            if (node != null)
                node.Load();
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (AfterSelect != null)
                AfterSelect(this, new FolderViewEventArgs(e.Node as FOVTreeNode));
        }

        private System.Collections.Generic.IEnumerable<FOVTreeNode> AllLoadedRoots()
        {
            foreach (TreeNode root in Nodes)
            {
                foreach (TreeNode child in root.Nodes)
                {
                    FOVTreeNode node = child as FOVTreeNode;
                    if (node != null && !node.IsCustom())
                    {
                        if (node.IsSpecialFolder(SpecialFolders.Drives))
                        {
                            node.Load();
                            foreach (TreeNode drive in node.Nodes)
                                yield return (FOVTreeNode)drive;
                        }
                        else
                        {
                            yield return node;
                        }
                    }
                }
            }
        }

        private static FOVTreeNode Find(FOVTreeNode node, string full)
        {
            string path = node.Path.TrimEnd(Path.DirectorySeparatorChar);
            if (string.Equals(path, full, StringComparison.Ordinal))
                return node;
            if (!(full + Path.DirectorySeparatorChar).StartsWith(path + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                return null;
            node.Load();
            foreach (TreeNode child in node.Nodes)
            {
                FOVTreeNode found = Find((FOVTreeNode)child, full);
                if (found != null)
                    return found;
            }
            return node;
        }

        private void Fill()
        {
            Nodes.Clear();
            string desktopPath = _utilities.GetSpecialFolderPath(SpecialFolders.Desktop);
            FOVTreeNode desktop = new FOVTreeNode("Desktop", desktopPath, SpecialFolders.Desktop);
            desktop.SetChildrenFilled();
            Nodes.Add(desktop);
            if (_showSpecialFolders)
                desktop.Nodes.Add(new FOVTreeNode("Documents", _utilities.GetSpecialFolderPath(SpecialFolders.Personal), SpecialFolders.Personal));
            desktop.Nodes.Add(new FOVTreeNode("Computer", string.Empty, SpecialFolders.Drives));
            desktop.Expand();
        }
    }
}
