/*
 * Runs a library file through a client's edit cycle. It fetches the file to a local path, checks
 * it out, submits a draft that keeps the checkout, then submits a revision through the submit
 * dialog, which the test fills in and accepts. The vault then holds revision 2 with the dialog's
 * comment and the local file's text.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Xunit;

namespace Seagull.Tests.Librarian
{
    [Collection("librarian")]
    public class ClientSupportTests
    {
        [Fact]
        public void ObtainEditSubmitWithCommentAddsRevision()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            {
                // Registers this database in the setting, so the parameterless Vault and the
                // client support find it.
                db.UseAsSetting();
                using (Vault vault = new Vault())
                    vault.Put("lib://batch.txt", LibraryDatabase.Data("one"));

                using (RepositoryClientSupport support = new RepositoryClientSupport())
                {
                    // Returns a local file holding the library content.
                    string local = support.GetFileSystemPath("lib://batch.txt", false, false, false);
                    Assert.Equal("one", File.ReadAllText(local));
                    Assert.True(support.CheckOutIfNeeded("lib://batch.txt"));
                    Assert.True(support.IsCheckedOut("lib://batch.txt"));

                    File.WriteAllText(local, "draft");
                    bool kept = false;
                    // A draft submit leaves the file checked out, which the ref flag reports as
                    // true.
                    Assert.True(support.Submit("lib://batch.txt", local, System.IntPtr.Zero, SubmitType.Draft, ref kept));
                    Assert.True(kept);
                    Assert.True(support.DraftExists("lib://batch.txt"));

                    File.WriteAllText(local, "two");
                    bool checkedOut = true;
                    bool submitted = false;
                    // RunSta runs the dialog code on an STA thread. WhenShown registers a script,
                    // run once the named form appears, that fills in and accepts the form.
                    Ui.RunSta(() =>
                    {
                        Ui.WhenShown<SubmitForm>("submit", form =>
                        {
                            form.Controls.Find("textBoxComments", true)[0].Text = "second run";
                            ((ComboBox)form.Controls.Find("comboNewState", true)[0]).SelectedIndex = 0;
                            form.AcceptButton.PerformClick();
                        });
                        // The revision submit clears the ref flag, ends the checkout and drops the
                        // draft.
                        submitted = support.Submit("lib://batch.txt", local, System.IntPtr.Zero, SubmitType.Revision, ref checkedOut);
                    });
                    Assert.True(submitted);
                    Assert.False(checkedOut);
                    Assert.False(support.DraftExists("lib://batch.txt"));
                }

                using (Vault vault = new Vault())
                {
                    VaultItem head = vault.Get("lib://batch.txt", VaultItem.Property.Revision, VaultItem.Property.Comment, VaultItem.Property.Bytes);
                    Assert.Equal(2, head.Revision);
                    Assert.Equal("second run", head.Comment);
                    Assert.Equal("two", Encoding.UTF8.GetString(head.FileData));
                }
            }
        }
    }
}
