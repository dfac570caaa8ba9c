using System;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;

namespace SupportCollector
{
    /// <summary>
    /// Windows event logs: their size, and their export to an .evtx file by wevtutil. Where the
    /// system has no such log or tool, the size is 0 and no export process starts (null).
    /// </summary>
    static class EventLogCollector
    {
        public static long GetEventLogSize(string logName)
        {
            try
            {
                using (EventLogSession session = new EventLogSession())
                    return session.GetLogInformation(logName, PathType.LogName).FileSize ?? 0;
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
