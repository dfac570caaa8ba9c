#region Using Directives
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Seagull.Framework.About.Controller;
using Seagull.Framework.License;
using Seagull.Framework.OS;
using IdsAbout = Seagull.Framework.Resources.About;
#endregion // Using Directives

namespace Seagull.Framework.About
{
    /// <summary>
    /// Gathers the data needed to display in the About and Splash controls.
    /// </summary>
    public class AboutCollector : ICollector
    {
        #region Private Fields
        /// <summary>
        /// Replaced by each CollectData call and null until the first call.
        /// </summary>
        private PropertyCollection _properties;
        private ILicense _license;
        /// <summary>
        /// An empty or null path skips the settings file.
        /// </summary>
        private string _settingsFilePath = string.Empty;
        private bool _showShortEditionName;
        #endregion // Private Fields

        #region Constructors and Destructor
        public AboutCollector()
        {
        }
        #endregion // Constructors and Destructor

        #region Public Properties
        /// <summary>
        /// Gets a reference to the data collection.
        /// </summary>
        public PropertyCollection PropertyValues
        {
            // Returns the collection from the last CollectData call, or null before any call. A
            // later call replaces the collection rather than clearing it.
            get { return _properties; }
        }

        /// <summary>
        /// Gets or sets a path to a settings file.
        /// </summary>
        public string SettingsFilePath
        {
            get { return _settingsFilePath; }
            set { _settingsFilePath = value; }
        }

