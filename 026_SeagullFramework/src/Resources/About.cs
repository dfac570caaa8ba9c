/*
 * Gives typed access to the About dialog's localized strings. One shared ResourceManager is
 * created on first use, and each property looks up the key that equals its own name through that
 * manager. No string is cached here, so every read goes to the ResourceManager, which resolves it
 * for the current UI culture and falls back to the neutral resources.
 */
namespace Seagull.Framework.Resources
{
    /// <summary>
    /// Strings of the About dialog and the splash screen, read from About.resx for the current UI culture.
    /// </summary>
    public static class About
    {
        /// <summary>
        /// Stays null until ResourceManager is first read. Every property goes through that getter,
        /// never through this field.
        /// </summary>
        private static global::System.Resources.ResourceManager _resourceManager;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            // The base name must match the manifest name of the embedded About resources in this
            // assembly; otherwise every GetString call throws MissingManifestResourceException.
            get { return _resourceManager ?? (_resourceManager = new global::System.Resources.ResourceManager("Seagull.Framework.Resources.About", typeof(About).Assembly)); }
        }

        /// <summary>
        /// Each key is a literal that must match a resx entry exactly. GetString returns null for a
        /// key the resources don't contain, so renaming a property doesn't rename its key.
        /// </summary>
        public static string IdsActivationStatus { get { return ResourceManager.GetString("IdsActivationStatus"); } }
        public static string IdsActivationStatusActivated { get { return ResourceManager.GetString("IdsActivationStatusActivated"); } }
        public static string IdsActivationStatusKeyDriverNotInstalled { get { return ResourceManager.GetString("IdsActivationStatusKeyDriverNotInstalled"); } }
        public static string IdsActivationStatusKeyMissing { get { return ResourceManager.GetString("IdsActivationStatusKeyMissing"); } }
        public static string IdsActivationStatusNotActivated { get { return ResourceManager.GetString("IdsActivationStatusNotActivated"); } }
        public static string IdsActivationStatusSignificantHwChange { get { return ResourceManager.GetString("IdsActivationStatusSignificantHwChange"); } }
        public static string IdsActivationStatusWrongKey { get { return ResourceManager.GetString("IdsActivationStatusWrongKey"); } }
        /// <summary>
        /// The lookup passes no culture, so the same property can return different text after
        /// CurrentUICulture changes.
        /// </summary>
        public static string IdsBuildNumber { get { return ResourceManager.GetString("IdsBuildNumber"); } }
        public static string IdsChineseSimplified { get { return ResourceManager.GetString("IdsChineseSimplified"); } }
        public static string IdsCopyAboutInfoToClipboard { get { return ResourceManager.GetString("IdsCopyAboutInfoToClipboard"); } }
        public static string IdsCopyright { get { return ResourceManager.GetString("IdsCopyright"); } }
        public static string IdsDefaultSubTitle { get { return ResourceManager.GetString("IdsDefaultSubTitle"); } }
        public static string IdsEdition { get { return ResourceManager.GetString("IdsEdition"); } }
        public static string IdsEditionLanguage { get { return ResourceManager.GetString("IdsEditionLanguage"); } }
        public static string IdsInternationalJapanese { get { return ResourceManager.GetString("IdsInternationalJapanese"); } }
        public static string IdsLicenseWarning { get { return ResourceManager.GetString("IdsLicenseWarning"); } }
        /// <summary>
        /// The region strings are separate keys. Choosing one for a license is left to the caller.
        /// </summary>
        public static string IdsLicensedForAsiaPacific { get { return ResourceManager.GetString("IdsLicensedForAsiaPacific"); } }
        public static string IdsLicensedForEurope { get { return ResourceManager.GetString("IdsLicensedForEurope"); } }
        public static string IdsLicensedForJapan { get { return ResourceManager.GetString("IdsLicensedForJapan"); } }
        public static string IdsLicensedForUSA { get { return ResourceManager.GetString("IdsLicensedForUSA"); } }
        public static string IdsLicensedForWorldwide { get { return ResourceManager.GetString("IdsLicensedForWorldwide"); } }
        public static string IdsLoading { get { return ResourceManager.GetString("IdsLoading"); } }
        public static string IdsNotForResale { get { return ResourceManager.GetString("IdsNotForResale"); } }
        /// <summary>
        /// Singular and plural are separate keys. Picking between them by count is up to the
        /// caller.
        /// </summary>
        public static string IdsNumberPrinter { get { return ResourceManager.GetString("IdsNumberPrinter"); } }
        public static string IdsNumberPrinters { get { return ResourceManager.GetString("IdsNumberPrinters"); } }
        public static string IdsOperatingSystem { get { return ResourceManager.GetString("IdsOperatingSystem"); } }
        public static string IdsOtherCopyrights { get { return ResourceManager.GetString("IdsOtherCopyrights"); } }
        public static string IdsPrintOnly { get { return ResourceManager.GetString("IdsPrintOnly"); } }
        public static string IdsPrintOnlyCommand { get { return ResourceManager.GetString("IdsPrintOnlyCommand"); } }
        /// <summary>
        /// The UltraLite variant is its own key and is not derived from the general template.
        /// </summary>
        public static string IdsSplashTitleTemplate { get { return ResourceManager.GetString("IdsSplashTitleTemplate"); } }
        public static string IdsSplashTitleTemplateUltraLite { get { return ResourceManager.GetString("IdsSplashTitleTemplateUltraLite"); } }
        public static string IdsSupportNumber { get { return ResourceManager.GetString("IdsSupportNumber"); } }
        /// <summary>
        /// IdsTrial, IdsTrialDays and IdsTrialDaysExpiredDemo are three independent entries, each
        /// read fresh on access.
        /// </summary>
        public static string IdsTrial { get { return ResourceManager.GetString("IdsTrial"); } }
        public static string IdsTrialDays { get { return ResourceManager.GetString("IdsTrialDays"); } }
        public static string IdsTrialDaysExpiredDemo { get { return ResourceManager.GetString("IdsTrialDaysExpiredDemo"); } }
        public static string IdsUnlimited { get { return ResourceManager.GetString("IdsUnlimited"); } }
        /// <summary>
        /// IdsVersion and IdsVersionSmall are distinct keys, so each can be translated separately.
        /// </summary>
        public static string IdsVersion { get { return ResourceManager.GetString("IdsVersion"); } }
        public static string IdsVersionSmall { get { return ResourceManager.GetString("IdsVersionSmall"); } }
    }
}
