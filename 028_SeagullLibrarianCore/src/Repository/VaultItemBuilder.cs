/*
 * Fills a VaultItem with only the requested properties, read from a node, a revision or a
 * transaction. Each Build method routes every property through the node, revision and transaction
 * setters in turn. Each setter claims the properties it knows and returns false for the rest.
 * Related rows come through the wrappers' lazy properties, while states, users and clients go
 * through caches kept per builder on Connection, which must be set before building any property
 * that needs them. Reusing one builder across many items lets those caches serve all of them.
 */
using System;
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Turns locations, revisions and transactions into VaultItems holding only the requested
    /// properties. Related rows not loaded beforehand are fetched one by one.
    /// </summary>
    internal class VaultItemBuilder
    {
        /// <summary>
        /// Copied from the caller's sequence, so later changes to it don't affect this builder; its
        /// order is the order properties are set.
        /// </summary>
        protected List<VaultItem.Property> _requested;
        /// <summary>
        /// Lookup caches keyed by row id that live as long as the builder; a null value means the
        /// row was looked up and not found.
        /// </summary>
        private Dictionary<int, FileStateEntity> _states = new Dictionary<int, FileStateEntity>();
        private Dictionary<int, UserEntity> _users = new Dictionary<int, UserEntity>();
        private Dictionary<int, ClientEntity> _clients = new Dictionary<int, ClientEntity>();

        public VaultItemBuilder(IEnumerable<VaultItem.Property> requested)
        {
            _requested = new List<VaultItem.Property>(requested);
        }

        public VaultItem Build(RepositoryNode location)
        {
            VaultItem item = new VaultItem();
            // Directories have no item, so every item-based property below gets its empty default.
            RepositoryItem repositoryItem = location.Entity.IsDirectory ? null : location.Item;

            foreach (VaultItem.Property property in _requested)
            {
                if (!SetNodeProperty(item, property, location, repositoryItem))
                {
                    // Arguments are evaluated before the call. So any property that is not a node
                    // property loads the head revision, and any that is also not a revision
                    // property loads the last transaction. Each is one query per item unless
                    // loaded for many items first.
                    if (!SetRevisionProperty(item, property, repositoryItem == null ? null : repositoryItem.HeadRevision, repositoryItem))
                        SetTransactionProperty(item, property, repositoryItem == null ? null : repositoryItem.LastTransaction);
                }
            }
            return item;
        }

        public VaultItem Build(RepositoryRevision revision)
        {
            VaultItem item = new VaultItem();
            foreach (VaultItem.Property property in _requested)
            {
                if (!SetNodeProperty(item, property, revision.Item.Node, revision.Item))
                {
                    // revision.Transaction is read only when the property is not a revision
                    // property, so revision-only requests avoid the transaction query.
                    if (!SetRevisionProperty(item, property, revision, revision.Item))
                        SetTransactionProperty(item, property, revision.Transaction);
                }
            }
            return item;
        }

        public VaultItem Build(RepositoryTransaction transaction)
        {
            VaultItem item = new VaultItem();
            foreach (VaultItem.Property property in _requested)
            {
                if (!SetNodeProperty(item, property, transaction.Item.Node, transaction.Item))
                {
                    // Here the transaction's own fields are tried first, so the revision row is
                    // loaded only for revision properties.
                    if (!SetTransactionProperty(item, property, transaction))
                        SetRevisionProperty(item, property, transaction.Revision, transaction.Item);
                }
            }
            return item;
        }

        private bool SetNodeProperty(VaultItem item, VaultItem.Property property, RepositoryNode node, RepositoryItem repositoryItem)
        {
            switch (property)
            {
                case VaultItem.Property.Name:
                    // The root node has no parent and is named with an empty string.
                    item[property] = node.Entity.ParentNodeID == null ? string.Empty : node.Entity.Name;
                    return true;
                case VaultItem.Property.Path:
                    item[property] = node.Path;
                    return true;
                case VaultItem.Property.IsDirectory:
                    item[property] = node.Entity.IsDirectory;
                    return true;
                case VaultItem.Property.CreatedTime:
                    // The column holds ticks in UTC, which are converted to the machine's local
                    // time.
                    item[property] = new DateTime(node.Entity.CreatedDateTime, DateTimeKind.Utc).ToLocalTime();
                    return true;
                case VaultItem.Property.ConnectionString:
                    item[property] = node.Entity.Connection.ConnectionString;
                    return true;
                case VaultItem.Property.ItemID:
                    // Directories and files without an item row report 0.
                    item[property] = repositoryItem == null ? 0 : repositoryItem.Entity.ItemID;
                    return true;
                case VaultItem.Property.IsDeleted:
                    item[property] = repositoryItem != null && repositoryItem.Entity.IsDeleted;
                    return true;
                case VaultItem.Property.Locked:
                    // A file counts as locked whenever it has a lock user id, whether or not that
                    // user row exists.
                    item[property] = repositoryItem != null && repositoryItem.Entity.LockUserID != null;
                    return true;
                case VaultItem.Property.LockedByUser:
                    UserEntity lockUser = repositoryItem == null || repositoryItem.Entity.LockUserID == null ? null : GetUser((int)repositoryItem.Entity.LockUserID);
                    item[property] = lockUser == null ? null : lockUser.DomainUserName;
                    return true;
                case VaultItem.Property.HeadRevision:
                    // 0 stands for no head revision.
                    RepositoryRevision head = repositoryItem == null ? null : repositoryItem.HeadRevision;
                    item[property] = head == null ? 0 : head.Entity.RevisionNumber;
                    return true;
                case VaultItem.Property.IsInDraft:
                    bool inDraft = false;
                    // Loads the head's children. The file is in draft when any child has the draft
                    // bit; for example, children with Attributes 0 and 1 give true.
                    if (repositoryItem != null && repositoryItem.HeadRevision != null)
                    {
                        foreach (RepositoryRevision child in repositoryItem.HeadRevision.ChildRevisions)
                            inDraft |= child.IsDraft;
                    }
                    item[property] = inDraft;
                    return true;
            }
            return false;
        }

        private bool SetRevisionProperty(VaultItem item, VaultItem.Property property, RepositoryRevision revision, RepositoryItem repositoryItem)
        {
            switch (property)
            {
                case VaultItem.Property.Revision:
                    item[property] = revision == null ? 0 : revision.Entity.RevisionNumber;
                    return true;
                case VaultItem.Property.Size:
                    item[property] = revision == null ? 0 : revision.Entity.Size;
                    return true;
                case VaultItem.Property.Bytes:
                    ItemBlobEntity blob = revision == null ? null : GenericEntity<ItemBlobEntity>.FindByID(revision.Entity.Connection, revision.Entity.BlobID);
                    // No blob row gives null, while a blob row with null data gives an empty
                    // array, so callers can tell the two apart.
                    item[property] = blob == null ? null : (blob.Data ?? new byte[0]);
                    return true;
                case VaultItem.Property.Preview:
                    // Preview data is passed on as stored, so it may be null even when the row
                    // exists.
                    ItemPreviewEntity preview = revision == null ? null : GenericEntity<ItemPreviewEntity>.FindByID(revision.Entity.Connection, revision.Entity.PreviewID);
                    item[property] = preview == null ? null : preview.Data;
                    return true;
                case VaultItem.Property.State:
                    // Uses the builder's cache, unlike RepositoryRevision.IsPublished, so each
                    // state is read once per builder.
                    FileStateEntity state = revision == null ? null : GetState(revision.Entity.StateID);
                    item[property] = state == null ? null : state.Name;
                    return true;
                case VaultItem.Property.IsPublished:
                    FileStateEntity published = revision == null ? null : GetState(revision.Entity.StateID);
                    item[property] = published != null && published.Published;
                    return true;
                case VaultItem.Property.RevisionTransaction:
                    item[property] = revision == null || revision.Entity.TransactionID == null ? 0 : (int)revision.Entity.TransactionID;
                    return true;
            }
            return false;
        }

        private bool SetTransactionProperty(VaultItem item, VaultItem.Property property, RepositoryTransaction transaction)
        {
            // A null transaction leaves every transaction property at its empty default: null, 0
            // or DateTime.MinValue.
            ItemTransactionEntity entity = transaction == null ? null : transaction.Entity;
            UserEntity user;
            switch (property)
            {
                case VaultItem.Property.ModifiedTime:
                    // Stored as UTC ticks and converted to local time, like CreatedTime.
                    item[property] = entity == null ? DateTime.MinValue : new DateTime(entity.TransactionDateTime, DateTimeKind.Utc).ToLocalTime();
                    return true;
                case VaultItem.Property.Comment:
                    item[property] = entity == null ? null : entity.Comment;
                    return true;
                case VaultItem.Property.DomainUserName:
                    user = entity == null ? null : GetUser(entity.UserID);
                    item[property] = user == null ? null : user.DomainUserName;
                    return true;
                case VaultItem.Property.UserName:
                    user = entity == null ? null : GetUser(entity.UserID);
                    item[property] = user == null ? null : user.UserName;
                    return true;
                case VaultItem.Property.UserDisplayName:
                    user = entity == null ? null : GetUser(entity.UserID);
                    item[property] = user == null ? null : user.DisplayName;
                    return true;
                case VaultItem.Property.UserPrincipalName:
                    user = entity == null ? null : GetUser(entity.UserID);
                    item[property] = user == null ? null : user.UserPrincipalName;
                    return true;
                case VaultItem.Property.Computer:
                    ClientEntity client = entity == null ? null : GetClient(entity.ClientID);
                    item[property] = client == null ? null : client.Name;
                    return true;
                case VaultItem.Property.Transaction:
                    item[property] = entity == null ? 0 : entity.TransactionNumber;
                    return true;
                case VaultItem.Property.TransactionID:
                    item[property] = entity == null ? 0 : entity.TransactionID;
                    return true;
                case VaultItem.Property.TransactionType:
                    // The action id is cast straight to TransactionType, so the enum is read with
                    // the same numbers as the action ids.
                    item[property] = entity == null ? (TransactionType)0 : (TransactionType)entity.ActionID;
                    return true;
                case VaultItem.Property.Action:
                    // Reading Action may load the action table for this transaction.
                    item[property] = transaction == null || transaction.Action == null ? null : transaction.Action.Name;
                    return true;
            }
            return false;
        }

        private FileStateEntity GetState(int id)
        {
            return Find(_states, id);
        }

        private UserEntity GetUser(int id)
        {
            return Find(_users, id);
        }

        private ClientEntity GetClient(int id)
        {
            return Find(_clients, id);
        }

        /// <summary>
        /// The row with the id, read once per builder (a missing row is remembered as null).
        /// </summary>
        private T Find<T>(Dictionary<int, T> cache, int id) where T : GenericEntity<T>, new()
        {
            T entity;
            // TryGetValue also succeeds for ids stored with null, so a missing row is not queried
            // twice.
            if (!cache.TryGetValue(id, out entity))
            {
                // Uses Connection, so it must be set before the first lookup; FindByID returns
                // null when no row has the id.
                entity = GenericEntity<T>.FindByID(_connection, id);
                cache[id] = entity;
            }
            return entity;
        }

        private VaultConnection _connection;

        /// <summary>
        /// Connection used for the user, client and state lookups.
        /// </summary>
        public VaultConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }
    }
}
