using System;
using System.Collections.Generic;
using System.Resources;

namespace Seagull.Framework.Localization
{
    /// <summary>
    /// Finds the string tables of the loaded assemblies: a dictionary and a table name give the
    /// resource base name "dictionary.table" (for example "PrintStation.Resources.StringTable").
    /// </summary>
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary _instance = new LocalizeDictionary();
        private readonly Dictionary<string, ResourceManager> _managers = new Dictionary<string, ResourceManager>();

        public static LocalizeDictionary Instance
        {
            get { return _instance; }
        }

        /// <summary>The table's resource manager, or null when no loaded assembly holds the table.</summary>
        public ResourceManager GetResourceManager(string dictionary, string table)
        {
            string baseName = dictionary + "." + table;
            lock (_managers)
            {
                ResourceManager manager;
                if (!_managers.TryGetValue(baseName, out manager))
                {
                    foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (!assembly.IsDynamic && Array.IndexOf(assembly.GetManifestResourceNames(), baseName + ".resources") >= 0)
                        {
                            manager = new ResourceManager(baseName, assembly);
                            break;
                        }
                    }
                    if (manager != null)
                        _managers[baseName] = manager;
                }
                return manager;
            }
        }
    }

    /// <summary>Reads localized values from the tables of <see cref="LocalizeDictionary"/>.</summary>
    public static class LocalizedObjectOperation
    {
        /// <summary>The string in the current UI culture; the key itself when the table or the string is missing.</summary>
        public static string GetString(string dictionary, string table, string key)
        {
            ResourceManager manager = LocalizeDictionary.Instance.GetResourceManager(dictionary, table);
            string value = (manager == null) ? null : manager.GetString(key);
            return value ?? key;
        }
    }
}
