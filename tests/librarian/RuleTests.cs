/*
 * Tests the vault's rules on a fresh database. These cover a lock held by another user, draft
 * handling, and rename, delete, undelete, rollback, publish and purge. Two tests need no database:
 * one parses the revision and transaction suffixes in library paths, and one checks file moving
 * and location settings stored in an XML file. Several tests change entities directly through a
 * VaultConnection, then check what the Vault does.
 */
using System.IO;
using System.Text;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.DataAccess;
using Seagull.Librarian.LocationSetup;
using Xunit;
using static Seagull.Tests.Librarian.LibraryDatabase;

namespace Seagull.Tests.Librarian
{
    [Collection("librarian")]
    public class RuleTests
    {
        [Fact]
        public void FileLockedByAnotherUserRefusesCheckInAndUndoCheckOut()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            using (Vault vault = new Vault(db.ConnectionString))
            {
                vault.Put("lib://a.txt", Data("1"));
                using (VaultConnection cn = new VaultConnection(db.ConnectionString))
                {
                    // The lock is given to another user by writing the entities directly,
                    // bypassing the Vault's own lock call.
                    UserEntity other = UserEntity.Create(cn);
                    other.DomainUserName = "OTHER\\someone";
                    other.Save();
                    // FindAll()[0] is the only item, the one just put.
                    ItemEntity item = ItemEntity.Create(cn).FindAll()[0];
                    item.LockUserID = other.UserID;
                    item.Save();
                }

                // The put is refused with LockedByAnotherUser, and Unlock and Lock also fail. The
                // lock owner and head revision 1 stay unchanged.
                VaultException put = Assert.Throws<VaultException>(() => vault.Put("lib://a.txt", Data("2")));
                Assert.Equal(VaultException.Code.LockedByAnotherUser, put.ExceptionCode);
                Assert.Throws<VaultException>(() => vault.Unlock("lib://a.txt"));
                Assert.Throws<VaultException>(() => vault.Lock("lib://a.txt"));
                Assert.Equal("OTHER\\someone", vault.Get("lib://a.txt", VaultItem.Property.LockedByUser).LockUser);
                Assert.Equal(1, vault.Get("lib://a.txt", VaultItem.Property.HeadRevision).HeadRevision);
            }
        }

