using Seagull.Framework.License;

namespace Seagull.Framework.About.Controller
{

    /// <summary>
    /// Specifies constants that identify About Controller forms.
    /// </summary>
    public enum FormIDs
    {
        /// <summary>
        /// Specifies the About dialog.
        /// </summary>
        About,

        /// <summary>
        /// Specifies the Splash dialog.
        /// </summary>
        Splash
    }

    /// <summary>
    /// Specifies methods that gather data for the AboutControl and SplashControl.
    /// </summary>
    public interface ICollector
    {
        /// <summary>
        /// Gets or sets a path to a settings file.
        /// </summary>
        string SettingsFilePath
        {
            // A null or empty path skips the settings file. Values read from the file replace
            // collected values with the same key.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the license to use.
        /// </summary>
        ILicense License
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control should display the
        /// short name of the edition (e.g., "Standard Edition" instead of "Print
        /// Automation Enterprise Edition").
        /// </summary>
        bool ShowShortEditionName
        {
            // Short mode also drops the printer count and language tier and omits the agreement
            // entries.
            get;
            set;
        }

        /// <summary>
        /// Collects license information to display in the About and Splash dialogs.
        /// </summary>
        System.Data.PropertyCollection CollectData();
    }
}
