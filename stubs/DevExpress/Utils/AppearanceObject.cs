// Stand-in for the control suite's appearance settings (font and its "use" flag) and look-and-feel options.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public partial class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public partial class AppearanceObject
    {
        private readonly AppearanceOptions _options = new AppearanceOptions();
        /// <summary>
        /// Setting Font leaves Options.UseFont as it was here, while the suite's appearance turns
        /// that flag on itself.
        /// </summary>
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get { return _options; } }
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public string SkinName { get; set; }
    }
}
