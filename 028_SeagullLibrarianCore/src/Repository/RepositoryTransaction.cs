/*
 * Wraps one transaction row and resolves its revision and action. The revision loads lazily per
 * transaction, or for many transactions through GetRevisions, which groups them by revision id and
 * makes one FindIn call. The action comes from one FindAll over the action table, matched by
 * ActionID.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// One history entry of a library file with the revision it refers to and its action.
    /// </summary>
    internal class RepositoryTransaction
    {
        private ItemTransactionEntity _entity;
        private RepositoryItem _item;
        private RepositoryRevision _revision;
        /// <summary>
        /// A separate flag keeps a transaction whose revision row is missing from being queried
        /// again.
        /// </summary>
        private bool _revisionLoaded;
        private ActionEntity _action;

        public RepositoryTransaction(ItemTransactionEntity entity, RepositoryItem item)
        {
            _entity = entity;
            _item = item;
        }

        public ItemTransactionEntity Entity
        {
            get { return _entity; }
        }

        public RepositoryItem Item
        {
            get { return _item; }
        }

        public RepositoryRevision Revision
        {
            get
            {
                if (!_revisionLoaded)
                    GetRevisions(new RepositoryTransaction[] { this });
                return _revision;
            }
        }

        public ActionEntity Action
        {
            get
            {
                // Null is the not-loaded marker here, so a transaction whose ActionID has no row
                // calls GetActions again on the next access.
                if (_action == null)
                    GetActions(new RepositoryTransaction[] { this });
                return _action;
            }
        }

        public static List<RepositoryRevision> GetRevisions(IList<RepositoryTransaction> transactions)
        {
            Dictionary<int, List<RepositoryTransaction>> byRevision = new Dictionary<int, List<RepositoryTransaction>>();
            foreach (RepositoryTransaction transaction in transactions)
            {
                transaction._revisionLoaded = true;
                if (transaction._revision == null)
                {
                    // RevisionID is a plain int, so every unresolved transaction takes part in the
                    // query.
                    int id = transaction.Entity.RevisionID;
                    if (!byRevision.ContainsKey(id))
                        byRevision[id] = new List<RepositoryTransaction>();
                    byRevision[id].Add(transaction);
                }
            }

            if (byRevision.Count > 0)
            {
                VaultConnection cn = transactions[0].Entity.Connection;
                foreach (ItemRevisionEntity entity in cn.FindIn<ItemRevisionEntity>(ItemRevisionEntity.Field.RevisionID, byRevision.Keys))
                {
                    // Each transaction sharing the revision id gets its own RepositoryRevision,
                    // bound to that transaction's item.
                    foreach (RepositoryTransaction transaction in byRevision[entity.RevisionID])
                        transaction._revision = new RepositoryRevision(entity, transaction.Item);
                }
            }

            // The output keeps input order and omits transactions whose revision was not found.
            List<RepositoryRevision> revisions = new List<RepositoryRevision>();
            foreach (RepositoryTransaction transaction in transactions)
            {
                if (transaction._revision != null)
                    revisions.Add(transaction._revision);
            }
            return revisions;
        }

        public static List<ActionEntity> GetActions(IList<RepositoryTransaction> transactions)
        {
            List<ActionEntity> actions = new List<ActionEntity>();
            // Returns early because the connection is taken from the first transaction.
            if (transactions.Count == 0)
                return actions;

            // The action table is small and fixed: one query serves every transaction.
            Dictionary<int, ActionEntity> byID = new Dictionary<int, ActionEntity>();
            foreach (ActionEntity action in GenericEntity<ActionEntity>.Create(transactions[0].Entity.Connection).FindAll())
                byID[action.ActionID] = action;

            foreach (RepositoryTransaction transaction in transactions)
            {
                // TryGetValue writes null into _action when the id is absent, which clears any
                // earlier action and leaves the transaction out of the result.
                byID.TryGetValue(transaction.Entity.ActionID, out transaction._action);
                if (transaction._action != null)
                    actions.Add(transaction._action);
            }
            return actions;
        }
    }
}
