/*
 * Diagnostic test that checks an item's recorded last transaction. The transaction must exist and
 * must match the item's ID, NodeID and StateID. No other transaction may name it as parent. Run
 * applies these checks in that order and returns false at the first mismatch. GetParameters
 * reports the item and its stored LastTransactionID.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.Diagnostics
{
    internal class ItemHasValidLastTransaction : ITestable
    {
        #region Fields

        private ItemEntity _item;
        private ItemTransactionEntity _lastTransaction;

        #endregion

        #region Constructors

        public ItemHasValidLastTransaction(ItemEntity item, ItemTransactionEntity lastTransaction)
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
                // TestItems passes null when LastTransactionID is null or the lookup found no row.
                return false;
            }

            // Must have the same identity

            if (_lastTransaction.ItemID != _item.ItemID)
            {
                return false;
            }

            // Must have the same node

            if (_lastTransaction.NodeID != _item.NodeID)
            {
                // The latest transaction must record the same node the item is at now.
                return false;
            }

            // Must have the same state

            if (_lastTransaction.StateID != _item.StateID)
            {
                // The latest transaction must record the item's current state.
                return false;
            }

            // Must not be referenced by a parent

            ItemTransactionEntity extent = GenericEntity<ItemTransactionEntity>.Create(_item.Connection);

            // Query by example: a blank entity with only ParentTransactionID set makes FindAll
            // return the children of the last transaction.
            extent.ParentTransactionID = _lastTransaction.TransactionID;

            List<ItemTransactionEntity> list = extent.FindAll(ItemTransactionEntity.Field.ParentTransactionID);

            // Any child means a newer transaction exists, so the recorded one is not really the
            // last.
            if (list.Count != 0)
            {
                return false;
            }

            return true;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Set parameters

            parameters["ItemID"] = _item.ItemID;
            // This is the item's stored ID, so it is reported even when the transaction row was
            // missing.
            parameters["LastTransactionID"] = _item.LastTransactionID;

            return parameters;
        }

        #endregion
    }
}
