namespace Seagull.Framework.License
{
    /// <summary>
    /// Constants and helpers that describe a license read by <see cref="RegistryLicense"/>.
    /// </summary>
    public static class LicenseConstants
    {
        /// <summary>
        /// Local machine registry key that holds the license values.
        /// </summary>
        public const string RegistryLicenseSection = @"Software\Seagull Scientific\Common\Licensing";

        /// <summary>
        /// Product editions, numbered as the license information block stores them.
        /// </summary>
        public enum Edition
        {
            Standard,
            UltraLiteEdition,
            AutomationEdition,
            AutomationEditionPrintOnly,
            AutomationEditionCommandPrintOnly,
            AutomationEditionNoLicenseServer,
            EnterpriseAutomationEdition
        }

        /// <summary>
        /// Activation states; a license that was never read is not activated.
        /// </summary>
        public enum ActivationState
        {
            NotActivated,
            Activated,
            ActivatedGrace
        }

        /// <summary>
        /// States of the hardware key during the activation grace period.
        /// </summary>
        public enum KeyState
        {
            NotApplicable,
            Found,
            Missing,
            WrongKey,
            DriverNotInstalled
        }

        /// <summary>
        /// Languages a license allows.
        /// </summary>
        public enum LanguageTier
        {
            AllExceptJapanese,
            All,
            ChineseSimplifiedOnly
        }

        /// <summary>
        /// Regions a license is sold for, numbered as the registry value stores them.
        /// </summary>
        public enum LicensedRegion
        {
            Unknown = -1,
            USA,
            Europe,
            Asia,
            Japan,
            All,
            SpecialPriceRegion
        }

        public static string GetEditionString(Edition edition)
        {
            switch (edition)
            {
                case Edition.Standard: return "Standard Edition";
                case Edition.UltraLiteEdition: return "UltraLite";
                case Edition.AutomationEdition:
                case Edition.AutomationEditionPrintOnly:
                case Edition.AutomationEditionCommandPrintOnly:
                case Edition.AutomationEditionNoLicenseServer: return "Automation Edition";
                case Edition.EnterpriseAutomationEdition: return "Enterprise Automation Edition";
            }
            return string.Empty;
        }

        /// <summary>
        /// Every edition but UltraLite must be activated.
        /// </summary>
        public static bool IsActivationRequired(Edition edition)
        {
            return edition != Edition.UltraLiteEdition;
        }

        public static bool IsAutomationEditionOrBetter(Edition edition)
        {
            return edition >= Edition.AutomationEdition;
        }

        public static bool IsPrintOnlyEdition(Edition edition)
        {
            return edition == Edition.AutomationEditionPrintOnly || edition == Edition.AutomationEditionCommandPrintOnly;
        }

        public static bool IsCommandPrintOnlyEdition(Edition edition)
        {
            return edition == Edition.AutomationEditionCommandPrintOnly;
        }
    }
}
