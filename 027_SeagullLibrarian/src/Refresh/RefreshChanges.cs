using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.Librarian.Core;

namespace Seagull.Librarian.Refresh
{
    /// <summary>
    /// This class exposes a simple API to query changes that occurred in a folder, 
    /// file, or transaction.
    /// </summary>
    public class RefreshChanges
    {
        /// <summary>
        /// The constructor replaces this dictionary with the caller's, so the initializer matters
        /// only until construction and the caller's instance is shared, not copied.
        /// </summary>
        Dictionary<ItemType, RefreshChange<VaultItem>> _changes = new Dictionary<ItemType, RefreshChange<VaultItem>>();

        /// <summary>
        /// gets directory changes in the refresh notifications
        /// </summary>
        public RefreshChange<VaultItem> Directories
        {
            get { return GetChangesByType(ItemType.Directory); }
        }

        /// <summary>
        /// gets file changes in the refresh notifications
        /// </summary>
        public RefreshChange<VaultItem> Files
        {
            get { return GetChangesByType(ItemType.File); }
        }

        /// <summary>
        /// gets transaction changes in the refresh notifications
        /// </summary>
        public RefreshChange<VaultItem> Transactions
        {
            get { return GetChangesByType(ItemType.Transaction); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public RefreshChanges(Dictionary<ItemType, RefreshChange<VaultItem>> changes)
        {
            _changes = changes;
        }

        /// <summary>
        /// Returns null for a type with no entry. Callers of Directories, Files and Transactions
        /// must handle null.
        /// </summary>
        RefreshChange<VaultItem> GetChangesByType(ItemType type)
        {
            RefreshChange<VaultItem> change;
            // TryGetValue sets change to null when the key is missing, so no separate branch is
            // needed.
            _changes.TryGetValue(type, out change);
            return change;
        }
    }
}
