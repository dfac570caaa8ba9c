/*
 * Diagnostic test that passes when the item's NodeID resolves to a file node on the item's own
 * connection. GetParameters reports the ItemID, which identifies the item when the test fails.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.Diagnostics
{
    internal class ItemHasLocation : ITestable
    {
        #region Fields

        private ItemEntity _entity;

        #endregion

        #region Constructors

        public ItemHasLocation(ItemEntity entity)
        {
            _entity = entity;
        }

        #endregion

        #region ITestable Members

        public bool Run()
        {
            // A null result from FindByID means no node has that ID, and the test fails.
            FileNodeEntity node = GenericEntity<FileNodeEntity>.FindByID(
                    _entity.Connection, _entity.NodeID);

            return node != null;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters["ItemID"] = _entity.ItemID;

            return parameters;
        }

        #endregion
    }
}
