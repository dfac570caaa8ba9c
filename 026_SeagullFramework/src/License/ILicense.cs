using System;

namespace Seagull.Framework.License
{

    /// <summary>
    /// Specifies methods that obtain and update licensing information.
    /// </summary>
    public interface ILicense
    {
        /// <summary>
        /// Gets or sets the Activation State.
        /// </summary>
        LicenseConstants.ActivationState ActivationState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Edition.
        /// </summary>
        LicenseConstants.Edition Edition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Edition String.
        /// </summary>
        string EditionString
        {
            get;
        }

        /// <summary>
        /// Gets or sets the Language Tier.
        /// </summary>
        LicenseConstants.LanguageTier LanguageTier
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Licensed Region.
        /// </summary>
        LicenseConstants.LicensedRegion LicensedRegion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Licensed Printers.
        /// </summary>
        int LicensedPrinters
        {
            // AboutCollector reads 0 as unlimited and 1 as a single printer, and shows no count
            // when the value is negative.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Key State.
        /// </summary>
        LicenseConstants.KeyState KeyState
        {
            // This is read only in the grace activation state, where it picks the status message.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the license object contains valid values.
        /// </summary>
        bool IsValid
        {
            // When false, AboutCollector reads no other member of the license.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the license has been restricted to resale.
        /// </summary>
        bool IsNotForResale
        {
            // When true, AboutCollector shows not-for-resale text in red bold in place of the
            // licensed region.
            get;
            set;
        }
        
        /// <summary>
        /// Gets whether a print-only edition is installed.
        /// </summary>
        bool IsPrintOnly
        {
            get;
        }

        /// <summary>
        /// Gets whether a command-only print-only edition is installed.
        /// </summary>
        bool IsCommandPrintOnly
        {
            get;
        }

        /// <summary>
        /// Gets whether activation has been requested for the license.
        /// </summary>
        bool IsActivationRequired
        {
            // AboutCollector collects activation status, support number, trial days and language
            // tier only when this is true.
            get;
        }

        /// <summary>
        /// Gets or sets whether the license is for a Trial Edition.
        /// </summary>
        bool IsTrial
        {
            // A trial never shows a printer count or language tier. An unactivated trial shows the
            // enterprise automation edition name.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whetehr the license for a Trial Edition has expired.
        /// </summary>
        bool IsTrialExpired
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Trial days remaining.
        /// </summary>
        int TrialDaysRemaining
        {
            // AboutCollector shows this count only when it is above zero.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Serial Number.
        /// </summary>
        string SerialNumber
        {
            // When null or empty, AboutCollector shows TrialNumber as the support number instead.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Trial Number.
        /// </summary>
        string TrialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Suite Version.
        /// </summary>
        string SuiteVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Suite Build.
        /// </summary>
        string SuiteBuild
        {
            get;
            set;
        }
    }
}
