using System.IO;
using Seagull.Librarian;

namespace SupportCollector
{
    /// <summary>
    /// Reads document library items ("lib:" paths) for the package through the library client.
    /// </summary>
    class VaultHelper
    {
        public const string VaultPrefix = Constants.VaultPrefix;

        public bool VaultItemExists(string path)
        {
            using (RepositoryClientSupport support = new RepositoryClientSupport())
                return support.Exists(path);
        }

        /// <summary>
        /// The item's bytes (read before the client removes its local copy); Stream.Null when it
        /// can't be had.
        /// </summary>
        public Stream GetVaultItemStream(string path)
        {
            using (RepositoryClientSupport support = new RepositoryClientSupport())
            {
                string localPath = support.GetFileSystemPath(path);
                if (string.IsNullOrEmpty(localPath) || !File.Exists(localPath))
                    return Stream.Null;
                return new MemoryStream(File.ReadAllBytes(localPath));
            }
        }
    }
}
