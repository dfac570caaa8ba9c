/*
 * Starts the system database service as a separate mono process for the wizard tests. The
 * constructor makes sure MariaDB runs, drops leftover test databases and creates a login limited
 * to "wiztest_" databases. It copies the binaries and the Database folder into a per-process temp
 * folder and rewrites both .config files, so the service uses ServiceDatabase and shares a
 * per-process IPC port name with the wizard. It then starts the host in console mode and waits for
 * it to report "started". RunWizard runs the wizard from that folder; Dispose stops the host,
 * drops both databases and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Seagull.Tests.Wizard
{
    /// <summary>
    /// The system database service started (from a copy of its host, on its own IPC port) on a
    /// database that does not exist yet, a MariaDB login that may create the test databases, and
    /// the wizard's .config beside the copy.
    /// </summary>
    public sealed class WizardService : IDisposable
    {
        /// <summary>
        /// The process id in each name keeps concurrent test runs apart.
        /// </summary>
        static readonly int Pid = Process.GetCurrentProcess().Id;
        public readonly string ServiceDatabase = "wiztest_" + Pid + "_svc";
        public readonly string NewDatabase = "wiztest_" + Pid + "_new";
        public readonly string Port = "WizTest" + Pid;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "wizard-host-" + Pid);
        readonly Process _host = new Process();
        readonly BlockingCollection<string> _output = new BlockingCollection<string>();

        public WizardService()
        {
            // A nonzero exit from mysqladmin status means the server did not answer, so it is
            // started; the later Sql assertions catch a failed start.
            if (Run("mysqladmin", "-uroot status").Item1 != 0)
                Run("service", "mariadb start");
            // `wiztest\_%` escapes the underscore and keeps % as a wildcard, so the grant covers
            // every database whose name begins with "wiztest_", including both databases above.
            Sql("DROP DATABASE IF EXISTS " + ServiceDatabase + "; DROP DATABASE IF EXISTS " + NewDatabase
                + "; CREATE USER IF NOT EXISTS 'wiztest'@'localhost' IDENTIFIED BY 'wiztest'"
                + "; GRANT ALL ON `wiztest\\_%`.* TO 'wiztest'@'localhost'");

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(Dir, "Database"));
            // Only .dll and .exe files are copied, overwriting any left by an earlier run with the
            // same process id.
            foreach (string file in Directory.GetFiles(bin))
                if (file.EndsWith(".dll") || file.EndsWith(".exe"))
                    File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)), true);
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "Database")))
                File.Copy(file, Path.Combine(Dir, "Database", Path.GetFileName(file)), true);
            // Placed right after the wizard config's <appSettings> tag, this line gives the wizard
            // the same port name as the rewritten service config. Replace leaves the text
            // unchanged where a pattern is not found.
            string port = "<add key=\"IpcPortName\" value=\"" + Port + "\" />";
            File.WriteAllText(Path.Combine(Dir, "Seagull.BtSystem.Service.exe.config"),
                File.ReadAllText(Path.Combine(bin, "Seagull.BtSystem.Service.exe.config"))
                    .Replace("Initial Catalog=sysdb;User ID=sysdb;Password=sysdb", "Initial Catalog=" + ServiceDatabase + ";User ID=wiztest;Password=wiztest")
                    .Replace("value=\"SeagullSystemDataService\"", "value=\"" + Port + "\""));
            File.WriteAllText(Path.Combine(Dir, "Seagull.BtSystem.Wizard.LogDb.exe.config"),
                File.ReadAllText(Path.Combine(bin, "Seagull.BtSystem.Wizard.LogDb.exe.config")).Replace("<appSettings>", "<appSettings>" + port));

            // Standard input is redirected so that Dispose can send "stop" to the console host.
            _host.StartInfo = new ProcessStartInfo("mono", "Seagull.BtSystem.Service.exe --console")
            {
                WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            // Null data marks the end of the output stream and is not queued.
            _host.OutputDataReceived += (s, e) => { if (e.Data != null) _output.Add(e.Data); };
            _host.Start();
            _host.BeginOutputReadLine();
            string line;
            // Only the first output line is checked: it must arrive within 30 seconds and equal
            // "started".
            Assert.True(_output.TryTake(out line, 30000) && line == "started", "the service did not start");
        }

        /// <summary>Runs the wizard program in the host's folder; returns its exit code.</summary>
        public int RunWizard(string arguments)
        {
            using (Process wizard = Process.Start(new ProcessStartInfo("mono", "Seagull.BtSystem.Wizard.LogDb.exe " + arguments)
                { WorkingDirectory = Dir, UseShellExecute = false }))
            {
                // The wizard gets three minutes; the exit code is read only after it has ended.
                Assert.True(wizard.WaitForExit(180000), "the wizard did not end");
                return wizard.ExitCode;
            }
        }

        public static string Sql(string sql, string database = null)
        {
            // -N -B prints rows tab-separated without column names. The SQL goes in on standard
            // input, and a failing exit code fails the test with the program's output as the
            // message.
            Tuple<int, string> result = Run("mysql", "-uroot -N -B" + (database == null ? "" : " " + database), sql);
            Assert.True(result.Item1 == 0, result.Item2);
            return result.Item2.Trim();
        }

        static Tuple<int, string> Run(string program, string arguments, string input = null)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments)
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                // Closing standard input lets the program see the end of its input and finish.
                process.StandardInput.Write(input ?? string.Empty);
                process.StandardInput.Close();
                // The returned text is standard output followed by standard error.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return Tuple.Create(process.ExitCode, output);
            }
        }

        public void Dispose()
        {
            try
            {
                // An InvalidOperationException while stopping the host is ignored, so the
                // databases and the folder are still removed.
                _host.StandardInput.WriteLine("stop");
                if (!_host.WaitForExit(20000))
                    _host.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            Sql("DROP DATABASE IF EXISTS " + ServiceDatabase + "; DROP DATABASE IF EXISTS " + NewDatabase);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// xUnit creates one WizardService for all tests in the "wizard" collection, runs them one
    /// after another and disposes it after the last one.
    /// </summary>
    [CollectionDefinition("wizard")]
    public class WizardCollection : ICollectionFixture<WizardService>
    {
    }
}
