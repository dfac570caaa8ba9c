namespace Seagull.Librarian
{
    /// <summary>
    /// Spelling of library paths.
    /// </summary>
    public static class Constants
    {
        /// <summary>Drive-like prefix shown for the library.</summary>
        public const string VaultPrefix = "lib:";
        /// <summary>Path of the library root; every library path starts with it.</summary>
        public const string VaultRootString = "lib://";
        public static readonly int VaultRootLength = VaultRootString.Length;
    }
}
