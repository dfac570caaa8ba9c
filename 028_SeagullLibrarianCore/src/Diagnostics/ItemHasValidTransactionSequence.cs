/*
 * Diagnostic test that walks an item's transaction chain from its last transaction down to the
 * first. It follows ParentTransactionID links one step at a time. It requires that only
 * transaction number 1 has no parent and that each parent's number is one less than its child's.
 * Run fails on a missing last transaction or the first bad link. It passes when the walk ends
 * cleanly at transaction 1.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.Diagnostics
{
    internal class ItemHasValidTransactionSequence : ITestable
    {
        #region Fields

        private ItemEntity _item;
        private ItemTransactionEntity _lastTransaction;

        #endregion

        #region Constructors

        public ItemHasValidTransactionSequence(ItemEntity item,
                ItemTransactionEntity lastTransaction)
        {
            _item = item;

            _lastTransaction = lastTransaction;
        }

        #endregion

        #region ITestable Members

        public bool Run()
        {
            // Must have last transaction

            if (_lastTransaction == null)
            {
                return false;
            }

            // Walk down to base transaction, checking each time

            ItemTransactionEntity nextTransaction = _lastTransaction;

            // Each pass loads one parent row, so a chain of n transactions costs n - 1 lookups.
            while (nextTransaction != null)
            {
                // Get parent

                ItemTransactionEntity parentTransaction = null;

                // A null ParentTransactionID ends the walk. An ID with no matching row also leaves
                // the parent null, which then counts as a missing parent.
                if (nextTransaction.ParentTransactionID != null)
                {
                    parentTransaction = GenericEntity<ItemTransactionEntity>.FindByID(
                            nextTransaction.Connection, (int)nextTransaction.ParentTransactionID);
                }

                // Transaction 1 must not have the parent

                if ((parentTransaction == null) != (nextTransaction.TransactionNumber == 1))
                {
                    return false;
                }

                // Test

                if (parentTransaction != null &&
                        parentTransaction.TransactionNumber != nextTransaction.TransactionNumber - 1)
                {
                    return false;
                }

                // Next

                nextTransaction = parentTransaction;
            }

            // Reached only when the walk stops at transaction 1 with no parent.
            return true;
        }

        /// <summary>
        /// Reports the item ID and its stored LastTransactionID, so a failure can be traced to the
        /// item.
        /// </summary>
        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Set parameters

            parameters["ItemID"] = _item.ItemID;
            parameters["LastTransactionID"] = _item.LastTransactionID;

            return parameters;
        }

        #endregion
    }
}
