using System.Collections.Generic;
using Seagull.Librarian.Core;
using Seagull.Security;

namespace Librarian
{
    /// <summary>
    /// Whether a library action is offered at all: the user could hold its permission and the
    /// program is not in limited mode.
    /// </summary>
    internal static class Actions
    {
        private static bool CanPotentially(SecurityPermission permission)
        {
            return !VaultManagerForm.Instance.IsExpiredTrial && VaultManagerForm.HasPotentialPermission(permission);
        }

        public static bool CanPotentiallyAddFiles()
        {
            return CanPotentially(SecurityPermission.VaultAdd);
        }

        public static bool CanPotentiallyCheckInFiles()
        {
            return CanPotentially(SecurityPermission.VaultEdit);
        }

        public static bool CanPotentiallyRollbackFiles()
        {
            return CanPotentially(SecurityPermission.VaultEdit);
        }

        /// <summary>
        /// Only files that exist (not deleted) change state.
        /// </summary>
        public static bool CanPotentiallyChangeState(List<VaultItem> items)
        {
            if (items == null || items.Count == 0 || !CanPotentially(SecurityPermission.VaultEdit))
                return false;
            foreach (VaultItem item in items)
            {
                if (item == null || (item.ContainsKey(VaultItem.Property.IsDeleted) && item.IsDeleted))
                    return false;
            }
            return true;
        }

        public static bool ShowChangeFileStateMenuItem(List<VaultItem> items)
        {
            return CanPotentiallyChangeState(items);
        }

        public static bool ShowChangeFileStateMenuItem(VaultItem item)
        {
            return ShowChangeFileStateMenuItem(new List<VaultItem> { item });
        }
    }
}
