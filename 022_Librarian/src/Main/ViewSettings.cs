/*
 * Stores pane layouts as XML strings, and single flags as booleans, under one registry key per
 * view name; each call opens or creates that key through RegistryUtility and disposes it before
 * returning.
 */
using Microsoft.Win32;
using Seagull.Librarian.Core;
using XtremeReportControl;

namespace Librarian
{
    /// <summary>
    /// Layouts of the panes, kept per view name in the user's registry (UserRoot:Views\name).
    /// A layout saved under another settings version is not loaded.
    /// </summary>
    internal static class ViewSettings
    {
        private const string VersionValue = "Version";

        private static string KeyName(string viewName)
        {
            return @"UserRoot:Views\" + viewName;
        }

        public static bool LoadViewProperties(string viewName, string section, PropExchange propExchange)
        {
            using (RegistryKey key = RegistryUtility.OpenKey(KeyName(viewName)))
            {
                // A missing key, or a stored version that differs from CurrentViewSettingsVersion
                // (a missing value reads as 0), returns false and leaves propExchange untouched,
                // so the caller keeps the layout it already has.
                if (key == null || RegistryUtility.GetInt(key, VersionValue, 0) != RegistryUtility.CurrentViewSettingsVersion)
                    return false;
                string xml = RegistryUtility.GetString(key, section, null);
                if (string.IsNullOrEmpty(xml))
                    return false;
                propExchange.Xml = xml;
                return true;
            }
        }

        public static void SaveViewProperties(string viewName, string section, PropExchange propExchange)
        {
            using (RegistryKey key = RegistryUtility.CreateKey(KeyName(viewName)))
            {
                // The version is written on every save, so a layout saved here passes the check in
                // LoadViewProperties until CurrentViewSettingsVersion changes.
                RegistryUtility.SaveInt(key, VersionValue, RegistryUtility.CurrentViewSettingsVersion);
                RegistryUtility.SaveString(key, section, propExchange.Xml);
            }
        }

        public static bool LoadBoolean(string viewName, string name, bool defaultValue)
        {
            using (RegistryKey key = RegistryUtility.OpenKey(KeyName(viewName)))
            {
                // Booleans have no version check; only a missing key falls back to the default
                // here.
                return key == null ? defaultValue : RegistryUtility.GetBool(key, name, defaultValue);
            }
        }

        public static void SaveBoolean(string viewName, string name, bool value)
        {
            using (RegistryKey key = RegistryUtility.CreateKey(KeyName(viewName)))
            {
                RegistryUtility.SaveBool(key, name, value);
            }
        }
    }
}
