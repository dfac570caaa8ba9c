/*
 * Tests the rules behind the site's pages by calling the site assembly through an extern alias:
 * parsing printer entries, reading and rewriting config.xml, prompt change tracking, running tasks
 * in the engine pool, and matching client printer models. The config tests work on a temporary
 * copy of the shipped config.xml and delete it in a finally block, so the shipped file is left
 * unchanged.
 */
extern alias site;
using System;
using System.IO;
using site::Seagull.BtPool;
using Xunit;
using Config = site::Config;
using PrinterItem = site::PrinterItem;
using PrinterList = site::PrinterList;
using PrintMethod = site::PrintMethod;

namespace Seagull.Tests.Web
{
    /// <summary>The rules that the site's pages rest on: printer items, config.xml, the engine pool and client model matching.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Climbs one directory at a time from the test binary's base directory until it finds one
        /// that contains 001_Seagull/www, then returns the path of the named file inside that
        /// folder.
        /// </summary>
        private static string Shipped(string file)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "001_Seagull", "www")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "001_Seagull", "www", file);
        }

        /// <summary>
        /// Each value holds newline-separated lines: the printer name, the print method word, and
        /// an optional third line. The rows show that "client" with a third line sets PrintToPort,
        /// that a name alone is invalid, and that an empty name is invalid.
        /// </summary>
        [Theory]
        [InlineData("Label Printer\nsynch\n", true, PrintMethod.Server_Synchronous, false)]
        [InlineData("Model\nclient\nport", true, PrintMethod.Client, true)]
        [InlineData("PDF\nPdf\nDistiller", true, PrintMethod.Client_PDF, false)]
        [InlineData("Label Printer", false, PrintMethod.None, false)]
        [InlineData("\nsynch", false, PrintMethod.None, false)]
        public void PrinterItemsParseNameMethodAndPort(string value, bool valid, PrintMethod method, bool port)
        {
            PrinterItem item = new PrinterItem(value);
            Assert.Equal(valid, item.IsValid);
            // Method and port are compared only for valid items; invalid rows pass None and false,
            // and the test does not check them.
            if (valid)
            {
                Assert.Equal(method, item.PrintMethod);
                Assert.Equal(port, item.PrintToPort);
            }
        }

        [Fact]
        public void ConfigReadsTheShippedFileAndWritesItBack()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.Copy(Shipped("config.xml"), file, true);
                Config config = new Config();
                // Read signals success with an empty string, while Write (checked below) signals
                // success with null.
                Assert.Equal("", config.Read(file));
                Assert.True(config.IsLoaded);
                Assert.Equal("Formats\\", config.ResourceFolder);
                Assert.Equal("STATIC", config.Layout);
                config.NumPerPage = 7;
                config.SetServerPrinterEnabled("Label Printer", false);
                Assert.Null(config.Write(file));

                Config again = new Config();
                Assert.Equal("", again.Read(file));
                Assert.Equal(7, again.NumPerPage);
                Assert.False(again.GetServerPrinterEnabled("Label Printer"));
                // A printer that config.xml never names counts as enabled.
                Assert.True(again.GetServerPrinterEnabled("Never Seen"));

                // Two values are corrupted at once (columns 3 to 0, JPG to GIF) to show that Read
                // returns one string naming both errors.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<NUM_COLS>3</NUM_COLS>", "<NUM_COLS>0</NUM_COLS>").Replace("<IMAGE_TYPE>JPG", "<IMAGE_TYPE>GIF"));
                string error = new Config().Read(file);
                Assert.Contains("Invalid Image Format", error);
                Assert.Contains("Invalid number of columns", error);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// OnRun throws here, so the pool must catch the exception and record it on the task as
        /// TaskError with that exception.
        /// </summary>
        private class Failing : BtTask
        {
            public override bool OnRun() { throw new InvalidOperationException("engine fault"); }
        }

        private class Version : BtTask
        {
            public string FullVersion;
            /// <summary>
            /// Reads the version from the engine the task runs on and returns IsAlive() as its
            /// result.
            /// </summary>
            public override bool OnRun() { FullVersion = BarTenderApplication.Application.FullVersion; return IsAlive(); }
        }

        [Fact]
        public void PromptValuesMarkTheFormatDataChanged()
        {
            site::FormatData data = new site::FormatData();
            data.SetPrompt("Order", "555");
            // DataChanged is set only when a prompt gets a new value; setting "555" again leaves
            // it false until "556" arrives.
            Assert.True(data.DataChanged);
            data.DataChanged = false;
            data.SetPrompt("Order", "555");
            Assert.False(data.DataChanged);
            data.SetPrompt("Order", "556");
            Assert.True(data.DataChanged);
        }

        [Fact]
        public void PoolRunsTasksOnAnEngineAndRecordsTheirFaults()
        {
            new BtPool().Close();
            BtPool pool = new BtPool();
            // The finally block closes the pool even when an assertion fails.
            Assert.True(pool.Initialize(2));
            try
            {
                Version version = new Version();
                Assert.True(pool.SubmitTaskAsyncWait(version, 10000));
                Assert.Equal(BtTask.TaskOK, version.Status);
                Assert.Equal("1.0", version.FullVersion);

                Failing failing = new Failing();
                Assert.True(pool.SubmitTaskAsyncWait(failing, 10000));
                Assert.Equal(BtTask.TaskError, failing.Status);
                Assert.Equal("engine fault", failing.BtException.Message);
                // The engine reports version "1.0", so a major version of 1 passes this check and
                // 2 fails it.
                Assert.True(pool.IsAppVersionOrGreater(1, "0", 0));
                Assert.False(pool.IsAppVersionOrGreater(2, "0", 0));
            }
            finally
            {
                pool.Close();
            }
        }

        [Fact]
        public void IncompatibleClientModelsVetoCompatibleWildcards()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.Copy(Shipped("config.xml"), file, true);
                Config config = new Config();
                config.Read(file);
                // Compatible patterns are separated by newlines and use wildcards; a name on the
                // incompatible list is rejected even when it matches a compatible pattern.
                config.SetCompatiblePrinters("Label Model", "Zeb*\nTSC ?");
                config.SetIncompatiblePrinters("Label Model", "Zebra Old");
                PrinterList list = new PrinterList(config);
                // "Zebra Old" matches Zeb* but is incompatible, so the next name, "Zebra New", is
                // returned.
                Assert.Equal("Zebra New", list.FindMatchingFriendlyName("Label Model", "Zebra Old\nZebra New\n", config));
                // ? matches exactly one character, so "TSC 12" fails "TSC ?" and "TSC 1" matches.
                Assert.Equal("TSC 1", list.FindMatchingFriendlyName("Label Model", "TSC 12\nTSC 1", config));
                config.SetClientModelEnabled("Label Model", false);
                // A disabled client model matches nothing and returns an empty string.
                Assert.Equal("", list.FindMatchingFriendlyName("Label Model", "Zebra New", config));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
