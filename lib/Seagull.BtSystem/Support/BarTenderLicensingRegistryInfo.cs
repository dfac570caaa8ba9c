using System;
using Microsoft.Win32;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Reads the licence information block that the licensing service keeps in the local machine
    /// registry. Nothing here writes the key: with no key or no block, no edition is licensed and
    /// the trial counts as expired.
    /// </summary>
    public static class BarTenderLicensingRegistryInfo
    {
        // Same key as Seagull.Framework.License.LicenseConstants.RegistryLicenseSection.
        const string LicensingKey = @"Software\Seagull Scientific\Common\Licensing";
        const string InfoValue = "Info";
        const int InfoLength = 24;

        // Trial flag bit and edition codes of the information block.
        const uint TrialFlag = 0x01;
        const int StandardEdition = 0, UltraLiteEdition = 1, FirstAutomationEdition = 2,
            LastAutomationEdition = 5, EnterpriseAutomationEdition = 6, ProfessionalEdition = 7;

        static byte[] _info;

        static BarTenderLicensingRegistryInfo()
        {
            Refresh();
        }

        /// <summary>
        /// Reads the information block again, e.g. after the licence service changed it.
        /// </summary>
        public static void Refresh()
        {
            byte[] info = null;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LicensingKey))
                {
                    if (key != null)
                        info = key.GetValue(InfoValue) as byte[];
                }
            }
            catch
            {
            }

            _info = (info != null && info.Length >= InfoLength) ? info : null;
        }

        static int Edition
        {
            get { return _info == null ? -1 : BitConverter.ToUInt16(_info, 12); }
        }

        static bool IsTrial
        {
            get { return _info != null && (BitConverter.ToUInt32(_info, 8) & TrialFlag) != 0; }
        }

        public static int GetMajorVersion()
        {
            return _info == null ? 0 : _info[4];
        }

        public static int GetMinorVersion()
        {
            return _info == null ? 0 : _info[5];
        }

        public static int GetBuildNumber()
        {
            return _info == null ? 0 : BitConverter.ToUInt16(_info, 6);
        }

        /// <summary>
        /// Trial expiration date; DateTime.MinValue when there is no licence block and
        /// DateTime.MaxValue when the block holds no date.
        /// </summary>
        public static DateTime GetExpirationDate()
        {
            if (_info == null)
                return DateTime.MinValue;

            long fileTime = BitConverter.ToInt64(_info, 16);
            return fileTime == -1 ? DateTime.MaxValue : DateTime.FromFileTime(fileTime);
        }

        /// <summary>
        /// True for a trial past its date, and when no licence block is present.
        /// </summary>
        public static bool IsExpiredTrial()
        {
            return _info == null || (IsTrial && GetExpirationDate() <= DateTime.Now);
        }

        /// <summary>
        /// True for a trial that has not yet expired.
        /// </summary>
        public static bool ValidTrial
        {
            get { return IsTrial && !IsExpiredTrial(); }
        }

        public static bool IsEnterpriseAutomationEdition()
        {
            return Edition == EnterpriseAutomationEdition;
        }

        public static bool IsAutomationEdition()
        {
            return Edition >= FirstAutomationEdition && Edition <= LastAutomationEdition;
        }

        public static bool IsPro()
        {
            return Edition == ProfessionalEdition;
        }

        public static bool IsBasic()
        {
            return Edition == StandardEdition;
        }

        public static bool IsUltraLite()
        {
            return Edition == UltraLiteEdition;
        }
    }
}
