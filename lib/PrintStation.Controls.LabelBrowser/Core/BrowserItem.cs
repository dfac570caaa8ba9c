using System.IO;
using System.Windows.Media;

namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>An entry of the browser.</summary>
    public class BrowserItem
    {
        public BrowserItem(FileInfo fileInfo, IFileType fileType)
        {
            FileInfo = fileInfo;
            FileType = fileType;
        }

        public FileInfo FileInfo { get; private set; }
        public IFileType FileType { get; private set; }

        /// <summary>The picture the browser shows for the item (null when its type has none); the print wizard's preview shows it.</summary>
        public ImageSource Thumbnail { get; set; }

        /// <summary>True while the file still exists and its type has a command.</summary>
        public bool IsPrintable
        {
            get
            {
                FileInfo.Refresh();
                return FileInfo.Exists && FileType.ExecuteCommand != null;
            }
        }
    }

    /// <summary>A file of the site folder.</summary>
    public class FileItem : BrowserItem
    {
        public FileItem(FileInfo fileInfo, IFileType fileType) : base(fileInfo, fileType) { }

        public string FullPath { get { return FileInfo.FullName; } }
    }
}
