// Stand-in for the imaging library's raster image: a 32-bit ARGB System.Drawing bitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Leadtools
{
    public struct LeadRect
    {
        public LeadRect(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public int X, Y, Width, Height;
    }

    public class RasterImage : IDisposable
    {
        internal Bitmap Bitmap;

        internal RasterImage(Bitmap bitmap) { Bitmap = bitmap; }

        public RasterImage(RasterImage source) { Bitmap = Copy(source.Bitmap); }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        internal static Bitmap Copy(Image image)
        {
            Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(copy))
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            return copy;
        }

        /// <summary>Hands every pixel as B, G, R (0..255) to the function and writes back what it returns.</summary>
        internal void Transform(Func<int, int, int, int[]> pixel)
        {
            Rectangle all = new Rectangle(0, 0, Bitmap.Width, Bitmap.Height);
            BitmapData data = Bitmap.LockBits(all, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                byte[] bytes = new byte[data.Stride * data.Height];
                Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                for (int y = 0; y < data.Height; y++)
                    for (int i = y * data.Stride, end = i + data.Width * 4; i < end; i += 4)
                    {
                        int[] bgr = pixel(bytes[i], bytes[i + 1], bytes[i + 2]);
                        for (int c = 0; c < 3; c++)
                            bytes[i + c] = (byte)Math.Max(0, Math.Min(255, bgr[c]));
                    }
                Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            }
            finally
            {
                Bitmap.UnlockBits(data);
            }
        }

        public void Dispose() { Bitmap.Dispose(); }
    }

    public abstract class RasterCommand
    {
        public abstract void Run(RasterImage image);
    }
}

namespace Leadtools.Drawing
{
    public enum ConvertFromImageOptions { None }
    public enum ConvertToImageOptions { None }

    public static class RasterImageConverter
    {
        public static RasterImage ConvertFromImage(Image image, ConvertFromImageOptions options)
        {
            return new RasterImage(RasterImage.Copy(image));
        }

        public static Image ConvertToImage(RasterImage image, ConvertToImageOptions options)
        {
            return RasterImage.Copy(image.Bitmap);
        }
    }
}
