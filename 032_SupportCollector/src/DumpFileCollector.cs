using System;
using System.IO;

namespace SupportCollector
{
    /// <summary>
    /// Crash dumps (*.dmp) of the suite's programs: those under the suite's common application
    /// data folder and those that Windows error reporting keeps for the user (LocalAppData\CrashDumps).
    /// </summary>
    class DumpFileCollector : BaseFileCollector
    {
        public void GatherDumpFiles()
        {
            Gather(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull"), SearchOption.AllDirectories);
            Gather(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CrashDumps"), SearchOption.TopDirectoryOnly);
        }

        private void Gather(string folder, SearchOption option)
        {
            try
            {
                if (Directory.Exists(folder))
                    foreach (string file in Directory.GetFiles(folder, "*.dmp", option))
                        _files.Add(file);
            }
            catch (UnauthorizedAccessException) { }
            catch (IOException) { }
        }
    }
}
