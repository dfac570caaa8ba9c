using System;
using System.Diagnostics;
using System.IO;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Starts the suite's other programs from the folder this program was installed to.
    /// </summary>
    public static class SeagullAppManager
    {
        static string InstallPath(string exeName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
        }

        static Process Launch(string exeName, string[] args)
        {
            string path = InstallPath(exeName);

            if (!File.Exists(path))
                throw new FileNotFoundException(path, path);

            return Process.Start(path, args == null ? string.Empty : string.Join(" ", args));
        }

        /// <summary>
        /// Starts the system database setup wizard; args[0] is the UI language code.
        /// </summary>
        public static void LaunchDatabaseSetup(string[] args)
        {
            Launch("SystemDatabaseSetup.exe", args);
        }

        /// <summary>
        /// True when the program file is in the installation folder.
        /// </summary>
        public static bool IsInstalled(string exeName)
        {
            return File.Exists(InstallPath(exeName));
        }

        public static void LaunchBarTender(string[] args) { Launch("BarTend.exe", args); }
        public static void LaunchCommander(params string[] args) { Launch("Cmdr.exe", args); }
        public static void LaunchBatchMaker(params string[] args) { Launch("BatchMaker.exe", args); }

        /// <summary>
        /// Starts the label designer and waits until it exits.
        /// </summary>
        public static void LaunchBarTenderAndWait(string[] args)
        {
            using (Process process = Launch("BarTend.exe", args))
                process.WaitForExit();
        }
        public static void LaunchPrinterMaestro() { Launch("Maestro.exe", null); }
        public static void LaunchReprintConsole() { Launch("ReprintConsole.exe", null); }
        public static void LaunchHistoryExplorer() { Launch("HistoryExplorer.exe", null); }
        public static void LaunchLibrarian() { Launch("Librarian.exe", null); }
        public static void LaunchSecurityCenter() { Launch("SecurityCenter.exe", null); }
        public static void LaunchLicenseServer() { Launch("SLS.exe", null); }
        public static void LaunchPrintStation() { Launch("PrintStation.exe", null); }
        public static void LaunchSystemInfo() { Launch("SysInfo.exe", null); }
        public static void LaunchSupportCollector() { Launch("SupportCollector.exe", null); }
    }
}
