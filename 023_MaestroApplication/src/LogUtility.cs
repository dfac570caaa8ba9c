using System;
using System.IO;

namespace Maestro.Application
{
    /// <summary>
    /// Names log files.
    /// </summary>
    public static class LogUtility
    {
        /// <summary>
        /// Returns a path in the directory for a new log file named after the log and the local
        /// start time, e.g. Application_20260101_120000.log; a counter is added when that file
        /// already exists.
        /// </summary>
        public static string GenerateLogFileName(string logName, string directory)
        {
            string baseName = logName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string path = Path.Combine(directory, baseName + ".log");

            for (int counter = 1; File.Exists(path); counter++)
            {
                path = Path.Combine(directory, baseName + "_" + counter + ".log");
            }
            return path;
        }
    }
}
