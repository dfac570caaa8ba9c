using Seagull.Librarian;

namespace Seagull.BtSystem.Support
{
    /// <summary>Kinds of the paths the programs handle.</summary>
    internal static class SeagullPath
    {
        /// <summary>True for a path of the document library.</summary>
        public static bool IsLibrarian(string path)
        {
            return RepositoryClientSupport.GetPathType(path) == RepositoryClientSupport.PathType.Vault;
        }
    }
}
