/*
 * Checks library rules inside a running App, so the library database and the registry setting
 * exist and a parameterless Vault opens that library. One test follows DataManager's refresh
 * changes for a folder as its files are added, changed, purged and its folder is moved away. The
 * other checks that a rollback without a state keeps the file's current state.
 */
using System.Linq;
using System.Text;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Refresh;
using Xunit;

namespace Seagull.Tests.LibraryApp
{
    [Collection("librarian")]
    public class RuleTests
    {
        /// <summary>
        /// Puts the text as a new revision with no comment.
        /// </summary>
        private static void Put(Vault vault, string path, string text)
        {
            VaultItem item = new VaultItem();
            item.FileData = Encoding.UTF8.GetBytes(text);
            vault.Put(path, item);
        }

        [Fact]
        public void DataManagerReportsAddedChangedAndRemovedFilesAndAGoneFolder()
        {
            App.Run(new[] { "lib://Labels/a.txt", "lib://Labels/b.txt" }, app =>
            {
                using (Vault vault = new Vault())
                {
                    DataManager data = new DataManager(vault);
                    data.SetFilesPath("lib://Labels");
                    // The first refresh reports both seeded files as Added. The second finds
                    // nothing new, so each refresh reports only changes since the previous one.
                    Assert.Equal(2, data.Refresh(ItemType.File).Items.Count(i => i.ChangeType == ChangeType.Added));
                    Assert.Empty(data.Refresh(ItemType.File).Items);

                    Put(vault, "lib://Labels/a.txt", "two");
                    vault.Purge("lib://Labels/b.txt");
                    Put(vault, "lib://Labels/c.txt", "new");
                    RefreshChange<VaultItem> change = data.Refresh(ItemType.File);
                    // The change lines are sorted as strings, so the order in which Refresh lists
                    // them does not matter.
                    Assert.Equal(new[] { "Added lib://Labels/c.txt", "Deleted lib://Labels/b.txt", "Modified lib://Labels/a.txt" },
                        change.Items.Select(i => i.ChangeType + " " + i.Data.Path).OrderBy(s => s).ToArray());
                    Assert.Equal(2, data.GetVaultItem("lib://Labels/a.txt").Revision);

                    // Once the watched folder is renamed away, the refresh reports the change as a
                    // whole as Deleted, and the item is no longer known.
                    vault.Rename("lib://Labels", "lib://Moved", null);
                    Assert.Equal(ChangeType.Deleted, data.Refresh(ItemType.File).ChangeType);
                    Assert.Null(data.GetVaultItem("lib://Labels/a.txt"));
                }
            });
        }

        [Fact]
        public void RollbackWithoutStateKeepsTheFilesState()
        {
            App.Run(new[] { "lib://a.txt" }, app =>
            {
                using (Vault vault = new Vault())
                {
                    // These items carry only a State and no file data.
                    VaultItem released = new VaultItem();
                    released.State = "Released";
                    vault.Put("lib://a.txt", released);
                    Put(vault, "lib://a.txt", "two");
                    released = new VaultItem();
                    released.State = "Released";
                    vault.Put("lib://a.txt", released);

                    // The asserted revision 3 counts the seeded revision, "two" and the rollback,
                    // so the state-only puts are expected to add no revision. The null state keeps
                    // "Released" instead of revision 1's state.
                    vault.Rollback("lib://a.txt?r1", "back", null);
                    VaultItem head = vault.Get("lib://a.txt", VaultItem.Property.Revision, VaultItem.Property.State);
                    Assert.Equal(3, head.Revision);
                    Assert.Equal("Released", head.State);
                }
            });
        }
    }
}
