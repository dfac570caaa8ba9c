using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Seagull.Controls
{
    public static class ControlUtility
    {
        /// <summary>
        /// Finds the skin-coloured area of the picture (the face of a portrait) and returns it,
        /// widened by the margins (percent of the area's width or height) and clipped to the
        /// picture. False when there is no picture or too little skin (under 0.5 % of the pixels).
        /// </summary>
        public static bool DetectFace(Bitmap bitmap, int leftMargin, int rightMargin, int topMargin, int bottomMargin, out Rectangle rectangle)
        {
            rectangle = Rectangle.Empty;
            if (bitmap == null)
                return false;

            Rectangle all = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] bytes = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            bitmap.UnlockBits(data);

            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1, count = 0;
            for (int y = 0; y < all.Height; y++)
            {
                for (int x = 0; x < all.Width; x++)
                {
                    int i = y * data.Stride + x * 4;
                    if (IsSkin(bytes[i + 2], bytes[i + 1], bytes[i]))
                    {
                        count++;
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }

            if (count == 0 || count * 200 < all.Width * all.Height)
                return false;

            int width = right - left + 1, height = bottom - top + 1;
            Rectangle face = Rectangle.FromLTRB(
                left - width * leftMargin / 100, top - height * topMargin / 100,
                right + 1 + width * rightMargin / 100, bottom + 1 + height * bottomMargin / 100);
            rectangle = Rectangle.Intersect(face, all);
            return true;
        }

        // The common RGB rule for skin under daylight.
        private static bool IsSkin(int r, int g, int b)
        {
            return r > 95 && g > 40 && b > 20 && r > g && r > b && r - g > 15
                && Math.Max(r, Math.Max(g, b)) - Math.Min(r, Math.Min(g, b)) > 15;
        }
    }
}
