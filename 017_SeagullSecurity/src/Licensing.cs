namespace Seagull.Security
{
    using Seagull.BtSystem.Support;

    /// <summary>
    /// Encapsulates barcode center licensing info
    /// </summary>
    public static class Licensing
    {
        #region Fields

        private static BtEdition _edition;

        private static bool _isTrial;

        #endregion

        #region Constructors

        /// <summary>
        /// Class constructor
        /// </summary>
        static Licensing()
        {
            // The edition is set once on first use. Later changes need an explicit call to
            // Refresh.
            Refresh();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Indicates whether it is professional or not
        /// </summary>
        public static bool IsProfessional
        {
            get { return _edition == BtEdition.Professional; }
        }

        /// <summary>
        /// Indicates whether we are in trial mode
        /// </summary>
        public static bool IsTrial
        {
            get { return _isTrial; }
        }

        /// <summary>
        /// Indicates whether trial has expired
        /// </summary>
        public static bool ExpiredTrial
        {
            get { return _edition == BtEdition.ExpiredTrial; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forces a refresh of licensing information
        /// </summary>
        public static void Refresh()
        {
            BarTenderLicensingRegistryInfo.Refresh();

            // For an expired trial, _edition and _isTrial keep their previous values. On the first
            // call these are the field defaults. ExpiredTrial only reports true if _edition is set
            // to BtEdition.ExpiredTrial.
            if (!BarTenderLicensingRegistryInfo.IsExpiredTrial())
            {
                // The checks go from the highest edition to the lowest, so the first match wins.
                // If none match, the previous edition stays.
                if (BarTenderLicensingRegistryInfo.IsEnterpriseAutomationEdition())
                {
                    _edition = (BtEdition)BtEdition.EnterpriseAutomation;
                }
                else if (BarTenderLicensingRegistryInfo.IsAutomationEdition())
                {
                    _edition = (BtEdition)BtEdition.Automation;
                }
                else if (BarTenderLicensingRegistryInfo.IsPro())
                {
                    _edition = (BtEdition)BtEdition.Professional;
                }
                else if (BarTenderLicensingRegistryInfo.IsBasic())
                {
                    _edition = (BtEdition)BtEdition.Standard;
                }
                else if (BarTenderLicensingRegistryInfo.IsUltraLite())
                {
                    _edition = (BtEdition)BtEdition.UltraLite;
                }

                // Trial status is independent of the edition. It grants the trial-only features
                // below.
                _isTrial = BarTenderLicensingRegistryInfo.ValidTrial;
            }
        }

        #endregion
        //--------------------------------------------------------
        public enum SecurityFeature
        {
            ConfigAndEnforcement = 0,
            Logging = 1,
            DigitalSignatures = 2,
            Encryption = 3,
            // The security center (configuration) is the configuration and enforcement feature.
            SecurityCenter = ConfigAndEnforcement,
        }
        
        /// <summary>
        /// Return a boolean value indicating that the feature is licensed
        /// </summary>
        /// <param name="requestedFeature">a enum value</param>
        /// <returns>a Boolean value indicating whether the feature is licensed</returns>
        public static bool IsFeatureLicensed(SecurityFeature requestedFeature)
        {
            bool result = false;
            switch (requestedFeature)
            {
                //security config and enforcement is supported in Enterprise Automation and Automation editions and in trial versions
                case SecurityFeature.ConfigAndEnforcement:
                    if (_edition == BtEdition.EnterpriseAutomation
                        || _edition == BtEdition.Automation
                        || _isTrial == true)
                    {
                        result = true;
                    }
                    break;
                //Audit and signatures are supported in Enterprise Automation edition and in trial versions.
                case SecurityFeature.Logging:
                case SecurityFeature.DigitalSignatures:
                    if (_edition == BtEdition.EnterpriseAutomation
                        || _isTrial == true)
                    {
                        result = true;
                    }
                    break;
                //Encryption is supported in Enterprise Automation and Automation editions, but not in trial versions.
                case SecurityFeature.Encryption:
                    if (_edition == BtEdition.EnterpriseAutomation
                        || _edition == BtEdition.Automation)
                    {
                        // Even a licensed Automation or Enterprise Automation edition is refused
                        // encryption while in trial.
                        if (_isTrial == false)
                            result = true;
                    }
                    break;

            }


            return result;

        }

    }
}
