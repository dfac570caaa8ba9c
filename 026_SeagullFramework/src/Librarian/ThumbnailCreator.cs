/*
 * Draws a white bitmap of DesiredSize for a file. When the file loads as an image, it is scaled to
 * fit and centred on the bitmap. When it doesn't, a gray page outline is drawn with the file's
 * upper-case extension and its name centred inside. The caller owns, and must dispose, the
 * returned bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// Makes a preview bitmap of any file: an image file scaled into DesiredSize, any other file
    /// a page showing its name and type.
    /// </summary>
    public class ThumbnailCreator
    {
        private Size _desiredSize = new Size(256, 256);

        public Size DesiredSize
        {
            get { return _desiredSize; }
            set { _desiredSize = value; }
        }

        public Bitmap GetThumbnail(string file)
        {
            // Checked first, so a missing file throws instead of falling through to the page
            // drawing.
            if (!File.Exists(file))
                throw new FileNotFoundException(file);

            Bitmap thumbnail = new Bitmap(_desiredSize.Width, _desiredSize.Height);
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Any load failure leaves image null and selects the page drawing, so non-image
                // files still get a thumbnail.
                Image image = null;
                try
                {
                    image = Image.FromFile(file);
                }
                catch (Exception)
                {
                }

                if (image != null)
                {
                    using (image)
                    {
                        // The smaller ratio keeps the aspect ratio. A 512x256 image into 256x256
                        // gives scale 0.5, so it is drawn at 256x128 at (0, 64). Smaller images
                        // are enlarged the same way.
                        float scale = Math.Min((float)_desiredSize.Width / image.Width, (float)_desiredSize.Height / image.Height);
                        int w = (int)(image.Width * scale), h = (int)(image.Height * scale);
                        g.DrawImage(image, (_desiredSize.Width - w) / 2, (_desiredSize.Height - h) / 2, w, h);
                    }
                }
                else
                {
                    // For 256x256 the page is at (32, 16) and 192x224. The font size is max(6, 16)
                    // = 16.
                    Rectangle page = new Rectangle(_desiredSize.Width / 8, _desiredSize.Height / 16, _desiredSize.Width * 3 / 4, _desiredSize.Height * 7 / 8);
                    g.DrawRectangle(Pens.Gray, page);
                    using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, _desiredSize.Width / 16f)))
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        // For report.pdf this draws "PDF" above "report.pdf". A file with no
                        // extension shows an empty first line.
                        g.DrawString(Path.GetExtension(file).TrimStart('.').ToUpperInvariant() + "\n" + Path.GetFileName(file), font, Brushes.Black, page, format);
                    }
                }
            }
            return thumbnail;
        }
    }
}
