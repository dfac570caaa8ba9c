using System.IO;

namespace Seagull.BtSystem.UI
{
    public static class SeagullDirectory
    {
        /// <summary>True when the folder exists; false for an empty or unreadable path.</summary>
        public static bool Exists(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }
    }
}
