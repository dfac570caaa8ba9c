/*
 * Holds, for each ItemType, a case-insensitive map from key to the item last read, plus the
 * property list sent to the vault for that type. SetFilesPath and SetHistoryPath choose which
 * folder and file are read, emptying the held items when the path changes. Refresh reads the
 * vault, compares the result with the held items and then replaces them with what it read, so each
 * call reports only what changed since the previous one. GetVaultItem and UpdateVaultItem look up
 * or reread single items between refreshes.
 */
using System;
using System.Collections.Generic;
using Seagull.Librarian.Core;

namespace Seagull.Librarian.Refresh
{
    /// <summary>
    /// The library items the panes show: the folders, the files of the folder shown and the
    /// history of the file shown. Each refresh reads them again and reports what was added,
    /// changed or removed since the last one.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// The properties each type always requests; SetRequestedProperties starts from these and
        /// appends extra ones.
        /// </summary>
        private static readonly VaultItem.Property[] FileBase = {
            VaultItem.Property.Name, VaultItem.Property.Path, VaultItem.Property.IsDirectory, VaultItem.Property.IsDeleted,
            VaultItem.Property.Locked, VaultItem.Property.LockedByUser, VaultItem.Property.Revision, VaultItem.Property.IsPublished,
            VaultItem.Property.Size, VaultItem.Property.State, VaultItem.Property.ModifiedTime, VaultItem.Property.DomainUserName };
        private static readonly VaultItem.Property[] TransactionBase = {
            VaultItem.Property.Name, VaultItem.Property.Path, VaultItem.Property.Transaction, VaultItem.Property.TransactionID,
            VaultItem.Property.Revision, VaultItem.Property.State, VaultItem.Property.ModifiedTime, VaultItem.Property.Comment,
            VaultItem.Property.Action, VaultItem.Property.UserName, VaultItem.Property.UserDisplayName, VaultItem.Property.Computer };
        private static readonly VaultItem.Property[] DirectoryBase = {
            VaultItem.Property.Name, VaultItem.Property.Path, VaultItem.Property.IsDirectory };

        private readonly Vault _vault;
        /// <summary>
        /// One map per ItemType value, created in the constructor, so indexing by any enum value
        /// finds a map; keys compare ignoring case.
        /// </summary>
        private readonly Dictionary<ItemType, Dictionary<string, VaultItem>> _items = new Dictionary<ItemType, Dictionary<string, VaultItem>>();
        /// <summary>
        /// The property list passed to the vault for each type; SetRequestedProperties replaces a
        /// whole list at once.
        /// </summary>
        private readonly Dictionary<ItemType, List<VaultItem.Property>> _requested = new Dictionary<ItemType, List<VaultItem.Property>>();
        private string _filesPath;
        private string _historyPath;

        public DataManager(Vault vault)
        {
            _vault = vault;
            foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
                _items[type] = new Dictionary<string, VaultItem>(StringComparer.OrdinalIgnoreCase);
            // Until SetRequestedProperties is called for files, file reads also request Comment,
            // UserName, DomainUserName and Computer.
            _requested[ItemType.File] = new List<VaultItem.Property>(FileBase) { VaultItem.Property.Comment, VaultItem.Property.UserName, VaultItem.Property.DomainUserName, VaultItem.Property.Computer };
            _requested[ItemType.Transaction] = new List<VaultItem.Property>(TransactionBase);
            _requested[ItemType.Directory] = new List<VaultItem.Property>(DirectoryBase);
        }

        public string FilesPath { get { return _filesPath; } }
        public string HistoryPath { get { return _historyPath; } }

        /// <summary>
        /// The item held under the key: a file path, a "path?t{transaction}" history entry or a
        /// folder path. Null when none is held.
        /// </summary>
        public VaultItem GetVaultItem(string key)
        {
            VaultItem item = null;
            if (key == null)
                return null;
            // Files are searched first, then history entries, then folders; the first map holding
            // the key wins.
            if (_items[ItemType.File].TryGetValue(key, out item) || _items[ItemType.Transaction].TryGetValue(key, out item)
                || _items[ItemType.Directory].TryGetValue(key, out item))
                return item;
            return null;
        }

        /// <summary>
        /// Reads the file at the path again; null (and dropped) when it no longer exists.
        /// </summary>
        public VaultItem UpdateVaultItem(string path)
        {
            // A path that no longer exists yields null and removes the held entry; a path that is
            // a folder is returned but not stored in the file map.
            VaultItem item = _vault.Exists(path) ? _vault.Get(path, _requested[ItemType.File]) : null;
            if (item == null)
                _items[ItemType.File].Remove(path);
            else if (!item.IsDirectory)
                _items[ItemType.File][path] = item;
            return item;
        }

