// Stand-in for the shell item id list: here it names a special folder and its path.
namespace LogicNP.FolderViewControl
{
    public class PIDL
    {
        private SpecialFolders _folder;
        private string _path;

        internal PIDL(SpecialFolders folder, string path)
        {
            _folder = folder;
            _path = path;
        }

        public SpecialFolders Folder
        {
            get { return _folder; }
        }

        public string Path
        {
            get { return _path; }
        }
    }
}
