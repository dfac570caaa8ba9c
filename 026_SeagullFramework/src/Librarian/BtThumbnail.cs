using System.Drawing;
using System.IO;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// Reads the preview stored in a label format file: a PNG that the label file carries after a
    /// "Thumbnail:" line (the label engine stand-in's text format); a file without one raises
    /// BtThumbnailException.
    /// </summary>
    public class BtThumbnail
    {
        private string _file;

        public BtThumbnail(string file)
        {
            _file = file;
        }

        public Bitmap GetThumbnailImage(int width, int height)
        {
            foreach (string line in File.ReadAllLines(_file))
            {
                if (line.StartsWith("Thumbnail:"))
                {
                    byte[] png = System.Convert.FromBase64String(line.Substring("Thumbnail:".Length).Trim());
                    using (MemoryStream ms = new MemoryStream(png))
                    using (Image image = Image.FromStream(ms))
                    {
                        return new Bitmap(image, width, height);
                    }
                }
            }
            throw new BtThumbnailException("No thumbnail in " + _file);
        }
    }
}
