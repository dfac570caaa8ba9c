/*
 * Integration tests for the log-database wizard, run against a service fixture shared through the
 * "wizard" collection, which supplies the directory, port and database names. Tests that touch the
 * wizard's singletons run in a fresh application domain built by RunAsWizard. That domain loads
 * the wizard's config, runs its program once silently with no service to reach so it initializes,
 * then calls the test's static delegate there and unloads. Values cross into the domain only
 * through SetData and GetData. DriveWindow steps the real form by clicking its Next button and
 * pumping messages after each click.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Wizard.LogDb;
using Seagull.BtSystem.Wizard.LogDb.Common;
using Xunit;

namespace Seagull.Tests.Wizard
{
    [Collection("wizard")]
    public class WizardTests
    {
        /// <summary>
        /// Fixture shared by every test in the collection; its Dir holds the wizard's files, logs
        /// and DataService.xml.
        /// </summary>
        readonly WizardService _service;

        public WizardTests(WizardService service)
        {
            _service = service;
        }

        /// <summary>
        /// The schema name is concatenated into the query, and int.Parse throws if Sql returns
        /// anything but a number.
        /// </summary>
        static int CountTables(string database)
        {
            return int.Parse(WizardService.Sql("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = '" + database + "'"));
        }

        [Fact]
        public void SilentMode_CreatesTheServicesDatabaseAndConfiguresTheService()
        {
            string log = Path.Combine(_service.Dir, "silent.log");
            // Exit code 0 is required, and the log path is passed so the final message can be
            // checked below.
            Assert.Equal(0, _service.RunWizard("/silent /log:" + log));

            string script = File.ReadAllText(Path.Combine(_service.Dir, "Database", "CreateDB.sql"));
            // The expected count is the number of script lines starting with "CREATE TABLE". A
            // script with 10 such lines needs 10 tables in the schema. Indented lines are not
            // counted, and the '\r' left by splitting on '\n' does not affect StartsWith.
            Assert.Equal(script.Split('\n').Count(l => l.StartsWith("CREATE TABLE")), CountTables(_service.ServiceDatabase));
            // Sql returns text, so the row count is compared as a string.
            Assert.Equal("16", WizardService.Sql("SELECT COUNT(*) FROM JobStates", _service.ServiceDatabase));
            string options = File.ReadAllText(Path.Combine(_service.Dir, "DataService.xml"));
            Assert.Contains("initial catalog=" + _service.ServiceDatabase, options);
            Assert.Contains("<SystemDbIsSetup>true</SystemDbIsSetup>", options);
            Assert.Contains("The system database is set up.", File.ReadAllText(log));
        }

        /// <summary>
        /// The wizard window against the service: a wrong server keeps the server page with the
        /// code's error, the right one leads through a new database name to the ready page.
        /// </summary>
        [Fact]
        public void Window_WrongServerIsRefused_NewDatabaseLeadsToSetup()
        {
            RunAsWizard(DriveWindow);
        }

        /// <summary>
        /// Runs the code in an application domain set up as the wizard program is: its .config
        /// (provider, the service's port) and its program as the entry assembly, started once
        /// without a service to reach, so it only initializes.
        /// </summary>
        void RunAsWizard(CrossAppDomainDelegate code)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The base directory stays the test's bin so the wizard assemblies resolve, while the
            // configuration file is the wizard program's own.
            AppDomain domain = AppDomain.CreateDomain("wizard", null, new AppDomainSetup
            {
                ApplicationBase = bin, ConfigurationFile = Path.Combine(_service.Dir, "Seagull.BtSystem.Wizard.LogDb.exe.config")
            });
            try
            {
                // Data is stored on the new domain because the delegates run there and read these
                // values back with GetData.
                domain.SetData("port", _service.Port);
                domain.SetData("database", _service.NewDatabase);
                // A port name with no listener is set before the program starts, so its run cannot
                // reach the service.
                domain.DoCallBack(() => ServerStatelessConnection.LocalPortName = "WizTestNoService");
                // The test requires the silent run to return 2; any other code fails before the
                // delegate runs, and the program's initialization stays in the domain's statics.
                Assert.Equal(2, domain.ExecuteAssembly(Path.Combine(bin, "Seagull.BtSystem.Wizard.LogDb.exe"),
                    new[] { "/silent", "/log:" + Path.Combine(_service.Dir, "domain.log") }));
                // The delegate runs in the same domain, after the program's run, so it sees the
                // singletons that run left behind.
                domain.DoCallBack(code);
            }
            finally
            {
                // Unloading discards those singletons, so each test starts from a new domain.
                AppDomain.Unload(domain);
            }
        }

        static void DriveWindow()
        {
            // The real port replaces the no-service name, so connections from here on reach the
            // service.
            ServerStatelessConnection.LocalPortName = (string)AppDomain.CurrentDomain.GetData("port");
            string database = (string)AppDomain.CurrentDomain.GetData("database");
            WizardConfiguration config = WizardConfiguration.Instance;
            WizardEngine engine = WizardEngine.Instance;
            config.Initialize();
            // The && skips LoadBssSettings when the connection fails; both must succeed before the
            // form is built.
            Assert.True(engine.ConnectToBss() && engine.LoadBssSettings());

            string error = null;
            // The handler keeps the message of the latest Error-level entry, so a later error
            // overwrites an earlier one.
            Logger.MessageProposeHandler capture = (level, message) => { if (level == TraceLevel.Error) error = message; return false; };
            Logger.Instance.OnProposeMessage += capture;
            LogDBWizard form = new LogDBWizard(engine.CreateFirstStep());
            try
            {
                form.Show();
                // Pumping messages lets the shown form finish handling pending messages before the
                // first click.
                Application.DoEvents();
                Next(form);
                Assert.True(Find<RadioButton>(form, "m_rbExistingInstance").Checked);
                Next(form);
                ComboBox server = Find<ComboBox>(form, "m_cbServer");
                Assert.Equal("localhost", server.Text);
                Assert.Equal("wiztest", Find<TextBox>(form, "m_tbUser").Text);

                // An instance name that does not exist; the error captured after Next must name
                // it.
                server.Text = "localhost\\NOSUCH";
                Next(form);
                Assert.Contains("localhost\\NOSUCH", error);
                // The combo is looked up again instead of reusing the reference, so the control
                // being edited is the one now on the form.
                server = Find<ComboBox>(form, "m_cbServer");

                server.Text = "localhost";
                Next(form);
                Assert.True(Find<RadioButton>(form, "m_rbNew").Checked);
                Next(form);
                // A name with a space; the name box still being found after Next shows the page
                // did not advance.
                Find<TextBox>(form, "m_tbName").Text = "bad name";
                Next(form);
                Assert.NotNull(Find<TextBox>(form, "m_tbName"));
                Find<TextBox>(form, "m_tbName").Text = database;
                Next(form);
                Assert.True(Find<CheckBox>(form, "m_chkEnableMaintenance").Checked);
                Next(form);
                Assert.NotNull(Find<Label>(form, "lblReady"));
                // The button caption turns to "&Setup" on the ready page, which NextButton also
                // accepts.
                Assert.Equal("&Setup", NextButton(form).Text);
                Assert.True(config.CreateNewDatabase);
                // The connection string combines the server, the fixture's user and password, and
                // the database name entered above.
                Assert.Equal("data source=localhost;user id=wiztest;password=wiztest;initial catalog=" + database, config.GetConnectionString(true));
            }
            finally
            {
                form.Close();
                Logger.Instance.OnProposeMessage -= capture;
            }
        }

        /// <summary>
        /// The shipped script in the parser's blocks: the database is created only when not
        /// schema-only, the USE block selects it, every block has its tokens replaced.
        /// </summary>
        [Fact]
        public void Script_BlocksFollowDirectivesAndTokens()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "UpgradeDB.sql");
            // The script is parsed twice, with the flag as text because replacements are string
            // substitutions.
            foreach (string schemaOnly in new[] { "false", "true" })
            {
                SQLScriptParser parser = new SQLScriptParser();
                // One block object is reused; it is added when Complete and then Reset before the
                // next line.
                SQLScriptBlock block = new SQLScriptBlock();
                block.Replacements = new System.Collections.Generic.Dictionary<string, string> { { "$(dbname)", "db1" }, { "$(schemaOnly)", schemaOnly } };
                var blocks = new System.Collections.Generic.List<Tuple<string, bool, bool, string>>();
                foreach (string line in File.ReadAllLines(script))
                {
                    parser.ParseLine(line, block);
                    if (block.Complete)
                    {
                        // Each tuple holds the block text, Enabled, HasSelectDatabase, and the
                        // message, or null when the block has no MessageID.
                        blocks.Add(Tuple.Create(block.ToString(), block.Enabled, block.HasSelectDatabase, block.MessageID == null ? null : block.GetMessage()));
                        block.Reset();
                    }
                }
                Assert.Equal("CREATE DATABASE IF NOT EXISTS `db1`", blocks[0].Item1);
                Assert.Equal(schemaOnly == "false", blocks[0].Item2);
                Assert.Equal("Creating the database db1...", blocks[0].Item4);
                Assert.Equal(Tuple.Create("USE `db1`", true, true, "Opening the database db1..."), blocks[1]);
                // Every block after the first two must be enabled, must not select a database,
                // must not start with "--", and must have all "$(" tokens replaced.
                Assert.True(blocks.Skip(2).All(b => b.Item2 && !b.Item3 && !b.Item1.Contains("$(") && !b.Item1.StartsWith("--")));
            }
        }

        /// <summary>
        /// After the server step: no right to create goes to the login, a server without the
        /// system's database to the new name, otherwise to the database choice; a new server
        /// instance is downloaded first when its installer is missing.
        /// </summary>
        [Fact]
        public void SelectServer_NextStepFollowsTheUsersRights()
        {
            RunAsWizard(CheckServerStep);
        }

        static void CheckServerStep()
        {
            WizardConfiguration config = WizardConfiguration.Instance;
            DatabaseFacets facets = new DatabaseFacets();
            config.Facets = facets;
            SQLSelectServerStep step = new SQLSelectServerStep(null);

            // With empty facets and no create right, the next step is UnprivilegedUser.
            facets.DetermineUserOptions();
            Assert.Equal(EWizardSteps.UnprivilegedUser, step.CalculateNext().Id);
            facets.UserCanCreate = true;
            facets.DetermineUserOptions();
            Assert.Equal(EWizardSteps.NewDBName, step.CalculateNext().Id);
            // Adding a database with BtVersion 1 and full control moves the next step to SelectDB.
            facets.Characteristics.Add(new DbCharacteristic("db1") { BtVersion = 1, Rights = DbAccessRights.FullControl });
            facets.DetermineUserOptions();
            Assert.Equal(EWizardSteps.SelectDB, step.CalculateNext().Id);

            SQLConnectOrInstallStep connect = new SQLConnectOrInstallStep(null);
            // The install flag is checked first: without an installer it leads to SQLDownload,
            // with one to SQLInstallInstance, and when cleared to SQLSelectServer.
            config.InstallNewSqlInstance = true;
            config.SqlInstallerExists = false;
            Assert.Equal(EWizardSteps.SQLDownload, connect.CalculateNext().Id);
            config.SqlInstallerExists = true;
            Assert.Equal(EWizardSteps.SQLInstallInstance, connect.CalculateNext().Id);
            config.InstallNewSqlInstance = false;
            Assert.Equal(EWizardSteps.SQLSelectServer, connect.CalculateNext().Id);
        }

        /// <summary>
        /// On a rerun the service's maintenance stays when the server is given in another case
        /// than the service's connection string has it.
        /// </summary>
        [Fact]
        public void Rerun_ServerNameInAnotherCaseKeepsTheServicesMaintenance()
        {
            RunAsWizard(CheckActiveMaintenance);
        }

        static void CheckActiveMaintenance()
        {
            WizardConfiguration config = WizardConfiguration.Instance;
            Assert.True(config.ParseBssConnectionString("Data Source=pc1\\SQLEXPRESS;Initial Catalog=db1"));
            config.BssMaintenance = new Seagull.Librarian.Core.DataServiceMaintenance();
            config.InstallNewSqlInstance = false;
            // The name differs from the parsed data source only in letter case.
            config.ExistingDataSourceName = "PC1\\SQLEXPRESS";
            Assert.Same(config.BssMaintenance, config.GetActiveMaintenance());
        }

        /// <summary>
        /// A backup for a remote server fails without the service and, queued on it, ends
        /// polling once the service reports the plan done.
        /// </summary>
        [Fact]
        public void Backup_QueuedOnTheServiceEndsPolling()
        {
            RunAsWizard(CheckBackup);
        }

        static void CheckBackup()
        {
            WizardConfiguration.Instance.ExistingDataSourceServerName = "pc1";
            // The helper here was never connected, and LocalPortName is still the no-service name,
            // so Execute must return false.
            Assert.False(new BackupHelper(new ServiceClientHelper()).Execute());
            ServerStatelessConnection.LocalPortName = (string)AppDomain.CurrentDomain.GetData("port");
            ServiceClientHelper helper = new ServiceClientHelper();
            Assert.True(helper.Connect());
            BackupHelper backup = new BackupHelper(helper);
            Assert.True(backup.Execute());
            bool done = false;
            // Polls up to 150 times at 200 ms, about 30 seconds, and the assignment in the
            // condition keeps the last IsComplete result for the assert.
            for (int i = 0; i < 150 && !(done = backup.IsComplete()); i++)
                System.Threading.Thread.Sleep(200);
            Assert.True(done);
        }

        /// <summary>Configuring the service without its settings fails.</summary>
        [Fact]
        public void ConfigureSystemService_WithoutTheServicesSettingsFails()
        {
            RunAsWizard(() =>
            {
                WizardConfiguration.Instance.UpgradeOnlyMode = true;
                Assert.False(WizardEngine.Instance.ConfigureSystemService());
            });
        }

        /// <summary>
        /// Clicks Next, then pumps messages so the click's page change is handled before the caller
        /// inspects the form.
        /// </summary>
        static void Next(Form form)
        {
            NextButton(form).PerformClick();
            Application.DoEvents();
        }

        static Button NextButton(Form form)
        {
            // Searches every nested control for the first button with one of the three captions;
            // First throws when none is present.
            return All(form).OfType<Button>().First(b => b.Text == "&Next >" || b.Text == "&Setup" || b.Text == "&Finish");
        }

        /// <summary>
        /// Walks the control tree depth-first, yielding each parent before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control c in All(child))
                    yield return c;
            }
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws when the name matches no control or several, and the cast throws on a
            // control of another type, so either case fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
