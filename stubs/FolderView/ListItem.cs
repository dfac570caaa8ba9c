// Stand-in for the shell file view control's list item: a file system entry.
namespace LogicNP.FileViewControl
{
    public class ListItem
    {
        private string _path;
        private SpecialFolders? _specialFolder;

        public ListItem(string path, SpecialFolders? specialFolder)
        {
            _path = path;
            _specialFolder = specialFolder;
        }

        public string Path
        {
            get { return _path; }
        }

        public bool IsSpecialFolder(SpecialFolders folder)
        {
            return _specialFolder == folder;
        }
    }
}