        public void SetFilesPath(string path)
        {
            // The held files belong to the old folder, so changing the path (ignoring case) clears
            // them and the next Refresh reports every file as Added; setting the same path again
            // keeps them, so only differences are reported.
            if (!string.Equals(path, _filesPath, StringComparison.OrdinalIgnoreCase))
                Clear(ItemType.File);
            _filesPath = path;
        }

        public void SetHistoryPath(string path)
        {
            if (!string.Equals(path, _historyPath, StringComparison.OrdinalIgnoreCase))
                Clear(ItemType.Transaction);
            _historyPath = path;
        }

        /// <summary>
        /// The properties the keys of the request name are read besides the ones the panes always
        /// need.
        /// </summary>
        public void SetRequestedProperties(ItemType type, VaultItem request)
        {
            // The extras replace earlier ones rather than adding to them. Example: a file request
            // with keys Comment and Size gives FileBase plus Comment, since Size is already in
            // FileBase and is not added twice.
            VaultItem.Property[] always = type == ItemType.File ? FileBase : type == ItemType.Transaction ? TransactionBase : DirectoryBase;
            List<VaultItem.Property> properties = new List<VaultItem.Property>(always);
            foreach (VaultItem.Property property in request.Keys)
            {
                if (!properties.Contains(property))
                    properties.Add(property);
            }
            _requested[type] = properties;
        }

        public void Clear(ItemType type)
        {
            _items[type].Clear();
        }

        /// <summary>
        /// Reads the items of the type again and returns the differences to the items held;
        /// a folder or file that no longer exists gives a Deleted change. Null when the type has
        /// no path to read.
        /// </summary>
        public RefreshChange<VaultItem> Refresh(ItemType type)
        {
            // Folders are always read from the vault root; files and history need a path set
            // beforehand, and a null or empty one returns null without touching the held items.
            string path = type == ItemType.File ? _filesPath : type == ItemType.Transaction ? _historyPath : Constants.VaultRootString;
            if (string.IsNullOrEmpty(path))
                return null;

            List<VaultItem> current;
            if (!_vault.Exists(path))
            {
                // A folder or file that disappeared empties the held items and returns a Deleted
                // change for the path itself with an empty item list.
                Clear(type);
                return new RefreshChange<VaultItem>(path, ChangeType.Deleted, new List<RefreshItem<VaultItem>>());
            }
            switch (type)
            {
                case ItemType.File:
                    // Deleted files stay in the listing; subfolders are filtered out, leaving only
                    // files.
                    current = _vault.GetDirectoryListing(path, ListingFlags.IncludeDeleted, _requested[type]);
                    current.RemoveAll(delegate(VaultItem i) { return i.IsDirectory; });
                    break;
                case ItemType.Transaction:
                    current = _vault.GetHistory(path, _requested[type]);
                    break;
                default:
                    // The folder listing runs from the root with the Decending flag, and
                    // non-folders are filtered out.
                    current = _vault.GetDirectoryListing(path, ListingFlags.Decending, _requested[type]);
                    current.RemoveAll(delegate(VaultItem i) { return !i.IsDirectory; });
                    break;
            }

            Dictionary<string, VaultItem> held = _items[type];
            Dictionary<string, VaultItem> next = new Dictionary<string, VaultItem>(StringComparer.OrdinalIgnoreCase);
            List<RefreshItem<VaultItem>> changes = new List<RefreshItem<VaultItem>>();
            foreach (VaultItem item in current)
            {
                // History entries share the file's path, so the transaction is appended: path
                // "a.doc" with transaction 7 gives key "a.doc?t7", one key per transaction, in the
                // same form GetVaultItem is looked up with.
                string key = type == ItemType.Transaction ? item.Path + "?t" + item.Transaction : item.Path;
                next[key] = item;
                VaultItem old;
                // An item not held before is Added; one held with differing properties
                // (PropertiesAreEqual false) is Modified; equal items give no change.
                if (!held.TryGetValue(key, out old))
                    changes.Add(new RefreshItem<VaultItem>(item, ChangeType.Added, null));
                else if (!old.PropertiesAreEqual(item))
                    changes.Add(new RefreshItem<VaultItem>(item, ChangeType.Modified, null));
            }
            // Held keys absent from this read become Deleted changes carrying the old item.
            foreach (KeyValuePair<string, VaultItem> old in held)
            {
                if (!next.ContainsKey(old.Key))
                    changes.Add(new RefreshItem<VaultItem>(old.Value, ChangeType.Deleted, null));
            }
            // The held map is refilled in place, so the dictionary in _items stays the same
            // object, and the next refresh compares against this read.
            held.Clear();
            foreach (KeyValuePair<string, VaultItem> item in next)
                held[item.Key] = item.Value;
            // The outer change is Modified even when the list is empty, as on a refresh that found
            // no differences.
            return new RefreshChange<VaultItem>(path, ChangeType.Modified, changes);
        }
    }
}
