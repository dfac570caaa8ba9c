/*
 * Loads an embedded resource image as a GDI+ Bitmap, or encodes a Bitmap into memory and decodes
 * it as a WPF BitmapImage.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace PrintStation.Library.Graphics
{
	public	static	class	ImageHelper
	{
		#region		Public Methods

		public	static	Image GetImageFromAssembly( Assembly assembly, string imageResourceReference )
		{
			using ( Stream backStream = assembly.GetManifestResourceStream( imageResourceReference ) )
			{
				// The image is copied into a new Bitmap because Image.FromStream needs its stream
				// kept open, and both are disposed here; a missing resource gives null.
				if ( backStream != null )
					using ( Image streamImage = Image.FromStream( backStream ) )
						return new Bitmap( streamImage );
			}

			return null;
		}

		public	static	BitmapImage GetBitmapImage( Bitmap sourceBitmap, ImageFormat sourceImageFormat )
		{
			using ( MemoryStream memoryStream = new MemoryStream() )
			{
				BitmapImage	bmpImg = new BitmapImage();

				sourceBitmap.Save( memoryStream, sourceImageFormat );
				memoryStream.Position = 0;

				bmpImg.BeginInit();

				// OnLoad decodes the whole stream during EndInit, so the image stays usable after
				// the MemoryStream is disposed.
				bmpImg.CacheOption = BitmapCacheOption.OnLoad;
				bmpImg.StreamSource = memoryStream;
				bmpImg.EndInit();

				return bmpImg;
			}
		}

		#endregion
	}
}
