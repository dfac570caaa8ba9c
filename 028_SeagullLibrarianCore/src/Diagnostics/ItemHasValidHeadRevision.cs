/*
 * Diagnostic test that checks the revision recorded as an item's head. The revision must exist,
 * must belong to the item, and must have no child revisions. Run applies these checks in that
 * order and returns false at the first failure. GetParameters reports the item and its stored head
 * revision ID.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.Diagnostics
{
    internal class ItemHasValidHeadRevision : ITestable
    {
        #region Fields
                             
        private ItemEntity _item;
        private ItemRevisionEntity _headRevision;

        #endregion

        #region Constructors

        public ItemHasValidHeadRevision(ItemEntity item, ItemRevisionEntity headRevision)
        {
            _item = item;

            _headRevision = headRevision;
        }

        #endregion

        #region ITestable Members

        public bool Run()
        {
            // Must have head revision

            if (_headRevision == null)
            {
                // TestItems passes null when HeadRevisionID is null or when the lookup finds no
                // row.
                return false;
            }

            // Must have the same identity

            if (_headRevision.ItemID != _item.ItemID)
            {
                return false;
            }

            // Must not be referenced by a parent

            ItemRevisionEntity extent = GenericEntity<ItemRevisionEntity>.Create(_item.Connection);

            // Query by example: the blank entity carries only this ParentRevisionID. FindAll
            // filtered on that field then returns every revision whose parent is the head.
            extent.ParentRevisionID = _headRevision.RevisionID;

            List<ItemRevisionEntity> list = extent.FindAll(ItemRevisionEntity.Field.ParentRevisionID);

            // A revision that names the head as its parent means the head is not the newest
            // revision.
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
            // This reports the ID stored on the item, not on the loaded revision, so it is still
            // shown when the revision could not be found.
            parameters["HeadRevisionID"] = _item.HeadRevisionID;

            return parameters;
        }

        #endregion
    }
}
