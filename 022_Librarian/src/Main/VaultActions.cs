/*
 * Runs library operations for the panes against the main window's file repository. Each public
 * action first gathers what it needs: the paths, or the comment, state and check-out choice from
 * one SubmitForm. It then passes a per-item delegate to Run, which applies it to the items in
 * order, collects the items to report and calls the completion handler once. Run stops at the
 * first item that throws, shows that error, and still calls the handler with the items finished so
 * far and the error. A cancelled form, a missing permission or an empty file map returns without
 * calling the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Security;

namespace Librarian
{
    /// <summary>
    /// The library actions the panes start. Each runs on the library of the main window and then
    /// calls its completion handler with the changed items in args[0] (null when the action was
    /// cancelled) and the error, if one stopped it.
    /// </summary>
    internal static class VaultActions
    {
        /// <summary>
        /// Read on each use, so every action works on the repository the main window currently
        /// holds.
        /// </summary>
        private static IFileRepository Vault
        {
            get { return VaultManagerForm.Instance.Interface; }
        }

        /// <summary>
        /// The work for one item; it adds to changed whatever should be reported for that item.
        /// </summary>
        private delegate void ItemAction(VaultItem item, List<VaultItem> changed);

        /// <summary>
        /// completed may be null. When it is called, sender is null and args[0] is the changed
        /// list, which can be shorter than items, for example when Move skips items that are
        /// already in place.
        /// </summary>
        private static void Run(List<VaultItem> items, TaskCompletedEventHandler completed, ItemAction action)
        {
            List<VaultItem> changed = new List<VaultItem>();
            Exception error = null;
            try
            {
                foreach (VaultItem item in items)
                    action(item, changed);
            }
            catch (Exception ex)
            {
                error = ex;
                Support.HandleException(ex);
            }
            if (completed != null)
                completed(null, new object[] { changed }, error);
        }

        private static List<string> Paths(IEnumerable<VaultItem> items)
        {
            List<string> paths = new List<string>();
            foreach (VaultItem item in items)
                paths.Add(item.Path);
            return paths;
        }

        /// <summary>
        /// Builds an item with only its path set, for library paths that may not exist yet.
        /// </summary>
        private static VaultItem Changed(string path)
        {
            VaultItem item = new VaultItem();
            item.Path = path;
            return item;
        }

        public static void Lock(List<VaultItem> items, TaskCompletedEventHandler completed)
        {
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                Vault.Lock(item.Path);
                changed.Add(item);
            });
        }

        public static void Unlock(List<VaultItem> items, TaskCompletedEventHandler completed)
        {
            // Without the actual VaultEdit permission nothing happens and completed is not called.
            if (!VaultManagerForm.HasPermission(SecurityPermission.VaultEdit))
                return;
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                Vault.Unlock(item.Path);
                changed.Add(item);
            });
        }

        /// <summary>
        /// Adds local files (and the files of local folders) under a library folder:
        /// fileMap[library path] = local path.
        /// </summary>
        public static void AddToFileMap(Dictionary<string, string> fileMap, string directory, string[] localPaths)
        {
            foreach (string localPath in localPaths)
            {
                // Null entries are skipped; paths that are neither an existing folder nor an
                // existing file are ignored as well.
                if (localPath == null)
                    continue;
                // The trailing separator is trimmed so that a folder path such as C:\Docs\ still
                // gives the name Docs.
                string target = VaultDirectory.Combine(directory, Path.GetFileName(localPath.TrimEnd(Path.DirectorySeparatorChar)));
                // A folder recurses with its library path as the new parent, so C:\Docs\a.txt maps
                // to directory/Docs/a.txt. A later entry with the same library path overwrites an
                // earlier one.
                if (Directory.Exists(localPath))
                    AddToFileMap(fileMap, target, Directory.GetFileSystemEntries(localPath));
                else if (File.Exists(localPath))
                    fileMap[target] = localPath;
            }
        }

        /// <summary>
        /// Adds the new library paths and checks in the existing ones, with the comment, state and
        /// check-out choice of one submit form.
        /// </summary>
        public static void PutFiles(Dictionary<string, string> fileMap, TaskCompletedEventHandler completed)
        {
            // With an empty map no form is shown and completed is not called.
            if (fileMap.Count == 0)
                return;

            List<string> paths = new List<string>(fileMap.Keys);
            string comment;
            string state;
            bool leaveCheckedOut;
            using (SubmitForm form = new SubmitForm(paths.ToArray(), SubmitForm.SubmitMode.CheckIn))
            {
                if (form.ShowDialog(VaultManagerForm.Instance) != DialogResult.OK)
                    return;
                comment = form.Comments;
                // A null state means none was picked; such items are put without State set.
                state = form.SelectedFileState == null ? null : form.SelectedFileState.Name;
                leaveCheckedOut = form.LeaveCheckedOut;
            }

            List<VaultItem> items = new List<VaultItem>();
            foreach (string path in paths)
                items.Add(Changed(path));

            // Each local file is read only when its turn comes, so a file that has become
            // unreadable since the form closed stops that item and every later one.
            Run(items, completed, delegate(VaultItem target, List<VaultItem> changed)
            {
                // A new item carries just the data and settings to write; target only supplies the
                // path.
                VaultItem item = new VaultItem();
                item.FileData = File.ReadAllBytes(fileMap[target.Path]);
                item.Comment = comment;
                if (state != null)
                    item.State = state;
                // Locked is set only when the user chose to leave the files checked out; otherwise
                // it stays at its default.
                if (leaveCheckedOut)
                    item.Locked = true;
                Vault.Put(target.Path, item);
                changed.Add(target);
            });
        }

        public static void Delete(List<VaultItem> items, TaskCompletedEventHandler completed)
        {
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                // The delete comment is formatted with the item's name.
                Vault.Delete(item.Path, string.Format(Properties.Resources.deleteComment, item.Name));
                changed.Add(item);
            });
        }

        public static void Undelete(List<VaultItem> items, TaskCompletedEventHandler completed)
        {
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                Vault.Undelete(item.Path, string.Format(Properties.Resources.undeleteComment, item.Name));
                changed.Add(item);
            });
        }

        public static void Purge(List<VaultItem> items, TaskCompletedEventHandler completed)
        {
            // Purge needs the actual DeleteFile permission; without it completed is not called.
            if (!VaultManagerForm.HasPermission(SecurityPermission.DeleteFile))
                return;
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                Vault.Purge(item.Path);
                changed.Add(item);
            });
        }

        /// <summary>
        /// Moves the items into the folder; the changed items are the moved ones at their new paths.
        /// </summary>
        public static void Move(List<VaultItem> items, string directory, TaskCompletedEventHandler completed)
        {
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                // The target keeps the item's name under the new folder.
                string target = VaultDirectory.Combine(directory, item.Name);
                // An item already in that folder (paths equal ignoring case) is skipped and not
                // reported.
                if (string.Equals(target, item.Path, StringComparison.OrdinalIgnoreCase))
                    return;
                Vault.Rename(item.Path, target, string.Format(Properties.Resources.moveComment, item.Path, directory));
                // The reported item is the one the data manager returns for the new path, not the
                // item passed in.
                changed.Add(VaultManagerForm.Instance.DataManager.UpdateVaultItem(target));
            });
        }

        /// <summary>
        /// Adds copies of the items' latest revisions to the folder.
        /// </summary>
        public static void Copy(List<VaultItem> items, string directory, TaskCompletedEventHandler completed)
        {
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                string target = VaultDirectory.Combine(directory, item.Name);
                // An existing target throws, which makes Run stop this item and all the items
                // after it.
                if (Vault.Exists(target))
                    throw new VaultException(string.Format(Properties.Resources.fileAlreadyExistsTitle + ": {0}", target), VaultException.Code.AlreadyExists);
                VaultItem copy = new VaultItem();
                // Only the bytes of the current revision are fetched and copied; the copy's
                // comment names the source path.
                copy.FileData = Vault.Get(item.Path, VaultItem.Property.Bytes).FileData;
                copy.Comment = string.Format(Properties.Resources.addComment, item.Path);
                Vault.Put(target, copy);
                changed.Add(VaultManagerForm.Instance.DataManager.UpdateVaultItem(target));
            });
        }

        /// <summary>
        /// Changes the items' revisions to the state picked in the submit form.
        /// </summary>
        public static void ChangeState(List<VaultItem> items, TaskCompletedEventHandler completed)
        {
            string comment;
            FileState state;
            using (SubmitForm form = new SubmitForm(Paths(items).ToArray(), SubmitForm.SubmitMode.ChangeState))
            {
                // A form closed without a chosen state counts as cancelled.
                if (form.ShowDialog(VaultManagerForm.Instance) != DialogResult.OK || form.SelectedFileState == null)
                    return;
                comment = form.Comments;
                state = form.SelectedFileState;
            }
            Run(items, completed, delegate(VaultItem item, List<VaultItem> changed)
            {
                VaultItem update = new VaultItem();
                update.State = state.Name;
                update.Comment = comment;
                // "?r" followed by the revision addresses one revision, for example revision 3 of
                // path p becomes p?r3, the revision the item held when it was listed.
                Vault.Put(item.Path + "?r" + item.Revision, update);
                changed.Add(item);
            });
        }

        /// <summary>
        /// Adds the comment typed in the submit form to the item's revision.
        /// </summary>
        public static void AddComment(VaultItem item)
        {
            // Requires the actual comment-editing permission.
            if (!VaultManagerForm.HasPermission(SecurityPermission.Librarian_EditComments))
                return;
            using (SubmitForm form = new SubmitForm(item.Path, SubmitForm.SubmitMode.AddComment))
            {
                if (form.ShowDialog(VaultManagerForm.Instance) != DialogResult.OK)
                    return;
                // AddComment has no completion handler, so a failure is only shown to the user.
                try
                {
                    VaultItem update = new VaultItem();
                    update.Comment = form.Comments;
                    Vault.Put(item.Path + "?r" + item.Revision, update);
                }
                catch (Exception ex)
                {
                    Support.HandleException(ex);
                }
            }
        }
    }
}
