using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Seagull.Librarian.Core.Drawing
{
    /// <summary>
    /// Icons of the file list: one icon index per file extension, drawn as a page with a colour of
    /// its own, in plain, dimmed (deleted or cut) and checked-out variants.
    /// </summary>
    internal static class ImageManager
    {
        public enum Variant { Plain, Dimmed, CheckedOut }

        /// <summary>Stock icons: a page and a folder.</summary>
        public const int Document = 4, Folder = 5;

        private const int FirstExtensionIndex = 16;
        private static readonly Dictionary<string, int> _indexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<int, int> _baseImages = new Dictionary<int, int>();

        /// <summary>The icons handed to grids so far, by index; a grid made later gets them too.</summary>
        public static readonly Dictionary<int, Image> Added = new Dictionary<int, Image>();

        /// <summary>
        /// The icon index of the extension, drawn from the stock image baseImage; wasAdded tells
        /// whether the extension had an index already.
        /// </summary>
        public static int GetIconIndex(string extension, int baseImage, out bool wasAdded)
        {
            extension = extension ?? string.Empty;
            int index;
            wasAdded = _indexes.TryGetValue(extension, out index);
            if (!wasAdded)
            {
                index = FirstExtensionIndex + _indexes.Count;
                _indexes.Add(extension, index);
                _baseImages[index] = baseImage;
            }
            return index;
        }

        public static Image CreateIcon(int index, Variant variant)
        {
            int stock;
            if (!_baseImages.TryGetValue(index, out stock))
                stock = index;
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                int alpha = variant == Variant.Dimmed ? 90 : 255;
                Color tint = Color.FromArgb(alpha, Color.FromArgb(unchecked((int)(0xFF000000 | (uint)(index * 2654435761u & 0x7F7F7F)))));
                if (stock == Folder)
                {
                    using (Brush b = new SolidBrush(Color.FromArgb(alpha, Color.Goldenrod)))
                        g.FillRectangle(b, 1, 4, 14, 10);
                }
                else
                {
                    Point[] page = { new Point(3, 1), new Point(10, 1), new Point(13, 4), new Point(13, 15), new Point(3, 15) };
                    using (Brush b = new SolidBrush(Color.FromArgb(alpha, Color.White)))
                        g.FillPolygon(b, page);
                    using (Pen p = new Pen(Color.FromArgb(alpha, Color.DimGray)))
                        g.DrawPolygon(p, page);
                    using (Brush b = new SolidBrush(tint))
                        g.FillRectangle(b, 5, 7, 6, 5);
                }
                if (variant == Variant.CheckedOut)
                {
                    using (Pen p = new Pen(Color.Red, 2.5f))
                        g.DrawLines(p, new[] { new Point(1, 9), new Point(4, 13), new Point(9, 6) });
                }
            }
            return bitmap;
        }
    }
}
