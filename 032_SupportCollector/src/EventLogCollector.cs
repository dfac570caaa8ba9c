using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace SupportCollector
{
    /// <summary>
    /// Windows event logs: their size, and their export to an .evtx file by wevtutil. Where the
    /// system has no such log or tool, the size is 0 and no export process starts (null).
    /// </summary>
    static class EventLogCollector
    {
        /// <summary>
        /// The size of the log's file, found through the event log service's registry entry
        /// (default: %SystemRoot%\System32\Winevt\Logs\name.evtx).
        /// </summary>
        public static long GetEventLogSize(string logName)
        {
            try
            {
                string file = null;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\EventLog\" + logName))
                {
                    if (key != null)
                        file = key.GetValue("File") as string;
                }
                if (string.IsNullOrEmpty(file))
                    file = @"%SystemRoot%\System32\Winevt\Logs\" + logName + ".evtx";
                FileInfo info = new FileInfo(Environment.ExpandEnvironmentVariables(file));
                return info.Exists ? info.Length : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static Process StartExportEventLogProcess(string logName, string exportPath)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("wevtutil.exe", string.Format("epl \"{0}\" \"{1}\" /ow:true", logName, exportPath))
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                };
                return Process.Start(info);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
