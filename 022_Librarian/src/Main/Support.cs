using System;
using System.Diagnostics;
using System.Windows.Forms;
using Seagull.Librarian.Core;

namespace Librarian
{
    /// <summary>
    /// Error and message display of the document library program.
    /// </summary>
    internal static class Support
    {
        public static void HandleException(Exception ex)
        {
            Trace.WriteLine(ex);
            ShowMessage(ex.Message, MessageBoxIcon.Error);
        }

        public static void ShowMessage(string text, MessageBoxIcon icon)
        {
            MessageBox.Show(VaultManagerForm.Instance, text, Identity.Product.Name, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// A file without a state (no workflow) counts as published.
        /// </summary>
        public static bool IsStatePublished(FileState state)
        {
            return state == null || state.Published;
        }
    }

    /// <summary>
    /// Questions about a library item asked by the panes.
    /// </summary>
    internal static class SupportApp
    {
        /// <summary>True when another user holds the item checked out.</summary>
        public static bool IsFileLocked(VaultItem item)
        {
            return item.Locked && !IsCurrentUser(item.LockUser);
        }

        /// <summary>True when the current user holds the item checked out.</summary>
        public static bool IsFileCheckedOut(VaultItem item)
        {
            return item.Locked && IsCurrentUser(item.LockUser);
        }

        private static bool IsCurrentUser(string domainUserName)
        {
            return domainUserName == null || string.Equals(domainUserName, System.Security.Principal.WindowsIdentity.GetCurrent().Name, StringComparison.OrdinalIgnoreCase);
        }
    }

    public delegate void DelegateString(string value);

    /// <summary>Raised by a library action when it is done; args[0] holds the items it changed.</summary>
    public delegate void TaskCompletedEventHandler(object sender, object[] args, Exception ex);

    /// <summary>
    /// Library paths of folders and their contents.
    /// </summary>
    internal static class VaultDirectory
    {
        public static string Combine(string directory, string name)
        {
            return directory.EndsWith("/") ? directory + name : directory + "/" + name;
        }

        public static string GetParent(string path)
        {
            int slash = path.TrimEnd('/').LastIndexOf('/');
            return slash < Seagull.Librarian.Constants.VaultRootLength ? Seagull.Librarian.Constants.VaultRootString : path.Substring(0, slash);
        }
    }
}
