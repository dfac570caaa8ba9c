/*
 * Builds a MariaDB test database from the shipped CreateDB.sql and runs a copy of the service host
 * on it, for the tests of the "sysdb" collection. The constructor starts the server if needed,
 * creates the database and its user, loads the schema, copies the binaries into a temporary folder
 * and rewrites the copied .config with the test catalog, a job folder and an IPC port of its own,
 * then calls Start. Start launches the host under mono in console mode and queues its output
 * lines; Next takes one line at a time, so Start, Command and Stop each expect exactly one answer
 * line per step. Services, Connect, Scalar and WaitFor give tests a remoting proxy, a client
 * connection and checks against the same database.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Seagull.BtSystem;
using Seagull.BtSystem.Client;
using Xunit;

namespace Seagull.Tests.SysDb
{
    /// <summary>
    /// A test database on the local MariaDB (made through root on the socket, with the shipped
    /// schema) and the service host started on it from a copy of the host with its own .config.
    /// </summary>
    public sealed class SysDbService : IDisposable
    {
        /// <summary>
        /// The process id keeps names apart between processes; the constructor drops any database
        /// of that name first, so a leftover from an earlier process with the same id is replaced.
        /// </summary>
        public readonly string Database = "sysdb_test_" + Process.GetCurrentProcess().Id;
        /// <summary>
        /// Holds the copied host and its jobs folder; Dispose deletes it.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "sysdb-host-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// Where the host's engine writes its jobs.
        /// </summary>
        public string JobFolder
        {
            get { return Path.Combine(_dir, "jobs"); }
        }
        Process _host;
        /// <summary>
        /// Static because the IPC client channel is registered once per process; registering a
        /// second channel with the same name would throw.
        /// </summary>
        static bool _channel;
        /// <summary>
        /// The host's standard output lines, each taken once by Next.
        /// </summary>
        readonly BlockingCollection<string> _output = new BlockingCollection<string>();
        /// <summary>
        /// Standard error is collected for the timeout message; the lock is needed because the
        /// event is raised on another thread.
        /// </summary>
        readonly StringBuilder _errors = new StringBuilder();
        // Its own IPC port, so another service on this machine does not get in the way.
        public readonly string Port = "SysDbTest" + Process.GetCurrentProcess().Id;

        public SysDbService()
        {
            // A non-zero exit from mysqladmin status means the server is not answering, so it is
            // started.
            if (Run("mysqladmin", "-uroot status").Item1 != 0)
                Run("service", "mariadb start");
            Sql("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database
                + "; CREATE USER IF NOT EXISTS 'sysdbtest'@'localhost' IDENTIFIED BY 'sysdbtest'"
                + "; GRANT ALL ON " + Database + ".* TO 'sysdbtest'@'localhost'", null);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The schema names its database through the $(dbname) placeholder, which is replaced
            // by the test database name.
            string schema = File.ReadAllText(Path.Combine(bin, "Database", "CreateDB.sql")).Replace("$(dbname)", Database);
            // Each line holding only GO, with or without a carriage return, becomes $$ ("$$$$" in
            // a replacement pattern stands for two dollar signs), and DELIMITER $$ makes mysql
            // treat it as the statement end, so bodies with inner semicolons run whole.
            Sql("DELIMITER $$\n" + Regex.Replace(schema, @"^GO\r?$", "$$$$", RegexOptions.Multiline), Database);

            Directory.CreateDirectory(_dir);
            // Only .dll and .exe files are copied; the host's .config is written separately below.
            foreach (string file in Directory.GetFiles(bin))
                if (file.EndsWith(".dll") || file.EndsWith(".exe"))
                    File.Copy(file, Path.Combine(_dir, Path.GetFileName(file)), true);
            string config = File.ReadAllText(Path.Combine(bin, "Seagull.BtSystem.Service.exe.config"));
            // String.Replace leaves the text unchanged when a marker is absent, so a .config
            // without one of these markers keeps the shipped value for it.
            File.WriteAllText(Path.Combine(_dir, "Seagull.BtSystem.Service.exe.config"),
                config.Replace("Initial Catalog=sysdb;User ID=sysdb;Password=sysdb", "Initial Catalog=" + Database + ";User ID=sysdbtest;Password=sysdbtest")
                    .Replace("<appSettings>", "<appSettings><add key=\"LabelEngine.JobFolder\" value=\"" + JobFolder + "\" />")
                    .Replace("value=\"SeagullSystemDataService\"", "value=\"" + Port + "\""));
            try
            {
                Start();
            }
            catch
            {
                // Dispose stops any host that started and drops the database before the exception
                // is passed on.
                Dispose();
                throw;
            }
        }

        public void Start()
        {
            // A new Process each time lets Start run again after Stop.
            _host = new Process();
            _host.StartInfo = new ProcessStartInfo("mono", "Seagull.BtSystem.Service.exe --console")
            {
                WorkingDirectory = _dir, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // A null line marks the end of the stream and is not queued.
            _host.OutputDataReceived += (s, e) => { if (e.Data != null) _output.Add(e.Data); };
            _host.ErrorDataReceived += (s, e) => { lock (_errors) _errors.AppendLine(e.Data); };
            _host.Start();
            _host.BeginOutputReadLine();
            _host.BeginErrorReadLine();
            // The host must write "started" as its first line, within Next's 30 seconds.
            Assert.Equal("started", Next());
            // The services answer once the startup thread has started the queues.
            for (int i = 0; i < 300 && Services.GetMessageLog() == null; i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// Sends a console command to the host and returns the state it answers.
        /// </summary>
        public string Command(string command)
        {
            _host.StandardInput.WriteLine(command);
            // Each command is expected to answer with exactly one line.
            return Next();
        }

        public void Stop()
        {
            Assert.Equal("stopped", Command("stop"));
            // The host has to exit within 20 seconds of answering "stopped".
            Assert.True(_host.WaitForExit(20000));
        }

        string Next()
        {
            string line;
            // Waits up to 30 seconds; on timeout the assertion message carries everything written
            // to standard error so far.
            bool answered = _output.TryTake(out line, 30000);
            lock (_errors)
                Assert.True(answered, "the host did not answer: " + _errors);
            return line;
        }

        public IDataServices Services
        {
            get
            {
                // Registers the client channel only on first use in this process.
                if (!_channel)
                {
                    ChannelServices.RegisterChannel(new IpcClientChannel(new Hashtable { { "name", "sysdb test client" } }, null), false);
                    _channel = true;
                }
                // Returns a proxy for the service object on the test port; the URI is resolved
                // when a member of the proxy is called.
                return (IDataServices)Activator.GetObject(typeof(IDataServices), "ipc://" + Port + "/" + ServerStatelessConnection.ObjectUri);
            }
        }

        /// <summary>
        /// A client connection as the suite's programs make it: ConnectLocal on the test's port.
        /// </summary>
        public ServerStatelessConnection Connect()
        {
            // LocalPortName is static, so setting it here makes ConnectLocal use the test host's
            // port.
            ServerStatelessConnection.LocalPortName = Port;
            ServerStatelessConnection connection = new ServerStatelessConnection(new Seagull.BtSystem.Network.Peer(Environment.MachineName));
            connection.ConnectLocal();
            return connection;
        }

        /// <summary>
        /// The first column of the first row of a query on the test database (null for no row).
        /// </summary>
        public string Scalar(string query)
        {
            string result = Sql(query, Database);
            // mysql -N -B prints rows without headers, with tabs between columns, so for output
            // "5\tx\n6\ty" the result is "5"; empty output gives null.
            return result.Length == 0 ? null : result.Split('\n')[0].Split('\t')[0];
        }

        /// <summary>
        /// Waits until the query gives the expected value (the service writes asynchronously).
        /// </summary>
        public void WaitFor(string query, string expected)
        {
            string value = null;
            // Up to 200 tries at 100 ms, about 20 seconds, before the final assertion reports the
            // last value read.
            for (int i = 0; i < 200 && value != expected; i++)
            {
                value = Scalar(query);
                if (value != expected)
                    Thread.Sleep(100);
            }
            Assert.Equal(expected, value);
        }

        public string Sql(string text, string database)
        {
            // The SQL goes through a temporary file and shell redirection, so its text never has
            // to be quoted inside the command arguments.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            Tuple<int, string> result = Run("sh", "-c \"mysql -uroot -N -B " + (database ?? "") + " < " + file + "\"");
            File.Delete(file);
            // A non-zero exit fails the test with mysql's output as the message; the output
            // returned is trimmed.
            Assert.True(result.Item1 == 0, result.Item2);
            return result.Item2.Trim();
        }

        static Tuple<int, string> Run(string program, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (Process p = Process.Start(info))
            {
                // The returned text is standard output followed by standard error.
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return Tuple.Create(p.ExitCode, output);
            }
        }

        public void Dispose()
        {
            // Asks a running host to stop and kills it if it has not exited after 20 seconds.
            if (_host != null && !_host.HasExited)
            {
                _host.StandardInput.WriteLine("stop");
                if (!_host.WaitForExit(20000))
                    _host.Kill();
            }
            // Drops the database even when the host never started.
            Sql("DROP DATABASE IF EXISTS " + Database, null);
            Directory.Delete(_dir, true);
        }
    }

    /// <summary>
    /// Tests marked with the "sysdb" collection share one SysDbService, created before the first of
    /// them and disposed after the last.
    /// </summary>
    [CollectionDefinition("sysdb")]
    public class SysDbCollection : ICollectionFixture<SysDbService>
    {
    }
}
