using System.Collections.ObjectModel;
using Seagull.Security;

/// <summary>
/// The one security manager of the module, created on first use.
/// </summary>
internal static class SSecurityManagerWrapper
{
    static SecurityManager manager;

    static SecurityManager Manager => manager ?? (manager = new SecurityManager());

    public static bool EncryptLabelFormats() => Manager.EncryptLabelFormats;
    public static ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys() => Manager.FormatEncryptionKeys;
    public static EncryptionKey EncryptionKey() => Manager.ActiveFormatEncryptionKey;
    public static bool AllowLoginOverride() => Manager.AllowLoginOverride;
    public static bool HasPotentialPermission(SSecurityCenterSupport.SecurityPermission permission, bool ignoreLoginOverride) =>
        Manager.HasPotentialPermission((SecurityPermission)(int)permission, ignoreLoginOverride);
    public static void RefreshEditionInformation() => Manager.RefreshEditionInformation();

    public static void Cleanup()
    {
        manager?.Dispose();
        manager = null;
    }
}

/// <summary>
/// Tells whether the system database the data service uses is older than this version.
/// </summary>
internal static class SDbUpgradeAdvisor
{
    public static bool IsUpgradeRequired()
    {
        Seagull.Librarian.Core.XmlDataService properties = SMsgDataServices.GetServerProperties();
        return properties != null && properties.Settings.SystemDbIsSetup && properties.Version < Seagull.Librarian.Core.XmlDataService.CurrentVersion;
    }
}
