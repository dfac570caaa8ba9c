/*
 * Keeps a library of directories and versioned files in a database and carries out the
 * IFileRepository calls on it. Paths are parsed with VString, resolved one name at a time from the
 * root node by FindNode, and turned into RepositoryNode or RepositoryItem objects that the
 * builders turn into VaultItem results. Every changing call runs its work inside Change, which
 * wraps it in one database transaction and rolls it back on any exception, and many of them record
 * an item transaction through AddTransaction. The connection and the user and client IDs are
 * cached per instance, and Connect clears the cached IDs whenever it opens a new connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.DataAccess;
using Seagull.Librarian.Core.Properties;

namespace Seagull.Librarian
{
    /// <summary>
    /// The library on its database: locations, items, revisions and their history. Every change
    /// runs in one database transaction and is written down as an item transaction.
    /// </summary>
    public class Vault : IFileRepository, IDisposable
    {
        /// <summary>Registry key (under Storage.Registry.RootName) and value holding the connection string.</summary>
        public const string RegKeyDatabase = "Root:Database";
        public const string RegValueConnectionString = "Connection String";

        /// <summary>
        /// Default properties filled for each entry of GetDirectoryListing(path, flags); callers
        /// wanting other properties use the overload that takes a property list.
        /// </summary>
        private static readonly VaultItem.Property[] ListingProperties = new VaultItem.Property[] {
            VaultItem.Property.Name, VaultItem.Property.Path, VaultItem.Property.IsDirectory,
            VaultItem.Property.Revision, VaultItem.Property.HeadRevision, VaultItem.Property.Size,
            VaultItem.Property.ModifiedTime, VaultItem.Property.Comment, VaultItem.Property.UserName,
            VaultItem.Property.Locked, VaultItem.Property.LockedByUser, VaultItem.Property.State,
            VaultItem.Property.IsPublished, VaultItem.Property.IsDeleted, VaultItem.Property.ItemID };

        /// <summary>
        /// Default properties filled for each entry returned by GetHistory(path); the overload
        /// taking a property list can ask for others.
        /// </summary>
        private static readonly VaultItem.Property[] HistoryProperties = new VaultItem.Property[] {
            VaultItem.Property.Name, VaultItem.Property.Path, VaultItem.Property.Revision,
            VaultItem.Property.Transaction, VaultItem.Property.TransactionID, VaultItem.Property.TransactionType,
            VaultItem.Property.Action, VaultItem.Property.Comment, VaultItem.Property.ModifiedTime,
            VaultItem.Property.UserName, VaultItem.Property.DomainUserName, VaultItem.Property.Computer,
            VaultItem.Property.State, VaultItem.Property.Size };

        /// <summary>
        /// Null when the parameterless constructor was used; GetConnectionString then reads the
        /// registry each time it is called.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Opened on first use by Connect, replaced when the connection string changes, and set
        /// back to null by Dispose.
        /// </summary>
        private VaultConnection _cn;
        /// <summary>
        /// Cached ID of the current user on the open connection; IdentityNone means not looked up
        /// yet, and Connect resets it on a new connection so the next use looks it up there.
        /// </summary>
        private int _userID = DbSupport.IdentityNone;
        /// <summary>
        /// Cached client ID, kept and reset in the same way as _userID.
        /// </summary>
        private int _clientID = DbSupport.IdentityNone;

        /// <summary>
        /// A library on the database named in the registry (Root:Database, "Connection String").
        /// </summary>
        public Vault() { }

        /// <summary>
        /// With an explicit connection string the registry is never read.
        /// </summary>
        public Vault(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Creates the library tables in the (empty) database the connection string names.
        /// </summary>
        public static void Create(string connectionString)
        {
            // The connection is disposed once the schema is created, and also when CreateSchema
            // throws.
            using (VaultConnection cn = new VaultConnection(connectionString))
            {
                cn.CreateSchema();
            }
        }

        public static string ReadConnectionString()
        {
            using (RegistryKey key = RegistryUtility.OpenKey(RegKeyDatabase))
            {
                // A missing value and an empty one both give a DatabaseError VaultException.
                string value = RegistryUtility.GetString(key, RegValueConnectionString, null);
                if (string.IsNullOrEmpty(value))
                    throw new VaultException(Resources.ErrorDbNotConfigured, VaultException.Code.DatabaseError);
                return value;
            }
        }

        #region Connection

        /// <summary>
        /// Returns at once when a connection with the same connection string is already open.
        /// Otherwise the old connection is disposed first, and a failing VaultConnection
        /// constructor surfaces as a DatabaseError VaultException that carries the original
        /// exception.
        /// </summary>
        public void Connect()
        {
            string connectionString = GetConnectionString();
            if (_cn != null && _cn.ConnectionString == connectionString)
                return;

            // After Dispose _cn is null, so it stays null if the constructor below throws.
            Dispose();
            try
            {
                _cn = new VaultConnection(connectionString);
            }
            catch (Exception ex)
            {
                throw new VaultException(Resources.ErrorDbCantConnect, VaultException.Code.DatabaseError, ex);
            }
            // The cached IDs belong to the old connection, so they are looked up again on first
            // use.
            _userID = _clientID = DbSupport.IdentityNone;
        }

        public string GetConnectionString()
        {
            // An explicit string wins. Otherwise the registry is read on every call, so a changed
            // registry value takes effect at the next Connect.
            return _connectionString ?? ReadConnectionString();
        }

        /// <summary>
        /// Can be called more than once; a later use of Connection opens a fresh connection.
        /// </summary>
        public void Dispose()
        {
            if (_cn != null)
                _cn.Dispose();
            _cn = null;
        }

        /// <summary>
        /// Every access goes through Connect. The first use therefore opens the connection, and
        /// each later one compares the connection string again, which for a registry-configured
        /// Vault means a registry read per access.
        /// </summary>
        private VaultConnection Connection
        {
            get
            {
                Connect();
                return _cn;
            }
        }

        #endregion

        #region Reading

        public bool Exists(string path)
        {
            return Exists(path, null);
        }

        /// <summary>
        /// A path exists when it names a directory, or a file node that has an item row. With a
        /// search holding IsPublished = true, a file also needs a revision from
        /// GetLastAllowedRevision, while directories always count. Any suffix on the path is
        /// ignored, because only VString.Item is looked up.
        /// </summary>
        public bool Exists(string path, VaultItem search)
        {
            RepositoryNode node = FindNode(new VString(path).Item);
            if (node == null || !(node.Entity.IsDirectory || node.Item != null))
                return false;
            if (search == null || !search.ContainsKey(VaultItem.Property.IsPublished) || !search.IsPublished)
                return true;

            return node.Entity.IsDirectory || node.Item.GetLastAllowedRevision() != null;
        }

        public VaultItem Get(string path, params VaultItem.Property[] properties)
        {
            return Get(path, properties, null);
        }

        public VaultItem Get(string path, IEnumerable<VaultItem.Property> properties)
        {
            return Get(path, properties, null);
        }

        /// <summary>
        /// The path's head (or the revision, transaction or date its suffix names); a search
        /// holding IsPublished = true selects the newest published revision.
        /// </summary>
        public VaultItem Get(string path, IEnumerable<VaultItem.Property> properties, VaultItem search)
        {
            VString vs = new VString(path);
            RepositoryNode node = GetNode(vs.Item);
            VaultItemBuilder builder = CreateBuilder(properties);

            // Directories ignore both the suffix and the search.
            if (node.Entity.IsDirectory)
                return builder.Build(node);

            RepositoryItem item = GetItem(node);
            // A suffix takes precedence over the search: ?r, ?t and a date are answered before
            // IsPublished is looked at.
            switch (vs.OptionType)
            {
                case VString.VStringOptionType.Revision:
                    return builder.Build(GetRevision(item, vs.Revision));
                case VString.VStringOptionType.Transaction:
                    // The ?t number is resolved to the item's transaction with that
                    // TransactionNumber; a missing one throws NotFound.
                    return builder.Build(new RepositoryTransaction(GetTransaction(item, vs.Transaction), item));
                case VString.VStringOptionType.Date:
                    // Dates compare as UTC ticks against TransactionDateTime, which AddTransaction
                    // stores as DateTime.UtcNow.Ticks.
                    long ticks = vs.Date.ToUniversalTime().Ticks;
                    // Walks from the head back through parents and returns the first revision
                    // saved at or before the date; a revision with no transaction counts as old
                    // enough. Example: revisions at ticks 100, 200 and 300 with a date of 250 give
                    // the one at 200, and a date of 50 throws NotFound.
                    for (RepositoryRevision r = item.HeadRevision; r != null; r = r.Parent)
                    {
                        if (r.Transaction == null || r.Transaction.Entity.TransactionDateTime <= ticks)
                            return builder.Build(r);
                    }
                    throw new VaultException(Resources.ErrorRevisionNotFound, VaultException.Code.NotFound);
            }

            if (search != null && search.ContainsKey(VaultItem.Property.IsPublished) && search.IsPublished)
            {
                RepositoryRevision published = item.GetLastAllowedRevision();
                if (published == null)
                    throw new VaultException(Resources.ErrorRevisionNotFound, VaultException.Code.NotFound);
                return builder.Build(published);
            }

            // Without a suffix or a published search, the node itself is built.
            return builder.Build(node);
        }

        public VaultItem Get(int itemID, IEnumerable<VaultItem.Property> properties)
        {
            // Finds the item by ID, then rebuilds its path by walking the parent nodes with
            // GetPath; a missing item gives NotFound.
            ItemEntity entity = GenericEntity<ItemEntity>.FindByID(Connection, itemID);
            if (entity == null)
                throw new VaultException(string.Format(Resources.ErrorItemNotFound, itemID), VaultException.Code.NotFound);

            FileNodeEntity node = GenericEntity<FileNodeEntity>.FindByID(Connection, entity.NodeID);
            return CreateBuilder(properties).Build(new RepositoryNode(node, GetPath(node)));
        }

        /// <summary>
        /// Writes the bytes of the path's head (or named revision) to a local file.
        /// </summary>
        public void Get(string path, string localPath)
        {
            VaultItem item = Get(path, VaultItem.Property.Bytes);
            // The whole file is held in memory before it is written, and an existing local file is
            // overwritten.
            File.WriteAllBytes(localPath, item.FileData);
        }

        public List<VaultItem> GetDirectoryListing(string path, ListingFlags flags)
        {
            return GetDirectoryListing(path, flags, ListingProperties);
        }

        public List<VaultItem> GetDirectoryListing(string path, ListingFlags flags, IEnumerable<VaultItem.Property> properties)
        {
            // The path's suffix is ignored, and only a directory is accepted.
            RepositoryNode directory = GetNode(new VString(path).Item);
            if (!directory.Entity.IsDirectory)
                throw new VaultException(string.Format(Resources.ErrorLocationNotDirectory, path), VaultException.Code.InvalidPath);

            List<RepositoryNode> nodes = new List<RepositoryNode>();
            // Children come directories first, then files, each group ordered by name ignoring
            // case. With Decending, each subdirectory's contents follow it directly, depth first.
            AddChildren(directory, (flags & ListingFlags.Decending) != 0, nodes);

            if ((flags & ListingFlags.IncludeDeleted) == 0)
            {
                // Called on the whole list before the filter, which reads n.Item. Directories and
                // file nodes without an item are kept, and only files whose item is flagged
                // deleted drop out.
                RepositoryNode.GetItems(nodes);
                nodes.RemoveAll(delegate(RepositoryNode n) { return !n.Entity.IsDirectory && n.Item != null && n.Item.Entity.IsDeleted; });
            }

            // The batch builder gets the flags as well as the collected nodes.
            VaultItemBatchBuilder builder = new VaultItemBatchBuilder(properties);
            builder.Connection = Connection;
            return builder.Build(nodes, flags);
        }

        /// <summary>
        /// The item's transactions, newest first.
        /// </summary>
        public List<VaultItem> GetHistory(string path)
        {
            return GetHistory(path, HistoryProperties);
        }

        public List<VaultItem> GetHistory(string path, IEnumerable<VaultItem.Property> properties)
        {
            // Throws NotFound for directories and for paths without an item; the suffix is
            // ignored.
            RepositoryItem item = GetItem(GetNode(new VString(path).Item));

            ItemTransactionEntity extent = ItemTransactionEntity.Create(Connection);
            extent.ItemID = item.Entity.ItemID;
            List<RepositoryTransaction> transactions = new List<RepositoryTransaction>();
            // Fetches all transaction rows of the item by ItemID, then sorts them by
            // TransactionNumber descending, so numbers 1, 3, 2 come back as 3, 2, 1.
            foreach (ItemTransactionEntity entity in extent.FindAll(ItemTransactionEntity.Field.ItemID))
                transactions.Add(new RepositoryTransaction(entity, item));
            transactions.Sort(delegate(RepositoryTransaction a, RepositoryTransaction b) { return b.Entity.TransactionNumber.CompareTo(a.Entity.TransactionNumber); });

            VaultItemBatchBuilder builder = new VaultItemBatchBuilder(properties);
            builder.Connection = Connection;
            return builder.Build(transactions);
        }

        #endregion

        #region Changing

        public void CreateDirectory(string path)
        {
            // Any existing node at the path, directory or file, gives AlreadyExists;
            // CreateDirectories then also adds every missing ancestor.
            Change(delegate
            {
                string item = new VString(path).Item;
                if (FindNode(item) != null)
                    throw new VaultException(string.Format(Resources.ErrorLocationDirectoryExists, item), VaultException.Code.AlreadyExists);
                CreateDirectories(item);
            });
        }

        /// <summary>
        /// With file data: adds the file (revision 1) or checks in a new revision, releasing the
        /// check out unless Locked = true is given. Without: changes the head (or the "?r"
        /// revision) to the given State. Else a path with "?r" adds a comment to that revision,
        /// one with "?t" replaces that transaction's comment.
        /// </summary>
        public void Put(string path, VaultItem item)
        {
            Change(delegate
            {
                VString vs = new VString(path);
                // Comment is null when not given, and the ?t branch then stores null as that
                // transaction's comment.
                string comment = item.ContainsKey(VaultItem.Property.Comment) ? item.Comment : null;
                // May be null here; only the Bytes branch accepts a path that does not exist yet.
                RepositoryNode node = FindNode(vs.Item);

                // The order of the branches decides what happens. A ?r path without State only
                // adds a comment, even when Bytes are given, and a ?t path only edits a comment.
                // Only after that do Bytes lead to an add or a check-in, and State alone to a
                // state change.
                if (vs.OptionType == VString.VStringOptionType.Revision && !item.ContainsKey(VaultItem.Property.State))
                {
                    RepositoryItem repositoryItem = GetItem(GetNode(vs.Item));
                    RepositoryRevision revision = GetRevision(repositoryItem, vs.Revision);
                    // The AddComment transaction points at the named revision, which need not be
                    // the head.
                    AddTransaction(repositoryItem.Entity, TransactionType.AddComment, comment, revision.Entity.RevisionID);
                }
                else if (vs.OptionType == VString.VStringOptionType.Transaction)
                {
                    ItemTransactionEntity transaction = GetTransaction(GetItem(GetNode(vs.Item)), vs.Transaction);
                    transaction.Comment = comment;
                    transaction.Save();
                }
                else if (item.ContainsKey(VaultItem.Property.Bytes))
                {
                    // Without State the default check-in state is used; an unknown name throws
                    // NotFound.
                    FileStateEntity state = GetState(item.ContainsKey(VaultItem.Property.State) ? item.State : null);
                    // True only when Locked is present and true, so by default a check-in releases
                    // the check out.
                    bool keepLock = item.ContainsKey(VaultItem.Property.Locked) && item.Locked;
                    if (node == null)
                        AddFile(vs.Item, item.FileData, comment, state, keepLock);
                    else
                        CheckIn(GetItem(node), item.FileData, comment, state, keepLock, TransactionType.CheckIn);
                }
                else if (item.ContainsKey(VaultItem.Property.State))
                {
                    RepositoryItem repositoryItem = GetItem(GetNode(vs.Item));
                    FileStateEntity state = GetState(item.State);
                    // A null State would make GetState return the default state; the name
                    // comparison turns that case into NotFound as well.
                    if (state == null || state.Name != item.State)
                        throw new VaultException(Resources.ErrorStateNewNotFound, VaultException.Code.NotFound);
                    RepositoryRevision head = repositoryItem.HeadRevision;
                    RepositoryRevision revision = vs.OptionType == VString.VStringOptionType.Revision ? GetRevision(repositoryItem, vs.Revision) : head;
                    // The item's own StateID follows only when the head itself changes state; an
                    // older revision changes state without touching the item.
                    if (revision.Entity.RevisionID == head.Entity.RevisionID)
                    {
                        repositoryItem.Entity.StateID = state.StateID;
                        repositoryItem.Entity.Save();
                    }
                    revision.Entity.StateID = state.StateID;
                    revision.Entity.Save();
                    // Recorded against the revision that changed, with the item's StateID as it
                    // now stands.
                    AddTransaction(repositoryItem.Entity, TransactionType.ChangeState, comment, revision.Entity.RevisionID);
                }
            });
        }

        /// <summary>
        /// Replaces the bytes of the revision the path names (e.g. "?r2") without a new revision.
        /// </summary>
        public void Update(string path, byte[] fileData)
        {
            Change(delegate
            {
                VString vs = new VString(path);
                RepositoryItem item = GetItem(GetNode(vs.Item));
                // Without a ?r suffix the head is changed. No transaction is recorded and the
                // revision keeps its number, so only the blob bytes and Size change.
                RepositoryRevision revision = vs.OptionType == VString.VStringOptionType.Revision ? GetRevision(item, vs.Revision) : item.HeadRevision;
                ItemBlobEntity blob = GenericEntity<ItemBlobEntity>.FindByID(Connection, revision.Entity.BlobID);
                blob.Data = fileData;
                blob.Save();
                revision.Entity.Size = fileData.Length;
                revision.Entity.Save();
            });
        }

        public void Lock(string path)
        {
            Change(delegate
            {
                RepositoryItem item = GetItem(GetNode(new VString(path).Item));
                // A lock held by another user throws; the caller's own lock makes the call return
                // without a second CheckOut transaction.
                CheckNotLockedByOther(item);
                if (item.Entity.LockUserID != null)
                    return;
                item.Entity.LockUserID = UserID;
                item.Entity.Save();
                AddTransaction(item.Entity, TransactionType.CheckOut, null, (int)item.Entity.HeadRevisionID);
            });
        }

        /// <summary>
        /// Undo check out: the lock and any draft revision are dropped.
        /// </summary>
        public void Unlock(string path)
        {
            Change(delegate
            {
                RepositoryItem item = GetItem(GetNode(new VString(path).Item));
                // Returns quietly when the item is not checked out, before any ownership check.
                if (item.Entity.LockUserID == null)
                    return;
                CheckNotLockedByOther(item);

                EntityJanitor janitor = NewJanitor();
                // Only draft children of the head are deleted; the janitor's Cleanup then removes
                // their blobs and previews.
                foreach (RepositoryRevision child in item.HeadRevision.ChildRevisions)
                {
                    if (child.IsDraft)
                        DeleteRevision(child.Entity, janitor);
                }
                janitor.Cleanup();
                item.Entity.LockUserID = null;
                item.Entity.Save();
                AddTransaction(item.Entity, TransactionType.UndoCheckOut, null, (int)item.Entity.HeadRevisionID);
            });
        }

        public void Delete(string path, string comment)
        {
            Change(delegate
            {
                RepositoryNode node = GetNode(new VString(path).Item);
                // Directories are removed outright, without a transaction, and only when empty;
                // the root, which has no parent, is refused.
                if (node.Entity.IsDirectory)
                {
                    if (node.Entity.ParentNodeID == null)
                        throw new VaultException(Resources.ErrorInvalidRenameRoot, VaultException.Code.InvalidOperation);
                    if (GetChildren(node).Count > 0)
                        throw new VaultException(Resources.ErrorLocationDirectoryHasChildren, VaultException.Code.InvalidOperation);
                    node.Entity.Delete();
                    return;
                }
                RepositoryItem item = GetItem(node);
                CheckNotLockedByOther(item);
                // Files are only flagged. The node, revisions and history stay, so Undelete can
                // clear the flag, and Purge removes them.
                item.Entity.IsDeleted = true;
                item.Entity.Save();
                AddTransaction(item.Entity, TransactionType.Delete, comment, (int)item.Entity.HeadRevisionID);
            });
        }

        public void Undelete(string path, string comment)
        {
            Change(delegate
            {
                RepositoryNode node = GetNode(new VString(path).Item);
                // Directories and files that are not flagged deleted are left as they are, and no
                // transaction is recorded.
                if (node.Entity.IsDirectory)
                    return;
                RepositoryItem item = GetItem(node);
                if (!item.Entity.IsDeleted)
                    return;
                item.Entity.IsDeleted = false;
                item.Entity.Save();
                AddTransaction(item.Entity, TransactionType.Undelete, comment, (int)item.Entity.HeadRevisionID);
            });
        }

        /// <summary>
        /// Removes the file with all its revisions and history; blobs and previews nobody refers
        /// to any more go with it.
        /// </summary>
        public void Purge(string path)
        {
            Change(delegate
            {
                RepositoryNode node = GetNode(new VString(path).Item);
                RepositoryItem item = GetItem(node);
                EntityJanitor janitor = NewJanitor();

                // Transactions are deleted first, then every revision of the item, drafts
                // included, then the item and its node. The janitor runs last, once all revisions
                // are registered. Nothing is recorded, as the item's history rows are deleted
                // here.
                ItemTransactionEntity transactions = ItemTransactionEntity.Create(Connection);
                transactions.ItemID = item.Entity.ItemID;
                transactions.Delete(ItemTransactionEntity.Field.ItemID);

                ItemRevisionEntity revisions = ItemRevisionEntity.Create(Connection);
                revisions.ItemID = item.Entity.ItemID;
                foreach (ItemRevisionEntity revision in revisions.FindAll(ItemRevisionEntity.Field.ItemID))
                    DeleteRevision(revision, janitor);

                item.Entity.Delete();
                node.Entity.Delete();
                janitor.Cleanup();
            });
        }

        public void Rename(string path, string newPath, string comment)
        {
            Change(delegate
            {
                string source = new VString(path).Item;
                string destination = new VString(newPath).Item;
                RepositoryNode node = GetNode(source);
                if (node.Entity.ParentNodeID == null)
                    throw new VaultException(Resources.ErrorInvalidRenameRoot, VaultException.Code.InvalidOperation);
                if (string.Equals(source, destination, StringComparison.OrdinalIgnoreCase))
                    throw new VaultException(string.Format(Resources.ErrorInvalidRenameIdentical, source), VaultException.Code.InvalidOperation);
                if (destination.StartsWith(source + "/", StringComparison.OrdinalIgnoreCase))
                    throw new VaultException(string.Format(Resources.ErrorInvalidRenameSubdirectory, destination), VaultException.Code.InvalidOperation);
                // Any existing node at the destination, file or directory, blocks the rename.
                if (FindNode(destination) != null)
                    throw new VaultException(string.Format(Resources.ErrorLocationFileExists, destination), VaultException.Code.AlreadyExists);

                RepositoryItem item = node.Entity.IsDirectory ? null : GetItem(node);
                if (item != null)
                    CheckNotLockedByOther(item);

                // Missing parent directories of the destination are created, so a rename can also
                // move the node. The node keeps its ID, so its item, revisions and history stay
                // attached.
                FileNodeEntity parent = CreateDirectories(ParentPath(destination));
                node.Entity.ParentNodeID = parent.NodeID;
                node.Entity.Name = destination.Substring(destination.LastIndexOf('/') + 1);
                node.Entity.Save();

                // Moving a directory records no transaction.
                if (item != null)
                    AddTransaction(item.Entity, TransactionType.Rename, comment, (int)item.Entity.HeadRevisionID);
            });
        }

        /// <summary>
        /// Makes the revision the path names the content of a new head revision, in the given state
        /// (null: the state the file is in).
        /// </summary>
        public void Rollback(string path, string comment, int? stateId)
        {
            Change(delegate
            {
                VString vs = new VString(path);
                // Only a ?r suffix names the revision to roll back to; other paths give
                // InvalidPath.
                if (vs.OptionType != VString.VStringOptionType.Revision)
                    throw new VaultException(Resources.ErrorRevisionNumberUnspecified, VaultException.Code.InvalidPath);
                RepositoryItem item = GetItem(GetNode(vs.Item));
                RepositoryRevision revision = GetRevision(item, vs.Revision);
                ItemBlobEntity blob = GenericEntity<ItemBlobEntity>.FindByID(Connection, revision.Entity.BlobID);
                // Looks up stateId, or else the item's current StateID; if no such row exists, the
                // default check-in state is used.
                FileStateEntity state = GenericEntity<FileStateEntity>.FindByID(Connection, stateId ?? item.Entity.StateID) ?? GetState(null);
                // The old content becomes a new head through CheckIn, so another user's lock
                // throws and a pending draft is reused. The lock is kept only when the current
                // user holds it. Example: head r5 rolled back to ?r2 gives r6 with r2's bytes and
                // a Rollback transaction.
                CheckIn(item, blob.Data ?? new byte[0], comment, state, item.Entity.LockUserID == UserID, TransactionType.Rollback);
            });
        }

        /// <summary>
        /// Marks the item as having a draft (a revision below the head kept for the user holding
        /// the check out) and returns the item's id, which names the local draft file.
        /// </summary>
        public int EnableDraft(string path)
        {
            // Set inside the delegate so that it is returned even when an existing draft makes the
            // delegate return early.
            int itemID = 0;
            Change(delegate
            {
                RepositoryItem item = GetItem(GetNode(new VString(path).Item));
                RepositoryRevision head = item.HeadRevision;
                itemID = item.Entity.ItemID;
                foreach (RepositoryRevision child in head.ChildRevisions)
                {
                    if (child.IsDraft)
                        return;
                }
                // The draft copies the head into a new blob with a fresh preview, takes number
                // head+1 and the head's state, gets no transaction, and leaves the head unchanged.
                ItemRevisionEntity draft = NewRevision(item.Entity, head.Entity, GenericEntity<ItemBlobEntity>.FindByID(Connection, head.Entity.BlobID).Data, head.Entity.StateID);
                // Saved a second time with the draft bit set; GetRevision, CheckIn and Unlock tell
                // drafts apart by this bit.
                draft.Attributes = RepositoryRevision.DraftAttribute;
                draft.Save();
            });
            return itemID;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Runs the delegate in one database transaction on the current connection. It commits on
        /// success, and on any exception it rolls back and rethrows, so a failed call leaves none
        /// of its rows behind.
        /// </summary>
        private void Change(Action change)
        {
            VaultConnection cn = Connection;
            cn.BeginTransaction();
            try
            {
                change();
                cn.Commit();
            }
            catch
            {
                cn.Rollback();
                throw;
            }
        }

        private VaultItemBuilder CreateBuilder(IEnumerable<VaultItem.Property> properties)
        {
            VaultItemBuilder builder = new VaultItemBuilder(properties);
            builder.Connection = Connection;
            return builder;
        }

        /// <summary>
        /// Looked up once per connection and cached. When the native lookup throws
        /// DllNotFoundException or EntryPointNotFoundException, the user is looked up from the
        /// Windows identity name and Environment.UserName instead, and other exceptions propagate.
        /// </summary>
        private int UserID
        {
            get
            {
                if (_userID == DbSupport.IdentityNone)
                {
                    try
                    {
                        _userID = RepositorySupport.GetUserID(Connection);
                    }
                    catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                    {
                        // No secur32 on this system: the account name alone identifies the user.
                        _userID = RepositorySupport.GetUserID(Connection, WindowsIdentity.GetCurrent().Name,
                            Environment.UserName, string.Empty, Environment.UserName);
                    }
                }
                return _userID;
            }
        }

        /// <summary>
        /// Looked up on first use after each new connection and cached.
        /// </summary>
        private int ClientID
        {
            get
            {
                if (_clientID == DbSupport.IdentityNone)
                    _clientID = RepositorySupport.GetClientID(Connection);
                return _clientID;
            }
        }

        private static string ParentPath(string item)
        {
            int slash = item.LastIndexOf('/');
            return slash < Constants.VaultRootLength ? Constants.VaultRootString : item.Substring(0, slash);
        }

        private static string[] SplitPath(string item)
        {
            if (!item.StartsWith(Constants.VaultRootString, StringComparison.OrdinalIgnoreCase))
                throw new VaultException(string.Format(Resources.ErrorInvalidPath, item), VaultException.Code.InvalidPath);
            return item.Substring(Constants.VaultRootLength).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private FileNodeEntity GetRoot()
        {
            // The root is found as the node row whose ParentNodeID is null.
            FileNodeEntity root = FileNodeEntity.Create(Connection);
            root.ParentNodeID = null;
            root.Find(FileNodeEntity.Field.ParentNodeID);
            return root;
        }

        /// <summary>
        /// Returns null when no row under the parent has that name.
        /// </summary>
        private FileNodeEntity FindChild(FileNodeEntity parent, string name)
        {
            FileNodeEntity child = FileNodeEntity.Create(Connection);
            child.ParentNodeID = parent.NodeID;
            child.Name = name;
            return child.Find(FileNodeEntity.Field.ParentNodeID, FileNodeEntity.Field.Name) == DbSupport.IdentityNone ? null : child;
        }

        private RepositoryNode FindNode(string item)
        {
            FileNodeEntity node = GetRoot();
            List<string> names = new List<string>();
            foreach (string name in SplitPath(item))
            {
                if (!node.IsDirectory)
                    return null;
                node = FindChild(node, name);
                if (node == null)
                    return null;
                names.Add(node.Name);
            }
            // The names of the rows walked through, as GetPath would read them back.
            return new RepositoryNode(node, Constants.VaultRootString + string.Join("/", names.ToArray()));
        }

        /// <summary>
        /// Like FindNode, but throws NotFound; the message calls the path a File when it has an
        /// extension and a Directory otherwise.
        /// </summary>
        private RepositoryNode GetNode(string item)
        {
            RepositoryNode node = FindNode(item);
            if (node == null)
                throw new VaultException(string.Format(Resources.ErrorLocationNotFound, Path.GetExtension(item).Length > 0 ? "File" : "Directory", item), VaultException.Code.NotFound);
            return node;
        }

        /// <summary>
        /// Throws NotFound for directories and for file nodes without an item row.
        /// </summary>
        private RepositoryItem GetItem(RepositoryNode node)
        {
            if (node.Entity.IsDirectory || node.Item == null)
                throw new VaultException(string.Format(Resources.ErrorLocationNotFile, node.Path), VaultException.Code.NotFound);
            return node.Item;
        }

        private string GetPath(FileNodeEntity node)
        {
            List<string> names = new List<string>();
            while (node != null && node.ParentNodeID != null)
            {
                names.Insert(0, node.Name);
                node = GenericEntity<FileNodeEntity>.FindByID(Connection, (int)node.ParentNodeID);
            }
            return Constants.VaultRootString + string.Join("/", names.ToArray());
        }

        private List<RepositoryNode> GetChildren(RepositoryNode directory)
        {
            FileNodeEntity extent = FileNodeEntity.Create(Connection);
            extent.ParentNodeID = directory.Entity.NodeID;
            List<FileNodeEntity> children = extent.FindAll(FileNodeEntity.Field.ParentNodeID);
            children.Sort(delegate(FileNodeEntity a, FileNodeEntity b)
            {
                // Directories come first: with a a directory and b a file, false.CompareTo(true)
                // is -1. Names then compare ignoring case, so b.txt, Docs, a.txt and archive sort
                // as archive, Docs, a.txt, b.txt.
                return a.IsDirectory != b.IsDirectory ? b.IsDirectory.CompareTo(a.IsDirectory) : string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
            });

            List<RepositoryNode> nodes = new List<RepositoryNode>();
            string prefix = directory.Path.EndsWith("/") ? directory.Path : directory.Path + "/";
            foreach (FileNodeEntity child in children)
                nodes.Add(new RepositoryNode(child, prefix + child.Name));
            return nodes;
        }

        /// <summary>
        /// Pre-order depth first: each child is added before the contents of its subdirectory.
        /// </summary>
        private void AddChildren(RepositoryNode directory, bool descending, List<RepositoryNode> nodes)
        {
            foreach (RepositoryNode child in GetChildren(directory))
            {
                nodes.Add(child);
                if (descending && child.Entity.IsDirectory)
                    AddChildren(child, true, nodes);
            }
        }

        private FileNodeEntity CreateDirectories(string item)
        {
            FileNodeEntity node = GetRoot();
            foreach (string name in SplitPath(item))
            {
                FileNodeEntity child = FindChild(node, name);
                if (child == null)
                {
                    child = NewNode(node, name, true);
                }
                else if (!child.IsDirectory)
                {
                    throw new VaultException(string.Format(Resources.ErrorLocationFileExists, item), VaultException.Code.AlreadyExists);
                }
                node = child;
            }
            return node;
        }

        private FileNodeEntity NewNode(FileNodeEntity parent, string name, bool isDirectory)
        {
            FileNodeEntity node = FileNodeEntity.Create(Connection);
            node.ParentNodeID = parent.NodeID;
            node.Name = name;
            node.IsDirectory = isDirectory;
            // Stored as UTC ticks; a Save that returns IdentityNone throws.
            node.CreatedDateTime = DateTime.UtcNow.Ticks;
            if (node.Save() == DbSupport.IdentityNone)
                throw new VaultException(Resources.ErrorLocationNotCreated);
            return node;
        }

        /// <summary>
        /// The state of the given name; without a name the default check-in state.
        /// </summary>
        private FileStateEntity GetState(string name)
        {
            // Reads all states. With a name, it returns the first one with exactly that
            // case-sensitive name or throws NotFound. Without a name, it returns the first flagged
            // DefaultOnCheckIn, or else the first row read. An empty state table always throws.
            List<FileStateEntity> states = FileStateEntity.Create(Connection).FindAll();
            if (states.Count == 0)
                throw new VaultException(Resources.ErrorStateNotFound, VaultException.Code.NotFound);
            foreach (FileStateEntity state in states)
            {
                if (name != null ? state.Name == name : state.DefaultOnCheckIn)
                    return state;
            }
            if (name != null)
                throw new VaultException(Resources.ErrorStateNotFound, VaultException.Code.NotFound);
            return states[0];
        }

        /// <summary>
        /// Matches by item and revision number and skips drafts, so a draft sharing number head+1
        /// is never returned; with head r5 and a draft numbered 6, ?r6 throws NotFound.
        /// </summary>
        private RepositoryRevision GetRevision(RepositoryItem item, int number)
        {
            ItemRevisionEntity extent = ItemRevisionEntity.Create(Connection);
            extent.ItemID = item.Entity.ItemID;
            extent.RevisionNumber = number;
            foreach (ItemRevisionEntity revision in extent.FindAll(ItemRevisionEntity.Field.ItemID, ItemRevisionEntity.Field.RevisionNumber))
            {
                if ((revision.Attributes & RepositoryRevision.DraftAttribute) == 0)
                    return new RepositoryRevision(revision, item);
            }
            throw new VaultException(Resources.ErrorRevisionNotFound, VaultException.Code.NotFound);
        }

        /// <summary>
        /// Matches by item and per-item TransactionNumber, not by TransactionID; no match throws
        /// NotFound.
        /// </summary>
        private ItemTransactionEntity GetTransaction(RepositoryItem item, int number)
        {
            ItemTransactionEntity transaction = ItemTransactionEntity.Create(Connection);
            transaction.ItemID = item.Entity.ItemID;
            transaction.TransactionNumber = number;
            if (transaction.Find(ItemTransactionEntity.Field.ItemID, ItemTransactionEntity.Field.TransactionNumber) == DbSupport.IdentityNone)
                throw new VaultException(Resources.ErrorTransactionNotFound, VaultException.Code.NotFound);
            return transaction;
        }

        /// <summary>
        /// Passes when the item is unlocked or locked by the current user; reading UserID may query
        /// the database the first time.
        /// </summary>
        private void CheckNotLockedByOther(RepositoryItem item)
        {
            if (item.Entity.LockUserID != null && item.Entity.LockUserID != UserID)
                throw new VaultException(Resources.ErrorLocationLockedByAnotherUser, VaultException.Code.LockedByAnotherUser);
        }

        /// <summary>
        /// Creates missing parent directories and the file node, then the item, its revision 1 and
        /// the Add transaction. The item and the revision are each saved twice because each points
        /// at the other: HeadRevisionID needs the revision's ID, and the revision's TransactionID
        /// needs the transaction's ID.
        /// </summary>
        private void AddFile(string item, byte[] data, string comment, FileStateEntity state, bool keepLock)
        {
            FileNodeEntity parent = CreateDirectories(ParentPath(item));
            FileNodeEntity node = NewNode(parent, item.Substring(item.LastIndexOf('/') + 1), false);

            ItemEntity entity = ItemEntity.Create(Connection);
            entity.NodeID = node.NodeID;
            entity.StateID = state.StateID;
            entity.LockUserID = keepLock ? (int?)UserID : null;
            if (entity.Save() == DbSupport.IdentityNone)
                throw new VaultException(Resources.ErrorItemModified);

            ItemRevisionEntity revision = NewRevision(entity, null, data, state.StateID);
            entity.HeadRevisionID = revision.RevisionID;
            entity.Save();
            ItemTransactionEntity transaction = AddTransaction(entity, TransactionType.Add, comment, revision.RevisionID);
            revision.TransactionID = transaction.TransactionID;
            revision.Save();
        }

        /// <summary>
        /// Reuses a draft child of the head when one exists, replacing its blob bytes and clearing
        /// the draft bit; otherwise it creates a new revision numbered head+1. If several drafts
        /// exist, the last one in ChildRevisions is used.
        /// </summary>
        private void CheckIn(RepositoryItem item, byte[] data, string comment, FileStateEntity state, bool keepLock, TransactionType type)
        {
            CheckNotLockedByOther(item);

            RepositoryRevision head = item.HeadRevision;
            ItemRevisionEntity revision = null;
            foreach (RepositoryRevision child in head.ChildRevisions)
            {
                if (child.IsDraft)
                    revision = child.Entity;
            }

            if (revision == null)
            {
                revision = NewRevision(item.Entity, head.Entity, data, state.StateID);
            }
            else
            {
                // The draft becomes the new head.
                ItemBlobEntity blob = GenericEntity<ItemBlobEntity>.FindByID(Connection, revision.BlobID);
                blob.Data = data;
                blob.Save();
                revision.Attributes &= ~RepositoryRevision.DraftAttribute;
                revision.Size = data.Length;
                revision.StateID = state.StateID;
            }

            // Whichever revision was chosen becomes the head. The item takes the new state, and
            // keepLock either gives the lock to the current user or releases it.
            item.Entity.HeadRevisionID = revision.RevisionID;
            item.Entity.StateID = state.StateID;
            item.Entity.LockUserID = keepLock ? (int?)UserID : null;
            // Checking in a deleted file also undeletes it.
            item.Entity.IsDeleted = false;
            item.Entity.Save();

            ItemTransactionEntity transaction = AddTransaction(item.Entity, type, comment, revision.RevisionID);
            // The revision is saved here for both paths, after it has been linked to its
            // transaction.
            revision.TransactionID = transaction.TransactionID;
            revision.Save();
        }

        /// <summary>
        /// Each revision gets its own new blob and an empty preview row. Its number is 1 without a
        /// parent and otherwise the parent's plus one, e.g. parent r3 gives r4. Callers set
        /// TransactionID afterwards.
        /// </summary>
        private ItemRevisionEntity NewRevision(ItemEntity item, ItemRevisionEntity parent, byte[] data, int stateID)
        {
            ItemBlobEntity blob = ItemBlobEntity.Create(Connection);
            blob.Data = data;
            blob.Save();

            ItemPreviewEntity preview = ItemPreviewEntity.Create(Connection);
            preview.Save();

            ItemRevisionEntity revision = ItemRevisionEntity.Create(Connection);
            revision.BlobID = blob.BlobID;
            revision.PreviewID = preview.PreviewID;
            revision.ItemID = item.ItemID;
            revision.ParentRevisionID = parent == null ? (int?)null : parent.RevisionID;
            revision.RevisionNumber = parent == null ? 1 : parent.RevisionNumber + 1;
            revision.Size = data.Length;
            revision.StateID = stateID;
            if (revision.Save() == DbSupport.IdentityNone)
                throw new VaultException(Resources.ErrorRevisionNotCreated);
            return revision;
        }

        /// <summary>
        /// A janitor that removes the blobs and previews deleted revisions leave unreferenced.
        /// </summary>
        private EntityJanitor NewJanitor()
        {
            // Registers blob and preview rows for cleanup; DeleteRevision hands it each removed
            // revision.
            EntityJanitor janitor = new EntityJanitor(Connection);
            janitor.RegisterForCleanup(typeof(ItemBlobEntity));
            janitor.RegisterForCleanup(typeof(ItemPreviewEntity));
            return janitor;
        }

        /// <summary>
        /// Deletes the revision row and hands it to the janitor; its blob and preview go only when
        /// Cleanup runs.
        /// </summary>
        private void DeleteRevision(ItemRevisionEntity revision, EntityJanitor janitor)
        {
            revision.Delete(ItemRevisionEntity.Field.RevisionID);
            janitor.RegisterDeleted(revision);
        }

        /// <summary>
        /// Chains the transactions of each item. The new one points at the item's last transaction
        /// and is numbered one past it, or 1 for the first, then becomes the item's
        /// LastTransactionID; e.g. a last number of 7 gives 8. It stores the item's StateID as it
        /// stands when called, so CheckIn and the head state change set that field first.
        /// </summary>
        private ItemTransactionEntity AddTransaction(ItemEntity item, TransactionType type, string comment, int revisionID)
        {
            ItemTransactionEntity last = item.LastTransactionID == null ? null :
                GenericEntity<ItemTransactionEntity>.FindByID(Connection, (int)item.LastTransactionID);

            ItemTransactionEntity transaction = ItemTransactionEntity.Create(Connection);
            // Stores the TransactionType number, e.g. CheckIn is 2.
            transaction.ActionID = (int)type;
            transaction.ClientID = ClientID;
            transaction.Comment = comment;
            transaction.ItemID = item.ItemID;
            transaction.NodeID = item.NodeID;
            transaction.ParentTransactionID = last == null ? (int?)null : last.TransactionID;
            transaction.RevisionID = revisionID;
            transaction.StateID = item.StateID;
            transaction.TransactionDateTime = DateTime.UtcNow.Ticks;
            transaction.TransactionNumber = last == null ? 1 : last.TransactionNumber + 1;
            // Local ticks are stored next to the UTC ticks above; Get's date lookup compares only
            // the UTC value.
            transaction.TransactionTimeLocal = DateTime.Now.Ticks;
            transaction.UserID = UserID;
            if (transaction.Save() == DbSupport.IdentityNone)
                throw new VaultException(Resources.ErrorTransactionNotCreated);

            item.LastTransactionID = transaction.TransactionID;
            item.Save();
            return transaction;
        }

        #endregion
    }
}
