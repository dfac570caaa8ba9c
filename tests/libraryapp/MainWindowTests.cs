using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Seagull.Librarian.Core;
using XtremeReportControl;
using Xunit;

namespace Seagull.Tests.LibraryApp
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel, so no two of
    /// these app runs overlap.
    /// </summary>
    [Collection("librarian")]
    public class MainWindowTests
    {
        [Fact]
        public void StartsOnLibraryAndAddsTwoFiles()
        {
            App.Run(new[] { "lib://Labels/shipping.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                Assert.Equal(new[] { "shipping.txt" }, app.FileNames);

                // Both files are written into app.LocalDir and then picked together, so one Add
                // command brings in two files under a single submitted comment.
                File.WriteAllText(Path.Combine(app.LocalDir, "a.txt"), "a");
                File.WriteAllText(Path.Combine(app.LocalDir, "b.txt"), "b");
                App.PickFiles(app.LocalDir, "a.txt", "b.txt");
                App.Submit("two new files");
                app.FileCommand("fileMenu_Add");
                App.Shot("added");

                // The expected list is in name order: the new a.txt and b.txt come before the
                // seeded shipping.txt.
                Assert.Equal(new[] { "a.txt", "b.txt", "shipping.txt" }, app.FileNames);
                app.Select(app.Files, app.FileRow("b.txt"));
                // The history of b.txt has exactly one row, and its preview is the comment
                // submitted for the whole Add, so each added file carries that comment.
                Assert.Equal("two new files", app.Rows(app.History).Single().Record.PreviewText);
            });
        }
    
        [Fact]
        public void ChecksOutAndInWithComment()
        {
            App.Run(new[] { "lib://Labels/shipping.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("shipping.txt"));
                string local = Path.Combine(app.LocalDir, "shipping.txt");
                // The local copy is deleted first, so the content check after check-out can only
                // pass if the command wrote the file anew.
                File.Delete(local);
                App.PickFiles(app.LocalDir);
                app.FileCommand("fileMenu_CheckOut");
                // Check-out writes revision 1's content, "r1 " plus the library path, into the
                // local folder.
                Assert.Equal("r1 lib://Labels/shipping.txt", File.ReadAllText(local));
                App.Shot("checked-out");
                // The first cell's tooltip marks a checked-out file; after check-in it is back to
                // empty.
                Assert.StartsWith("Checked out by", app.FileRow("shipping.txt").Record[0].Tooltip);

                File.WriteAllText(local, "new address");
                // The edited local file is picked and checked in with the comment "new address",
                // which makes revision 2.
                App.PickFiles(app.LocalDir, "shipping.txt");
                App.Submit("new address");
                app.FileCommand("fileMenu_CheckIn");
                App.Shot("checked-in");

                ReportRow row = app.FileRow("shipping.txt");
                // Column 1 of a file row holds the latest revision number: 1 before the check-in,
                // 2 after it.
                Assert.Equal("2", App.Cell(row, 1));
                Assert.Equal("", row.Record[0].Tooltip);
                // History rows come newest first, so First is the check-in, and column 1 names the
                // action.
                ReportRow newest = app.Rows(app.History).First();
                Assert.Equal("CheckIn", App.Cell(newest, 1));
                Assert.Equal("new address", newest.Record.PreviewText);
            });
        }

        [Fact]
        public void RenameRefusesEmptyNameThenRenames()
        {
            App.Run(new[] { "lib://Labels/a.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("a.txt"));
                string warning = null;
                // The handler is registered before the command, so the warning box shown when the
                // blank name is committed is recorded by its caption and closed, and the test can
                // go on.
                App.When<Form>(f => f.GetType().Name.Contains("MessageBox"), box =>
                {
                    warning = box.Text;
                    box.Close();
                });
                app.FileCommand("fileMenu_Rename");
                // A name of only spaces counts as empty. It must bring up the warning and leave
                // the file named a.txt.
                app.Files.Editor.Text = "  ";
                app.Files.EndEdit(true);
                // Pump(300) gives the window time to handle the ended edit and to show and close
                // the box before the asserts run.
                app.Pump(300);
                Assert.Equal("Librarian", warning);
                Assert.Equal(new[] { "a.txt" }, app.FileNames);

                app.FileCommand("fileMenu_Rename");
                app.Files.Editor.Text = "c.txt";
                app.Files.EndEdit(true);
                app.Pump(300);
                App.Shot("renamed");
                Assert.Equal(new[] { "c.txt" }, app.FileNames);
                Assert.Equal("Rename", App.Cell(app.Rows(app.History).First(), 1));
                // The rename is also checked in the store: the new path exists and the old one is
                // gone.
                Assert.True(app.Form.Interface.Exists("lib://Labels/c.txt"));
                Assert.False(app.Form.Interface.Exists("lib://Labels/a.txt"));
            });
        }

        [Fact]
        public void DeletesAndUndeletes()
        {
            App.Run(new[] { "lib://Labels/b.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("b.txt"));
                // The first cell's icon is kept so that deletion shows as an icon change and
                // undeletion as a return to the same value.
                int plain = app.FileRow("b.txt").Record[0].Icon;
                app.FileCommand("fileMenu_Delete");
                App.Shot("deleted");
                Assert.NotEqual(plain, app.FileRow("b.txt").Record[0].Icon);
                Assert.Equal("Delete", App.Cell(app.Rows(app.History).First(), 1));

                app.FileCommand("fileMenu_Undelete");
                Assert.Equal(plain, app.FileRow("b.txt").Record[0].Icon);
                Assert.Equal("Undelete", App.Cell(app.Rows(app.History).First(), 1));
                // IsDeleted is read back from the store, asking only for that property.
                Assert.False(app.Form.Interface.Get("lib://Labels/b.txt", VaultItem.Property.IsDeleted).IsDeleted);
            });
        }

        [Fact]
        public void ChangesState()
        {
            App.Run(new[] { "lib://Labels/shipping.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("shipping.txt"));
                Assert.Equal("In Progress", App.Cell(app.FileRow("shipping.txt"), 3));
                App.Submit("ready", "Released");
                app.FileCommand("fileMenu_ChangeState");
                App.Shot("state-changed");
                Assert.Equal("Released", App.Cell(app.FileRow("shipping.txt"), 3));
                Assert.Equal("ChangeState", App.Cell(app.Rows(app.History).First(), 1));
            });
        }

        [Fact]
        public void HistoryRollsBackToOlderRevision()
        {
            App.Run(new[] { "lib://Labels/shipping.txt" }, app =>
            {
                VaultItem second = new VaultItem();
                second.FileData = Encoding.UTF8.GetBytes("r2");
                second.Comment = "second";
                // A second revision is put straight into the store before the folder opens, so the
                // history shows two revisions without any UI step.
                app.Form.Interface.Put("lib://Labels/shipping.txt", second);
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("shipping.txt"));
                // Column 3 of a history row is its revision number, listed newest first: 2, then
                // 1.
                Assert.Equal(new[] { "2", "1" }, app.Rows(app.History).Select(r => App.Cell(r, 3)).ToArray());

                // Last is the oldest row, revision 1, which is the one rolled back to.
                app.Select(app.History, app.Rows(app.History).Last());
                App.Submit("back to the first");
                app.HistoryCommand("historyMenu_Rollback");
                App.Shot("rolled-back");

                ReportRow newest = app.Rows(app.History).First();
                Assert.Equal("Rollback", App.Cell(newest, 1));
                // Rollback keeps revision 2 and adds revision 3 with revision 1's content. The
                // history and the file row therefore show 3, and the stored bytes are r1's text.
                Assert.Equal("3", App.Cell(newest, 3));
                Assert.Equal("3", App.Cell(app.FileRow("shipping.txt"), 1));
                Assert.Equal("r1 lib://Labels/shipping.txt", Encoding.UTF8.GetString(app.Form.Interface.Get("lib://Labels/shipping.txt", VaultItem.Property.Bytes).FileData));
            });
        }
    
        [Fact]
        public void UndoesCheckOutAndAddsComment()
        {
            App.Run(new[] { "lib://Labels/a.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("a.txt"));
                App.PickFiles(app.LocalDir);
                app.FileCommand("fileMenu_CheckOut");
                // The undo comes right after check-out, with no edit, and it must clear the
                // tooltip that check-out set.
                app.FileCommand("fileMenu_UndoCheckOut");
                Assert.Equal("", app.FileRow("a.txt").Record[0].Tooltip);
                Assert.Equal("UndoCheckOut", App.Cell(app.Rows(app.History).First(), 1));

                App.Submit("a remark");
                // AddComment on the file puts a new history row at the top, and its preview is the
                // submitted remark.
                app.FileCommand("fileMenu_AddComment");
                Assert.Equal("a remark", app.Rows(app.History).First().Record.PreviewText);
            });
        }

        [Fact]
        public void CopiesAndMovesBetweenFoldersAndPurges()
        {
            App.Run(new[] { "lib://Labels/a.txt", "lib://Labels/b.txt", "lib://Other/x.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("a.txt"));
                app.FileCommand("editMenu_Copy");
                app.OpenFolder("lib://Other");
                // Copy leaves a.txt in Labels; after the paste, Other lists a.txt next to its own
                // x.txt.
                app.FileCommand("editMenu_Paste");
                Assert.Equal(new[] { "a.txt", "x.txt" }, app.FileNames);

                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("b.txt"));
                // Cut then paste moves b.txt: Other gains it, and Labels is left with only a.txt.
                app.FileCommand("editMenu_Cut");
                app.OpenFolder("lib://Other");
                app.FileCommand("editMenu_Paste");
                Assert.Equal(new[] { "a.txt", "b.txt", "x.txt" }, app.FileNames);
                app.OpenFolder("lib://Labels");
                Assert.Equal(new[] { "a.txt" }, app.FileNames);

                app.OpenFolder("lib://Other");
                app.Select(app.Files, app.FileRow("x.txt"));
                // The file is deleted before it is purged. After the purge it is gone from the
                // list and from the store.
                app.FileCommand("fileMenu_Delete");
                app.FileCommand("fileMenu_Purge");
                Assert.Equal(new[] { "a.txt", "b.txt" }, app.FileNames);
                Assert.False(app.Form.Interface.Exists("lib://Other/x.txt"));
            });
        }

        [Fact]
        public void HistoryCommentsChangesStateAndGetsRevision()
        {
            App.Run(new[] { "lib://Labels/a.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("a.txt"));
                // With no history row focused, GetRevision writes nothing into the local folder.
                app.History.FocusedRow = null;
                app.HistoryCommand("historyMenu_GetRevision");
                Assert.False(File.Exists(Path.Combine(app.LocalDir, "a.txt")));
                app.Select(app.History, app.Rows(app.History).Single());
                App.Submit("history remark");
                app.HistoryCommand("historyMenu_AddComment");
                Assert.Equal("history remark", app.Rows(app.History).First().Record.PreviewText);

                app.Select(app.History, app.Rows(app.History).First());
                App.Submit("edited remark");
                app.HistoryCommand("historyMenu_EditComment");
                // EditComment changes the newest row's comment in place: there are still two rows,
                // with the edited one above the seeded "first".
                Assert.Equal(new[] { "edited remark", "first" }, app.Rows(app.History).Select(r => r.Record.PreviewText).ToArray());

                app.Select(app.History, app.Rows(app.History).First());
                App.Submit("released", "Released");
                app.HistoryCommand("historyMenu_ChangeState");
                // A state change made from the newest history row also shows in column 3 of the
                // file row.
                Assert.Equal("Released", App.Cell(app.FileRow("a.txt"), 3));

                app.Select(app.History, app.Rows(app.History).First());
                App.PickFiles(app.LocalDir);
                app.HistoryCommand("historyMenu_GetRevision");
                // With a history row selected, GetRevision writes that revision's content, here
                // revision 1's text.
                Assert.Equal("r1 lib://Labels/a.txt", File.ReadAllText(Path.Combine(app.LocalDir, "a.txt")));
            });
        }

        [Fact]
        public void HistoryOpensTheSelectedRevision()
        {
            App.Run(new[] { "lib://Labels/notes.txt" }, app =>
            {
                // AddRevision gives notes.txt a revision 2, so the last history row is revision 1.
                app.AddRevision("lib://Labels/notes.txt", "r2");
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("notes.txt"));
                string folder = Path.Combine(Path.GetTempPath(), "Librarian");
                // Files already in the temp Librarian folder are listed first, so that Except
                // leaves the single notes_*.txt file opened by this command.
                string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder, "notes_*.txt") : new string[0];
                app.Select(app.History, app.Rows(app.History).Last());
                app.HistoryCommand("historyMenu_Open");
                string opened = Directory.GetFiles(folder, "notes_*.txt").Except(before).Single();
                // The opened file holds revision 1's text, not the newest revision's.
                Assert.Equal("r1 lib://Labels/notes.txt", File.ReadAllText(opened));
            });
        }

        [Fact]
        public void HistoryChangesStateOfTheSelectedRevisionOnly()
        {
            App.Run(new[] { "lib://Labels/shipping.txt" }, app =>
            {
                app.AddRevision("lib://Labels/shipping.txt", "r2");
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("shipping.txt"));
                app.Select(app.History, app.Rows(app.History).Last());
                App.Submit("first released", "Released");
                app.HistoryCommand("historyMenu_ChangeState");
                App.Shot("revision-state-changed");
                // The ?r1 and ?r2 suffixes address single revisions in the store. Only r1 changes
                // state, and the file row still shows the newest revision's In Progress.
                Assert.Equal("Released", app.Form.Interface.Get("lib://Labels/shipping.txt?r1", VaultItem.Property.State).State);
                Assert.Equal("In Progress", app.Form.Interface.Get("lib://Labels/shipping.txt?r2", VaultItem.Property.State).State);
                Assert.Equal("In Progress", App.Cell(app.FileRow("shipping.txt"), 3));
            });
        }

        [Fact]
        public void PropertiesShowTheRevisionUnderItsOwnName()
        {
            App.Run(new[] { "lib://Labels/tag.txt" }, app =>
            {
                app.AddRevision("lib://Labels/tag.txt", "r2");
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("tag.txt"));
                string[] fromFiles = null, fromHistory = null;
                // Each handler reads the property window's rows and then closes the window; one
                // handler is set up before each of the two commands.
                App.When<Form>(f => f.GetType().Name == "PropertyForm", form => { fromFiles = PropertyRows(form); form.Close(); });
                app.FileCommand("fileMenu_Properties");
                app.Select(app.History, app.Rows(app.History).First());
                App.When<Form>(f => f.GetType().Name == "PropertyForm", form => { fromHistory = PropertyRows(form); form.Close(); });
                app.HistoryCommand("historyMenu_Properties");
                foreach (string[] rows in new[] { fromFiles, fromHistory })
                {
                    // Both windows list Revision = 2, the newest revision, and neither has a
                    // RepositoryPath or UserFullName row.
                    Assert.Contains("Revision = 2", rows);
                    Assert.DoesNotContain(rows, r => r.StartsWith("RepositoryPath") || r.StartsWith("UserFullName"));
                }
            });
        }

        private static string[] PropertyRows(Form form)
        {
            // Each row becomes "name = value", built from the item text and its second column.
            // Single requires the form to hold exactly one ListView and throws otherwise.
            return form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text + " = " + i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void GetsFileWithoutExtensionAfterOneWithExtension()
        {
            App.Run(new[] { "lib://Labels/a.btw", "lib://Labels/README" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("a.btw"));
                App.PickFiles(app.LocalDir);
                app.FileCommand("fileMenu_GetFile");
                app.Select(app.Files, app.FileRow("README"));
                App.PickFiles(app.LocalDir);
                app.FileCommand("fileMenu_GetFile");
                // Ordinal order compares character codes, so README sorts before a.btw because 'R'
                // is below 'a'. The folder must hold exactly these two names, so each get wrote
                // its own file and nothing else.
                Assert.Equal(new[] { "README", "a.btw" }, Directory.GetFiles(app.LocalDir).Select(Path.GetFileName).OrderBy(n => n, System.StringComparer.Ordinal).ToArray());
                Assert.Equal("r1 lib://Labels/README", File.ReadAllText(Path.Combine(app.LocalDir, "README")));
            });
        }

        [Fact]
        public void GetsFileWhenTheDialogsLastFolderIsGone()
        {
            // Before App.Run starts, the dialog's remembered folder is set to a temp path named
            // with a fresh GUID that is never created. The get must still succeed when that folder
            // is missing.
            using (Microsoft.Win32.RegistryKey key = RegistryUtility.CreateKey("UserRoot:File Dialog\\Paths\\Librarian Files"))
                RegistryUtility.SaveString(key, "Last Directory", Path.Combine(Path.GetTempPath(), "gone-" + System.Guid.NewGuid().ToString("N")));
            App.Run(new[] { "lib://Labels/a.txt" }, app =>
            {
                app.OpenFolder("lib://Labels");
                app.Select(app.Files, app.FileRow("a.txt"));
                App.PickFiles(app.LocalDir);
                app.FileCommand("fileMenu_GetFile");
                Assert.Equal("r1 lib://Labels/a.txt", File.ReadAllText(Path.Combine(app.LocalDir, "a.txt")));
            });
        }

        [Fact]
        public void OpensBatchFileInBatchMaker()
        {
            App.Run(new[] { "lib://Batches/run.btbat" }, app =>
            {
                app.OpenFolder("lib://Batches");
                app.Select(app.Files, app.FileRow("run.btbat"));
                app.FileCommand("fileMenu_Open");
                System.Diagnostics.Process batchMaker = null;
                // Polls at most 50 times, and the loop step pumps for 200 ms after each look, so
                // the wait lasts about 10 seconds at most.
                for (int i = 0; i < 50 && batchMaker == null; i++, app.Pump(200))
                    batchMaker = System.Diagnostics.Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains("BatchMaker.exe"));
                Assert.NotNull(batchMaker);
                // The library path reaches BatchMaker with the revision suffix ?1.
                Assert.Contains("lib://Batches/run.btbat?1", CommandLine(batchMaker));
                App.Shot("batch-maker");
                // The started process is killed so it does not outlive the test.
                batchMaker.Kill();
            });
        }

        private static string CommandLine(System.Diagnostics.Process p)
        {
            // Reads the process's command line from /proc, where arguments are separated by NUL
            // characters; these are turned into spaces. A process whose file fails with an
            // IOException, such as one that has just exited, gives an empty string and is not
            // matched.
            try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Replace('\0', ' '); }
            catch (IOException) { return string.Empty; }
        }
    }
}
