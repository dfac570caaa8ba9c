/*
 * Holds the program's persisted settings on top of the .NET settings base class, and the provider
 * type named on the class decides where values are read and saved. Application-scoped properties
 * hold station-wide options, and user-scoped ones remember per-user view state such as window
 * placement, zoom and recent files. Each property reads and writes the base indexer under its own
 * name, so the string key must match the property name. Several getters layer a command-line
 * switch over the stored value through two private helpers, so a read can differ from what was
 * saved, while the setters write without consulting the command line.
 */
using System;
using System.Text;
using System.Windows;
using System.Configuration;

using Seagull.Librarian.LocationSetup;
using PrintStation.UI.Windows;
using PrintStation.Controls;
using PrintStation.UI.Controls;

namespace PrintStation.Support
{
    /// <summary>
    /// The default-value strings in the attributes below are parsed into each property's type
    /// whenever no stored value exists, so they must be valid text for that type, such as an enum
    /// member name or a number.
    /// </summary>
    [SettingsProvider(typeof(ConfigSettingsProvider))]
    public class AppData : ApplicationSettingsBase
    {
        public enum ClickMethod { SingleClick, DoubleClick }
        public enum SiteView { LastSetting, Thumbnails, Tile }
        public enum SeverityLevel { Errors, ErrorsAndWarnings, All }
        public enum ArrangeItems { ByName, ByType}

