/*
 * Batch diagnostic that loads every item and runs five integrity tests on each through the
 * inherited RunTest. The head revision and last transaction are each fetched once per item and
 * shared by the two tests that need them. A null ID, or an ID with no row, is passed on as null,
 * and those tests then fail instead of throwing.
 */
using System.Collections.Generic;
using Seagull.Librarian.Core.DataAccess;
using Seagull.Framework.Utility;

namespace Seagull.Librarian.Core.Diagnostics
{
    internal class TestItems : BatchTest
    {
        #region Public Methods

        /// <summary>
        /// An empty extent's FindAll with no filter field returns all items.
        /// </summary>
        protected override void OnRun()
        {
            // Create extent

            ItemEntity extent = GenericEntity<ItemEntity>.Create(_cn);

            // Get collection

            List<ItemEntity> itemList = extent.FindAll();

            // Run item tests

            foreach (ItemEntity item in itemList)
            {
                // Test 1

                ITestable test1 = new ItemHasLocation(item);

                // Tests run one after another, so a failure in one test does not skip the others
                // for the same item.
                RunTest(test1);

                // Get head revision

                ItemRevisionEntity headRevision = null;

                // The ID is checked for null before the cast, since casting a null nullable int
                // would throw.
                if (item.HeadRevisionID != null)
                {
                    headRevision = GenericEntity<ItemRevisionEntity>.FindByID(_cn,
                            (int)item.HeadRevisionID);
                }

                // Test 2

                ITestable test2 = new ItemHasValidHeadRevision(item, headRevision);

                // The same headRevision object is handed to tests 2 and 3, which saves a second
                // lookup.
                RunTest(test2);

                // Test 3

                ITestable test3 = new ItemHasValidRevisionSequence(item, headRevision);

                RunTest(test3);

                // Get last transaction

                ItemTransactionEntity lastTransaction = null;

                // The same null guard as for the head revision keeps the cast from throwing on
                // items with no transactions.
                if (item.LastTransactionID != null)
                {
                    lastTransaction = GenericEntity<ItemTransactionEntity>.FindByID(_cn,
                            (int)item.LastTransactionID);
                }

                // Test 4

                ITestable test4 = new ItemHasValidLastTransaction(item, lastTransaction);

                // Tests 4 and 5 share lastTransaction, just as tests 2 and 3 share the head
                // revision.
                RunTest(test4);

                // Test 5

                ITestable test5 = new ItemHasValidTransactionSequence(item, lastTransaction);

                RunTest(test5);
            }
        }

        #endregion
    }
}
