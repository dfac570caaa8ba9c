/*
 * Tests the trace setup, which turns on application logging from two configuration switches, and
 * an image loader for embedded resources. The logging test runs the setup in a separate
 * application domain that reads a temporary config file. Its callback reports the log file path
 * and trace level back through domain data, and the main domain then checks the file. The default
 * test reads the switches in the test process itself, which has no such config.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Maestro.Application;
using PrintStation.Library.Graphics;
using Xunit;

namespace Seagull.Tests.Framework
{
    public class LibraryTests
    {
        [Fact]
        public void TraceControlWritesTheApplicationLogWhenTheSwitchIsOn()
        {
            // The config enables the diagnostics switch and sets the trace level switch to 4,
            // which is TraceLevel.Verbose in System.Diagnostics.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><system.diagnostics><switches>"
                + "<add name=\"applicationDiagnosticsSwitch\" value=\"1\" /><add name=\"applicationTraceLevelSwitch\" value=\"4\" />"
                + "</switches></system.diagnostics></configuration>");
            // A separate domain is needed because configuration switches are read from the
            // domain's config file, and because trace listeners added there stay out of this
            // process's Trace.Listeners.
            AppDomain domain = AppDomain.CreateDomain("TraceControl", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // WriteTrace runs inside the other domain, and statics there are separate from
                // this one, so results come back only through SetData/GetData.
                domain.DoCallBack(WriteTrace);
                string log = (string)domain.GetData("log");
                // Backslashes are replaced so the directory comparison also holds where the
                // separator is '/'.
                Assert.Equal(Path.Combine(Storage.Directory.Logs, "Application"), Path.GetDirectoryName(log).Replace('\\', Path.DirectorySeparatorChar));
                Assert.StartsWith("Application_", Path.GetFileName(log));
                Assert.Contains("trace control test", File.ReadAllText(log));
                Assert.Equal(TraceLevel.Verbose, (TraceLevel)domain.GetData("level"));
                // A new name generated for the same directory must differ from the file already
                // written.
                Assert.NotEqual(log, LogUtility.GenerateLogFileName("Application", Path.GetDirectoryName(log)));
                File.Delete(log);
            }
            finally
            {
                // The domain is unloaded before the config is deleted, and this runs even when an
                // assertion fails.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        /// <summary>
        /// Runs in the TraceControl domain. It finds the file listener as the
        /// TextWriterTraceListener whose writer is a StreamWriter over a FileStream, and records
        /// that stream's path. It then closes the listener so the main domain can read and delete
        /// the file.
        /// </summary>
        static void WriteTrace()
        {
            TraceControl.InitializeTraceControl();
            Trace.WriteLine("trace control test");
            foreach (TraceListener listener in Trace.Listeners)
            {
                TextWriterTraceListener fileListener = listener as TextWriterTraceListener;
                if (fileListener != null && fileListener.Writer is StreamWriter)
                {
                    AppDomain.CurrentDomain.SetData("log", ((FileStream)((StreamWriter)fileListener.Writer).BaseStream).Name);
                    fileListener.Close();
                }
            }
            AppDomain.CurrentDomain.SetData("level", TraceControl.TraceLevelSwitch.Level);
        }

        [Fact]
        public void TraceControlIsOffByDefault()
        {
            // With no switches in the test process config, diagnostics stay off and the level
            // stays at Warning.
            Assert.False(TraceControl.ApplicationDiagnosticsSwitch.Enabled);
            Assert.Equal(TraceLevel.Warning, TraceControl.TraceLevelSwitch.Level);
        }

        [Fact]
        public void ImageHelperLoadsAnEmbeddedImage()
        {
            // The resource name is namespace-qualified and the embedded image is 3x2. An unknown
            // name yields null rather than an exception.
            using (Image image = ImageHelper.GetImageFromAssembly(GetType().Assembly, "Seagull.Tests.Framework.dot.png"))
            {
                Assert.Equal(new Size(3, 2), image.Size);
            }
            Assert.Null(ImageHelper.GetImageFromAssembly(GetType().Assembly, "missing.png"));
        }
    }
}
