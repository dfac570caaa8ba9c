using Seagull.Security;

namespace Librarian
{
    /// <summary>
    /// The security permissions behind the library actions of the history pane.
    /// </summary>
    internal static class VaultPermissions
    {
        public const SecurityPermission UpdateVaultItem = SecurityPermission.Librarian_EditComments;
        public const SecurityPermission GetLatestVaultItem = SecurityPermission.ReadFile;
        public const SecurityPermission ScratchPathAccess = SecurityPermission.ReadWorkingFile;
    }
}
