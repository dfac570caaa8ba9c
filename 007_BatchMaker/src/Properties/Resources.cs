namespace BatchMaker.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's resources: the strings (and default script) of Resources.resx; the menu and
    /// document images are blank placeholders.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The manager is created on first use without a lock. Concurrent first use may create more
        /// than one, and the last one stored is kept.
        /// </summary>
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("BatchMaker.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While Culture is null, lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each property looks up its string on every access; a name absent from the resources
        /// gives null.
        /// </summary>
        internal static string IdsAboutSubTitle { get { return ResourceManager.GetString("IdsAboutSubTitle", resourceCulture); } }
        internal static string IdsApplicationName { get { return ResourceManager.GetString("IdsApplicationName", resourceCulture); } }
        internal static string IdsAfterDataChange { get { return ResourceManager.GetString("IdsAfterDataChange", resourceCulture); } }
        internal static string IdsAfterEveryPage { get { return ResourceManager.GetString("IdsAfterEveryPage", resourceCulture); } }
        internal static string IdsAfterEveryRecord { get { return ResourceManager.GetString("IdsAfterEveryRecord", resourceCulture); } }
        internal static string IdsAfterIdenticalCopies { get { return ResourceManager.GetString("IdsAfterIdenticalCopies", resourceCulture); } }
        internal static string IdsAfterSpecifiedNumberOfLabels { get { return ResourceManager.GetString("IdsAfterSpecifiedNumberOfLabels", resourceCulture); } }
        internal static string IdsAtEndOfPrintJob { get { return ResourceManager.GetString("IdsAtEndOfPrintJob", resourceCulture); } }
        internal static string IdsBarTenderBatchFiles { get { return ResourceManager.GetString("IdsBarTenderBatchFiles", resourceCulture); } }
        internal static string IdsBatchFiles { get { return ResourceManager.GetString("IdsBatchFiles", resourceCulture); } }
        internal static string IdsCannotOpenFile { get { return ResourceManager.GetString("IdsCannotOpenFile", resourceCulture); } }
        internal static string IdsCannotReadFormatData { get { return ResourceManager.GetString("IdsCannotReadFormatData", resourceCulture); } }
        internal static string IdsCut { get { return ResourceManager.GetString("IdsCut", resourceCulture); } }
        internal static string IdsCutAndPause { get { return ResourceManager.GetString("IdsCutAndPause", resourceCulture); } }
        internal static string IdsDatabaseField { get { return ResourceManager.GetString("IdsDatabaseField", resourceCulture); } }
        internal static string IdsDefaultRecordRange { get { return ResourceManager.GetString("IdsDefaultRecordRange", resourceCulture); } }
        internal static string IdsDisabled { get { return ResourceManager.GetString("IdsDisabled", resourceCulture); } }
        internal static string IdsEnabled { get { return ResourceManager.GetString("IdsEnabled", resourceCulture); } }
        internal static string IdsFileNotFound { get { return ResourceManager.GetString("IdsFileNotFound", resourceCulture); } }
        internal static string IdsFilterBtBat { get { return ResourceManager.GetString("IdsFilterBtBat", resourceCulture); } }
        internal static string IdsFilterBtw { get { return ResourceManager.GetString("IdsFilterBtw", resourceCulture); } }
        internal static string IdsLabelFormats { get { return ResourceManager.GetString("IdsLabelFormats", resourceCulture); } }
        internal static string IdsLabelObjectString { get { return ResourceManager.GetString("IdsLabelObjectString", resourceCulture); } }
        internal static string IdsNamedSubstring { get { return ResourceManager.GetString("IdsNamedSubstring", resourceCulture); } }
        internal static string IdsNoQueryPrompts { get { return ResourceManager.GetString("IdsNoQueryPrompts", resourceCulture); } }
        internal static string IdsNoScreenDataSubStrings { get { return ResourceManager.GetString("IdsNoScreenDataSubStrings", resourceCulture); } }
        internal static string IdsNoSubStrings { get { return ResourceManager.GetString("IdsNoSubStrings", resourceCulture); } }
        internal static string IdsNotSupportedFileType { get { return ResourceManager.GetString("IdsNotSupportedFileType", resourceCulture); } }
        internal static string IdsPageBreak { get { return ResourceManager.GetString("IdsPageBreak", resourceCulture); } }
        internal static string IdsPause { get { return ResourceManager.GetString("IdsPause", resourceCulture); } }
        internal static string IdsUntitled { get { return ResourceManager.GetString("IdsUntitled", resourceCulture); } }
        internal static string IdsUseDriverSettings { get { return ResourceManager.GetString("IdsUseDriverSettings", resourceCulture); } }
        internal static string IdsUsePrinterSettings { get { return ResourceManager.GetString("IdsUsePrinterSettings", resourceCulture); } }
        internal static string IdsWaitForLabelTakenSensor { get { return ResourceManager.GetString("IdsWaitForLabelTakenSensor", resourceCulture); } }
        internal static string DefaultScript { get { return ResourceManager.GetString("DefaultScript", resourceCulture); } }

        /// <summary>
        /// Every access builds a new bitmap, which the caller owns and should dispose.
        /// </summary>
        internal static Bitmap AddFormat { get { return Placeholder(); } }
        internal static Bitmap DeleteCommand { get { return Placeholder(); } }
        internal static Bitmap Cut { get { return Placeholder(); } }
        internal static Bitmap Copy { get { return Placeholder(); } }
        internal static Bitmap Paste { get { return Placeholder(); } }
        internal static Bitmap MoveUp { get { return Placeholder(); } }
        internal static Bitmap MoveDown { get { return Placeholder(); } }
        internal static Bitmap New { get { return Placeholder(); } }
        internal static Bitmap Open { get { return Placeholder(); } }
        internal static Bitmap Save { get { return Placeholder(); } }
        internal static Bitmap Print { get { return Placeholder(); } }
        internal static Bitmap Help { get { return Placeholder(); } }

        internal static Icon BatchMakerDoc { get { return PlaceholderIcon(); } }
        internal static Icon FormatDoc { get { return PlaceholderIcon(); } }

        private static Bitmap Placeholder()
        {
            // The gray outline runs from pixel 2 to pixel 13 on each side (2 + 11) of the 16 by 16
            // bitmap.
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.DrawRectangle(Pens.Gray, 2, 2, 11, 11);
            return bitmap;
        }

        private static Icon PlaceholderIcon()
        {
            // The bitmap is disposed right after GetHicon, because the icon is built from the
            // handle rather than from the bitmap. The result is a 32 by 32 blank icon.
            using (Bitmap bitmap = new Bitmap(32, 32))
                return Icon.FromHandle(bitmap.GetHicon());
        }
    }
}
