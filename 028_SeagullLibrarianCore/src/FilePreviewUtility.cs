/*
 * Builds preview images for files and vault items, always returning them as PNG bytes or Bitmaps.
 * GetPreviewFromFile sends .btw files to BtThumbnail and loads other files as Bitmaps. Either path
 * falls back to a thumbnail from the shared ThumbnailCreator when loading throws.
 * GetPreviewFromVaultItem prefers the item's stored PreviewData. Failing that, it decodes FileData
 * directly or writes FileData to a temp file and runs the file-based path on it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Seagull.Framework.Utility;
using System.Windows.Forms;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// This class is intended for methods that are used in to retrieve previews for files.
    /// </summary>
    public static class FilePreviewUtility
    {
        /// <summary>
        /// Created on first use, either by the property or by GetGeneratedPreview. The same
        /// instance serves every later call.
        /// </summary>
        private static ThumbnailCreator _thumbnailCreator;

        public static ThumbnailCreator ThumbnailCreator
        {
            get
            {
                if (_thumbnailCreator == null)
                {
                    _thumbnailCreator = new ThumbnailCreator();
                }

                return _thumbnailCreator;
            }
        }

        #region Public Methods
        /// <summary>
        /// Returns the preview of a .btw file; if it cannot be read, a system generated preview is returned.
        /// </summary>
        public static byte[] GetBarTenderPreviewFromFile(string file)
        {
            // The constructor sits outside the try, so an exception thrown here reaches the caller
            // instead of the fallback.
            BtThumbnail thumbnail = new BtThumbnail(file);
            try
            {
                // The arguments 800 and 600 go to BtThumbnail. The bitmap is disposed after its
                // PNG bytes are copied out.
                using (Bitmap preview = thumbnail.GetThumbnailImage(800, 600))
                {
                    if (preview != null)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            preview.Save(ms, ImageFormat.Png);
                            return ms.ToArray();
                        }
                    }

                }
            }
            catch
            {
                // Any failure while reading the .btw thumbnail falls back to the generated
                // preview.
                return GetGeneratedPreview(file);
            }

            // A null thumbnail with no exception returns null here, and no generated preview is
            // tried.
            return null;
        }

        public static byte[] GetPreviewFromFile(string file)
        {
            // The extension check ignores case, so "Label.BTW" also takes the .btw path.
            if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(file), ".btw"))
            {
                return GetBarTenderPreviewFromFile(file);
            }
            try
            {
                // Any format that Bitmap can load is re-encoded as PNG, so callers receive one
                // format.
                using (Bitmap preview = new Bitmap(file))
                {
                    if (preview != null)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            preview.Save(ms, ImageFormat.Png);
                            return ms.ToArray();
                        }
                    }
                }
            }
            catch
            {
                // Files that Bitmap cannot load, such as documents, get the generated preview
                // instead.
                return GetGeneratedPreview(file);
            }

            return null;
        }

        private static byte[] GetGeneratedPreview(string file)
        {
            try
            {
                if (_thumbnailCreator == null)
                {
                    _thumbnailCreator = new ThumbnailCreator();
                }
                // This writes to the shared instance, so code that later reads the
                // ThumbnailCreator property sees a DesiredSize of 1024 by 1024.
                _thumbnailCreator.DesiredSize = new Size(1024, 1024);
                using (Bitmap preview = _thumbnailCreator.GetThumbnail(file))
                {
                    if (preview != null)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            preview.Save(ms, ImageFormat.Png);
                            return ms.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are written only to debug output, and the method returns null.
                Debug.WriteLine(ex);
            }
            return null;
        }

        public static Image GetPreviewFromVaultItem(VaultItem item)
        {
            // Preview data of one byte or less counts as absent, and a preview is created from the
            // file contents.
            if (item.PreviewData != null && item.PreviewData.Length > 1)
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream(item.PreviewData))
                    {
                        using (Bitmap source = new Bitmap(ms))
                        {
                            // Copying into a new Bitmap breaks the tie to the memory stream, so
                            // the image stays usable after the stream is disposed.
                            return new Bitmap(source);
                        }
                    }
                }
                catch
                {
                    // Stored preview bytes that cannot be decoded are treated like missing ones.
                    return CreatePreviewFromVaultItem(item);
                }
            }

            return CreatePreviewFromVaultItem(item);
        }

        private static Image CreatePreviewFromVaultItem(VaultItem item)
        {
            // The temp file keeps the item's file name, so its extension still steers
            // GetPreviewFromFile toward or away from the .btw path.
            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(item.Name));

            // .btw data is never decoded as a plain image. It always goes through the temp file
            // and BtThumbnail.
            if (!StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Name), ".btw"))
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream(item.FileData))
                    {
                        using (Bitmap source = new Bitmap(ms))
                        {
                            // Raw image data is returned directly as a copy, without writing a
                            // temp file.
                            return new Bitmap(source);
                        }
                    }
                }
                catch
                {
                    //Not an image.
                }
            }
            Bitmap finalPreview = null;
            try
            {
                // GetPreviewFromFile needs a path, so FileData is written to disk first. An
                // existing file with the same name in the temp folder is overwritten.
                File.WriteAllBytes(tempFile, item.FileData);
                byte[] previewArray = GetPreviewFromFile(tempFile);
                if (previewArray != null)
                {
                    using (MemoryStream ms = new MemoryStream(previewArray))
                    {
                        using (Bitmap source = new Bitmap(ms))
                        {
                            // The PNG bytes are decoded and copied so the result does not depend
                            // on the disposed stream.
                            finalPreview = new Bitmap(source);
                            return finalPreview;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The finally block runs even after the return above, so the temp file is removed
                // on success and on failure alike.
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            // This is null when no preview could be built, because the empty catch swallows every
            // error.
            return finalPreview;
        }

        #endregion
    }
}
