using System.Drawing;

namespace Seagull.Librarian
{
    /// <summary>The places bar buttons of the file dialog.</summary>
    public enum ShortcutButton
    {
        Recent,
        Desktop,
        Docs,
        Computer,
        Vault
    }

    /// <summary>
    /// A places bar button: caption, the folder it opens and its picture.
    /// </summary>
    public class ShortcutFolderButton
    {
        private string _name;
        private string _path;
        private Image _image;

        public ShortcutFolderButton(string name, string path, Image image)
        {
            _name = name;
            _path = path;
            _image = image;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Path
        {
            get { return _path; }
        }

        public Image Image
        {
            get { return _image; }
        }
    }
}
