/*
 * Reads and writes the two check-in options under one registry key through RegistryUtility. Load
 * always returns an object: the built-in defaults are kept where the key is absent. Save creates
 * the key when needed and writes both values.
 */
using Microsoft.Win32;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// The user's library client settings (registry UserRoot:Settings).
    /// </summary>
    public class VaultSettings
    {
        private const string RegKey = "UserRoot:Settings";

        /// <summary>
        /// Defaults to prompting; the comment requirement defaults to false.
        /// </summary>
        private bool _promptForCheckIn = true;
        private bool _requireCommentOnCheckIn;

        public bool PromptForCheckIn
        {
            get { return _promptForCheckIn; }
            set { _promptForCheckIn = value; }
        }

        public bool RequireCommentOnCheckIn
        {
            get { return _requireCommentOnCheckIn; }
            set { _requireCommentOnCheckIn = value; }
        }

        public static VaultSettings Load()
        {
            VaultSettings settings = new VaultSettings();
            using (RegistryKey key = RegistryUtility.OpenKey(RegKey))
            {
                // A missing key leaves both defaults in place rather than failing.
                if (key != null)
                {
                    // The fields are passed by ref so the helper can overwrite the defaults in
                    // place.
                    RegistryUtility.LoadBool(key, "Prompt For Check In", ref settings._promptForCheckIn);
                    RegistryUtility.LoadBool(key, "Require Comment On Check In", ref settings._requireCommentOnCheckIn);
                }
            }
            return settings;
        }

        public void Save()
        {
            using (RegistryKey key = RegistryUtility.CreateKey(RegKey))
            {
                RegistryUtility.SaveBool(key, "Prompt For Check In", _promptForCheckIn);
                RegistryUtility.SaveBool(key, "Require Comment On Check In", _requireCommentOnCheckIn);
            }
        }
    }
}
