/*
 * Tests library maintenance. The item check passes on a normal chain of three revisions and
 * reports exactly one named failure once revision 3's parent is pointed at revision 1. The purge
 * leaves the library empty. The revisions are written through a Vault, and the checks then run on
 * a separate connection to the same database.
 */
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.DataAccess;
using Seagull.Librarian.Core.Diagnostics;
using Xunit;
using static Seagull.Tests.Librarian.LibraryDatabase;

namespace Seagull.Tests.Librarian
{
    [Collection("librarian")]
    public class DiagnosticsTests
    {
        [Fact]
        public void TestItemsReportsBrokenRevisionChain()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            {
                using (Vault vault = new Vault(db.ConnectionString))
                {
                    vault.Put("lib://a.txt", Data("1"));
                    vault.Put("lib://a.txt", Data("2"));
                    vault.Put("lib://a.txt", Data("3"));
                }

                using (VaultConnection cn = new VaultConnection(db.ConnectionString))
                {
                    TestItems test = new TestItems();
                    // Three puts give revisions 1, 2 and 3, each with the previous one as parent,
                    // so every check passes.
                    Assert.True(test.Run(cn));

                    // Revision 3 now points at revision 1: the chain skips a number.
                    ItemRevisionEntity third = ItemRevisionEntity.Create(cn);
                    // Finding by revision number alone is enough here because the database holds a
                    // single item.
                    third.RevisionNumber = 3;
                    third.Find(ItemRevisionEntity.Field.RevisionNumber);
                    ItemRevisionEntity first = ItemRevisionEntity.Create(cn);
                    first.RevisionNumber = 1;
                    first.Find(ItemRevisionEntity.Field.RevisionNumber);
                    third.ParentRevisionID = first.RevisionID;
                    third.Save();

                    Assert.False(test.Run(cn));
                    // The failure is keyed by the name of the check that failed.
                    Assert.Equal("ItemHasValidRevisionSequence", Assert.Single(test.Failures).Key);
                }
            }
        }

        [Fact]
        public void EntityJanitorPurgeEmptiesTheLibrary()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            {
                using (Vault vault = new Vault(db.ConnectionString))
                {
                    vault.Put("lib://d/b.txt", Data("x"));
                }
                using (VaultConnection cn = new VaultConnection(db.ConnectionString))
                {
                    // One stored file makes the vault non-empty before the purge.
                    Assert.False(EntityJanitor.IsVaultEmpty(cn));
                    EntityJanitor.Purge(cn);
                    Assert.True(EntityJanitor.IsVaultEmpty(cn));
                }
            }
        }
    }
}
