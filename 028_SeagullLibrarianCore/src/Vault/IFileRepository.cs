/*
 * Declares the operations callers use on a versioned file store: reading items, directory listings
 * and history by library path, and changing files through add, check-in, check out, delete,
 * rename, purge and rollback. Vault implements it on a database, where each changing call runs as
 * one transaction and the reading calls take a set of properties to fill.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// A store of files with revisions, check out and history, addressed by library paths
    /// ("lib://dir/file.ext" with an optional "?r3", "?t12" or "?date" suffix).
    /// </summary>
    public interface IFileRepository
    {
        void Connect();
        string GetConnectionString();
        bool Exists(string path);
        bool Exists(string path, VaultItem search);
        VaultItem Get(string path, params VaultItem.Property[] properties);
        VaultItem Get(string path, IEnumerable<VaultItem.Property> properties);
        VaultItem Get(string path, IEnumerable<VaultItem.Property> properties, VaultItem search);
        VaultItem Get(int itemID, IEnumerable<VaultItem.Property> properties);
        void Get(string path, string localPath);
        List<VaultItem> GetDirectoryListing(string path, ListingFlags flags);
        List<VaultItem> GetHistory(string path);
        void CreateDirectory(string path);
        void Put(string path, VaultItem item);
        void Update(string path, byte[] fileData);
        void Lock(string path);
        void Unlock(string path);
        void Delete(string path, string comment);
        void Undelete(string path, string comment);
        void Purge(string path);
        void Rename(string path, string newPath, string comment);
        void Rollback(string path, string comment, int? stateId);
        /// <summary>
        /// In Vault the returned number is the item's ID, and it is returned even when a draft
        /// already exists and none is made.
        /// </summary>
        int EnableDraft(string path);
    }
}
