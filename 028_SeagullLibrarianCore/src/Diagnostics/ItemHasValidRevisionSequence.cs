/*
 * Diagnostic test that walks an item's revision chain from the head revision down to the first
 * revision. It follows ParentRevisionID links one revision at a time. At each step it checks that
 * only revision number 1 lacks a parent and that each parent's number is exactly one less. Run
 * fails on a missing head or on the first broken link. It succeeds once revision 1 is reached with
 * no parent.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.Diagnostics
{
    internal class ItemHasValidRevisionSequence : ITestable
    {
        #region Fields
                
        private ItemEntity _item;
        private ItemRevisionEntity _headRevision;

        #endregion

        #region Constructors

        public ItemHasValidRevisionSequence(ItemEntity item,
                ItemRevisionEntity headRevision)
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
                return false;
            }

            // Walk down to base revision, checking each time

            ItemRevisionEntity nextRevision = _headRevision;

            // The loop ends only when a parent lookup yields null. The checks below allow that
            // only at revision 1.
            while (nextRevision != null)
            {
                // Get parent

                ItemRevisionEntity parentRevision = null;

                // A null ParentRevisionID marks the end of the chain. A non-null ID that matches
                // no row also leaves parentRevision null.
                if (nextRevision.ParentRevisionID != null)
                {
                    parentRevision = GenericEntity<ItemRevisionEntity>.FindByID(
                            nextRevision.Connection, (int)nextRevision.ParentRevisionID);
                }

                // Revision 1 must not have the parent

                if ((parentRevision == null) != (nextRevision.RevisionNumber == 1))
                {
                    return false;
                }

                // Test

                if (parentRevision != null &&
                        parentRevision.RevisionNumber != nextRevision.RevisionNumber - 1)
                {
                    return false;
                }

                // Next

                nextRevision = parentRevision;
            }

            // Reached only after revision 1 with no parent, so the whole chain numbers from 1 up
            // to the head.
            return true;
        }

        /// <summary>
        /// Same ID pair as the head revision test, so a failure names the item and its stored head.
        /// </summary>
        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Set parameters

            parameters["ItemID"] = _item.ItemID;
            parameters["HeadRevisionID"] = _item.HeadRevisionID;

            return parameters;
        }

        #endregion
    }
}