        [Fact]
        public void DraftBecomesNextRevisionOrIsDroppedOnUndoCheckOut()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            using (Vault vault = new Vault(db.ConnectionString))
            {
                vault.Put("lib://a.txt", Data("1"));
                // The file is locked before EnableDraft, which returns the item's id.
                vault.Lock("lib://a.txt");
                int itemID = vault.EnableDraft("lib://a.txt");
                Assert.Equal(vault.Get("lib://a.txt", VaultItem.Property.ItemID).ItemID, itemID);
                Assert.True(vault.Get("lib://a.txt", VaultItem.Property.IsInDraft).IsInDraft);

                // Unlocking drops the draft.
                vault.Unlock("lib://a.txt");
                Assert.False(vault.Get("lib://a.txt", VaultItem.Property.IsInDraft).IsInDraft);

                vault.Lock("lib://a.txt");
                vault.EnableDraft("lib://a.txt");
                // A put while in draft becomes revision 2 and ends the draft.
                vault.Put("lib://a.txt", Data("2"));
                VaultItem head = vault.Get("lib://a.txt", VaultItem.Property.Revision, VaultItem.Property.IsInDraft, VaultItem.Property.Bytes);
                Assert.Equal(2, head.Revision);
                Assert.False(head.IsInDraft);
                Assert.Equal("2", Encoding.UTF8.GetString(head.FileData));
            }
        }

        [Fact]
        public void RenameDeleteUndeleteRollbackAndPublishedRevision()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            using (Vault vault = new Vault(db.ConnectionString))
            {
                vault.Put("lib://a.txt", Data("1"));
                VaultItem released = new VaultItem();
                // A put carrying only a state and no data marks the Released state.
                released.State = "Released";
                vault.Put("lib://a.txt", released);
                vault.Put("lib://a.txt", Data("2"));

                VaultItem published = new VaultItem();
                published.IsPublished = true;
                // The template asks for the published revision, and revision 1 is returned.
                Assert.Equal(1, vault.Get("lib://a.txt", new[] { VaultItem.Property.Revision }, published).Revision);

                vault.Rename("lib://a.txt", "lib://Old/b.txt", "moved");
                Assert.False(vault.Exists("lib://a.txt"));
                // A folder cannot be renamed into its own subfolder.
                Assert.Throws<VaultException>(() => vault.Rename("lib://Old", "lib://Old/Inner", null));

                vault.Delete("lib://Old/b.txt", null);
                // A deleted file is hidden unless IncludeDeleted is passed.
                Assert.Empty(vault.GetDirectoryListing("lib://Old", ListingFlags.None));
                Assert.Single(vault.GetDirectoryListing("lib://Old", ListingFlags.IncludeDeleted));
                vault.Undelete("lib://Old/b.txt", null);

                // "?r1" selects revision 1. The rollback stores its content as the new head, with
                // TransactionType.Rollback.
                vault.Rollback("lib://Old/b.txt?r1", "back", 0);
                VaultItem head = vault.Get("lib://Old/b.txt", VaultItem.Property.Revision, VaultItem.Property.Bytes, VaultItem.Property.TransactionType);
                // Head 3 means the state-only put, the rename, the delete and the undelete added
                // no revision: the revisions are 1, 2 and the rollback.
                Assert.Equal(3, head.Revision);
                Assert.Equal("1", Encoding.UTF8.GetString(head.FileData));
                Assert.Equal(TransactionType.Rollback, head.TransactionType);

                using (VaultConnection cn = new VaultConnection(db.ConnectionString))
                {
                    // The item checks still pass after all these operations. Purging the only file
                    // then leaves no blobs or revisions.
                    Assert.True(new Seagull.Librarian.Core.Diagnostics.TestItems().Run(cn));
                    vault.Purge("lib://Old/b.txt");
                    Assert.Empty(ItemBlobEntity.Create(cn).FindAll());
                    Assert.Empty(ItemRevisionEntity.Create(cn).FindAll());
                }
            }
        }

        [Fact]
        public void PathSuffixesSelectRevisionTransactionOrFailAsInvalidPath()
        {
            // The backslash becomes '/', and the slash before the suffix is dropped. "?r3" selects
            // revision 3.
            VString revision = new VString(@"lib://Dir\a.txt/?r3");
            Assert.Equal("lib://Dir/a.txt", revision.Item);
            Assert.Equal(VString.VStringOptionType.Revision, revision.OptionType);
            Assert.Equal(3, revision.Revision);
            // "?t12" selects transaction 12, and a bare "?4" is read as revision 4.
            Assert.Equal(12, new VString("lib://a.txt?t12").Transaction);
            Assert.Equal(4, new VString("lib://a.txt?4").Revision);
            Assert.Equal(VString.VStringItemType.Directory, new VString("lib://Dir").ItemType);
            // A suffix whose number does not parse fails with InvalidPath.
            Assert.Equal(VaultException.Code.InvalidPath, Assert.Throws<VaultException>(() => new VString("lib://a.txt?rx")).ExceptionCode);
        }

        [Fact]
        public void FileStrategyMovesAndCreatesWithoutTruncating()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "librarian-strategy")).FullName;
            string source = Path.Combine(dir, "a.xml"), destination = Path.Combine(dir, "b.xml");
            // The destination is deleted first so the move starts from a missing target.
            File.Delete(destination);
            File.WriteAllText(source, "settings");
            FileStrategy strategy = new FileStrategy("Pick", "Settings", "xml");
            Assert.True(strategy.Move(source, null, destination));
            Assert.False(strategy.Exists(source));
            // Create on an existing file succeeds and keeps its content.
            Assert.True(strategy.Create(destination));
            Assert.Equal("settings", File.ReadAllText(destination));
        }

        [Fact]
        public void LocationManagerKeepsChangedPathUntilReset()
        {
            string file = Path.Combine(Path.GetTempPath(), "librarian-locations.xml");
            File.Delete(file);
            LocationManager manager = new LocationManager(file);
            // InitSetting registers the default, and the setting counts as default until
            // SetLocation changes it.
            manager.InitSetting("Batch Maker", "Batch Files", "/data/default");
            Assert.True(manager.IsDefault("Batch Maker", "Batch Files"));
            manager.SetLocation("Batch Maker", "Batch Files", "/data/other");

            // A second manager on the same file sees the changed path, so SetLocation writes the
            // file.
            LocationManager reread = new LocationManager(file);
            reread.InitSetting("Batch Maker", "Batch Files", "/data/default");
            Assert.Equal("/data/other", reread.GetLocation("Batch Maker", "Batch Files"));
            Assert.False(reread.IsDefault("Batch Maker", "Batch Files"));
            // The reset is written too: a third manager on the file reads the default back.
            reread.ResetToDefault("Batch Maker", "Batch Files");
            Assert.Equal("/data/default", new LocationManager(file).GetLocation("Batch Maker", "Batch Files"));
            // A setting never registered gives null.
            Assert.Null(reread.GetLocation("Batch Maker", "Unknown"));
        }
    }
}
