/*
 * Drives the library's file dialog and folder browser in both local-folder and library mode, with
 * no user. Each test registers a script with Ui.WhenShown that selects an entry and presses the
 * accept button. It then opens the dialog inside Ui.RunSta and reads the chosen path once the call
 * returns. The save test nests a second script for the overwrite prompt, which appears during
 * accept.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Xunit;
using FileDialog = Seagull.Librarian.FileDialog;

namespace Seagull.Tests.Librarian
{
    [Collection("librarian")]
    public class DialogTests
    {
        /// <summary>
        /// Uses the parameterless Vault, so UseAsSetting must have been called first.
        /// </summary>
        private static void Add(string path, string text)
        {
            using (Vault vault = new Vault())
                vault.Put(path, LibraryDatabase.Data(text));
        }

        [Fact]
        public void OpenDialogPicksLocalFileAndLibraryFile()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            {
                db.UseAsSetting();
                Add("lib://Labels/shipping.txt", "label");
                // The temp folder has a fixed name and is reused, and local.txt is rewritten on
                // each run.
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "librarian-dialog")).FullName;
                File.WriteAllText(Path.Combine(dir, "local.txt"), "x");

                FileDialog local = new FileDialog { InitialDirectory = dir, CheckFileExists = true, ShowVault = true, Filter = "Text (*.txt)|*.txt" };
                Ui.RunSta(() =>
                {
                    Ui.WhenShown<FileDialogForm>("open-local", form =>
                    {
                        // In local mode the same list view shows the folder's files, and the entry
                        // is picked by its text.
                        form.VaultListView.Items.Cast<ListViewItem>().First(i => i.Text == "local.txt").Selected = true;
                        form.AcceptButton.PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, local.Open());
                });
                Assert.Equal(Path.Combine(dir, "local.txt"), local.FileName);

                FileDialog library = new FileDialog { InitialDirectory = "lib://Labels", CheckFileExists = true, ShowVault = true };
                Ui.RunSta(() =>
                {
                    Ui.WhenShown<FileDialogForm>("open-library", form =>
                    {
                        // The library folder lists only the one file put there.
                        Assert.Equal(new[] { "shipping.txt" }, form.VaultListView.AutoCompleteItemCollection);
                        form.VaultListView.Items[0].Selected = true;
                        form.AcceptButton.PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, library.Open());
                });
                Assert.Equal("lib://Labels/shipping.txt", library.FileName);
                // SelectedDirectory is the folder part of the chosen library path.
                Assert.Equal("lib://Labels", library.SelectedDirectory);
            }
        }

        [Fact]
        public void SaveDialogAsksBeforeReplacingLibraryFile()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            {
                db.UseAsSetting();
                Add("lib://Labels/shipping.txt", "label");

                // "shipping" plus DefaultExt "txt" names the file that already exists, so
                // OverwritePrompt brings up the prompt.
                FileDialog save = new FileDialog { InitialDirectory = "lib://Labels", ShowVault = true, OverwritePrompt = true, DefaultExt = "txt", FileName = "shipping" };
                Ui.RunSta(() =>
                {
                    Ui.WhenShown<FileDialogForm>("save-library", form =>
                    {
                        // The prompt script is registered before accept is pressed, because the
                        // prompt is shown while accept runs.
                        Ui.WhenShown<VaultOverwritePrompt>("save-overwrite", prompt =>
                            prompt.Controls.OfType<Button>().First(b => b.Text == "Save and Check &In").PerformClick());
                        form.AcceptButton.PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, save.Save());
                });
                Assert.Equal("lib://Labels/shipping.txt", save.FileName);
                Assert.Equal(VaultOverwritePrompt.VaultDialogResults.OverwriteAndCheckin, save.VaultOverwriteResult);
            }
        }

        [Fact]
        public void FolderBrowserReturnsLocalAndLibraryFolder()
        {
            using (LibraryDatabase db = new LibraryDatabase())
            {
                db.UseAsSetting();
                Add("lib://Labels/Archive/old.txt", "x");
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "librarian-folder")).FullName;

                FolderBrowser local = new FolderBrowser { StartingFolder = dir, ShowVault = true };
                Ui.RunSta(() =>
                {
                    // The folder browser is matched as a plain Form, and its accept button is
                    // pressed through IButtonControl.
                    Ui.WhenShown<Form>("folder-local", form => ((IButtonControl)form.AcceptButton).PerformClick());
                    Assert.Equal(DialogResult.OK, local.ShowDialog());
                });
                // The trailing '/' is trimmed before comparing, because the returned local path
                // may end with one.
                Assert.Equal(dir, local.SelectedPath.TrimEnd('/'));

                FolderBrowser library = new FolderBrowser { StartingFolder = "lib://Labels/Archive", ShowVault = true };
                Ui.RunSta(() =>
                {
                    Ui.WhenShown<Form>("folder-library", form => ((IButtonControl)form.AcceptButton).PerformClick());
                    Assert.Equal(DialogResult.OK, library.ShowDialog());
                });
                Assert.Equal("lib://Labels/Archive", library.SelectedPath);
            }
        }
    }
}
