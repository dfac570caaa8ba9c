// Stand-in for the shell folder view control's event arguments.
using System;

namespace LogicNP.FolderViewControl
{
    public class FolderViewEventArgs : EventArgs
    {
        private FOVTreeNode _node;

        public FolderViewEventArgs(FOVTreeNode node)
        {
            _node = node;
        }

        public FOVTreeNode Node
        {
            get { return _node; }
        }
    }

    public class FolderViewNodeLabelEditEventArgs : EventArgs
    {
        private FOVTreeNode _node;
        private string _label;

        public FolderViewNodeLabelEditEventArgs(FOVTreeNode node, string label)
        {
            _node = node;
            _label = label;
        }

        public FOVTreeNode Node
        {
            get { return _node; }
        }

        public string Label
        {
            get { return _label; }
        }

        public bool CancelEdit { get; set; }
    }

    public delegate void FolderViewEventHandler(object sender, FolderViewEventArgs e);

    public delegate void FolderViewNodeLabelEditEventHandler(object sender, FolderViewNodeLabelEditEventArgs e);
}
