/*
 * Builds auto-complete suggestion arrays for the file dialog, either from a vault directory
 * listing for a typed path or from the current list view's collection, and records which of the
 * two ran last. That last-operation value is shared static state; the lock guards reads through
 * LastOp and the writes made by both fill methods. Callers can query LastOp after a fill to learn
 * which source produced the list, and ResetLastOp sets it back to None.
 */
using System;
using System.Collections.Generic;
using Seagull.Librarian.Core;
using LogicNP.FileViewControl;

namespace Seagull.Librarian
{
    internal static class AutoCompleteHelper
    {
        private static object _opperationLock = new object();
        public enum LastOperation
        {
            None,
            FillForPath,
            FillForCurrent,
        }

        private static string _lastPath;
        public static string LastPath
        {
            get { return _lastPath; }
            set { _lastPath = value; }
        }

        private static LastOperation _lastOpperation;

        public static LastOperation LastOp
        {
            get
            {
                LastOperation op;
                lock (_opperationLock)
                {
                    op = _lastOpperation;
                }
                return op;
            }
        }

        public static void ResetLastOp()
        {
            _lastOpperation = LastOperation.None;
        }

        /// <summary>
        /// Returns an empty array when the path does not begin with the vault root or the listing
        /// throws; a failure partway through keeps the paths already added. Every return records
        /// FillForPath. The path must be non-null, since StartsWith runs outside the try.
        /// </summary>
        public static string[] FillAutoCompleteForPath(string path)
        {
            List<string> items = new List<string>();

            if (path.StartsWith(Constants.VaultRootString))
            {
                //if we start with the vault root we can use the path as it stands
                try
                {
                    //try to get the directory listing, if we can make it then start filling in the list, other wise leave it blank
                    foreach (VaultItem item in FileDialogForm.Instance.Vault.GetDirectoryListing(path, ListingFlags.Decending))
                    {
                        items.Add(item.Path);
                    }
                }
                catch { }
            }

            lock (_opperationLock)
            {
                _lastOpperation = LastOperation.FillForPath;
            }
            return items.ToArray();
        }

        /// <summary>
        /// True when the item matches any of seven shell special folders.
        /// </summary>
        private static bool IsSpecialFolder(ListItem item)
        {
            return item.IsSpecialFolder(SpecialFolders.MyDocuments)
                || item.IsSpecialFolder(SpecialFolders.Desktop)
                || item.IsSpecialFolder(SpecialFolders.Favorites)
                || item.IsSpecialFolder(SpecialFolders.Recent)
                || item.IsSpecialFolder(SpecialFolders.RecycleBin)
                || item.IsSpecialFolder(SpecialFolders.History)
                || item.IsSpecialFolder(SpecialFolders.MyComputer);
        }


        public static string[] FillAutoCompleteForCurrentView(bool showVault)
        {
            VaultListControl vaultListView = FileDialogForm.Instance.VaultListView;

            lock (_opperationLock)
            {
                _lastOpperation = LastOperation.FillForCurrent;
            }
            return vaultListView.AutoCompleteItemCollection;
        }
    }
}
