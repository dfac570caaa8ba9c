/*
 * Drives the support collector wizard form through its pages by calling the wizard's MoveNext and
 * MovePrevious, fills its private controls through reflection, and then checks the zip package it
 * builds. The constructor makes a temporary folder and clears the saved contact registry key, and
 * Dispose removes the form and the folder. Open points the form's upload URL at a loopback port,
 * installs a context that posts to the test's thread, and pumps messages until the file searches
 * finish. Next advances one page while a timer closes and records any message box, so page events
 * that warn do not block the test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using Ionic.Zip;
using Microsoft.Win32;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using SupportCollector;
using Xunit;

namespace Seagull.Tests.Support
{
    /// <summary>Walks the support collector wizard as a user would, through its own page events.</summary>
    public class SupportCollectorWizardTests : IDisposable
    {
        /// <summary>
        /// Deleted in the constructor so no contact saved by an earlier run pre-fills the contact
        /// page; the first test depends on this when it checks that the values come back after a
        /// second Open.
        /// </summary>
        private const string ContactKey = @"software\BrivaTia\Support\Collector";
        /// <summary>
        /// One folder for each test instance, holding the user files, the data home, the upload
        /// store and the saved package; Dispose deletes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "support-tests-" + Guid.NewGuid().ToString("N"));
        private SupportCollectorWizardForm _form;
        /// <summary>
        /// Titles of the message boxes that Next has closed, in order; tests check its single entry
        /// or how much it grows.
        /// </summary>
        private readonly List<string> _messages = new List<string>();

        public SupportCollectorWizardTests()
        {
            Directory.CreateDirectory(_dir);
            // With false, a missing key is not an error, so the first run on a clean machine
            // passes.
            Registry.CurrentUser.DeleteSubKeyTree(ContactKey, false);
        }

        public void Dispose()
        {
            if (_form != null)
                _form.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>Posts to this test's thread (Mono's WindowsFormsSynchronizationContext posts to the thread of the process's first control).</summary>
        private sealed class ThisThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Creating the control and its handle on the constructing thread is what lets
            /// BeginInvoke queue callbacks to that thread; Pump's DoEvents then runs them there.
            /// </summary>
            private readonly Control _control = new Control();
            public ThisThreadContext() { _control.CreateControl(); }
            public override void Post(SendOrPostCallback callback, object state) { _control.BeginInvoke(callback, new[] { state }); }
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused loopback port; the listener is stopped
        /// at once, so the port is free for the upload server or, with no server, nothing listens
        /// there and uploads fail.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void Open(int port)
        {
            // The settings object is reached through reflection on the form's assembly; changing
            // Default changes the upload URL for the rest of this process.
            Type settings = typeof(SupportCollectorWizardForm).Assembly.GetType("SupportCollector.Properties.Settings");
            var values = (System.Configuration.ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null);
            values["SupportUploadServiceUrl"] = "http://127.0.0.1:" + port;
            SynchronizationContext.SetSynchronizationContext(new ThisThreadContext()); // xunit replaces the one set in the constructor
            WindowsFormsSynchronizationContext.AutoInstall = false; // its controls would replace the context its workers capture
            // The finally restores AutoInstall even when the constructor throws, so later forms in
            // the process behave normally.
            try { _form = new SupportCollectorWizardForm(); }
            finally { WindowsFormsSynchronizationContext.AutoInstall = true; }
            _form.Show();
            // Both checkboxes show "searching" until their background searches report back through
            // the posted context, so waiting here means the page's counts are final.
            Pump(() => !Get<CheckBox>("dumpFilesCheckBox").Text.Contains("searching")
                && !Get<CheckBox>("configFilesCheckBox").Text.Contains("searching"));
        }

        /// <summary>
        /// Reads a private instance field of the form; GetField returns null for an unknown name,
        /// so a mistyped name ends in a NullReferenceException, and a wrong T in an
        /// InvalidCastException.
        /// </summary>
        private T Get<T>(string field)
        {
            return (T)typeof(SupportCollectorWizardForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        private WizardControl Wizard { get { return Get<WizardControl>("wizardControl1"); } }

        /// <summary>
        /// Polls the condition, handling window messages and sleeping 20 ms between checks, for up
        /// to the given seconds; the final assertion turns a timeout into a test failure instead of
        /// a silent return.
        /// </summary>
        private static void Pump(Func<bool> done, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; )
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>Next, answering any message box it raises (its text is kept).</summary>
        private void Next()
        {
            // MoveNext runs the page events synchronously, and a modal message box would block it;
            // this timer still ticks inside the box's modal loop, so it can record and close the
            // box.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += delegate
            {
                // The open forms are copied to an array first because closing a form changes
                // Application.OpenForms during the loop; boxes are recognised only by a type name
                // containing "MessageBox".
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    if (open != _form && open.GetType().Name.Contains("MessageBox"))
                    {
                        _messages.Add(open.Text);
                        open.Close();
                    }
            };
            closer.Start();
            Wizard.MoveNext();
            closer.Stop();
            // Handles messages queued by the page change before the test reads the new page.
            Application.DoEvents();
        }

        /// <summary>What the Add button does after its file dialog.</summary>
        private void FilesAdded()
        {
            // The test fills the list box directly instead of going through the file dialog, then
            // invokes this private method to update the page the same way.
            typeof(SupportCollectorWizardForm).GetMethod("AdditionalFilesPageUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, null);
        }

        private void Contact(string phone, string email, bool newCase)
        {
            Get<TextBox>("contactCompanyNameTextBox").Text = "Gullwing Labels Ltd";
            Get<TextBox>("contactFullNameTextBox").Text = "Ada Brook";
            Get<TextBox>("contactPhoneTextBox").Text = phone;
            Get<TextBox>("contactEmailTextBox").Text = email;
            // Only one of the two radio buttons is set; newCase picks which page follows the
            // contact page.
            Get<RadioButton>(newCase ? "newTicketRadioButton" : "existingCaseRadioButton").Checked = true;
        }

        /// <summary>
        /// Creates the subfolder under the test folder when needed, writes the text and returns the
        /// full path for the file lists.
        /// </summary>
        private string File(string folder, string name, string text)
        {
            string path = Path.Combine(_dir, folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void NewCaseIsZippedAndUploadedAndTheContactIsKeptForTheNextRun()
        {
            string store = Path.Combine(_dir, "s3");
            int port = FreePort();
            // The upload server stores received files under the store folder; it is disposed at
            // the end of this block, before the form is reopened.
            using (S3StandIn.Server server = new S3StandIn.Server(port, store))
            {
                server.Start();
                // Crash dumps are gathered from the user's data folder (XDG_DATA_HOME on Mono).
                string dump = File("data/CrashDumps", "print.exe.42.dmp", "dump bytes");
                string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_dir, "data"));
                try { Open(port); }
                finally { Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome); }
                // The 10-byte dump is reported as 1 KB.
                Assert.Equal("Crash dump files (1 KB)", Get<CheckBox>("dumpFilesCheckBox").Text);
                Next();
                Assert.Same(Get<WizardPage>("supportContactPage"), Wizard.SelectedPage);

                // Neither phone nor e-mail: the page refuses with its message.
                Contact("", "", true);
                Next();
                Assert.Same(Get<WizardPage>("supportContactPage"), Wizard.SelectedPage);
                // Single also proves that this was the only message box so far.
                Assert.EndsWith("Required Fields", _messages.Single()); // the box titled with the missing fields

                Contact("", "ada.brook@example.org", true);
                Next();
                Assert.Same(Get<WizardPage>("newSupportCasePage"), Wizard.SelectedPage);
                Get<TextBox>("newSupportCaseDescriptionTextBox").Text = "Blank labels after the 20th copy.";
                Get<RadioButton>("highUrgencyRadioButton").Checked = true;
                // This Next leaves the new case page; MovePrevious then goes straight back to it,
                // and the two Next calls below pass the selected files page to reach the
                // additional files page.
                Next();
                // Back from the file page skips the existing case page.
                Wizard.MovePrevious();
                Assert.Same(Get<WizardPage>("newSupportCasePage"), Wizard.SelectedPage);
                Next();
                Next();
                Assert.Same(Get<WizardPage>("additionalFilesPage"), Wizard.SelectedPage);

                // Two user files of the same name: the second is renamed in the package.
                ListBox files = Get<ListBox>("additionFileListBox");
                files.Items.Add(File("a", "setup.txt", "printer A"));
                // Both files are named setup.txt but come from different folders, so the package
                // stores the second as setup_1.txt.
                files.Items.Add(File("b", "setup.txt", "printer B"));
                FilesAdded();
                Next();
                // The region at index 2 puts the upload under the Asia folder checked below.
                Get<ComboBox>("regionComboBox").SelectedIndex = 2;
                Next();
                // The package is built and uploaded in the background, so the test waits for the
                // completion page.
                Pump(() => Wizard.SelectedPage == Get<CompletionWizardPage>("completionWizardPage1"));

                // Single also asserts that exactly one zip was uploaded.
                string uploaded = Directory.GetFiles(store, "*.zip", SearchOption.AllDirectories).Single();
                Assert.StartsWith(Path.Combine(store, "support-files", "Asia", "new") + Path.DirectorySeparatorChar, uploaded);
                using (ZipFile zip = ZipFile.Read(uploaded))
                {
                    Assert.Equal("printer A", Read(zip, "User Files/setup.txt"));
                    Assert.Equal("printer B", Read(zip, "User Files/setup_1.txt"));
                    Assert.Equal("dump bytes", Read(zip, "Dump/print.exe.42.dmp"));
                    string contact = Read(zip, "Contact.txt");
                    Assert.Contains("Contact Email: ada.brook@example.org", contact);
                    Assert.Contains("Ticket Status: NEW", contact);
                    Assert.Contains("Urgency: HIGH", contact);
                    Assert.Contains("Description: Blank labels after the 20th copy.", contact);
                }
            }

            _form.Dispose();
            // The second form gets a port nothing listens on, since only the contact page is
            // reached; its fields come from the contact the first run kept.
            Open(FreePort());
            Next();
            Assert.Equal("ada.brook@example.org", Get<TextBox>("contactEmailTextBox").Text);
            Assert.Equal("Ada Brook", Get<TextBox>("contactFullNameTextBox").Text);
        }

        [Fact]
        public void SysInfoIsFoundInTheFolderOfAQuotedOpenCommand()
        {
            // The program file and SysInfo.exe share a folder whose name contains a space, so the
            // path in the command has to be read from inside its quotes.
            string program = File("Label Suite", "app.exe", "");
            File("Label Suite", "SysInfo.exe", "");
            // Registers the .btw extension under a test ProgID whose open command is the quoted
            // program path followed by arguments.
            using (RegistryKey type = Registry.ClassesRoot.CreateSubKey(".btw"))
                type.SetValue("", "SupportTest.Format");
            using (RegistryKey command = Registry.ClassesRoot.CreateSubKey(@"SupportTest.Format\shell\open\command"))
                command.SetValue("", "\"" + program + "\" /AF=\"%1\"");
            try
            {
                Open(FreePort());
                Next();
                Contact("", "ada.brook@example.org", true);
                Next();
                Get<TextBox>("newSupportCaseDescriptionTextBox").Text = "No labels.";
                Next();
                Assert.Same(Get<WizardPage>("selectedFilesPage"), Wizard.SelectedPage);
                Assert.True(Get<CheckBox>("sysInfoCheckBox").Enabled);
                // The expected path is built with a backslash, matching how the wizard joins the
                // folder and the file name.
                Assert.Equal(Path.GetDirectoryName(program) + "\\SysInfo.exe", Get<string>("sysInfoExecutablePath"));
            }
            finally
            {
                // The keys are removed even when an assertion fails, and false allows keys that
                // are already gone.
                Registry.ClassesRoot.DeleteSubKeyTree(".btw", false);
                Registry.ClassesRoot.DeleteSubKeyTree("SupportTest.Format", false);
            }
        }

        private static void Mysql(string sql)
        {
            // Runs the mysql client as root with the statements on its command line and waits for
            // it; the exit code is not checked.
            ProcessStartInfo info = new ProcessStartInfo("mysql", "-uroot -e \"" + sql + "\"") { UseShellExecute = false };
            using (Process mysql = Process.Start(info))
                mysql.WaitForExit();
        }

        [Fact]
        public void FailedUploadMovesThePackageToTheChosenPath()
        {
            // A library file ("lib:" path) is read through the library client.
            const string database = "support_test_library";
            Mysql("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database + ";"
                + " CREATE USER IF NOT EXISTS 'librarian'@'127.0.0.1' IDENTIFIED BY 'librarian';"
                + " GRANT ALL ON " + database + ".* TO 'librarian'@'127.0.0.1';");
            try
            {
                string connection = "Server=127.0.0.1;Database=" + database + ";User ID=librarian;Password=librarian;Allow User Variables=true";
                Vault.Create(connection);
                // The connection string is stored under the Vault registry value, so the Vault
                // created with no arguments below and the library read during collection both
                // reach the test database.
                using (RegistryKey key = RegistryUtility.CreateKey(Vault.RegKeyDatabase))
                    RegistryUtility.SaveString(key, Vault.RegValueConnectionString, connection);
                using (Vault vault = new Vault())
                    vault.Put("lib://Labels/shipping.btw", new VaultItem { FileData = System.Text.Encoding.UTF8.GetBytes("from the library") });
                FailedUploadMovesThePackage();
            }
            finally
            {
                // Drops the database and removes the registry value even after a failure, so later
                // runs start clean.
                Mysql("DROP DATABASE IF EXISTS " + database + ";");
                using (RegistryKey key = RegistryUtility.CreateKey(Vault.RegKeyDatabase)) key.DeleteValue(Vault.RegValueConnectionString, false);
            }
        }

        private void FailedUploadMovesThePackage()
        {
            // A phone number alone satisfies the contact page, and the existing case option leads
            // to the ticket number page.
            Open(FreePort()); // nothing listens there
            Next();
            Contact("+44 20 7946 0018", "", false);
            Next();
            // The new case page is skipped for an existing case.
            Assert.Same(Get<WizardPage>("existingSupportCasePage"), Wizard.SelectedPage);
            Get<TextBox>("existingTicketNumberTextBox").Text = "C-20411";
            Next();
            Next();
            Get<ListBox>("additionFileListBox").Items.Add(File("c", "label.btw", "format"));
            // A lib: path sits beside a disk file; the package is expected to contain both under
            // User Files.
            Get<ListBox>("additionFileListBox").Items.Add("lib://Labels/shipping.btw");
            FilesAdded();
            Next();
            Next();
            // The upload to the empty port fails in the background, and the wizard then moves to
            // the page that asks where to save the package.
            Pump(() => Wizard.SelectedPage == Get<WizardPage>("nameAndLocationPage"));

            Wizard.MovePrevious(); // refused: the package is already built
            Assert.Same(Get<WizardPage>("nameAndLocationPage"), Wizard.SelectedPage);
            string target = Path.Combine(_dir, "saved", "case.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // The package can't be moved onto a folder: the page says so and stays.
            int shown = _messages.Count;
            Get<TextBox>("zipPathTextBox").Text = Path.GetDirectoryName(target);
            Next();
            Assert.Same(Get<WizardPage>("nameAndLocationPage"), Wizard.SelectedPage);
            Assert.Equal(shown + 1, _messages.Count);
            Get<TextBox>("zipPathTextBox").Text = target;
            Next();
            Assert.Same(Get<CompletionWizardPage>("completionWizardPage1"), Wizard.SelectedPage);
            // The temporary package is gone once it is saved to the chosen path, so it was moved
            // rather than copied.
            Assert.False(System.IO.File.Exists(Path.Combine(Path.GetTempPath(), "supportCollector.zip")));
            using (ZipFile zip = ZipFile.Read(target))
            {
                Assert.Equal("format", Read(zip, "User Files/label.btw"));
                Assert.Equal("from the library", Read(zip, "User Files/shipping.btw"));
                Assert.Contains("Ticket Number: C-20411", Read(zip, "Contact.txt"));
            }
            // The completion page's link text names the saved package's path.
            Assert.Contains(target, Get<HyperLinkTextControl>("completionHyperLinkTextControl").CustomText);
        }

        /// <summary>
        /// Extracts one entry into memory and decodes it as UTF-8 text for comparison.
        /// </summary>
        private static string Read(ZipFile zip, string name)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                zip[name].Extract(stream);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
