/*
 * Wraps a native image library and GDI+ to convert image files to PNG, fetch shell folder icons
 * and build derived icons by dimming, overlaying or joining two side by side. Native calls go
 * through a nested private class, so callers only see managed types. The icon helpers turn each
 * Icon into a Bitmap, draw on a new canvas with Graphics, and return an Icon made from an HICON
 * handle. CreateDimmedIcon relies on DimBitmap, and no state is shared between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Seagull.Framework.Utility
{
    public static class ImageUtility
    {

        #region Unmanaged Methods

        /// <summary>
        /// Private helper class to encapsulate the unmanged image code 
        /// so that our external API is all managed (.NET) types.
        /// </summary>
        private class UnmanagedMethods
        {
            /// <summary>
            /// CharSet.Unicode passes the file names to the native function as UTF-16 wide strings.
            /// </summary>
            [DllImport("SLImage", CharSet = CharSet.Unicode)]
            internal static extern bool ConvertImageFileToPNG(string sourceName, string destName, int maxWidth, int maxHeight);

            /// <summary>
            /// With the BStr return type, the marshaller copies the native BSTR into a managed
            /// string and then frees the BSTR.
            /// </summary>
            [DllImport("SLImage", CharSet = CharSet.Unicode)]
            [return: MarshalAs(UnmanagedType.BStr)]
            internal static extern string GetOpenImageFileFilter();

            [DllImport("SLImage", CharSet = CharSet.Unicode)]
            internal static extern System.IntPtr GetSpecialFolderLargeIcon(int specialFolder);

            /// <summary>
            /// DeleteObject frees a GDI handle and is used here to release the HBITMAP from
            /// GetHbitmap.
            /// </summary>
            [DllImport("gdi32")]
            internal static extern bool DeleteObject(System.IntPtr hObject);
        }

        #endregion

        #region Public Methods

        
        /// <summary>
        /// Forwards to the native conversion with zero for both maxWidth and maxHeight.
        /// </summary>
        public static bool ConvertImageFileToPNG(string sourceName, string destName)
        {
            return UnmanagedMethods.ConvertImageFileToPNG(sourceName, destName, 0, 0);
        }

        /// <summary>
        /// Converts a specified image file to a 32-bit PNG and saves it at another location.
        /// </summary>
        /// <param name="sourceName">The source image filename.</param>
        /// <param name="destName">The destination PNG filename.</param>
        /// <param name="maxWidth">The maximum width of the converted PNG.</param>
        /// <param name="maxHeight">The maximum height of the converted PNG.</param>
        /// <returns>True on success; False on failure.</returns>
        public static bool ConvertImageFileToPNG(string sourceName, string destName, int maxWidth, int maxHeight)
        {
            return UnmanagedMethods.ConvertImageFileToPNG(sourceName, destName, maxWidth, maxHeight);
        }

        public static string OpenImageFileFilter
        {
            get { return UnmanagedMethods.GetOpenImageFileFilter(); }
        }

        public static Icon GetSpecialFolderLargeIcon(Environment.SpecialFolder specialFolder)
        {
            // The SpecialFolder value is passed as its underlying int, and a zero handle makes
            // this method return null instead of an Icon.
            IntPtr certificateHandle = UnmanagedMethods.GetSpecialFolderLargeIcon((int)specialFolder);

            if (certificateHandle != IntPtr.Zero)
            {
                return Icon.FromHandle(certificateHandle);
            }

            return null;
        }

        public static Icon CreateDimmedIcon(Icon original)
        {
            Bitmap dimmedBitmap = ImageUtility.DimBitmap(original.ToBitmap());

            return Icon.FromHandle(dimmedBitmap.GetHicon());
        }

        public static Icon OverlayIcons(Icon bottomIcon, Icon topIcon)
        {
            Bitmap bottom = bottomIcon.ToBitmap();
            Bitmap top = topIcon.ToBitmap();
            // Called with no argument, MakeTransparent treats the color of the bitmap's lower-left
            // pixel as transparent, so the bottom icon shows through.
            top.MakeTransparent();

            // The canvas takes its size from the bottom icon, so any part of a larger top icon is
            // clipped.
            Bitmap newImage = new Bitmap(bottom.Width, bottom.Height);
            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.DrawImage(bottom, new Point(0, 0));
                g.DrawImage(top, new Point(0, 0));
            }

            return Icon.FromHandle(newImage.GetHicon());
        }

        public static Icon CombineIcons(Icon leftIcon, Icon rightIcon)
        {
            Bitmap leftImage = leftIcon.ToBitmap();
            Bitmap rightImage = rightIcon.ToBitmap();

            // The width is the sum of both widths, but the height comes only from the left icon: a
            // 16x16 left and a 32x32 right give 48x16, which cuts off the right icon's lower half.
            Bitmap newImage = new Bitmap(leftImage.Width + rightImage.Width, leftImage.Height);
            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.DrawImage(leftImage, new Point(0, 0));
                g.DrawImage(rightImage, new Point(leftImage.Width, 0));
            }

            return Icon.FromHandle(newImage.GetHicon());
        }

        public static Bitmap DimBitmap(Bitmap original)
        {
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);
            Graphics graphics = Graphics.FromImage(newBitmap);

            // Clearing to white first means half-transparent pixels blend toward white, which
            // gives the faded look, and fully transparent areas become white.
            graphics.Clear(Color.White);

            //create a color matrix object  
            float[][] matrixItems ={ 
            new float[] {1, 0, 0, 0, 0},
            new float[] {0, 1, 0, 0, 0},
            new float[] {0, 0, 1, 0, 0},
            new float[] {0, 0, 0, .5f, 0},
            new float[] {0, 0, 0, 0, 1}};
            // This is the identity matrix except that alpha is scaled by 0.5, so colors stay the
            // same and an alpha of 255 becomes about 127.
            ColorMatrix colorMatrix = new ColorMatrix(matrixItems);

            //create an image attributes object and set it's color matrix
            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetColorMatrix(colorMatrix);

            //draw the original image with the image attributes specified
            graphics.DrawImage(original,
              new Rectangle(0, 0, original.Width, original.Height),
              0, 0, original.Width, original.Height, GraphicsUnit.Pixel,
              imageAttributes);


            // The Graphics is disposed before the bitmap is returned, which releases the GDI+
            // resources tied to it.
            graphics.Dispose();

            return newBitmap;
        }

        public static Image CreateThumbnailIconFromIcon(Image original)
        {
            Bitmap newBitmap = new Bitmap(96, 96);

            // Images larger than 96 in either dimension are not drawn, so the result is a blank
            // transparent 96x96 canvas.
            if ((original.Height <= 96) && (original.Width <= 96))
            {
                // Integer division centers the image: a width of 32 gives an offset of 32, while a
                // width of 33 gives 31 and leaves the extra pixel on the right.
                int xOffset = (96 - original.Width) / 2;
                int yOffset = (96 - original.Height) / 2;

                using (Graphics graphics = Graphics.FromImage(newBitmap))
                {
                    graphics.FillRectangle(Brushes.White,
                                           0, 0, 96, 96);

                    graphics.DrawImage(original,
                                       new Rectangle(xOffset, yOffset, original.Width, original.Height));

                    // A rectangle of 95x95 starting at 0 covers pixels 0 to 95, which outlines the
                    // outermost edge of the canvas.
                    graphics.DrawRectangle(SystemPens.GrayText,
                                           0, 0, 95, 95);
                }
            }

            // The round trip through an HBITMAP creates the returned Image separately from
            // newBitmap, which the finally block then disposes.
            IntPtr hBitmap = newBitmap.GetHbitmap();
            try
            {
                return Image.FromHbitmap(hBitmap);
            }
            finally
            {
                // The HBITMAP is deleted only on NT platforms, after the returned Image has been
                // created from it.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    UnmanagedMethods.DeleteObject(hBitmap);
                newBitmap.Dispose();
            }
        }

        #endregion
    }
}
