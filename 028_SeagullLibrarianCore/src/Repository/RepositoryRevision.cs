/*
 * Wraps one revision row and exposes its draft flag, published state, parent, transaction and
 * children. Transaction and children load lazily, and the static methods can load them for many
 * revisions at once. Those methods group revisions by the id they look up and make one FindIn
 * call. IsPublished and Parent instead query on every access. Every revision object made here
 * shares the RepositoryItem of the revision it came from.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// One revision of a library file with its transaction and child revisions (a draft hangs
    /// below the head as a child marked with DraftAttribute).
    /// </summary>
    internal class RepositoryRevision
    {
        /// <summary>
        /// Bit mask tested against the row's Attributes; a revision with this bit set is a draft.
        /// </summary>
        public const int DraftAttribute = 1;

        private ItemRevisionEntity _entity;
        private RepositoryItem _item;
        private RepositoryTransaction _transaction;
        private bool _transactionLoaded;
        private List<RepositoryRevision> _children;

        public RepositoryRevision(ItemRevisionEntity entity, RepositoryItem item)
        {
            _entity = entity;
            _item = item;
        }

        public ItemRevisionEntity Entity
        {
            get { return _entity; }
        }

        public RepositoryItem Item
        {
            get { return _item; }
        }

        public bool IsDraft
        {
            // For example, Attributes 3 has bit 1 set and counts as a draft; Attributes 2 does
            // not.
            get { return (_entity.Attributes & DraftAttribute) != 0; }
        }

        public bool IsPublished
        {
            get
            {
                // Not cached: each call reads the state row again, and a missing state counts as
                // not published.
                FileStateEntity state = GenericEntity<FileStateEntity>.FindByID(_entity.Connection, _entity.StateID);
                return state != null && state.Published;
            }
        }

        public RepositoryRevision Parent
        {
            get
            {
                if (_entity.ParentRevisionID == null)
                    return null;
                ItemRevisionEntity parent = GenericEntity<ItemRevisionEntity>.FindByID(_entity.Connection, (int)_entity.ParentRevisionID);
                // Returns a new wrapper on every access, so repeated calls read the parent row
                // again and give distinct objects.
                return parent == null ? null : new RepositoryRevision(parent, _item);
            }
        }

        public RepositoryTransaction Transaction
        {
            get
            {
                if (!_transactionLoaded)
                    GetTransactions(new RepositoryRevision[] { this });
                return _transaction;
            }
        }

        public List<RepositoryRevision> ChildRevisions
        {
            get
            {
                // Null means not loaded yet; after loading, a revision with no children holds an
                // empty list, not null.
                if (_children == null)
                    GetChildRevisions(new RepositoryRevision[] { this });
                return _children;
            }
        }

        public static List<RepositoryRevision> GetChildRevisions(IList<RepositoryRevision> revisions)
        {
            Dictionary<int, RepositoryRevision> byID = new Dictionary<int, RepositoryRevision>();
            foreach (RepositoryRevision revision in revisions)
            {
                // Every listed revision gets a fresh empty list before the query, replacing any
                // children loaded earlier, so a childless revision no longer counts as unloaded.
                revision._children = new List<RepositoryRevision>();
                byID[revision.Entity.RevisionID] = revision;
            }

            List<RepositoryRevision> children = new List<RepositoryRevision>();
            if (byID.Count > 0)
            {
                VaultConnection cn = revisions[0].Entity.Connection;
                foreach (ItemRevisionEntity entity in cn.FindIn<ItemRevisionEntity>(ItemRevisionEntity.Field.ParentRevisionID, byID.Keys))
                {
                    // The child's ParentRevisionID is one of the queried keys, so the lookup finds
                    // the parent it was fetched for.
                    RepositoryRevision parent = byID[(int)entity.ParentRevisionID];
                    RepositoryRevision child = new RepositoryRevision(entity, parent.Item);
                    parent._children.Add(child);
                    // The returned list holds all children of all given revisions together, in the
                    // order the query yields them.
                    children.Add(child);
                }
            }
            return children;
        }

        public static List<RepositoryTransaction> GetTransactions(IList<RepositoryRevision> revisions)
        {
            Dictionary<int, List<RepositoryRevision>> byTransaction = new Dictionary<int, List<RepositoryRevision>>();
            foreach (RepositoryRevision revision in revisions)
            {
                revision._transactionLoaded = true;
                if (revision._transaction == null && revision.Entity.TransactionID != null)
                {
                    int id = (int)revision.Entity.TransactionID;
                    // Revisions sharing a transaction id are grouped. For example, two revisions
                    // with TransactionID 7 give one key, and each gets its own
                    // RepositoryTransaction for that row.
                    if (!byTransaction.ContainsKey(id))
                        byTransaction[id] = new List<RepositoryRevision>();
                    byTransaction[id].Add(revision);
                }
            }

            if (byTransaction.Count > 0)
            {
                VaultConnection cn = revisions[0].Entity.Connection;
                foreach (ItemTransactionEntity entity in cn.FindIn<ItemTransactionEntity>(ItemTransactionEntity.Field.TransactionID, byTransaction.Keys))
                {
                    foreach (RepositoryRevision revision in byTransaction[entity.TransactionID])
                        revision._transaction = new RepositoryTransaction(entity, revision.Item);
                }
            }

            List<RepositoryTransaction> transactions = new List<RepositoryTransaction>();
            foreach (RepositoryRevision revision in revisions)
            {
                if (revision._transaction != null)
                    transactions.Add(revision._transaction);
            }
            return transactions;
        }
    }
}
