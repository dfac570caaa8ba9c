using System;
using System.IO;

namespace Maestro.Application
{
    /// <summary>
    /// Folders where the application keeps its files.
    /// </summary>
    public static class Storage
    {
        public static class Directory
        {
            /// <summary>
            /// Gets the folder of the application's log files, under the machine's common
            /// application data folder.
            /// </summary>
            public static string Logs
            {
                get
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        "Maestro", "Logs");
                }
            }
        }
    }
}
