/*
 * Reads the installed product license once, at construction, from a key under HKEY_LOCAL_MACHINE
 * and exposes it through ILicense properties. CollectData first reads plain registry values:
 * edition text, serial and trial numbers, printer count, resale flag and region. It then copies
 * the binary Info value into the BarTenderLicenseInfo struct, whose edition, version, build,
 * language tier, flag bits and expiration FILETIME feed the remaining properties. IsValid becomes
 * true only after that blob is decoded; otherwise the fields keep their initial defaults. Every
 * property setter is public, so callers can overwrite what was read.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Seagull.Framework.License
{
  public class RegistryLicense: ILicense
  {
    /// <summary>
    /// These initial values stand whenever the key or the Info blob is missing, so an unread
    /// license looks like an expired trial of the enterprise automation edition.
    /// </summary>
    private LicenseConstants.Edition _edition = LicenseConstants.Edition.EnterpriseAutomationEdition;
    private string _editionString = string.Empty;
    private LicenseConstants.ActivationState _activationState;
    private LicenseConstants.LanguageTier _languageTier = LicenseConstants.LanguageTier.AllExceptJapanese;
    /// <summary>
    /// -1 marks a LicensedPrinters value that is missing or unreadable; CollectData uses the same
    /// marker.
    /// </summary>
    private int _licensedPrinters = -1;
    private LicenseConstants.LicensedRegion _licensedRegion = LicenseConstants.LicensedRegion.Unknown;
    private bool _isNotForResale;
    private bool _isActivationRequired = true;

    private bool _isValid;
    private bool _isTrial = true;
    private bool _isTrialExpired = true;
    private LicenseConstants.KeyState _keyState;
    /// <summary>
    /// Raw "Edition" registry text, used only to tell UltraLite Plus apart, since it shares the
    /// UltraLiteEdition enum value.
    /// </summary>
    private string _registryEditionString = string.Empty;
    private string _serialNumber = string.Empty;
    private string _trialNumber = string.Empty;
    private string _suiteVersion = string.Empty;
    private string _suiteBuild = string.Empty;
    private int _trialDays;

    #region Constructor

    /// <summary>
    /// The registry is read only here, so later registry changes are not seen by this instance.
    /// </summary>
    public RegistryLicense()
    {
      this.CollectData();
    }

    #endregion

    #region Properties

    public LicenseConstants.ActivationState ActivationState
    {
      get { return _activationState; }
      set { _activationState = value; }
    }

    public LicenseConstants.Edition Edition
    {
      get { return _edition; }
      set { _edition = value; }
    }

    /// <summary>
    /// Recomputed on each read, so it follows any later assignment to Edition.
    /// </summary>
    public string EditionString
    {
      get { return this.GetEditionString(this.Edition); }
    }

    public LicenseConstants.LanguageTier LanguageTier
    {
      get { return _languageTier; }
      set { _languageTier = value; }
    }

    public int LicensedPrinters
    {
      get { return _licensedPrinters; }
      set { _licensedPrinters = value; }
    }

    public LicenseConstants.LicensedRegion LicensedRegion
    {
      get { return _licensedRegion; }
      set { _licensedRegion = value; }
    }

    public bool IsActivationRequired
    {
      get { return _isActivationRequired; }
      set { _isActivationRequired = value; }
    }

    /// <summary>
    /// True only for the five automation editions listed, and false whenever IsValid is false, even
    /// if the default EnterpriseAutomationEdition is still in place.
    /// </summary>
    public bool IsEditionAutomationOrBetter
    {
      get
      {
        bool isAutomationOrBetter =
          (((this.Edition == LicenseConstants.Edition.AutomationEdition) ||
          (this.Edition == LicenseConstants.Edition.AutomationEditionCommandPrintOnly) ||
          (this.Edition == LicenseConstants.Edition.AutomationEditionNoLicenseServer) ||
          (this.Edition == LicenseConstants.Edition.AutomationEditionPrintOnly) ||
          (this.Edition == LicenseConstants.Edition.EnterpriseAutomationEdition)));

        if (this.IsValid)
        {
          return isAutomationOrBetter;
        }
        else
        {
          return false;
        }
      }
    }

    public bool IsValid
    {
        get { return _isValid; }
        set { _isValid = value; }
    }

    public bool IsNotForResale
    {
      get { return _isNotForResale; }
      set { _isNotForResale = value; }
    }

    public bool IsPrintOnly
    {
      get { return LicenseConstants.IsPrintOnlyEdition(this.Edition); }
    }

    public bool IsCommandPrintOnly
    {
      get { return LicenseConstants.IsCommandPrintOnlyEdition(this.Edition); }
    }

    public bool IsTrial
    {
      get { return _isTrial; }
      set { _isTrial = value; }
    }

    public bool IsTrialExpired
    {
      get { return _isTrialExpired; }
      set { _isTrialExpired = value; }
    }

    public LicenseConstants.KeyState KeyState
    {
      get { return _keyState; }
      set { _keyState = value; }
    }

    public string SerialNumber
    {
      get { return _serialNumber; }
      set { _serialNumber = value; }
    }

    public string TrialNumber
    {
      get { return _trialNumber; }
      set { _trialNumber = value; }
    }

    public string SuiteVersion
    {
      get { return _suiteVersion; }
      set { _suiteVersion = value; }
    }

    public string SuiteBuild
    {
      get { return _suiteBuild; }
      set { _suiteBuild = value; }
    }

    /// <summary>
    /// Set only from the Info blob; it stays 0 when no blob was decoded.
    /// </summary>
    public int TrialDaysRemaining
    {
      get { return _trialDays; }
      set { _trialDays = value; }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Uses the shared edition name and replaces it only for UltraLiteEdition when the registry
    /// text contains "UltraLite Plus"; every other edition gets the shared name unchanged.
    /// </summary>
    public string GetEditionString(Seagull.Framework.License.LicenseConstants.Edition edition)
    {
      string result = LicenseConstants.GetEditionString(edition);

      if (edition == Seagull.Framework.License.LicenseConstants.Edition.UltraLiteEdition)
      {
        if (_registryEditionString.Contains("UltraLite Plus"))
        {
          result = "UltraLite Plus";
        }
      }
      return result;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Fields are read in declaration order, with default sequential layout, straight from the Info
    /// bytes, so reordering or resizing any field shifts how every later field is decoded.
    /// </summary>
    private struct BarTenderLicenseInfo
    {
      public uint nCrc32;
      public byte nMajorVersion;
      public byte nMinorVersion;
      public ushort nBuildNumber;
      public uint nFlags;
      public ushort nEdition;
      public ushort nLanguageTier;
      public System.Runtime.InteropServices.ComTypes.FILETIME expirationDate;
    };

    private void CollectData()
    {
      // Reset first so that a missing key or a short blob leaves the license invalid.
      IsValid = false;

      string registryPath = LicenseConstants.RegistryLicenseSection;
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPath))
      {
        byte[] licenseInfo = null;

        if (key != null)
        {
          // The as cast yields null for a missing value or one of another type; both become empty
          // so later Contains calls cannot throw.
          _registryEditionString = key.GetValue("Edition") as String;

          if (_registryEditionString == null)
          {
            _registryEditionString = string.Empty;
          }

          this.KeyState = Seagull.Framework.License.LicenseConstants.KeyState.NotApplicable;

          this.SerialNumber = key.GetValue("SerialNumber") as String;

          if (_serialNumber == null)
          {
            _serialNumber = string.Empty;
          }

          this.TrialNumber = key.GetValue("TrialNumber") as String;

          if (_trialNumber == null)
          {
            _trialNumber = string.Empty;
          }

          try
          {
            // The int cast throws when the value is stored as something other than a DWORD, such
            // as a string, and the catch falls back to -1.
            this.LicensedPrinters = (int)key.GetValue("LicensedPrinters", -1);
          }
          catch
          {
            this.LicensedPrinters = - 1;
          }

          try
          {
            // Any stored number of 1 or more means not for resale; 0, a missing value or a
            // non-DWORD value give false.
            this.IsNotForResale = ((int)key.GetValue("NotForResale", 0) >= 1) ? true : false;
          }
          catch
          {
            this.IsNotForResale = false;
          }

          try
          {
            // A missing value comes back as null, so the int cast throws and the catch sets
            // Unknown; numbers above SpecialPriceRegion are mapped to Unknown as well.
            this.LicensedRegion = (Seagull.Framework.License.LicenseConstants.LicensedRegion)((int)key.GetValue("LicensedRegion"));
            if (this.LicensedRegion > LicenseConstants.LicensedRegion.SpecialPriceRegion)
            {
              this.LicensedRegion = LicenseConstants.LicensedRegion.Unknown;
            }
          }
          catch
          {
            this.LicensedRegion = LicenseConstants.LicensedRegion.Unknown;
          }

          licenseInfo = key.GetValue("Info") as byte[];
        }

        // Only a decoded Info blob fills the version, edition, activation, trial and language data
        // and marks the license valid.
        if (licenseInfo != null)
        {
          object o;

          o = this.RawDeserialize(licenseInfo, 0, typeof(BarTenderLicenseInfo));

          if (o != null)
          {
            BarTenderLicenseInfo btLicenseInfo = (BarTenderLicenseInfo)o;

            this.SuiteVersion = this.GetVersionString(btLicenseInfo);
            // The 16-bit build number is turned into plain decimal text, for example 1234 gives
            // "1234".
            this.SuiteBuild = this.GetBuildNumberString(btLicenseInfo).ToString();
            this.Edition = this.GetEdition(btLicenseInfo);
            this.ActivationState = this.GetActivationState(btLicenseInfo);
            this.TrialDaysRemaining = GetTrialDaysLeft(btLicenseInfo);
            this.LanguageTier = this.GetLanguageTier(btLicenseInfo);
            this.IsTrial = this.IsTrialVersion(btLicenseInfo);
            // A fully licensed record yields 0 trial days, so IsTrialExpired is also true for it.
            this.IsTrialExpired = this.IsExpiredTrialVersion(btLicenseInfo);

            this.IsValid = true;
          }
        }

        // Computed from whatever Edition holds, so without a blob it uses the
        // EnterpriseAutomationEdition default.
        this.IsActivationRequired = this.GetIsActivationRequired(this.Edition);
      }
    }

    /// <summary>
    /// Bit values tested against nFlags; FullyLicensed is zero, meaning no bit is set.
    /// </summary>
    private enum BarTenderTrialFlags
    {
      FullyLicensed = 0x00,
      Trial = 0x01,
      TrialFeatures = 0x02,
      GracePeriod = 0x04,
    }

    private LicenseConstants.Edition GetEdition(BarTenderLicenseInfo btLicenseInfo)
    {
      return (LicenseConstants.Edition)btLicenseInfo.nEdition;
    }

    private int GetMajorVersion(BarTenderLicenseInfo btLicenseInfo)
    {
      return btLicenseInfo.nMajorVersion;
    }

    private int GetMinorVersion(BarTenderLicenseInfo btLicenseInfo)
    {
      return btLicenseInfo.nMinorVersion;
    }

    private int GetBuildNumberString(BarTenderLicenseInfo btLicenseInfo)
    {
      return (int)btLicenseInfo.nBuildNumber;
    }

    private LicenseConstants.LanguageTier GetLanguageTier(BarTenderLicenseInfo btLicenseInfo)
    {
      return (LicenseConstants.LanguageTier)btLicenseInfo.nLanguageTier;
    }

    /// <summary>
    /// The grace bit wins. Grace gives ActivatedGrace even if the trial bit is also set, the trial
    /// bit alone gives NotActivated, and neither bit gives Activated.
    /// </summary>
    private LicenseConstants.ActivationState GetActivationState(BarTenderLicenseInfo btLicenseInfo)
    {
      LicenseConstants.ActivationState state = LicenseConstants.ActivationState.NotActivated;

      if (this.IsTrialOrGraceVersion(btLicenseInfo))
      {
        if (this.IsSignificantHardwareChangeAndInGrace(btLicenseInfo))
        {
          state = LicenseConstants.ActivationState.ActivatedGrace;
        }
        else
        {
          state = LicenseConstants.ActivationState.NotActivated;
        }
      }
      else
      {
        state = LicenseConstants.ActivationState.Activated;
      }

      return state;
    }

    private bool IsTrialOrGraceVersion(BarTenderLicenseInfo btLicenseInfo)
    {
      bool result = false;

      BarTenderTrialFlags flags = (BarTenderTrialFlags)btLicenseInfo.nFlags;

      if (((flags & BarTenderTrialFlags.Trial) == BarTenderTrialFlags.Trial) ||
          ((flags & BarTenderTrialFlags.GracePeriod) == BarTenderTrialFlags.GracePeriod))
      {
        result = true;
      }

      return result;
    }

    private bool IsTrialVersion(BarTenderLicenseInfo btLicenseInfo)
    {
      bool result = false;

      BarTenderTrialFlags flags = (BarTenderTrialFlags)btLicenseInfo.nFlags;

      if ((flags & BarTenderTrialFlags.Trial) == BarTenderTrialFlags.Trial)
      {
        result = true;
      }

      return result;
    }

    private bool IsExpiredTrialVersion(BarTenderLicenseInfo btLicenseInfo)
    {
      bool result = false;

      if (this.GetTrialDaysLeft(btLicenseInfo) <= 0)
      {
        result = true;
      }

      return result;
    }

    private bool IsSignificantHardwareChangeAndInGrace(BarTenderLicenseInfo btLicenseInfo)
    {
      BarTenderTrialFlags flags = (BarTenderTrialFlags)btLicenseInfo.nFlags;

      // Only the GracePeriod bit is checked; the name describes no other condition tested here.
      return (flags & BarTenderTrialFlags.GracePeriod) == BarTenderTrialFlags.GracePeriod;
    }

    /// <summary>
    /// Counts whole days from the end of the current local day to the expiration date; it returns 0
    /// when neither the trial nor the grace bit is set.
    /// </summary>
    private int GetTrialDaysLeft(BarTenderLicenseInfo btLicenseInfo)
        {
            int trialDaysLeft = 0;

            // A -1 in either FILETIME half is treated as having no expiration date, which gives 0.
            if (this.IsTrialOrGraceVersion(btLicenseInfo) && (-1 != btLicenseInfo.expirationDate.dwHighDateTime) && (-1 != btLicenseInfo.expirationDate.dwLowDateTime))
            {
                // The low half is cast through uint so its sign bit is not sign-extended into the
                // high half of the 64-bit value.
                Int64 fileTime = ((Int64)btLicenseInfo.expirationDate.dwHighDateTime << 32) + (Int64)(uint)btLicenseInfo.expirationDate.dwLowDateTime;

                System.DateTimeOffset expirationDate = System.DateTimeOffset.FromFileTime(fileTime);

                // An expiry at or before now leaves 0. Otherwise now is pinned to 23:59:59 of the
                // local day, so the current partial day is not counted.
                if (expirationDate.CompareTo(System.DateTimeOffset.Now) > 0)
                {
                    //  Expiration Date is in the future
                    System.DateTimeOffset nowDate = new System.DateTimeOffset(System.DateTimeOffset.Now.Year, System.DateTimeOffset.Now.Month, System.DateTimeOffset.Now.Day, 23, 59, 59, System.DateTimeOffset.Now.Offset);

                    System.DateTimeOffset baseDate = new System.DateTimeOffset(1970, 1, 1, 0, 0, 0, System.DateTimeOffset.Now.Offset);

                    // Both spans start from the same baseDate, so their difference is simply the
                    // time from the end of today to expiry.
                    System.TimeSpan nowSpan = nowDate.UtcDateTime - baseDate;
                    System.TimeSpan trialSpan = expirationDate.UtcDateTime - baseDate;

                    // Partial days round up: an expiry 2.3 days after 23:59:59 today gives 3.
                    trialDaysLeft = (int)(Math.Ceiling(trialSpan.TotalDays - nowSpan.TotalDays));

                    // In zones at or west of UTC (offset hours of 0 or less) one more day is
                    // added; for example, 3 becomes 4 at UTC-5.
                    if (nowDate.Offset.Hours <= 0)
                    {
                        trialDaysLeft = trialDaysLeft + 1;
                    }

                    // Kept as a floor so the count never goes below zero.
                    if (trialDaysLeft < 0)
                    {
                        trialDaysLeft = 0;
                    }
                }

            }
            return trialDaysLeft;
        }

    /// <summary>
    /// Returns null when the array is shorter than the struct, and bytes past the struct size are
    /// ignored. Otherwise it copies the bytes into a temporary unmanaged buffer, marshals them into
    /// a boxed struct for the caller to unbox, and frees the buffer.
    /// </summary>
    private object RawDeserialize(byte[] rawData, int position, Type anyType)
    {
        int rawsize = Marshal.SizeOf(anyType);

        if (rawsize > rawData.Length)
        {
            return null;
        }

        IntPtr buffer;

        buffer = Marshal.AllocHGlobal(rawsize);

        Marshal.Copy(rawData, position, buffer, rawsize);

        object retobj = Marshal.PtrToStructure(buffer, anyType);

        Marshal.FreeHGlobal(buffer);

        return retobj;
    }

    private string GetVersionString(BarTenderLicenseInfo btLicenseInfo)
    {
      string version = GetMinorVersion(btLicenseInfo).ToString();

      // Every '0' digit of the minor number is removed: major 11 with minor 5 gives "11.5", and
      // with minor 10 gives "11.1".
      version = version.Replace("0", "");

      return string.Format("{0}.{1}", GetMajorVersion(btLicenseInfo), version);
    }

    /// <summary>
    /// Follows the shared per-edition rule, except that UltraLiteEdition whose registry text names
    /// UltraLite Plus always requires activation.
    /// </summary>
    private bool GetIsActivationRequired(LicenseConstants.Edition edition)
    {
      bool result = LicenseConstants.IsActivationRequired(edition);

      if (edition == LicenseConstants.Edition.UltraLiteEdition)
      {
        if (_registryEditionString.Contains("UltraLite Plus"))
        {
          result = true;
        }
      }

      return result;
    }

    #endregion
  }
}