        #region Common Settings
        public AppData()
            : base()
        {
            // FirstRun starts from its default of true and is cleared here on construction; the
            // change is only in memory until the settings are saved.
            if (FirstRun)
            {
                FirstRun = false; // dont initialize.
             }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public Boolean FirstRun
        {
            get { return (Boolean)this["FirstRun"]; }
            set { this["FirstRun"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public Boolean ShowSplash
        {
            get 
            {
                bool myValue = (Boolean)this["ShowSplash"];
                // The switch is named for the opposite of the setting, so its value is inverted:
                // /NoSplash gives false, /-NoSplash gives true, and with neither switch the stored
                // value stands.
                bool? commandLine = GetCommandLineToggle("NoSplash");
                if (commandLine != null)
                    myValue = !commandLine.Value;
                return myValue; 
            }
            set { this["ShowSplash"] = value; }
        }
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public Boolean ShowFullScreenAtStartup
        {
            get
            {
                bool myValue = (Boolean)this["ShowFullScreenAtStartup"];
                // /FullScreen forces true and /-FullScreen forces false, whatever was stored.
                bool? commandLine = GetCommandLineToggle("FullScreen");
                if (commandLine != null)
                    myValue = commandLine.Value;

                return myValue;
            }
            set { this["ShowFullScreenAtStartup"] = value; }
        }
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public Boolean RequireAdminPasswordToExitFullscreen
        {
            get { return (Boolean)this["RequireAdminPasswordToExitFullscreen"]; }
            set { this["RequireAdminPasswordToExitFullscreen"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("LastSetting")]
        public SiteView DefaultSiteView
        {
            get { return (SiteView)this["DefaultSiteView"]; }
            set { this["DefaultSiteView"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("SingleClick")]
        public ClickMethod ClickPrintMethod
        {
            get { return (ClickMethod)this["ClickPrintMethod"]; }
            set { this["ClickPrintMethod"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("1500")]
        public int ClickWaitMilliseconds
        {
            get { return (int)this["ClickWaitMilliseconds"]; }
            set { this["ClickWaitMilliseconds"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("ErrorsAndWarnings")]
        public SeverityLevel MessageSeverityLevel
        {
            get { return (SeverityLevel)this["MessageSeverityLevel"]; }
            set { this["MessageSeverityLevel"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool ShowToolbarInFullScreen
        {
            get { return (Boolean)this["ShowToolbarInFullScreen"]; }
            set { this["ShowToolbarInFullScreen"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public Boolean OverrideDefaultTitle
        {
            get { return (Boolean)this["OverrideDefaultTitle"]; }
            set { this["OverrideDefaultTitle"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string SiteTitle
        {
            get
            {
                string value;
                // Unless the override flag is set, the stored SiteTitle is ignored and the
                // localized default title is used instead.
                if (!OverrideDefaultTitle)
                {
                    value = Localize.GetString("Control_DefaultTitle");
                }
                else
                {
                    value = (string)this["SiteTitle"];
                }

                // A non-empty /Title= argument wins over both sources, e.g. /Title=Dock3 yields
                // "Dock3", while a bare /Title= is treated as absent.
                string commandLine = GetCommandLineString("Title");
                if (!String.IsNullOrEmpty(commandLine))
                    value = commandLine;
                return value;
            }

            // The text is stored even while OverrideDefaultTitle is false, so it only appears once
            // the flag is turned on.
            set { this["SiteTitle"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string SiteFolder
        {
            get 
            {
                // The folder is kept in relative form and expanded to a full path on each read; an
                // empty value means no folder and skips the resolution.
                string myValue = (string)this["SiteFolder"];
                
                if (!String.IsNullOrEmpty(myValue))
                {
                    LocationResolution location = new LocationResolution();
                    myValue = location.GetFullPath(myValue);
                }

                // A /Folder= argument replaces the result as given, without going through path
                // resolution.
                string commandLine = GetCommandLineString("Folder");
                if (!String.IsNullOrEmpty(commandLine))
                    myValue = commandLine;

                return myValue;
            }

            set 
            {
                // The path is converted to relative form before storing, so the getter's
                // GetFullPath gets back a full path when it is read.
                string buff = value;

                if (!String.IsNullOrEmpty(buff))
                {
                    LocationResolution location = new LocationResolution();
                    buff = location.GetRelativePath(buff);
                }

                this["SiteFolder"] = buff;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string AdminPassword
        {
            get { return (string)this["AdminPassword"]; }
            set { this["AdminPassword"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("")]
        public string SiteDefaultPrinter
        {
            get 
            {
                string myValue = (string)this["SiteDefaultPrinter"];

                // A non-empty /DefaultPrinter= argument takes precedence over the stored printer
                // name.
                string commandLine = GetCommandLineString("DefaultPrinter");
                if (!String.IsNullOrEmpty(commandLine))
                    myValue = commandLine;

                return myValue;
            }
            set { this["SiteDefaultPrinter"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public Boolean SiteShowPrintWizard
        {
            get 
            {
                bool myValue = (Boolean)this["SiteShowPrintWizard"];

                // /ShowPrintDialog forces true and /-ShowPrintDialog forces false; otherwise the
                // stored value is used.
                bool? commandLine = GetCommandLineToggle("ShowPrintDialog");
                if (commandLine != null)
                    myValue = commandLine.Value;

                return myValue; 
            }
            set { this["SiteShowPrintWizard"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public Boolean AllowPrinterSelection
        {
            get
            {
                bool myValue = (Boolean)this["AllowPrinterSelection"];

                // /AllowPrinterSelection and /-AllowPrinterSelection override the stored value the
                // same way.
                bool? commandLine = GetCommandLineToggle("AllowPrinterSelection");
                if (commandLine != null)
                    myValue = commandLine.Value;

                return myValue;
            }
            set { this["AllowPrinterSelection"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("100")]
        public double PrintDialogScale
        {
            get { return (double)this["PrintDialogScale"]; }
            set { this["PrintDialogScale"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("400")]
        public int ThumbnailCreateSize
        {
            get { return (int)this["ThumbnailCreateSize"]; }
            set { this["ThumbnailCreateSize"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("85")]
        public int ThumbnailDecodeSize
        {
            get { return (int)this["ThumbnailDecodeSize"]; }
            set { this["ThumbnailDecodeSize"] = value; }
        }
        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("3")]
        public int TileViewColumns
        {
            get { return (int)this["TileViewColumns"]; }
            set { this["TileViewColumns"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public Boolean LimitOpenDocuments
        {
            get { return (Boolean)this["LimitOpenDocuments"]; }
            set { this["LimitOpenDocuments"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("1")]
        public int OpenDocumentLimit
        {
            get { return (int)this["OpenDocumentLimit"]; }
            // Zero or negative input is stored as 1, e.g. 0 becomes 1 and -5 becomes 1; the getter
            // does no clamping, so only values written through this setter are guaranteed to be at
            // least 1.
            set { this["OpenDocumentLimit"] = (value > 0) ? value : 1; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool CloseUnusedDocuments
        {
            get { return (Boolean)this["CloseUnusedDocuments"]; }
            set { this["CloseUnusedDocuments"] = value; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("5")]
        public int OpenDocumentIdleTime
        {
            get { return (int)this["OpenDocumentIdleTime"]; }
            // The same clamp as OpenDocumentLimit applies: any value below 1 is stored as 1.
            set { this["OpenDocumentIdleTime"] = (value > 0) ? value : 1; }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("false")]
        public bool OpenDocumentsOnStartup
        {
            get { return (Boolean)this["OpenDocumentsOnStartup"]; }
            set { this["OpenDocumentsOnStartup"] = value; }
        }

        #endregion

        #region User Settings

        /// <summary>
        /// The user-scoped values below are saved per user, and none of them has a command-line
        /// override.
        /// </summary>
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("160")]
        public double ZoomLevel
        {
            get { return (double)this["ZoomLevel"]; }
            set { this["ZoomLevel"] = value; }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("General")]
        public PrintStationSetupWindow.OptionsTab LastSetupTab
        {
            get { return (PrintStationSetupWindow.OptionsTab)this["LastSetupTab"]; }
            set { this["LastSetupTab"] = value; }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("Thumbnails")]
        public PrintStation.Controls.LabelBrowser.LabelBrowser.BrowserView LastSiteView
        {
            get { return (PrintStation.Controls.LabelBrowser.LabelBrowser.BrowserView)this["LastSiteView"]; }
            set { this["LastSiteView"] = value; }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("ByName")]
        public ArrangeItems LastArrangeItems
        {
            get { return (ArrangeItems)this["LastArrangeItems"]; }
            set { this["LastArrangeItems"] = value; }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("200")]
       public double LastMessageWindowWidth
        {
            get { return (double)this["LastMessageWindowWidth"]; }
            set { this["LastMessageWindowWidth"] = value; }
        }

        [UserScopedSettingAttribute()]
        public Rect LastMainWindowPositionAndSize
        {
            get { return (Rect) this["LastMainWindowPositionAndSize"]; }
            set { this["LastMainWindowPositionAndSize"] = value; }
        }  

        [UserScopedSettingAttribute()]
        public WindowState LastMainWindowState
        {
            get { return (WindowState) this["LastMainWindowState"]; }
            set { this["LastMainWindowState"] = value; }
        }  

       [UserScopedSettingAttribute()]
       public string[] MRU
        {
            get { return (string[])this["MRU"]; }
            set { this["MRU"] = value; }
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// Scans the process arguments in order and returns the text after the prefix from the
        /// first argument that starts with it, ignoring case; e.g. for "Title", /title=Line2 gives
        /// "Line2" and /Title= gives an empty string, which the callers treat as unset.
        /// </summary>
        private string GetCommandLineString(string argumentName)
        {
            // returns null if the argument isn't specified
            string prefix = "/" + argumentName + "=";
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    return arg.Substring(prefix.Length);
                }
            }
            return null;
        }

        /// <summary>
        /// Each argument must equal the switch exactly, ignoring case, so /Name=x matches neither
        /// form; the first matching argument decides, so with both /Name and /-Name given, the
        /// earlier one wins.
        /// </summary>
        private bool? GetCommandLineToggle(string argumentName)
        {
            // overrides to true or false when on command line.
            // returns null if the toggle is not specified, allowing the caller to use defaults
            string prefix = "/" + argumentName;
            string prefix2 = "/-" + argumentName;
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (string.Compare(arg, prefix, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return true;
                }
                if (string.Compare(arg, prefix2, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return false;
                }
            }
            return null;
        }

        #endregion
    }
}
