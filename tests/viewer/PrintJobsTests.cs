/*
 * Drives the viewer's print jobs plug-in on jobs that the system database service logged. For each
 * test, xUnit builds a fresh instance. The constructor points the client at the service's port,
 * loads the viewer SQL views, connects the data layer, logs three jobs and opens the form with its
 * plug-ins. Tests click navigation items and read rows from DevExpress grid views. They match jobs
 * by name plus a per-instance id, so rows left by other tests do not interfere. The reprint tests
 * accept the modal dialog with a timer and read the job file the engine leaves in the service's
 * job folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Reprint;
using Seagull.BtSystem.UI;
using Seagull.DataViewer;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Host;
using Seagull.Tests.SysDb;
using Seagull.XpoDataAccess;
using Xunit;

namespace Seagull.Tests.Viewer
{
    /// <summary>
    /// The print jobs plug-in on print jobs that the service logged: the job grid and its
    /// filters, the search, the job's label details and preview, and the reprint of a label
    /// through the reprint dialog down to the engine's job file.
    /// </summary>
    [Collection("sysdb")]
    public sealed class PrintJobsTests : IDisposable
    {
        readonly SysDbService _db;
        readonly ViewerForm _form = new ViewerForm();
        /// <summary>
        /// The first ten hex digits of a GUID. They are appended to job names and label values so
        /// that each instance finds only its own rows.
        /// </summary>
        readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 10);
        readonly IViewerPlugin _plugin;

        public PrintJobsTests(SysDbService db)
        {
            _db = db;
            ServerStatelessConnection.LocalPortName = _db.Port;
            _db.Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "ViewerViews.sql")), _db.Database);
            XpoDatabaseConnection.Instance.Connect(MySqlConnector.MySqlConnectorFactory.Instance,
                "Server=localhost;Database=" + _db.Database + ";User ID=sysdbtest;Password=sysdbtest");
            // A plain job, one with an error message, and one dated ten days back, which the
            // time-span test excludes.
            Log("ok", false);
            Log("bad", true);
            Log("old", false, 10);
            _form.Show();
            _form.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            // Exactly one loaded plug-in must implement IPrintJobPlugin.
            _plugin = _form.Plugins.OfType<IPrintJobPlugin>().Single();
        }

        /// <summary>
        /// Runs after each test, so every test gets its own form.
        /// </summary>
        public void Dispose()
        {
            _form.Close();
            _form.Dispose();
        }

        /// <summary>Logs a job of two labels a page (values Lot-{name}-{label}) through the service, with an error message when asked.</summary>
        void Log(string name, bool error, int daysAgo = 0, string printer = "Zebra 1", int pages = 1)
        {
            // One format file per instance, rewritten for each job. Its Lot substring is what the
            // reprint tests find replaced in the engine's job file.
            string format = Path.Combine(Path.GetTempPath(), "viewer-" + _id + ".btw");
            File.WriteAllText(format, "# label format\nPrinter: Dock\nSubString: Lot = L0\n");
            Guid job = Guid.NewGuid();
            StringBuilder labels = new StringBuilder();
            // Two labels to a page: odd l opens a page numbered (l+1)/2 and even l closes it. With
            // pages = 2, l runs from 1 to 4; labels 1 and 2 make page 1, labels 3 and 4 make page
            // 2.
            for (int l = 1; l <= 2 * pages; l++)
                labels.Append((l % 2 == 1 ? "<Page><PrintedPageNumber>" + (l + 1) / 2 + "</PrintedPageNumber>" : "")
                    + "<Label><Position>" + l + "</Position><JobPosition>" + l + "</JobPosition><Object><Name>Text1</Name><Type>Text</Type>"
                    + "<SubString><Position>1</Position><Sharename>Lot</Sharename><Type>Screen Data</Type><Value>Lot-" + _id + name + "-" + l + "</Value></SubString></Object></Label>"
                    + (l % 2 == 0 ? "</Page>" : ""));
            string message = error ? "<Message><Id>3401</Id><Severity>Error</Severity><Category>Print</Category><Guid>" + Guid.NewGuid() + "</Guid><Text>Out of paper</Text></Message>" : "";
            string response = "<Response><AppName>Designer</AppName><User>alice</User><Command><Print><GUID>" + job + "</GUID><JobName>" + name + _id + "</JobName><JobCompleted>true</JobCompleted>" + message
                + "<PrintData><Summary><Date>" + DateTime.Now.AddDays(-daysAgo).ToString("s") + "</Date><Printer>" + printer + "</Printer><FormatName>" + format + "</FormatName><TotalLabels>" + 2 * pages + "</TotalLabels><TotalPages>" + pages + "</TotalPages><PageRows>1</PageRows><PageColumns>2</PageColumns></Summary>"
                + "<Pages>" + labels + "</Pages></PrintData></Print></Command></Response>";
            IBtPrintJob printJob = _db.Services.GetBtPrintJob();
            printJob.LogPrintResponse(Encoding.UTF8.GetBytes(response), false, job);
            printJob.CompleteLogging(job, null);
            // The job counts as logged only once one object row per label is stored, 2 × pages
            // rows in all.
            _db.WaitFor("SELECT COUNT(*) FROM BtObjects o JOIN BtPrintedLabels l ON l.PrintedLabelID = o.PrintedLabelID JOIN BtPrintJobs j ON j.PrintJobID = l.PrintJobID WHERE j.GUID = '" + job + "'", (2 * pages).ToString());
        }

        static T Find<T>(Control control) where T : Control
        {
            // Depth-first, so the first match is the one nearest the front of the control tree.
            return Controls<T>(control).FirstOrDefault();
        }

        static GridView View(Control pane) { return (GridView)Find<GridControl>(pane).MainView; }

        /// <summary>
        /// Reads data rows by handle from 0 to RowCount - 1, in display order.
        /// </summary>
        static object[] Rows(GridView view) { return Enumerable.Range(0, view.RowCount).Select(view.GetRow).ToArray(); }

        PrintJobSummary[] Show(string filter)
        {
            // Navigation items are found by Tag. DoEvents lets the grid fill before its rows are
            // read.
            _plugin.NavGroup.ItemLinks.Single(l => l.Item.Tag.ToString() == filter).PerformClick();
            Application.DoEvents();
            return Rows(View(_plugin.MainControl)).Cast<PrintJobSummary>().ToArray();
        }

        PrintJobSummary Job(PrintJobSummary[] rows, string name)
        {
            // Null when this instance's job is absent; throws if two rows share the name.
            return rows.SingleOrDefault(r => r.NameID != null && r.NameID.Name == name + _id);
        }

        [Fact]
        public void JobGridShowsLoggedJobsAndErrorFilterNarrowsThem()
        {
            PrintJobSummary[] all = Show("All");
            // The All view lists jobs newest spooled first.
            Assert.Equal(all.OrderByDescending(r => r.SpooledTime).Select(r => r.SpooledTime), all.Select(r => r.SpooledTime));
            PrintJobSummary ok = Job(all, "ok");
            Assert.NotNull(ok);
            Assert.Equal("Zebra 1", ok.PrinterID.Name);
            Assert.Equal(Environment.MachineName, ok.ServerID.Name);
            Assert.Equal(2, ok.TotalLabels);
            // A second Show is called here, so the nav click is repeated before the "bad" job is
            // looked up.
            Assert.NotNull(Job(Show("All"), "bad"));

            PrintJobSummary[] withErrors = Show("WithError");
            // The title ends with the current filter's name after " - ".
            Assert.EndsWith(" - " + _plugin.CurrentFilterName, _plugin.MyPluginControl.Title);
            Assert.All(withErrors, r => Assert.True(r.ErrorOccurred));
            Assert.NotNull(Job(withErrors, "bad"));
            Assert.Null(Job(withErrors, "ok"));
        }

        [Fact]
        public void ByPrinterShowsAGroupRowForEachPrinterAboveItsJobs()
        {
            Log("dock", false, 0, "Dock " + _id);
            PrintJobSummary[] rows = Show("ByPrinter");
            // Rows come sorted by server description and then by printer name.
            Assert.Equal(rows.OrderBy(r => r.ServerID.ServerDescription).ThenBy(r => r.PrinterID.Name), rows);
            // Group rows have handles from -1 down: computers at level 0, their printers at level 1; a group row's row is its first job.
            GridView view = View(_plugin.MainControl);
            // Handles -1 to -(2 × rows) are probed, enough for a computer group and a printer
            // group per job. Handles with no row give null. With 3 jobs, handles -1 to -6 are
            // tried.
            string[] printers = Enumerable.Range(1, 2 * rows.Length).Select(i => -i).Where(h => view.GetRow(h) != null && view.GetRowLevel(h) == 1)
                .Select(h => ((PrintJobSummary)view.GetRow(h)).PrinterID.Name).ToArray();
            Assert.Contains("Dock " + _id, printers);
            Assert.Contains("Zebra 1", printers);
        }

        [Fact]
        public void TimeSpanLeavesOutOlderJobs()
        {
            Assert.NotNull(Job(Show("All"), "old"));
            // Setting the span does not reload by itself; Populate does, and the ten-day-old job
            // falls outside the last week.
            _plugin.CurrentTimeSpan = TimeSpans.LastWeek;
            _plugin.Populate();
            PrintJobSummary[] lastWeek = Rows(View(_plugin.MainControl)).Cast<PrintJobSummary>().ToArray();
            Assert.Null(Job(lastWeek, "old"));
            Assert.NotNull(Job(lastWeek, "ok"));
        }

        [Fact]
        public void CustomFilterPanelAppliesTheTypedCriteria()
        {
            int bad = Job(Show("All"), "bad").PrintJobID;
            Show("Custom");
            Control main = _plugin.MainControl;
            Assert.True(Find<DevExpress.XtraLayout.LayoutControl>(main).Visible);
            // The button's right edge must lie within the layout's client width, so it shows
            // without scrolling.
            Assert.InRange(Find<DevExpress.XtraEditors.SimpleButton>(main).Right, 1, Find<DevExpress.XtraLayout.LayoutControl>(main).ClientSize.Width);
            Controls<DevExpress.XtraEditors.ComboBoxEdit>(main).Single(c => c.Name == "m_view").SelectedIndex = 4;
            // The bound is the "bad" job's id, so the largest row equals that job only if the
            // filter applies and matches it.
            Find<Seagull.BtSystem.DevExpressUtil.SFilterControl>(main).FilterString = "[ErrorOccurred] = true And [PrintJobID] <= " + bad;
            Find<DevExpress.XtraEditors.SimpleButton>(main).PerformClick();
            PrintJobSummary[] rows = Rows(View(main)).Cast<PrintJobSummary>().ToArray();
            Assert.Equal(bad, rows.Max(r => r.PrintJobID));
            Assert.All(rows, r => Assert.True(r.ErrorOccurred && r.PrintJobID <= bad));
        }

        /// <summary>
        /// Yields each matching control before its descendants, walking the whole tree under
        /// control.
        /// </summary>
        static System.Collections.Generic.IEnumerable<T> Controls<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in Controls<T>(child))
                    yield return found;
            }
        }

        [Fact]
        public void HostSearchBoxFindsTheJobWithTheValueAndClearShowsAllAgain()
        {
            Show("All");
            ToolStripTextBox box = _form.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripTextBox>().Single();
            Assert.True(box.Width >= 100);
            box.Text = "Lot-" + _id + "bad-2";
            // Raising OnKeyDown through reflection stands in for pressing Enter in the host's
            // search box.
            typeof(ToolStripTextBox).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            Application.DoEvents();
            PrintJobSummary[] found = Rows(View(_plugin.MainControl)).Cast<PrintJobSummary>().ToArray();
            // The second label's value belongs to a single job, so exactly one row must remain.
            Assert.Equal("bad" + _id, found.Single().NameID.Name);
            ((ISupportSearch)_plugin).ClearSearch();
            Assert.NotNull(Job(Rows(View(_plugin.MainControl)).Cast<PrintJobSummary>().ToArray(), "ok"));
        }

        [Fact]
        public void SelectedJobShowsItsLabelsMessagesAndPreview()
        {
            PrintJobSummary[] rows = Show("All");
            GridView jobs = View(_plugin.MainControl);
            // In the ungrouped view, a row's handle equals its index in the array Rows returned.
            jobs.FocusRow(Array.IndexOf(rows, Job(rows, "bad")));
            Application.DoEvents();

            LabelObject[] objects = Rows(View(_plugin.DetailControl)).Cast<LabelObject>().ToArray();
            Assert.Equal(new[] { "Lot-" + _id + "bad-1", "Lot-" + _id + "bad-2" }, objects.Select(o => o.Value).ToArray());
            // Print messages live in a level template named gridPrintMessages under the main grid,
            // not in the detail control.
            PrintMessage message = Rows(Find<GridControl>(_plugin.MainControl).LevelTree.Nodes.Select(n => (GridView)n.LevelTemplate).Single(v => v.Name == "gridPrintMessages"))
                .Cast<PrintMessage>().Single();
            Assert.Equal("Out of paper", message.Text);
            Assert.NotNull(Find<PictureBox>(_plugin.PreviewControl).Image);
        }

        [Fact]
        public void PreviewCaptionAndJobNavigatorFollowTheSelection()
        {
            Log("paged", false, 0, "Zebra 1", 2);
            PrintJobSummary[] rows = Show("All");
            int row = Array.IndexOf(rows, Job(rows, "paged"));
            View(_plugin.MainControl).FocusRow(row);
            Application.DoEvents();
            Control caption = _plugin.PreviewControl.Parent;
            // Two pages of two labels give four images, and the view starts on the first.
            Assert.Equal("Label image (1/4)", caption.Text);
            Find<ToolStrip>(_plugin.PreviewControl).Items.OfType<ToolStripButton>().Last().PerformClick();
            Assert.Equal("Label image (2/4)", caption.Text);
            // The navigator counts jobs from 1, so the row index is shifted by one.
            Assert.Contains(Controls<System.Windows.Forms.Label>(Find<GridControl>(_plugin.MainControl)), l => l.Text == "Job " + (row + 1) + " of " + rows.Length);
        }

        [Fact]
        public void ReprintOfALabelReachesTheEngine()
        {
            PrintJobSummary[] rows = Show("All");
            View(_plugin.MainControl).FocusRow(Array.IndexOf(rows, Job(rows, "ok")));
            Application.DoEvents();
            GridView labels = View(_plugin.DetailControl);
            // Handle 1 is the job's second label, whose value ends in ok-2.
            labels.FocusRow(1);
            string file = Reprint(labels, "ok");
            Assert.Contains("Lot = Lot-" + _id + "ok-2", file);
            Assert.DoesNotContain("ok-1", file);
        }

        [Fact]
        public void ReprintOfAPageGroupRowReachesTheEngineWithThatPage()
        {
            Log("paged", false, 0, "Zebra 1", 2);
            PrintJobSummary[] rows = Show("All");
            View(_plugin.MainControl).FocusRow(Array.IndexOf(rows, Job(rows, "paged")));
            Application.DoEvents();
            GridView labels = View(_plugin.DetailControl);
            // Grouping by page number has to be applied to the view before group rows exist.
            labels.Columns["PrintedPageNumber"].GroupIndex = 0;
            Seagull.BtSystem.DevExpressUtil.SGridView.ApplyPreferencesToGridView(labels);
            labels.ClearSelection();
            // After ClearSelection, handle -2 is the second group row, page 2, which holds labels
            // 3 and 4.
            labels.FocusRow(-2);
            string file = Reprint(labels, "paged");
            Assert.Contains("Lot = Lot-" + _id + "paged-3", file);
            Assert.Contains("Lot = Lot-" + _id + "paged-4", file);
            Assert.DoesNotContain("paged-2", file);
        }

        /// <summary>Does what the label grid's reprint menu item does, and returns the engine's job file of the job.</summary>
        string Reprint(GridView labels, string name)
        {
            // The reprint dialog is modal: accept it, then close the results, once they are open.
            Timer accept = new Timer { Interval = 200 };
            // The timer ticks on the UI thread while the modal dialog runs its message loop.
            // OpenForms is copied to an array because closing a form changes the collection.
            accept.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    if (open is ReprintDialog)
                        ((Button)open.AcceptButton).PerformClick();
                    else if (open is MultiMessageDialog)
                        open.Close();
            };
            accept.Start();
            try
            {
                // What the row menu's reprint item does: reprint the selected labels (front and back).
                object selected = labels.GetType().GetMethod("GetSelectedFrontBacks").Invoke(labels, null);
                // The methods are looked up by name on the view's runtime type and called with the
                // selected front/back labels.
                labels.GetType().GetMethod("Reprint").Invoke(labels, new[] { selected });
            }
            finally
            {
                // Stopped in a finally block, so the timer cannot click dialogs of a later test.
                accept.Stop();
            }
            // Exactly one reprint file must contain this instance's label values for the job;
            // Single throws on none or more than one.
            return Directory.GetFiles(_db.JobFolder, "reprint-*").Select(File.ReadAllText).Single(f => f.Contains(_id + name));
        }
    }
}
