/*
 * Runs the vault against a fresh library database through one revision cycle: add a file, lock it,
 * check in a second revision, then read back the head, the history, an older revision and the
 * directory listing. Each call goes through the same Vault, so every step sees the state the
 * previous steps left.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Xunit;

namespace Seagull.Tests.Librarian
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so this class and the other
    /// "librarian" classes do not overlap.
    /// </summary>
    [Collection("librarian")]
    public class VaultTests
    {
        /// <summary>
        /// Builds an unsaved revision whose content is the UTF-8 bytes of the text, with the given
        /// check-in comment.
        /// </summary>
        private static VaultItem Revision(string text, string comment)
        {
            VaultItem item = new VaultItem();
            item.FileData = Encoding.UTF8.GetBytes(text);
            item.Comment = comment;
            return item;
        }

        [Fact]
        public void AddCheckOutSubmitHistoryAndOlderRevision()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            using (Vault vault = new Vault(db.ConnectionString))
            {
                vault.Put("lib://Labels/shipping.txt", Revision("first", "added"));
                vault.Lock("lib://Labels/shipping.txt");
                Assert.True(vault.Get("lib://Labels/shipping.txt", VaultItem.Property.Locked).Locked);

                // The file is locked at this point, so this Put acts as the check-in: it creates
                // revision 2 and releases the lock, as the next asserts show.
                vault.Put("lib://Labels/shipping.txt", Revision("second", "new address"));

                VaultItem head = vault.Get("lib://Labels/shipping.txt", VaultItem.Property.Revision, VaultItem.Property.Locked, VaultItem.Property.Bytes);
                Assert.Equal(2, head.Revision);
                Assert.False(head.Locked);
                Assert.Equal("second", Encoding.UTF8.GetString(head.FileData));

                // History comes newest first: the check-in, then the check-out that Lock recorded,
                // then the original add.
                List<VaultItem> history = vault.GetHistory("lib://Labels/shipping.txt");
                Assert.Equal(new[] { TransactionType.CheckIn, TransactionType.CheckOut, TransactionType.Add },
                    history.ConvertAll(h => h.TransactionType).ToArray());
                Assert.Equal("new address", history[0].Comment);
                Assert.Equal(2, history[0].Revision);

                // The "?r1" suffix on the path addresses revision 1, so this reads the first
                // content even though the head is now revision 2.
                Assert.Equal("first", Encoding.UTF8.GetString(vault.Get("lib://Labels/shipping.txt?r1", VaultItem.Property.Bytes).FileData));

                // With the Decending flag the folder is listed before the file inside it.
                List<VaultItem> listing = vault.GetDirectoryListing("lib://", ListingFlags.Decending);
                Assert.Equal(new[] { "lib://Labels", "lib://Labels/shipping.txt" }, listing.ConvertAll(i => i.Path).ToArray());
            }
        }
    }
}
