/*
 * Reads and writes typed setting values in the Windows registry, and opens or creates keys from
 * paths written as a root prefix plus a subpath. The key methods pass the path through
 * ParseRegistryPath, which picks the machine or user hive from the prefix and rewrites the path to
 * start under Storage.Registry.RootName. The Get, Load and Save helpers then work on the returned
 * key, and each treats a null key as no data. Get methods return the stored value or the default;
 * Load methods overwrite the ref argument and report whether a value of a matching type came back.
 */
using System;
using Microsoft.Win32;
using Seagull.Librarian.Core;

namespace Seagull.Librarian.Core
{
    public static class RegistryUtility
    {
        public const int CurrentViewSettingsVersion = 2;

        /// <summary>
        /// Opens a key using an absolute registry path.
        /// </summary>
        public static RegistryKey OpenKey(string registryPath)
        {
            // parse and remove the root name
            RegistryKey rootKey;
            // The path is rewritten in place, so OpenSubKey below sees the hive-relative path, not
            // the prefixed one; OpenSubKey returns null when the key is missing.
            ParseRegistryPath(ref registryPath, out rootKey);

            // check if key exists
            return (rootKey.OpenSubKey(registryPath));
        }

        /// <summary>
        /// Opens a key using an absolute registry path.
        /// </summary>
        public static RegistryKey OpenKey(string registryPath, bool writable)
        {
            // parse and remove the root name
            RegistryKey rootKey;
            // Same parsing as above; writable asks for a handle that allows SetValue, which the
            // Save helpers need.
            ParseRegistryPath(ref registryPath, out rootKey);

            // check if key exists
            return (rootKey.OpenSubKey(registryPath, writable));
        }

        public static RegistryKey CreateKey(string registryPath)
        {
            // parse and remove the root name
            RegistryKey rootKey;
            ParseRegistryPath(ref registryPath, out rootKey);

            // CreateSubKey opens the key if it exists and otherwise creates any missing keys along
            // the path.
            return (rootKey.CreateSubKey(registryPath));
        }

        public static uint GetUInt(RegistryKey key, string name, uint defaultValue)
        {
            if (key != null)
            {
                // If the value is absent, GetValue returns the boxed default, which is a uint and
                // passes the type test below.
                object result = key.GetValue(name, defaultValue);

                // DWORD values come back as int, so they are reinterpreted bit for bit: a stored
                // -1 reads as 4294967295.
                if (result is uint || result is int)
                    return (result is uint) ? (uint)result : unchecked((uint)(int)result);
            }

            return defaultValue;

        }

        public static bool LoadUInt(RegistryKey key, string name, ref uint defaultValue)
        {
            if (key != null)
            {
                // A missing value returns the uint default, so this reports true and leaves the
                // argument unchanged; false comes only from a null key or a value of another type,
                // such as a string.
                object result = key.GetValue(name, defaultValue);

                if (result is uint || result is int)
                {
                    defaultValue = (result is uint) ? (uint)result : unchecked((uint)(int)result);
                    return true;
                }
            }

            return false;

        }

        public static int GetInt(RegistryKey key, string name, int defaultValue)
        {
            if (key != null)
            {
                object result = key.GetValue(name, defaultValue);

                // The default is an int here, so an absent value also returns it through this
                // branch.
                if (result is uint || result is int)
                    return (int)result;
            }

            return defaultValue;

        }

        public static bool LoadInt(RegistryKey key, string name, ref int defaultValue)
        {
            if (key != null)
            {
                // As with LoadUInt, an absent value yields the int default and a true result.
                object result = key.GetValue(name, defaultValue);

                if (result is uint || result is int)
                {
                    defaultValue = (int)result;
                    return true;
                }
            }

            return false;

        }

        public static void SaveInt(RegistryKey key, string name, int valueToSave)
        {
            if (key != null)
            {
                // Stored as a DWORD so GetInt and LoadInt read it back as an int.
                key.SetValue(name, valueToSave, RegistryValueKind.DWord);
            }
        }

        public static bool GetBool(RegistryKey key, string name, bool defaultValue)
        {
            if (key != null)
            {
                // The default is boxed as a bool, which fails the numeric test, so a missing value
                // falls through to return defaultValue.
                object result = key.GetValue(name, defaultValue);

                // Any nonzero number counts as true, for example 2 or -1.
                if (result is uint || result is int)
                    return ((int)result == 0) ? false : true;
            }

            return defaultValue;

        }

