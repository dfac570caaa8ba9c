/*
 * Supplies the print jobs view's icons as properties that each return a new blank 16 by 16 bitmap.
 */
using System.Drawing;

namespace Seagull.DataViewer.Properties
{
    /// <summary>The print jobs view's icons (blank placeholders: the product's images are not in the tree).</summary>
    internal static class Resources
    {
        /// <summary>
        /// A new Bitmap is created on every read, so each property access hands out a separate
        /// image that the caller then owns and must dispose.
        /// </summary>
        private static Bitmap Blank { get { return new Bitmap(16, 16); } }
        public static Bitmap PrintStart { get { return Blank; } }
        public static Bitmap PrintPause { get { return Blank; } }
        public static Bitmap PrintCancel { get { return Blank; } }
        public static Bitmap PrintComplete { get { return Blank; } }
        public static Bitmap PrintError { get { return Blank; } }
        public static Bitmap PrintUnknown { get { return Blank; } }
        public static Bitmap Information { get { return Blank; } }
        public static Bitmap Zoom { get { return Blank; } }
        public static Bitmap Clear { get { return Blank; } }
        public static Bitmap Save { get { return Blank; } }
        public static Bitmap Print { get { return Blank; } }
    }
}