        /// <summary>
        /// Gets or sets the license to use.
        /// </summary>
        public ILicense License
        {
            get { return _license; }
            set { _license = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control should display the
        /// short name of the edition (e.g., "Standard Edition" instead of "Print
        /// Automation Enterprise Edition").
        /// </summary>
        public bool ShowShortEditionName
        {
            get { return _showShortEditionName; }
            set { _showShortEditionName = value; }
        }
        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Collects license information to display in the About and Splash dialogs.
        /// </summary>
        public PropertyCollection CollectData()
        {
            // Initialize the property list.
            _properties = new PropertyCollection();

            // Get version information of the entry assembly.
            Assembly assembly = Assembly.GetEntryAssembly();
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

            string buildNumber = fileVersionInfo.FileVersion;
            // Keeps the text after the last dot: "10.1.2.3456" gives "3456". With no dot,
            // LastIndexOf returns -1 and the whole string is kept.
            int index = buildNumber.LastIndexOf('.');
            string fineBuild = buildNumber.Substring(index + 1);

            // Did we pass in a license object and is it valid?
            if ((_license != null) && (_license.IsValid))
            {
                // Product Edition.
                _properties.Add("Edition", GetEditionString(_license, _showShortEditionName));

                // Product version.
                _properties.Add("Version", fileVersionInfo.ProductVersion);

                // Product version fine build level.
                _properties.Add("BuildNumber", fineBuild);

                // Get the operating system information.
                _properties.Add("OperatingSystem", SystemInfo.Instance.Description);

                // Determine the title template for the Splash dialog.
                string titleTemplate = IdsAbout.IdsSplashTitleTemplate;
                if (_license.Edition == LicenseConstants.Edition.Standard)
                {
                    // Use a separate title template for this edition.
                    titleTemplate = IdsAbout.IdsSplashTitleTemplateUltraLite;
                }

                _properties.Add("TitleTemplateSplash", titleTemplate);

                // Do we need license agreement information?
                if (!_showShortEditionName)
                {
                    // Check for the online help file.
                    string commonHelpFilePath = GetCommonHelpFilePath();
                    // Only a help file that exists adds the agreement path and page. Otherwise
                    // HideLicenseAgreement is set. In short mode neither key is added.
                    if (!String.IsNullOrEmpty(commonHelpFilePath))
                    {
                        // We have a valid path to display a local online help file.
                        _properties.Add("LicenseAgreementHelpFilePath", commonHelpFilePath);
                        _properties.Add("LicenseAgreementURL", "/CommonFiles/License_Agreement.htm");
                    }

                    else
                    {
                        // No path to display a local online help file.
                        _properties.Add("HideLicenseAgreement", true);
                    }
                }

                // Activation information is only collected when activation is required.
                if (_license.IsActivationRequired)
                {
                    // Use the trial number when there is no serial number.
                    string supportNumber = _license.SerialNumber;
                    // A null or empty serial number falls back to the trial number, which may
                    // itself be empty.
                    if (String.IsNullOrEmpty(supportNumber))
                    {
                        supportNumber = _license.TrialNumber;
                    }

                    // The collection starts empty on every call, so each case adds every key it
                    // shows. Any other activation state adds none of these keys.
                    switch (_license.ActivationState)
                    {
                        case LicenseConstants.ActivationState.Activated:
                            _properties.Add("ActivationStatus", IdsAbout.IdsActivationStatusActivated);
                            _properties.Add("SupportNumber", supportNumber);
                            _properties.Add("TrialDays", string.Empty);
                            _properties.Add("LicensedRegion", GetLicensedRegionString(_license));
                            // A not-for-resale license shows its region text in red and bold.
                            _properties.Add("LicensedRegionForeColor", (_license.IsNotForResale == true ) ? System.Drawing.Color.Red : System.Drawing.Color.Black );
                            _properties.Add("LicensedRegionBold", _license.IsNotForResale );
                            if (LicenseConstants.IsAutomationEditionOrBetter(_license.Edition))
                            {
                                _properties.Add("LicensedPrinters", _license.LicensedPrinters );
                            }
                            else
                            {
                                _properties.Add("LicensedPrinters", string.Empty); // clear in case we have upgraded the license
                            }
                            break;

                        case LicenseConstants.ActivationState.ActivatedGrace:
                            _properties.Add("ActivationStatus", GetActivationGraceStateMessage(_license));
                            _properties.Add("SupportNumber", supportNumber);
                            // Zero or negative days show the expired text here. NotActivated shows
                            // an empty field in the same case.
                            _properties.Add("TrialDays", (_license.TrialDaysRemaining > 0)? _license.TrialDaysRemaining.ToString(): IdsAbout.IdsTrialDaysExpiredDemo);
                            _properties.Add("LicensedRegion", GetLicensedRegionString(_license));
                            _properties.Add("LicensedRegionForeColor", (_license.IsNotForResale == true) ? System.Drawing.Color.Red : System.Drawing.Color.Black);
                            _properties.Add("LicensedRegionBold", _license.IsNotForResale );
                            if (LicenseConstants.IsAutomationEditionOrBetter(_license.Edition))
                            {
                                _properties.Add("LicensedPrinters", _license.LicensedPrinters );
                            }
                            else
                            {
                                _properties.Add("LicensedPrinters", string.Empty); // clear in case we have upgraded the license
                            }
                            break;

                        case LicenseConstants.ActivationState.NotActivated:
                            _properties.Add("ActivationStatus", IdsAbout.IdsActivationStatusNotActivated);
                            _properties.Add("SupportNumber", supportNumber);
                            _properties.Add("LicensedRegion", string.Empty);
                            _properties.Add("LicensedPrinters", string.Empty );
                            _properties.Add("LicensedRegionForeColor", System.Drawing.Color.Black );
                            _properties.Add("LicensedRegionBold", false );
                            // An expired trial shows the expired text whatever TrialDaysRemaining
                            // holds.
                            if (_license.IsTrialExpired)
                            {
                                _properties.Add("TrialDays", IdsAbout.IdsTrialDaysExpiredDemo);
                            }
                            else
                            {
                                // Zero or negative remaining days leave the field empty.
                                _properties.Add("TrialDays", (_license.TrialDaysRemaining > 0) ? _license.TrialDaysRemaining.ToString(): string.Empty );
                            }
                            break;
                    }
                }
            }

            else
            {
                // With no valid license, no license member beyond IsValid is read, and each shown
                // key gets a neutral value.
                _properties.Add("Version", fileVersionInfo.ProductVersion);
                _properties.Add("Edition", string.Empty); // clear in case we have upgraded the license
                _properties.Add("BuildNumber", fineBuild);
                _properties.Add("OperatingSystem",SystemInfo.Instance.Description);
                _properties.Add("ActivationStatus", IdsAbout.IdsActivationStatusNotActivated);
                _properties.Add("SupportNumber", string.Empty);
                _properties.Add("TrialDays",string.Empty);
                _properties.Add("LicensedRegion", string.Empty);
                _properties.Add("LicensedRegionForeColor", System.Drawing.Color.Black);
                _properties.Add("LicensedRegionBold", false);
                // "{0}" passes the title through unchanged.
                _properties.Add("TitleTemplateSplash", "{0}");
            }

            // Always display copyright information, whether a valid license object
            // is passed or not.
            string copyright = String.Format(IdsAbout.IdsCopyright,
                fileVersionInfo.LegalCopyright);
            
            if (copyright.StartsWith("©"))
            {
                copyright = " " + copyright;
            }

            // This key is added before the settings file is read, so the file can replace it like
            // any other key.
            _properties.Add("Copyright", copyright);

            // Get data from the settings file (overwrites current settings).
            ReadConfigurationSettings(SettingsFilePath, _properties);

            return _properties;
        }
        #endregion // Public Methods

        #region Private Methods
        /// <summary>
        /// Returns an edition string.
        /// </summary>
        /// <param name="license"></param>
        /// <param name="returnShortEditionName"></param>
        /// <returns></returns>
        private string GetEditionString(ILicense license, bool returnShortEditionName)
        {
            // The string is built in order: edition, print-only suffix, trial, printer count,
            // language tier. Short mode stops after the trial suffix.
            string edition = license.EditionString;

            // Are we print only?
            if (license.IsPrintOnly)
            {
                // For example, "X" becomes "X " followed by the command or plain print-only text.
                edition += " ";

                // Command only?
                if (license.IsCommandPrintOnly)
                {
                    edition += IdsAbout.IdsPrintOnlyCommand;
                }

                else
                {
                    edition += IdsAbout.IdsPrintOnly;
                }
            }

            if (license.IsTrial)
            {
                if (license.ActivationState == LicenseConstants.ActivationState.NotActivated)
                {
                    // An unactivated trial drops the licensed edition and any print-only suffix
                    // and shows the enterprise automation edition instead.
                    edition = LicenseConstants.GetEditionString(LicenseConstants.Edition.EnterpriseAutomationEdition);
                }

                edition += " " + IdsAbout.IdsTrial;
            }

            if (!returnShortEditionName)
            {
                // Should we display the number of printers?
                if ((!license.IsTrial) && (LicenseConstants.IsAutomationEditionOrBetter(license.Edition)) &&
                    (license.LicensedPrinters >= 0))
                {
                    // Reached only for non-trial, automation-or-better editions whose count is
                    // zero or more. A negative count adds no text and no space.
                    edition += " ";

                    // Zero means unlimited, and exactly one uses the singular format.
                    if (license.LicensedPrinters == 0)
                    {
                        edition += String.Format(IdsAbout.IdsNumberPrinters, IdsAbout.IdsUnlimited);
                    }

                    else if (license.LicensedPrinters == 1)
                    {
                        edition += String.Format(IdsAbout.IdsNumberPrinter, license.LicensedPrinters);
                    }

                    else
                    {
                        edition += String.Format(IdsAbout.IdsNumberPrinters, license.LicensedPrinters);
                    }
                }

                // Should we display a language tier?
                if (license.IsActivationRequired)
                {
                    // Tiers other than All and ChineseSimplifiedOnly add nothing, and a trial
                    // never shows a tier.
                    switch (license.LanguageTier)
                    {
                        case LicenseConstants.LanguageTier.All:
                            if (license.IsTrial == false)
                            {
                                edition += " " + String.Format(IdsAbout.IdsEditionLanguage, IdsAbout.IdsInternationalJapanese);
                            }
                            break;

                        case LicenseConstants.LanguageTier.ChineseSimplifiedOnly:
                            if (license.IsTrial == false)
                            {
                                edition += " " + String.Format(IdsAbout.IdsEditionLanguage, IdsAbout.IdsChineseSimplified);
                            }
                            break;
                    }
                }
            }

            return edition;
        }

        /// <summary>
        /// Reads settings and copies them into the property collection.
        /// </summary>
        /// <param name="settingsFilePath"></param>
        /// <param name="properties"></param>
        private void ReadConfigurationSettings(string settingsFilePath, PropertyCollection properties)
        {
            // A failure to open or deserialize the file is ignored, leaving the collected values
            // unchanged.
            try
            {
                // Settings file path specified?
                if (!String.IsNullOrEmpty(settingsFilePath))
                {
                    // Create the serializer.
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(AboutSettingsCollection));

                    // Disposing the reader closes the file even when deserialization throws.
                    using (StreamReader reader = new StreamReader(settingsFilePath))
                    {
                        // Deserialize the properties.
                        AboutSettingsCollection settings = (AboutSettingsCollection)xmlSerializer.Deserialize(reader);

                        // Copy the properties into the local collection.
                        CopyCollection(settings, this._properties);

                        // Release resources.
                        settings.Clear();
                    }
                }
            }
            catch
            {
                // Do nothing.
            }
        }

        private string GetLicensedRegionString(ILicense license)
        {
            string region = string.Empty;

            // Not-for-resale takes precedence over any licensed region.
            if ( license.IsNotForResale == true )
            {
                region = IdsAbout.IdsNotForResale;
            }
            else
            {
                        switch( license.LicensedRegion )
                        {
                            case LicenseConstants.LicensedRegion.All:
                                region = IdsAbout.IdsLicensedForWorldwide;
                                break;

                            case LicenseConstants.LicensedRegion.Asia:
                                region = IdsAbout.IdsLicensedForAsiaPacific;
                                break;

                            case LicenseConstants.LicensedRegion.Europe:
                                region = IdsAbout.IdsLicensedForEurope;
                                break;

                            case LicenseConstants.LicensedRegion.Japan:
                                region = IdsAbout.IdsLicensedForJapan;
                                break;

                            case LicenseConstants.LicensedRegion.USA:
                                region = IdsAbout.IdsLicensedForUSA;
                                break;

                            // Unknown and any unlisted region give no region text.
                            case LicenseConstants.LicensedRegion.Unknown:
                            default:
                                region = string.Empty;
                                break;
                        }
            }

            return region;
        }
        
        /// <summary>
        /// Copies one property collection into another.
        /// </summary>
        /// <param name="from">From property collection.</param>
        /// <param name="to">To property collection.</param>
        private void CopyCollection(PropertyCollection from, PropertyCollection to)
        {
            string key;
            object valueObject;

            // Check each key.
            foreach (object keyObject in from.Keys)
            {
                key = keyObject.ToString();
                valueObject = from[key];

                // Is the key in the destination property collection?
                if (to.ContainsKey(key))
                {
                    // Add throws on a key that is already present, so the old entry is removed
                    // first. This is how file values override collected ones.
                    to.Remove(key);
                }

                // Add the property to the to collection.
                to.Add(key, valueObject);
            }
        }

        private string GetActivationGraceStateMessage(ILicense license)
        {
            String message = string.Empty;

            // NotApplicable and Found both give the hardware-change message. Any unlisted key
            // state returns an empty string.
            switch (license.KeyState)
            {
                case LicenseConstants.KeyState.NotApplicable:
                case LicenseConstants.KeyState.Found:
                    message = IdsAbout.IdsActivationStatusSignificantHwChange;
                    break;

                case LicenseConstants.KeyState.Missing:
                    message = IdsAbout.IdsActivationStatusKeyMissing;
                    break;

                case LicenseConstants.KeyState.WrongKey:
                    message = IdsAbout.IdsActivationStatusWrongKey;
                    break;

                case LicenseConstants.KeyState.DriverNotInstalled:
                    message = IdsAbout.IdsActivationStatusKeyDriverNotInstalled;
                    break;
            }

            return message;
        }

        /// <summary>
        /// Gets the 2-letter and 5-letter ISO language names of the current language.
        /// </summary>
        /// <param name="twoLetterISOLanguageName">Returns the 2-letter ISO language name
        /// of the current UI culture.</param>
        /// <param name="twoLetterISOLanguageNameWithSub">Returns the 5-letter ISO language
        /// name of the current UI culture.</param>
        private void GetApplicationISOLanguageNames(out string twoLetterISOLanguageName,
            out string twoLetterISOLanguageNameWithSub)
        {
            twoLetterISOLanguageName = String.Empty;
            twoLetterISOLanguageNameWithSub = String.Empty;

            System.Globalization.CultureInfo cultureInfo =
                Thread.CurrentThread.CurrentUICulture;

            // "iv" is the invariant culture's two-letter name. Invariant and English leave both
            // names empty, so only the unsuffixed help file is tried.
            if ((!String.IsNullOrEmpty(cultureInfo.TwoLetterISOLanguageName)) &&
                (cultureInfo.TwoLetterISOLanguageName != "iv") &&
                (cultureInfo.TwoLetterISOLanguageName != "en"))
            {
                twoLetterISOLanguageName = cultureInfo.TwoLetterISOLanguageName;
                twoLetterISOLanguageNameWithSub = cultureInfo.Parent.Name;

                // For "de-DE" the parent "de" equals the two-letter name, so "de-DE" is used. A
                // neutral culture such as "de" has the invariant parent and leaves this empty.
                if (twoLetterISOLanguageName == twoLetterISOLanguageNameWithSub)
                {
                    twoLetterISOLanguageNameWithSub = cultureInfo.Name;
                }
            }
        }

        /// <summary>
        /// Gets the path for the common.chm online help file name for the located for
        /// the current UI language.
        /// </summary>
        /// <returns>Path for the common.chm online help file name for the located for
        /// the current UI language.</returns>
        private string GetCommonHelpFilePath()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            // Help files are looked up beside the entry executable, not beside this library.
            string exePath = Path.GetDirectoryName(assembly.Location);

            // exePath and BarTender.chm path.
            string baseCHMFilePath = Path.Combine(exePath, "Help\\BarTender{0}.chm");

            string twoLetterISOLanguageName = string.Empty;
            string twoLetterISOLanguageNameWithSub = string.Empty;
            GetApplicationISOLanguageNames(out twoLetterISOLanguageName,
                out twoLetterISOLanguageNameWithSub);

            if (!String.IsNullOrEmpty(twoLetterISOLanguageName))
            {
                // The suffix fills "{0}": "de" gives Help\<name>.de.chm, and an empty name gives
                // the unsuffixed file.
                twoLetterISOLanguageName = "." + twoLetterISOLanguageName;
            }

            // Create the En-Us path.
            string chmFilePath = String.Format(baseCHMFilePath, twoLetterISOLanguageName);
            // The checks run in order: language (".de"), full culture (".de-DE"), then no suffix.
            // The first file that exists wins, and none gives an empty string.
            bool chmFileExists = File.Exists(chmFilePath);
            if (chmFileExists)
            {
                return chmFilePath;
            }

            // Check the second path.
            if (!String.IsNullOrEmpty(twoLetterISOLanguageNameWithSub))
            {
                twoLetterISOLanguageNameWithSub = "." + twoLetterISOLanguageNameWithSub;
            }

            chmFilePath = String.Format(baseCHMFilePath, twoLetterISOLanguageNameWithSub);
            chmFileExists = File.Exists(chmFilePath);
            if (chmFileExists)
            {
                return chmFilePath;
            }

            // Check the third path.
            chmFilePath = String.Format(baseCHMFilePath, "");
            chmFileExists = File.Exists(chmFilePath);
            if (chmFileExists)
            {
                return chmFilePath;
            }

            // Default to nothing.
            return String.Empty;
        }
        #endregion // Private Methods
    }
}
