using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using PrintStation.Library.Graphics;
using Seagull.BarTender.Print;

namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>Common part of the file types: texts, sizes and command.</summary>
    public abstract class FileTypeBase : IFileType
    {
        protected FileTypeBase(string extension) { Extension = extension; }

        public string Extension { get; private set; }
        public int ImageCreateSize { get; set; } = 400;
        public int ImageDecodeSize { get; set; } = 85;
        public IBrowserCommand ExecuteCommand { get; set; }
        public string StringDescription { get; set; }
        public string StringDateModified { get; set; }
        public string StringFileSize { get; set; }

        public virtual ImageSource GetImage(FileInfo file) { return null; }
    }

    /// <summary>Label format files; the picture is the engine's preview of the label.</summary>
    public class FileTypeBtw : FileTypeBase
    {
        public FileTypeBtw() : base("btw") { }

        public override ImageSource GetImage(FileInfo file)
        {
            try
            {
                LabelFormat format = new LabelFormat(file.FullName);
                format.Load();
                using (Bitmap bitmap = format.ExportImage(new System.Drawing.Size(ImageCreateSize, ImageCreateSize * 2 / 3)))
                    return ImageHelper.GetBitmapImage(bitmap, ImageFormat.Png);
            }
            catch (System.Exception)
            {
                // A file the engine cannot read is shown without a picture.
                return null;
            }
        }
    }

    /// <summary>XML command files.</summary>
    public class FileTypeBtXml : FileTypeBase
    {
        public FileTypeBtXml() : base("btxml") { }
    }

    /// <summary>Batch files.</summary>
    public class FileTypeBtBatch : FileTypeBase
    {
        public FileTypeBtBatch() : base("btbat") { }
    }
}
