/*
 * Wraps an item row and resolves its head revision and last transaction lazily. This happens
 * either per item through the properties, or for many items at once through the static methods,
 * which make one FindIn call each. Each static method marks every item it receives as loaded
 * before querying, so an item whose id is null or whose row is missing keeps null and is not
 * queried again. Revisions and transactions created here point back to their item. Queries use the
 * first item's connection.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// A library file with its head revision and last transaction, loaded on demand or in
    /// batches.
    /// </summary>
    internal class RepositoryItem
    {
        private ItemEntity _entity;
        private RepositoryNode _node;
        private RepositoryRevision _headRevision;
        /// <summary>
        /// A separate flag is needed because a null head is a valid loaded result.
        /// </summary>
        private bool _headLoaded;
        private RepositoryTransaction _lastTransaction;
        private bool _lastLoaded;

        public RepositoryItem(ItemEntity entity, RepositoryNode node)
        {
            _entity = entity;
            _node = node;
        }

        public ItemEntity Entity
        {
            get { return _entity; }
        }

        public RepositoryNode Node
        {
            get { return _node; }
        }

        public RepositoryRevision HeadRevision
        {
            get
            {
                if (!_headLoaded)
                    GetHeadRevisions(new RepositoryItem[] { this });
                return _headRevision;
            }
        }

        public RepositoryTransaction LastTransaction
        {
            get
            {
                if (!_lastLoaded)
                    GetLastTransactions(new RepositoryItem[] { this });
                return _lastTransaction;
            }
        }

        /// <summary>
        /// The newest revision whose state is published, walking down from the head; null when
        /// there is none.
        /// </summary>
        public RepositoryRevision GetLastAllowedRevision()
        {
            // Each step costs a state lookup in IsPublished and a row read in Parent. For example,
            // an unpublished head revision 5 with a published parent 4 returns revision 4, and a
            // chain with no published revision ends at a null parent.
            RepositoryRevision revision = HeadRevision;
            while (revision != null && !revision.IsPublished)
            {
                revision = revision.Parent;
            }
            return revision;
        }

        public static List<RepositoryRevision> GetHeadRevisions(IList<RepositoryItem> items)
        {
            Dictionary<int, RepositoryItem> byRevision = new Dictionary<int, RepositoryItem>();
            foreach (RepositoryItem item in items)
            {
                item._headLoaded = true;
                // Already-resolved items and items without a head id are marked loaded but left
                // out of the query.
                if (item._headRevision == null && item.Entity.HeadRevisionID != null)
                    byRevision[(int)item.Entity.HeadRevisionID] = item;
            }

            if (byRevision.Count > 0)
            {
                VaultConnection cn = items[0].Entity.Connection;
                foreach (ItemRevisionEntity entity in cn.FindIn<ItemRevisionEntity>(ItemRevisionEntity.Field.RevisionID, byRevision.Keys))
                {
                    // The map returns the item that asked for this revision id, so results are
                    // matched without relying on query order.
                    RepositoryItem item = byRevision[entity.RevisionID];
                    item._headRevision = new RepositoryRevision(entity, item);
                }
            }

            // The result follows the input order and skips items without a head revision, so it
            // can be shorter than items.
            List<RepositoryRevision> revisions = new List<RepositoryRevision>();
            foreach (RepositoryItem item in items)
            {
                if (item._headRevision != null)
                    revisions.Add(item._headRevision);
            }
            return revisions;
        }

        /// <summary>
        /// Uses the same scheme as GetHeadRevisions, keyed by LastTransactionID.
        /// </summary>
        public static List<RepositoryTransaction> GetLastTransactions(IList<RepositoryItem> items)
        {
            Dictionary<int, RepositoryItem> byTransaction = new Dictionary<int, RepositoryItem>();
            foreach (RepositoryItem item in items)
            {
                item._lastLoaded = true;
                if (item._lastTransaction == null && item.Entity.LastTransactionID != null)
                    byTransaction[(int)item.Entity.LastTransactionID] = item;
            }

            if (byTransaction.Count > 0)
            {
                VaultConnection cn = items[0].Entity.Connection;
                foreach (ItemTransactionEntity entity in cn.FindIn<ItemTransactionEntity>(ItemTransactionEntity.Field.TransactionID, byTransaction.Keys))
                {
                    RepositoryItem item = byTransaction[entity.TransactionID];
                    item._lastTransaction = new RepositoryTransaction(entity, item);
                }
            }

            List<RepositoryTransaction> transactions = new List<RepositoryTransaction>();
            foreach (RepositoryItem item in items)
            {
                if (item._lastTransaction != null)
                    transactions.Add(item._lastTransaction);
            }
            return transactions;
        }
    }
}
