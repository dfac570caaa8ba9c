/*
 * Drives the library manager's main window the way a user would. Run creates a MySQL database
 * named after the process, makes it a library, saves its connection string in the program's
 * registry setting, seeds each given path as revision 1, and then runs VaultManagerForm on its own
 * STA thread. The test script runs once the window is shown; the form is closed afterwards, and
 * the database and the registry value are always removed. The instance helpers pump messages with
 * DoEvents so that panes can reload between steps. When, Submit and PickFiles must be called
 * before the command that opens the dialog, because the dialog's modal loop blocks that command
 * until a timer answers the dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AxXtremeReportControl;
using Librarian;
using Microsoft.Win32;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using XtremeReportControl;
using Xunit;

namespace Seagull.Tests.LibraryApp
{
    /// <summary>
    /// Starts the main window as Program.Main does, on a fresh library that the program's
    /// settings name, and lets a test use it like a user (menus, rows, dialogs).
    /// </summary>
    internal sealed class App
    {
        public VaultManagerForm Form { get; private set; }
        public string LocalDir { get; private set; }

        public static void Run(string[] files, Action<App> script)
        {
            // Each test process gets its own database name, so concurrent runs do not share a
            // library.
            string name = "libraryapp_" + Process.GetCurrentProcess().Id;
            // Dropping the database first clears anything left under the same name by an earlier
            // run. The librarian user is only granted rights on this database and only from
            // 127.0.0.1.
            Mysql("DROP DATABASE IF EXISTS " + name + "; CREATE DATABASE " + name + " CHARACTER SET utf8mb4;" +
                  " CREATE USER IF NOT EXISTS 'librarian'@'127.0.0.1' IDENTIFIED BY 'librarian'; GRANT ALL ON " + name + ".* TO 'librarian'@'127.0.0.1';");
            try
            {
                string cs = "Server=127.0.0.1;Database=" + name + ";User ID=librarian;Password=librarian";
                // Prepares the empty database as a library before the registry setting points the
                // program at it.
                Vault.Create(cs);
                // The parameterless Vault below and the one the form creates both depend on this
                // saved connection string.
                using (RegistryKey key = RegistryUtility.CreateKey(Vault.RegKeyDatabase))
                    RegistryUtility.SaveString(key, Vault.RegValueConnectionString, cs);
                using (Vault vault = new Vault())
                {
                    foreach (string file in files)
                    {
                        VaultItem item = new VaultItem();
                        item.FileData = Encoding.UTF8.GetBytes("r1 " + file);
                        item.Comment = "first";
                        vault.Put(file, item);
                    }
                }
                App app = new App();
                // Each run gets a unique local folder under the temp path. Run does not delete it.
                app.LocalDir = Path.Combine(Path.GetTempPath(), "libraryapp-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(app.LocalDir);
                Exception error = null;
                // The form is created on this thread because WinForms controls belong to the
                // thread that creates them. Application.Run keeps this thread alive until the form
                // closes.
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    app.Form = new VaultManagerForm(new Vault(), new Workflow());
                    // The script starts only once the window is visible, after a 500 ms pump for
                    // the initial loading. Its exception is kept for the test thread, and closing
                    // the form in finally ends Application.Run, which lets Join return.
                    app.Form.Shown += delegate
                    {
                        try { app.Pump(500); script(app); }
                        catch (Exception ex) { error = ex; }
                        finally { app.Form.Close(); }
                    };
                    Application.Run(app.Form);
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
                // After 90 seconds without the form closing, the test captures a screenshot and
                // then fails.
                if (!thread.Join(TimeSpan.FromSeconds(90)))
                {
                    Shot("timeout");
                    Assert.Fail("the window did not close");
                }
                // The script's exception is rethrown on the test thread, wrapped so that the
                // original is kept as the inner exception.
                if (error != null)
                    throw new Exception("script failed", error);
            }
            finally
            {
                // Cleanup runs even when setup fails partway. DeleteValue with false does not
                // throw when the value was never written.
                Mysql("DROP DATABASE IF EXISTS " + name + ";");
                using (RegistryKey key = RegistryUtility.CreateKey(Vault.RegKeyDatabase)) key.DeleteValue(Vault.RegValueConnectionString, false);
            }
        }

        /// <summary>
        /// Runs the SQL as root through the mysql client, wrapped in double quotes on the command
        /// line, and waits for it to finish; the exit code is not read.
        /// </summary>
        private static void Mysql(string sql)
        {
            using (Process p = Process.Start(new ProcessStartInfo("mysql", "-uroot -e \"" + sql + "\"") { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>Saves the screen when LIBRARIAN_SHOTS names a folder.</summary>
        public static void Shot(string name)
        {
            // Without LIBRARIAN_SHOTS the method does nothing. Otherwise DoEvents lets pending
            // paints finish, and then "import -window root" captures the whole display to
            // app-<name>.png in that folder.
            string folder = Environment.GetEnvironmentVariable("LIBRARIAN_SHOTS");
            if (string.IsNullOrEmpty(folder))
                return;
            Application.DoEvents();
            using (Process p = Process.Start("import", "-window root " + Path.Combine(folder, "app-" + name + ".png")))
                p.WaitForExit();
        }

        /// <summary>
        /// Processes messages in 20 ms sleeps until the time has passed. The loop body runs at
        /// least once, even for 0.
        /// </summary>
        public void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do { Application.DoEvents(); System.Threading.Thread.Sleep(20); } while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// Returns the first report control directly among the pane's child controls; First throws
        /// if there is none.
        /// </summary>
        public static AxReportControl Grid(Control pane) { return pane.Controls.OfType<AxReportControl>().First(); }
        public AxReportControl Files { get { return Grid(Form.FilesPane); } }
        public AxReportControl History { get { return Grid(Form.HistoryPane); } }

        /// <summary>
        /// A null cell value comes back as an empty string.
        /// </summary>
        public static string Cell(ReportRow row, int index) { return Convert.ToString(row.Record[index].Value); }

        /// <summary>
        /// Rows without a Record are left out, so callers only see rows that have cells.
        /// </summary>
        public ReportRow[] Rows(AxReportControl grid) { return grid.Rows.Cast<ReportRow>().Where(r => r.Record != null).ToArray(); }

        /// <summary>The names shown in the files pane.</summary>
        public string[] FileNames { get { return Rows(Files).Select(r => Cell(r, 0)).ToArray(); } }

        /// <summary>
        /// Single throws unless exactly one row has this name in its first column.
        /// </summary>
        public ReportRow FileRow(string name) { return Rows(Files).Single(r => Cell(r, 0) == name); }

        /// <summary>Checks in a new revision of the file holding the text.</summary>
        public void AddRevision(string path, string text)
        {
            VaultItem item = new VaultItem();
            item.FileData = Encoding.UTF8.GetBytes(text);
            item.Comment = text;
            // The revision is put through the form's own Interface, with the text used as the
            // comment too.
            Form.Interface.Put(path, item);
        }

        public void OpenFolder(string path)
        {
            // The 300 ms pump gives the panes time to reload for the new folder.
            Form.DirectoryPane.SelectedDirectory = path;
            Pump(300);
        }

        /// <summary>Clicks the row, which also loads its history.</summary>
        public void Select(AxReportControl grid, ReportRow row)
        {
            // Focusing the row is what triggers the history load; the 700 ms pump lets that load
            // finish.
            grid.FocusedRow = row;
            Pump(700);
        }

        /// <summary>Opens a pane's context menu on the grid and clicks the item.</summary>
        public void Command(Control pane, string menuField, string itemName)
        {
            // The menu is read from a private instance field. A wrong field name makes GetField
            // return null, and the GetValue call then throws.
            ContextMenuStrip menu = (ContextMenuStrip)pane.GetType().GetField(menuField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
            // Showing the menu over the grid lets its opening handlers set Enabled and Available
            // for the focused row; the pump lets them run before the check.
            menu.Show(Grid(pane), 20, 40);
            Pump(200);
            ToolStripItem item = menu.Items[itemName];
            Assert.True(item.Enabled && item.Available, itemName + " is not offered");
            // The menu is closed first, and then the item's click is performed directly. The 400
            // ms pump lets the command's effects appear.
            menu.Close();
            item.PerformClick();
            Pump(400);
        }

        /// <summary>
        /// The names are the private menu fields of the files pane and the history pane.
        /// </summary>
        public void FileCommand(string itemName) { Command(Form.FilesPane, "fileMenu", itemName); }
        public void HistoryCommand(string itemName) { Command(Form.HistoryPane, "historyMenu", itemName); }

        /// <summary>Acts on the next shown form of type T that matches.</summary>
        public static void When<T>(Func<T, bool> match, Action<T> act) where T : Form
        {
            // Timer here is the WinForms timer, which ticks on the thread that starts it, so the
            // script must call this on the UI thread. It keeps ticking while a modal dialog runs
            // its loop.
            Timer timer = new Timer { Interval = 200 };
            int seen = 0;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.InvokeRequired && match(f));
                // The form acts only on the third tick that finds a match, about 400 ms after the
                // form first shows at 200 ms per tick. The timer stops after that, so each call
                // answers a single form.
                if (form == null || ++seen < 3)
                    return;
                timer.Stop();
                // The screenshot is named after the title, for example "Check In" becomes
                // "check-in".
                Shot(form.Text.Replace(' ', '-').ToLowerInvariant());
                act(form);
            };
            timer.Start();
        }

        /// <summary>Answers the next submit form with the comment (and the state, when given).</summary>
        public static void Submit(string comment, string state = null)
        {
            // The controls are found by name in all nested controls; indexing [0] throws if a name
            // is missing. A state that matches no item makes First throw, and a null state leaves
            // the combo box as the form set it.
            When<SubmitForm>(f => true, form =>
            {
                form.Controls.Find("textBoxComments", true)[0].Text = comment;
                ComboBox states = (ComboBox)form.Controls.Find("comboNewState", true)[0];
                if (state != null)
                    states.SelectedItem = states.Items.Cast<object>().First(s => s.ToString() == state);
                form.AcceptButton.PerformClick();
            });
        }

        /// <summary>Picks files of a folder in the next file dialog.</summary>
        public static void PickFiles(string folder, params string[] names)
        {
            // After navigating, every listed item is set selected or deselected depending on
            // whether its text is in names, and then the dialog is accepted.
            When<FileDialogForm>(f => true, form =>
            {
                form.Navigate(folder);
                foreach (ListViewItem item in form.VaultListView.Items)
                    item.Selected = names.Contains(item.Text);
                form.AcceptButton.PerformClick();
            });
        }
    }
}
