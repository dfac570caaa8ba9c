/*
 * Both methods open the local machine hive in the 64-bit view, and each disposes the root and the
 * subkey when done.
 */
using Microsoft.Win32;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Writes local machine values in the 64-bit registry view, also from a 32-bit process.
    /// </summary>
    public static class Registry64
    {
        public static void SetValue(string keyName, string valueName, object value, RegistryValueKind kind)
        {
            // CreateSubKey opens the key for writing, creating it and any missing parent keys
            // first.
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey key = root.CreateSubKey(keyName))
            {
                key.SetValue(valueName, value, kind);
            }
        }

        public static void DeleteValue(string keyName, string subKeyName, string valueName)
        {
            // Opens keyName\subKeyName for writing; the two parts are joined with a backslash.
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey key = root.OpenSubKey(keyName + @"\" + subKeyName, true))
            {
                // A missing key leaves nothing to delete, and the false argument makes a missing
                // value a no-op instead of an exception.
                if (key != null)
                    key.DeleteValue(valueName, false);
            }
        }
    }
}
