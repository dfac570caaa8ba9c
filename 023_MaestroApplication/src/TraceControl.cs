/*
 * Lazily builds the application's two trace switches from configuration and, when the diagnostics
 * switch is on, sends Trace output to a timestamped log file under the logs directory. Both
 * property getters call InitializeTraceControl on first access, so callers need no setup step,
 * though calling it directly also works; later calls do nothing. Setup runs once, under the lock
 * on syncObject.
 */
using System;
using System.Diagnostics;
using System.Threading;           
using System.IO;            

namespace Maestro.Application
{
    public static class TraceControl
    {
        static private bool _initialized = false;
        static private object syncObject = new object();

        static private TraceSwitch _applicationTraceLevelSwitch;     
        static private BooleanSwitch _applicationDiagnosticsSwitch;
        static private TextWriterTraceListener _applicationDiagInfoListener;

        public static BooleanSwitch ApplicationDiagnosticsSwitch
        {
            get
            {
                // Unlocked fast path; InitializeTraceControl checks the flag again under the lock
                // before doing any work.
                if (!_initialized)
                {
                    InitializeTraceControl();
                }

                return _applicationDiagnosticsSwitch;
            }
        }

        public static TraceSwitch TraceLevelSwitch
        {
            get
            {
                if (!_initialized)
                {
                    InitializeTraceControl();
                }

                return _applicationTraceLevelSwitch;
            }
        }

        public static void InitializeTraceControl()
        {
            Monitor.Enter(syncObject);
            try
            {
                if (!_initialized)
                {
                    // Default "0" keeps diagnostics off unless configuration enables it; a
                    // TraceSwitch value of 2 means TraceLevel.Warning.
                    _applicationDiagnosticsSwitch = new BooleanSwitch("applicationDiagnosticsSwitch", "Application diagnostics data output switch", "0");
                    _applicationTraceLevelSwitch = new TraceSwitch("applicationTraceLevelSwitch", "Application trace level switch", "2");

                    if (_applicationDiagnosticsSwitch.Enabled)
                    {
                        // Makes each Trace write reach the log file at once, without an explicit
                        // Flush.
                        Trace.AutoFlush = true;

                        string logFileDirectoryPath = Storage.Directory.Logs + @"\Application";
                        DirectoryInfo logsDirectoryInfo = new DirectoryInfo(logFileDirectoryPath);

                        if(!logsDirectoryInfo.Exists)
                        {
                            logsDirectoryInfo.Create();
                        }

                        string logFileFullPath = LogUtility.GenerateLogFileName("Application", logFileDirectoryPath);

                        _applicationDiagInfoListener = new TextWriterTraceListener(logFileFullPath);
                        _applicationDiagInfoListener.TraceOutputOptions = TraceOptions.DateTime;
                        Trace.Listeners.Add(_applicationDiagInfoListener);
                    }

                    // Set last, so if any step above throws, the lock is still released and the
                    // next access retries the whole setup.
                    _initialized = true;                    
                }
            }
            finally
            {
                Monitor.Exit(syncObject);
            }
        }
    }
}