        public static bool LoadBool(RegistryKey key, string name, ref bool defaultValue)
        {
            if (key != null)
            {
                // An absent value returns a boxed bool, so this reports false unless a numeric
                // value is actually stored.
                object result = key.GetValue(name, defaultValue);

                if (result is uint || result is int)
                {
                    defaultValue = ((int)result == 0) ? false : true;
                    return true;
                }
            }

            return false;

        }

        public static void SaveBool(RegistryKey key, string name, bool valueToSave)
        {
            if (key != null)
            {
                // true is written as 1 and false as 0, the form GetBool and LoadBool expect.
                key.SetValue(name, valueToSave ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        public static string GetString(RegistryKey key, string name, string defaultValue)
        {
            if (key != null)
            {
                object result = key.GetValue(name, defaultValue);

                if (result is string)
                    return result as string;
            }

            return defaultValue;
        }

        public static bool LoadString(RegistryKey key, string name, ref string defaultValue)
        {
            if (key != null)
            {
                // With a null default, an absent value gives null, which fails the string test; a
                // non-null default is returned and counted as found.
                object result = key.GetValue(name, defaultValue);

                if (result is string)
                {
                    defaultValue = result as string;
                    return true;
                }
            }

            return false;
        }

        public static void SaveString(RegistryKey key, string name, string valueToSave)
        {
            if (key != null)
            {
                key.SetValue(name, valueToSave, RegistryValueKind.String);
            }
        }

        public static string[] GetStringArray(RegistryKey key, string name, string[] defaultValue)
        {
            if (key != null)
            {
                object result = key.GetValue(name, defaultValue);

                // Only multi-string values come back as string[]; a value stored as a single
                // string returns the default.
                if (result is string[])
                    return result as string[];
            }

            return defaultValue;
        }

        public static bool LoadStringArray(RegistryKey key, string name, ref string[] defaultValue)
        {
            if (key != null)
            {
                object result = key.GetValue(name, defaultValue);

                if (result is string[])
                {
                    defaultValue = result as string[];
                    return true;
                }
            }

            return false;
        }

        public static void SaveStringArray(RegistryKey key, string name, string[] valueToSave)
        {
            if (key != null)
            {
                // MultiString is read back as string[], matching the type test in the readers
                // above.
                key.SetValue(name, valueToSave, RegistryValueKind.MultiString);
            }
        }

        // exceptions
        public class RegistryPathException : ApplicationException
        {
            /// <summary>
            /// Thrown by ParseRegistryPath when the path has no colon or its prefix is neither
            /// Root: nor UserRoot:.
            /// </summary>
            public RegistryPathException() : base("Registry path is malformed or unknown.") { }
        }

        // private
        private static void ParseRegistryPath(ref string registryPath, out RegistryKey rootKey)
        {
            // Parse & remove the system root.
            int colonIdx = registryPath.IndexOf(':');

            if (colonIdx < 0)
            {
                throw new RegistryPathException();
            }

            // The root name keeps its colon so it can be compared with the Root: and UserRoot:
            // literals; for UserRoot:View\Grid it is UserRoot: and the rest is View\Grid.
            string systemRootName = registryPath.Substring(0, colonIdx + 1);

            // Strip off root name
            string restOfPath = registryPath.Substring(colonIdx + 1);

            // Handle special cases
            if (systemRootName.Equals("Root:", StringComparison.InvariantCultureIgnoreCase))
            {
                // The prefix is matched ignoring case and replaced by Storage.Registry.RootName,
                // so both prefixes lead to the same subtree under different hives.
                rootKey = Registry.LocalMachine;
                systemRootName = Storage.Registry.RootName;
            }
            else if (systemRootName.Equals("UserRoot:", StringComparison.InvariantCultureIgnoreCase))
            {
                rootKey = Registry.CurrentUser;
                systemRootName = Storage.Registry.RootName;
            }
            else
            {
                throw new RegistryPathException();
            }

            // UserRoot:View\Grid becomes RootName\View\Grid under CurrentUser, while a bare Root:
            // yields just RootName under LocalMachine.
            registryPath = systemRootName;
            if (restOfPath.Length > 0)
                registryPath = registryPath + "\\" + restOfPath;
        }
    }
}
