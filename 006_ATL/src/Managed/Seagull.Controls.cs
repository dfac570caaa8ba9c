using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Seagull.Controls
{
    /// <summary>
    /// Settings of an image capture control, kept by the designer as XML.
    /// </summary>
    public class ImageCaptureSettings
    {
        public bool EnableFaceDetection { get; set; }
        public string Device { get; set; }

        /// <summary>
        /// Empty or unreadable XML gives null.
        /// </summary>
        public static ImageCaptureSettings Deserialize(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            try
            {
                return (ImageCaptureSettings)new XmlSerializer(typeof(ImageCaptureSettings)).Deserialize(new StringReader(xml));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }

    public class ImageCaptureControl : UserControl
    {
        public ImageCaptureSettings ImageCaptureSettings { get; set; }
    }

    public class RevisionLogControl : UserControl { }
}

namespace Seagull.Drawing.Scanning
{
    public static class HelpUtility
    {
        public static void InitializeHelpPath(string helpPath) => Seagull.Framework.Utility.HelpUtility.HelpPath = helpPath;
    }
}

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// The scale input control placed on a form: a ScaleInput driven by the scale control helper.
    /// </summary>
    public class ScaleControl : Seagull.Controls.ScaleInput
    {
        readonly ScaleControlHelper helper;
        public ScaleControl() { helper = new ScaleControlHelper(this); }
        public ScaleControlHelper Helper => helper;
        public bool AutoCaptureStableWeight { get => helper.AutoCaptureStableWeight; set => helper.AutoCaptureStableWeight = value; }
        public bool PrintAfterCapture { get => helper.PrintAfterCapture; set => helper.PrintAfterCapture = value; }
        public IntPtr HWndToNotify { get => helper.HWndToNotify; set => helper.HWndToNotify = value; }
    }
}

namespace Seagull.Librarian
{
    /// <summary>
    /// The document library client support as the native designer holds it.
    /// </summary>
    public class UnmanagedClientSupport : RepositoryClientSupport { }
}

namespace Microsoft.VisualC.MFC
{
    /// <summary>
    /// Managed side of a WinForms control hosted in an MFC window.
    /// </summary>
    public class CWinFormsEventsHelper
    {
        public System.Windows.Forms.Control m_pControl;
    }
}
