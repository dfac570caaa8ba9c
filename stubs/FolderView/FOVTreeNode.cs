// Stand-in for the shell folder view's tree node: a local folder, a special folder, or a custom node the program adds.
using System.IO;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    /// <summary>
    /// Unlike the shell control, whose nodes are shell items, these nodes list only sub-folders
    /// through Directory.GetDirectories, sorted case-insensitively, with dot-named folders left out
    /// and unreadable folders giving no children.
    /// </summary>
    public class FOVTreeNode : TreeNode
    {
        private const string Placeholder = "\0";

        private string _path;
        private bool _custom;
        private SpecialFolders? _specialFolder;
        private bool _loaded;

        /// <summary>
        /// A custom node; the program fills its children itself.
        /// </summary>
        public FOVTreeNode(string text) : base(text)
        {
            _custom = true;
            _loaded = true;
            _path = string.Empty;
        }

        internal FOVTreeNode(string text, string path, SpecialFolders? specialFolder) : base(text)
        {
            _path = path;
            _specialFolder = specialFolder;
            Nodes.Add(Placeholder);
        }

        public string Path
        {
            get { return _path; }
        }

        public object UserData { get; set; }

        public new FOVTreeNode Parent
        {
            get { return base.Parent as FOVTreeNode; }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        public bool HasChildren
        {
            get
            {
                Load();
                return Nodes.Count > 0;
            }
        }

        public bool IsCustom()
        {
            return _custom;
        }

        public bool IsDesktop()
        {
            return _specialFolder == SpecialFolders.Desktop && base.Parent == null;
        }

        public bool IsSpecialFolder(SpecialFolders folder)
        {
            return _specialFolder == folder;
        }

        /// <summary>
        /// Drops the placeholder child without reading the folder: the view fills the children itself.
        /// </summary>
        internal void SetChildrenFilled()
        {
            _loaded = true;
            Nodes.Clear();
        }

        /// <summary>
        /// Fills the sub-folders of a file system node on first use.
        /// </summary>
        internal void Load()
        {
            if (_loaded)
                return;
            _loaded = true;
            Nodes.Clear();
            if (_specialFolder == SpecialFolders.Drives)
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    // Only fixed and removable drives are listed here, at most 21; the shell's
                    // computer node also shows other drive types.
                    if (drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Removable)
                        Nodes.Add(new FOVTreeNode(drive.Name, drive.RootDirectory.FullName, null));
                    if (Nodes.Count > 20)
                        break;
                }
                return;
            }
            if (_path.Length == 0)
                return;
            try
            {
                string[] directories = Directory.GetDirectories(_path);
                System.Array.Sort(directories, System.StringComparer.OrdinalIgnoreCase);
                foreach (string directory in directories)
                {
                    string name = System.IO.Path.GetFileName(directory);
                    if (!name.StartsWith("."))
                        Nodes.Add(new FOVTreeNode(name, directory, null));
                }
            }
            catch (System.UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
