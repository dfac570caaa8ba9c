namespace Seagull.Framework.Utility
{
    using System.Windows.Forms;

    /// <summary>
    /// Opens topics of the online help file.
    /// </summary>
    public static class HelpUtility
    {
        private static string _helpPath = string.Empty;

        /// <summary>
        /// Gets or sets the path or URL of the help file that topics are opened from.
        /// </summary>
        public static string HelpPath
        {
            get { return _helpPath; }
            set { _helpPath = value ?? string.Empty; }
        }

        /// <summary>
        /// Shows a topic (a page of the help file, such as "Managed\AdjustImage.html") of the
        /// help file named by <see cref="HelpPath"/>; nothing happens when no help file is set.
        /// </summary>
        public static void ShowTopic(Control parent, string topic)
        {
            if (_helpPath.Length == 0)
            {
                return;
            }
            Help.ShowHelp(parent, _helpPath, HelpNavigator.Topic, topic);
        }

        /// <summary>
        /// Gets or sets the web addresses of the technical support, registration and company
        /// pages; an empty address leaves its page unavailable.
        /// </summary>
        public static string TechSupportUrl { get; set; } = string.Empty;
        public static string RegisterUrl { get; set; } = string.Empty;
        public static string WebUrl { get; set; } = string.Empty;

        public static bool CanShowTechSupport
        {
            get { return TechSupportUrl.Length > 0; }
        }

        public static void ShowTechSupport(IWin32Window owner)
        {
            OpenUrl(TechSupportUrl);
        }

        public static void ShowRegisterOnTheWeb()
        {
            OpenUrl(RegisterUrl);
        }

        public static void ShowSeagullOnTheWeb()
        {
            OpenUrl(WebUrl);
        }

        private static void OpenUrl(string url)
        {
            if (!string.IsNullOrEmpty(url))
                System.Diagnostics.Process.Start(url);
        }
    }
}
