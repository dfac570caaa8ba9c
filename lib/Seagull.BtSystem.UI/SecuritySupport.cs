using System.IO;
using Seagull.Security;

namespace Seagull.BtSystem.UI
{
    /// <summary>The permission checks of the desktop programs, made through the security manager.</summary>
    public static class SecuritySupport
    {
        private static SecurityManager _manager;

        private static SecurityManager Manager
        {
            get
            {
                if (_manager == null)
                    _manager = new SecurityManager();
                return _manager;
            }
        }

        /// <summary>The right to reprint: the reprint console's own when the viewer runs as the console.</summary>
        public static bool HasReprintPermission()
        {
            return Manager.HasPermission(GeneralPreferences.RunAsReprintConsole ? SecurityPermission.ReprintConsole_Reprint : SecurityPermission.HistoryExplorer_Reprint);
        }

        public static bool HasAdministerPermission()
        {
            return Manager.HasPermission(SecurityPermission.BatchMaker_Administer);
        }

        /// <summary>
        /// A script that is not saved or saved in the file system needs the right to print
        /// unpublished batch files; a script of the document library needs the right to print
        /// published ones.
        /// </summary>
        public static bool HasPrintBatchPermission(string scriptName)
        {
            bool fileSystem = string.IsNullOrEmpty(scriptName) || Path.IsPathRooted(scriptName);
            return Manager.HasPermission(fileSystem ? SecurityPermission.BarTender_PrintUnpublishedBatchFiles
                                                    : SecurityPermission.BarTender_PrintPublishedBatchFiles);
        }
    }
}
