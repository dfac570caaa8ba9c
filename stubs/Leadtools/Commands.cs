// Stand-in for the imaging library's crop and color commands: real pixel changes with System.Drawing.
using System.Drawing;
using System.Drawing.Imaging;
using Leadtools;

namespace Leadtools.ImageProcessing
{
    public class CropCommand : RasterCommand
    {
        public CropCommand(LeadRect rectangle) { Rectangle = rectangle; }

        public LeadRect Rectangle { get; set; }

        /// <summary>Keeps the part of the image inside the rectangle (clipped to the image).</summary>
        public override void Run(RasterImage image)
        {
            Rectangle r = System.Drawing.Rectangle.Intersect(
                new Rectangle(Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height),
                new Rectangle(0, 0, image.Width, image.Height));
            if (r.Width <= 0 || r.Height <= 0)
                return;
            Bitmap old = image.Bitmap;
            image.Bitmap = old.Clone(r, PixelFormat.Format32bppArgb);
            old.Dispose();
        }
    }
}

namespace Leadtools.ImageProcessing.Color
{
    /// <summary>Contrast -1000..1000: stretches (or flattens) each channel around mid-grey.</summary>
    public class ChangeContrastCommand : RasterCommand
    {
        public int Contrast { get; set; }

        public override void Run(RasterImage image)
        {
            double f = Contrast >= 0 ? 1000.0 / System.Math.Max(1, 1000 - Contrast) : (1000.0 + Contrast) / 1000.0;
            image.Transform((b, g, r) => new[] { Stretch(b, f), Stretch(g, f), Stretch(r, f) });
        }

        static int Stretch(int v, double f) { return (int)System.Math.Round(128 + (v - 128) * f); }
    }

    /// <summary>Brightness -1000..1000: adds that share of full scale to every channel.</summary>
    public class ChangeIntensityCommand : RasterCommand
    {
        public int Brightness { get; set; }

        public override void Run(RasterImage image)
        {
            int d = Brightness * 255 / 1000;
            image.Transform((b, g, r) => new[] { b + d, g + d, r + d });
        }
    }

    /// <summary>Saturation -1000..1000 moves each pixel away from (or toward) its grey value;
    /// Intensity -1000..1000 then shifts it as ChangeIntensityCommand does.</summary>
    public class ChangeHueSaturationIntensityCommand : RasterCommand
    {
        public int Saturation { get; set; }
        public int Intensity { get; set; }

        public override void Run(RasterImage image)
        {
            double f = 1.0 + Saturation / 1000.0;
            int d = Intensity * 255 / 1000;
            image.Transform((b, g, r) =>
            {
                double grey = 0.299 * r + 0.587 * g + 0.114 * b;
                return new[] { Sat(b, grey, f) + d, Sat(g, grey, f) + d, Sat(r, grey, f) + d };
            });
        }

        static int Sat(int v, double grey, double f) { return (int)System.Math.Round(grey + (v - grey) * f); }
    }
}
