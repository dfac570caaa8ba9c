using System.IO;
using System.Windows.Media;

namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>A kind of file the browser shows: its extension, texts, image and command.</summary>
    public interface IFileType
    {
        /// <summary>The extension without its dot, such as "btw".</summary>
        string Extension { get; }
        int ImageCreateSize { get; set; }
        int ImageDecodeSize { get; set; }
        IBrowserCommand ExecuteCommand { get; set; }
        string StringDescription { get; set; }
        string StringDateModified { get; set; }
        string StringFileSize { get; set; }

        /// <summary>The item's picture, or null when the type has none.</summary>
        ImageSource GetImage(FileInfo file);
    }
}
