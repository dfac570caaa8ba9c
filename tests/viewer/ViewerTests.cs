/*
 * Tests the viewer against a database that the system database service fills. Each test logs rows
 * through one of the service's interfaces, waits until SQL shows them stored, then clicks a
 * plug-in's filter link and checks the rows its main control holds. The constructor runs the
 * viewer's view script on the shared fixture database, points the XPO connection at it, shows the
 * form and loads plug-ins from the test bin folder, so every test starts with a loaded form;
 * Dispose closes it. A random id is appended to logged text and names so each test can pick out
 * its own rows among those left by other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem;
using Seagull.BtSystem.Server;
using Seagull.DataViewer;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Host;
using Seagull.Tests.SysDb;
using Seagull.XpoDataAccess;
using Xunit;

namespace Seagull.Tests.Viewer
{
    /// <summary>
    /// The viewer program on a database that the system database service filled: the plug-ins are
    /// loaded by the host, and each one shows, filters and details the rows the service logged.
    /// </summary>
    [Collection("sysdb")]
    public sealed class ViewerTests : IDisposable
    {
        readonly SysDbService _db;
        readonly ViewerForm _form = new ViewerForm();
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, of which the first 12 are kept.
        /// Tests match their rows by this suffix, because the "sysdb" collection shares one
        /// database and earlier tests' rows stay in it.
        /// </summary>
        readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 12);

        public ViewerTests(SysDbService db)
        {
            _db = db;
            // The view script is read from the Database folder beside the test binaries and run on
            // the fixture database before the connection is made, so the plug-ins' queries can
            // find their views.
            string views = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "ViewerViews.sql"));
            _db.Sql(views, _db.Database);
            // The singleton connection is pointed at the fixture database again for each test
            // instance, with the sysdbtest login.
            XpoDatabaseConnection.Instance.Connect(MySqlConnector.MySqlConnectorFactory.Instance,
                "Server=localhost;Database=" + _db.Database + ";User ID=sysdbtest;Password=sysdbtest");
            // The form is shown before the plug-ins load; the first test relies on loading having
            // opened the first group's first link.
            _form.Show();
            _form.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            _form.Close();
            _form.Dispose();
        }

        IViewerPlugin Plugin(string registryKey)
        {
            // Single throws when no plug-in or more than one has the key, so a mistyped key fails
            // the test at once.
            return _form.Plugins.Single(p => p.RegistryKey == registryKey);
        }

        static BasePluginMainControl Main(IViewerPlugin plugin)
        {
            return (BasePluginMainControl)plugin.MainControl;
        }

        /// <summary>Clicks the plug-in's link whose filter has the name, and returns the rows shown.</summary>
        static object[] Show(IViewerPlugin plugin, string filter)
        {
            // The link is chosen by its item's Tag text, such as "All" or "Denied", and exactly
            // one link must match. DoEvents then processes the queued window messages from the
            // click before the rows are read.
            plugin.NavGroup.ItemLinks.Single(l => l.Item.Tag.ToString() == filter).PerformClick();
            Application.DoEvents();
            BasePluginMainControl main = Main(plugin);
            // Rows are read by index from 0 to RowCount - 1 through GetRow, so the array keeps the
            // grid's order.
            return Enumerable.Range(0, main.RowCount).Select(main.GetRow).ToArray();
        }

        static object[] Custom(IViewerPlugin plugin, string criteria)
        {
            // The Custom link is opened first; the criteria are set afterwards and Populate is
            // called explicitly to run the query with them, for example "[Message] = 'Second
            // <id>'".
            Show(plugin, "Custom");
            Main(plugin).CustomFilter = criteria;
            plugin.Populate();
            BasePluginMainControl main = Main(plugin);
            return Enumerable.Range(0, main.RowCount).Select(main.GetRow).ToArray();
        }

        [Fact]
        public void HostLoadsEachPluginAssemblyInPriorityOrder()
        {
            // The print-job plug-in is left out of the expected order and is checked separately by
            // its type name.
            Assert.Equal(new[] { "Application Messages", "Security Events", "Printer Maestro Jobs", "Print Events", "Inventory Events" },
                _form.Plugins.Where(p => !(p is IPrintJobPlugin)).Select(p => p.RegistryKey).ToArray());
            Assert.Equal("ViewerPlugin", _form.Plugins.OfType<IPrintJobPlugin>().Single().GetType().Name);
            // The host is expected to add one navigation group per plug-in.
            Assert.Equal(_form.Plugins.Count, _form.NavBar.Groups.Count);
            // The first group's first link is opened at the start.
            Assert.Same(_form.Plugins[0], _form.ActivePlugin);
            Assert.Equal(_form.Plugins[0].NavGroup.ItemLinks[0], _form.NavBar.SelectedLink);
        }

        [Fact]
        public void ReprintConsoleLoadsOnlyTheReprintPlugin()
        {
            // The preference is static, so the finally block resets it even if an assertion fails.
            // Otherwise later tests would load only the reprint plug-in.
            GeneralPreferences.RunAsReprintConsole = true;
            try
            {
                using (ViewerForm console = new ViewerForm())
                {
                    console.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
                    Assert.Equal("ReprintPlugin", console.Plugins.OfType<IPrintJobPlugin>().Single().GetType().Name);
                    Assert.Single(console.Plugins);
                }
            }
            finally
            {
                GeneralPreferences.RunAsReprintConsole = false;
            }
        }

        [Fact]
        public void MessagesPluginShowsLoggedMessagesAndCustomFilterNarrowsThem()
        {
            IMessageLog log = _db.Services.GetMessageLog();
            // Two messages share an application name and end with the id; only their Id (7, 8),
            // severity and text differ.
            log.LogMessageXml(PmtMessage.Serialize(new PmtMessage { Application = "App" + _id, Id = 7, Severity = "Error", Type = "Test", Text = "First " + _id }), null);
            log.LogMessageXml(PmtMessage.Serialize(new PmtMessage { Application = "App" + _id, Id = 8, Severity = "Warning", Type = "Test", Text = "Second " + _id }), null);
            // Rows are read only once the count of stored messages whose string ends with the id
            // reaches 2.
            _db.WaitFor("SELECT COUNT(*) FROM MessageLog m JOIN MessageStrings s ON s.MessageStringID = m.MessageStringID WHERE s.String LIKE '%" + _id + "'", "2");

            IViewerPlugin plugin = Plugin("Application Messages");
            // Rows are counted by suffix because "All" also lists messages from other tests.
            Assert.Equal(2, Show(plugin, "All").Cast<LogMessage>().Count(m => m.Message.EndsWith(_id)));
            // The criteria must select exactly the second message; its Number 8 and severity come
            // from the logged PmtMessage.
            LogMessage found = Custom(plugin, "[Message] = 'Second " + _id + "'").Cast<LogMessage>().Single();
            Assert.Equal(8, found.Number);
            Assert.Equal("Warning", found.Severity);
            // Grouping filters keep every row, sorted by their field.
            object[] byApplication = Show(plugin, "ByApplication");
            // The rows shown are compared with the same application names sorted ordinally.
            Assert.Equal(byApplication.Cast<LogMessage>().Select(m => m.Application).OrderBy(a => a, StringComparer.Ordinal), byApplication.Cast<LogMessage>().Select(m => m.Application));
            Assert.Contains("Messages", plugin.MyPluginControl.Title, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void PermissionChecksPluginShowsDeniedChecksOnly()
        {
            string user = "user" + _id;
            ISecurityLog security = _db.Services.GetSecurityLog();
            // The two events for one user differ only in permission (3, 4) and the eighth
            // argument. The test expects only the first, with false there, under Denied.
            security.LogSecurityEvent(3, 12, user, false, false, null, false, false, null);
            security.LogSecurityEvent(4, 12, user, false, false, null, false, true, null);
            _db.WaitFor("SELECT COUNT(*) FROM ScSecurityEvents e JOIN Users u ON u.UserID = e.UserID WHERE u.Name = '" + user + "'", "2");

            IViewerPlugin plugin = Plugin("Security Events");
            Assert.Equal(2, Show(plugin, "All").Cast<SecurityEvent>().Count(e => e.UserName == user));
            SecurityEvent[] denied = Show(plugin, "Denied").Cast<SecurityEvent>().ToArray();
            Assert.All(denied, e => Assert.Equal("Denied", e.EventType));
            Assert.Equal(3, denied.Single(e => e.UserName == user).Permission);
        }

        static string PrinterEvent(Guid job, string message, string status)
        {
            // Each call uses a new event Guid but the same job Guid, and the document is named
            // "doc" plus the job Guid. The test expects both events to join a single PmPrintJob
            // row by that Guid, with only the message and job status differing.
            return "<Event><Id>5</Id><Guid>" + Guid.NewGuid() + "</Guid><AppName>Monitor</AppName><Severity>Warning</Severity>"
                + "<Category>Printer</Category><Computer><Name>PC1</Name><Workgroup>WG</Workgroup><Message>" + message + "</Message>"
                + "<Printer><Name>Zebra 1</Name><Model>ZM400</Model><Port>LPT1</Port><Status>Ready</Status><Job><Id>7</Id><Guid>" + job
                + "</Guid><Status>" + status + "</Status><User>bob</User><Computer>\\\\PC2</Computer><Document>doc" + job + "</Document>"
                + "<TotalPages>3</TotalPages><SubmittedTime>2024-01-01T10:00:00</SubmittedTime><ScheduleStartTime>2024-01-01T00:00:00</ScheduleStartTime>"
                + "<ScheduleUntilTime>2024-01-01T00:00:00</ScheduleUntilTime></Job></Printer></Computer></Event>";
        }

        [Fact]
        public void PrinterMonitorPluginsShowJobsEventsAndTheJobsDetails()
        {
            Guid job = Guid.NewGuid();
            IPrintService service = _db.Services.GetPrintService();
            service.LogPrinterEvent(PrinterEvent(job, "Paper low " + _id, "Printing"), null);
            // This second event marks the job Paused; the test then expects the job row to show
            // that later status.
            service.LogPrinterEvent(PrinterEvent(job, "Paper out " + _id, "Paused"), null);
            _db.WaitFor("SELECT COUNT(*) FROM PmPrinterEvents e JOIN PmPrintJob j ON j.Id = e.PrintJobId WHERE j.Guid = '" + job + "'", "2");

            IViewerPlugin events = Plugin("Print Events");
            Assert.Equal(2, Show(events, "All").Cast<PrinterEvent>().Count(e => e.Message.EndsWith(_id)));
            Assert.Equal("Paper out " + _id, Custom(events, "[Message] = 'Paper out " + _id + "'").Cast<PrinterEvent>().Single().Message);

            IViewerPlugin jobs = Plugin("Printer Maestro Jobs");
            MaestroJob shown = Show(jobs, "All").Cast<MaestroJob>().Single(j => j.Document == "doc" + job);
            Assert.Equal("Paused", shown.JobState);
            // The paused job must not be among the jobs listed with errors.
            Assert.DoesNotContain(Show(jobs, "JobsWithErrors").Cast<MaestroJob>(), j => j.Document == "doc" + job);

            // Focusing the job fills the details pane with its printer events.
            Show(jobs, "All");
            // The grid is searched one level below the main control's children, and exactly one
            // DataGridView must be found there.
            DataGridView grid = jobs.MainControl.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<DataGridView>()).Single();
            // The row is found by matching Id, since its position in the grid depends on how the
            // grid sorts.
            int row = Enumerable.Range(0, grid.Rows.Count).Single(i => ((MaestroJob)grid.Rows[i].DataBoundItem).Id == shown.Id);
            // Moving the current cell onto the job's row is expected to fill the detail grid with
            // that job's two printer events.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            DetailGrid details = (DetailGrid)jobs.DetailControl;
            Assert.Equal(2, details.RowCount);
            Assert.All(Enumerable.Range(0, 2).Select(details.GetRow).Cast<PrinterEvent>(), e => Assert.Equal(shown.Id, e.PrintJobId));
        }
    }
}
