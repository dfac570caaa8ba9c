/*
 * Maps vault paths to local temporary files and keeps their vault state in step with those files.
 * Obtain downloads an item's bytes into a temp file. It records the vault path to temp path pair
 * in _fileSystemPaths and the fetched VaultItem in _properties, keyed by the same vault path.
 * GetFileName, GetDisplayPath, GetObtainedRevisionNumber, Update and the draft helpers read those
 * two maps, so they only give useful results after Obtain; Release and Dispose delete the temp
 * files. Submit and check-out/check-in hand the work to operation objects that receive this
 * instance. Permission checks run through a lazily created SecurityManager whose
 * InteractiveSession flag is switched for each check and then restored, and virtual On* hooks let
 * a subclass ask the user while the defaults proceed silently.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;

using Seagull.Librarian.Core;
using Seagull.Security;
using Seagull.Framework.Utility;

namespace Seagull.Librarian
{
    /*============================================================*/
    /* public class                                               */
    /*============================================================*/
    public class RepositoryClientSupport : IDisposable
    {
        /*============================================================*/
        /* public enum                                                */
        /*============================================================*/
        public enum PathType
        {
            File,
            Vault,
            /// <summary>
            /// Librarian is an alias with the same underlying value as Vault, so Unknown takes the
            /// next value after Vault and a case for Vault also matches Librarian.
            /// </summary>
            Librarian = Vault,
            Unknown,
        }

        /*============================================================*/
        /* variables                                                  */
        /*============================================================*/
        internal readonly VaultItem.Property[] CachedProperties = new VaultItem.Property[] {
            VaultItem.Property.Path,
            VaultItem.Property.Name,
            VaultItem.Property.ConnectionString,
            VaultItem.Property.ItemID,
            VaultItem.Property.Revision,
            VaultItem.Property.HeadRevision,
            VaultItem.Property.IsDeleted,
            VaultItem.Property.IsPublished,
            VaultItem.Property.Comment
        };

        /// <summary>
        /// The one repository instance used for every vault path; GetRepository calls Connect on it
        /// each time it is handed out.
        /// </summary>
        private IFileRepository _vault;
        private IWorkflow _workflow;
        /// <summary>
        /// Key is the vault path exactly as passed to Obtain, including any "?" revision suffix;
        /// value is the temp file path. An entry is added on the first Obtain of a path and removed
        /// only by Release.
        /// </summary>
        private Dictionary<string, string> _fileSystemPaths;
        /// <summary>
        /// Same keys as _fileSystemPaths; holds the CachedProperties of the revision last written
        /// to the temp file, stored only when writing succeeded.
        /// </summary>
        private Dictionary<string, VaultItem> _properties;
        private SecurityManager _securityManager = null;
        /// <summary>
        /// Static, so every instance shares one draft folder; computed on first use of
        /// DraftDirectory.
        /// </summary>
        private static string _draftDirectory = null;
        /// <summary>
        /// Set at the end of Dispose(bool) so a second Dispose call or the finalizer does no work.
        /// </summary>
        private bool _disposed;

        /*============================================================*/
        /* constructor                                                */
        /*============================================================*/
        public RepositoryClientSupport()
        {
            // Only creates the repository and workflow objects; no connection is made until
            // GetRepository is called.
            _vault = new Vault();
            _workflow = new Workflow();
            _fileSystemPaths = new Dictionary<string, string>();
            _properties = new Dictionary<string, VaultItem>();
        }

        /*============================================================*/
        /* properties                                                 */
        /*============================================================*/
        public SecurityManager SecurityManager
        {
            get
            {
                // Created on first access. Every permission helper below goes through this
                // property, so the first check creates it, and Dispose only disposes it if it
                // exists.
                if (_securityManager == null)
                    _securityManager = new SecurityManager();

                return _securityManager;
            }
        }

        internal Dictionary<string, VaultItem> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// The path is worked out once, but the existence check runs on every access, so a draft
        /// folder deleted while the program runs is created again before the next draft file name
        /// is built.
        /// </summary>
        private static string DraftDirectory
        {
            get
            {
                // Generate the draft directory path.
                if (_draftDirectory == null)
                {
                    string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    path = Path.Combine(path, "Seagull\\Librarian\\Drafts");
                    _draftDirectory = path;
                }

                // Create the directory if it does not already exist.
                if (!Directory.Exists(_draftDirectory))
                    Directory.CreateDirectory(_draftDirectory);
            
                return _draftDirectory;
            }
        }

        /*============================================================*/
        /* public functions                                           */
        /*============================================================*/
        public string GetFileSystemPath(string path)
        {
            // Uses an existing temp copy without refreshing, shows no prompts, and prefers the
            // last published revision when a new copy is fetched.
            return GetFileSystemPath(path, false, false, true);
        }

        /// <summary>
        /// Only vault paths go through Obtain; file paths, unknown paths and null or empty input
        /// come back unchanged. A vault result can be null when Obtain reports a user cancellation.
        /// </summary>
        public string GetFileSystemPath(string path, bool doRefresh, bool allowInteraction, bool getPublished)
        {
            string ret = null;

            PathType pathType = GetPathType(path);
            switch (pathType)
            {
            case PathType.Vault:
                ret = Obtain(path, doRefresh, allowInteraction, getPublished);
                break;

            case PathType.File:
            case PathType.Unknown:
            default:
                ret = path;
                break;
            }

            return ret;
        }

        /// <summary>
        /// Reverse lookup from a temp path back to its vault path, by a linear scan with an exact,
        /// case-sensitive string comparison. Input that is not a known temp path is returned as it
        /// is.
        /// </summary>
        public string GetFileName(string fileSystemPath)
        {
            foreach (string path in _fileSystemPaths.Keys)
            {
                string test;
                _fileSystemPaths.TryGetValue(path, out test);
                if (test == fileSystemPath)
                    return path;
            }

            return fileSystemPath;
        }

        /// <summary>
        /// Accepts either a vault path key or a temp path. For a temp path the owning vault key is
        /// found first and its cached item's Path is returned; if nothing was cached for that key,
        /// such as after a failed download, the input comes back unchanged.
        /// </summary>
        public string GetDisplayPath(string path)
        {
            if (_properties.ContainsKey(path))
                return _properties[path].Path;

            foreach (string name in _fileSystemPaths.Keys)
            {
                string test;
                _fileSystemPaths.TryGetValue(name, out test);
                if (test == path)
                {
                    VaultItem item;
                    Properties.TryGetValue(name, out item);
                    if (item == null)
                        return path;
                    return item.Path;
                }
            }
            return path;
        }

        /// <summary>
        /// Same two-way lookup as GetDisplayPath, but returns the cached Revision; 0 means the path
        /// is unknown or has no cached properties.
        /// </summary>
        public int GetObtainedRevisionNumber(string path)
        {
            if (_properties.ContainsKey(path))
                return _properties[path].Revision;

            foreach (string name in _fileSystemPaths.Keys)
            {
                string test;
                if (_fileSystemPaths.TryGetValue(name, out test) && test == path)
                {
                    VaultItem item;
                    Properties.TryGetValue(name, out item);
                    if (item == null)
                        return 0;
                    return item.Revision;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the temp path holding the item's content, or null when the user cancelled
        /// through a permission denial or the revision choice. Non-vault paths are returned
        /// unchanged without touching the maps.
        /// </summary>
        public string Obtain(string path, bool doRefresh, bool allowInteraction, bool getLastPublished)
        {
            // Return if the path is not in the vault.
            if (GetPathType(path) != PathType.Vault)
                return path;

            IFileRepository repository = GetRepository(path);

            string fileSystemPath;
            _fileSystemPaths.TryGetValue(path, out fileSystemPath);
            bool exists = !String.IsNullOrEmpty(fileSystemPath);

            // First Obtain of this path: reserve a temp file and give it the vault item's
            // extension. Example: "…/plan.dwg?r3" splits to "…/plan.dwg", the last "." part is
            // "dwg", and the temp "tmpA1.tmp" is moved to "tmpA1.tmp.dwg". If the move fails, the
            // ".tmp" name is kept. The mapping is recorded before any download, so it stays even
            // if the download below fails.
            if (!exists)
            {
                string tempPath = Path.GetTempFileName();
                var parts = path.Split('?');
                parts = parts[0].Split('.');
                if (parts.Length > 1)
                {
                    try
                    {
                        fileSystemPath = tempPath + "." + parts[parts.Length - 1];
                        File.Move(tempPath, fileSystemPath);
                    }
                    catch
                    {
                        fileSystemPath = tempPath;
                    }
                }
                else
                {
                    fileSystemPath = tempPath;
                }
                _fileSystemPaths.Add(path, fileSystemPath);
            }
            else if (doRefresh)
            {
                // The item is gone from the server, so the existing local copy is kept as it is.
                if (!repository.Exists(path))
                {
                    doRefresh = false;
                }
                else
                {
                    // Check if the file needs re-obtaining.
                    VaultItem localItem;
                    Properties.TryGetValue(path, out localItem);
                    // The refresh is skipped only when the cached revision is still the server
                    // head and the local file was written after the server's modified time.
                    // Example: cached r5, head r5, local write 10:05, server 10:00 → no refresh;
                    // head r6 → refresh.
                    if (localItem != null)
                    {
                        VaultItem serverItem = repository.Get(path,
                                                              VaultItem.Property.HeadRevision,
                                                              VaultItem.Property.ModifiedTime);

                        if (localItem.Revision == serverItem.HeadRevision)
                        {
                            // Skip the refresh if the local copy is newer than the server copy.
                            DateTime time = File.GetLastWriteTime(fileSystemPath);

                            if (time > serverItem.ModifiedTime)
                                doRefresh = false;
                        }
                    }
                }
            }
            else if (repository.Exists(path) && !File.Exists(fileSystemPath))
                doRefresh = true;

            // When the path is already mapped and no refresh was asked for, the branch above still
            // forces a refresh if the item exists on the server but the temp file has vanished
            // from disk.
            bool cancelled = false;
            // Downloads for a new mapping, a requested refresh that is still valid, or a mapping
            // whose temp file is missing.
            if (!exists || doRefresh)
            {
                bool createdTempFile = false;

                // ObtainProperties picks the published or the latest revision and may set
                // cancelled; a null result means there is nothing to write.
                VaultItem item = ObtainProperties(path, getLastPublished, allowInteraction, ref cancelled, repository);
                if (item != null)
                {
                    SecurityPermission permission;
                    // The chosen revision's published flag sets the required permission:
                    // VaultAccess for published, VaultEdit otherwise. Without interaction a denial
                    // shows nothing and leaves cancelled false.
                    if (!HasOpenPermission(item.IsPublished, allowInteraction, out permission))
                    {
                        if (allowInteraction)
                        {
                            OnPermissionDenied(permission);
                            cancelled = true;
                        }
                    }
                    else
                        // Create a temporary file for the specified item.
                        createdTempFile = CreateTempFile(path, item, repository);
                }

                // On success the cached properties are replaced, so GetObtainedRevisionNumber and
                // IsPublished describe this copy. On failure the temp file is deleted but its
                // mapping stays, so the next Obtain finds no file on disk and tries the download
                // again.
                if (createdTempFile)
                {
                    // Save the properties of the obtained version.
                    _properties[path] = item;
                }
                else
                    // There was an error creating the file, whether from a lack
                    // of permission, an authentication error, or some other error.
                    // We're going to delete it instead of showing it to the user.
                    File.Delete(_fileSystemPaths[path]);
            }

            // Only a cancellation yields null; in every other case the mapped temp path is
            // returned.
            if (!cancelled)
                return fileSystemPath;

            return null;
        }

        /// <summary>
        /// Does nothing for a path that was never obtained. File.Delete runs before the maps are
        /// changed, so if it throws, both entries are kept.
        /// </summary>
        public void Release(string path)
        {
            string filePath;
            _fileSystemPaths.TryGetValue(path, out filePath);
            if (!String.IsNullOrEmpty(filePath))
            {
                File.Delete(filePath);

                // Remove the file path mapping.
                _fileSystemPaths.Remove(path);

                // Remove the properties.
                _properties.Remove(path);
            }
        }

        /// <returns>True if the file was checked in or checked out, False if the checkin was cancelled</returns>
        public bool Submit(string path, string fileSystemPath, IntPtr parent, SubmitType submitType, ref bool checkedOut)
        {
            // A path not yet in the vault always becomes a full revision, whatever submitType was
            // requested.
            bool submit = true;

            // Set submission type to revision if the item does not exist
            if (!Exists(path))
                submitType = SubmitType.Revision;

            switch (submitType)
            {
            case SubmitType.Revision:
                submit = true;
                break;

            case SubmitType.Draft:
                submit = false;
                break;

            // Yes in the dialog submits a revision and any other answer saves a draft; with
            // prompting turned off, Prompt saves a draft without asking. Ticking "don't ask again"
            // turns prompting off even when Yes was chosen, so later Prompt calls go straight to
            // drafts.
            case SubmitType.Prompt:
                if (IsPromptForCheckInEnabled())
                {
                    PromptForCheckInForm form = new PromptForCheckInForm();

                    submit = (form.ShowDialog(new WindowWrapper(parent)) == DialogResult.Yes);
                    if (form.DontAskAgain)
                        SetPromptForCheckInEnabled(false);
                }
                else
                    submit = false;

                break;
            }

            bool ret = false;

            RepositoryClientOperation operation;
            // Both paths run an operation object built around this instance; checkedOut reports
            // whether the item is still locked once the operation ends.
            if (!submit)
                operation = new SaveDraftOperation(this, path);
            else
                operation = new SubmitOperation(this, path, fileSystemPath, parent);

            ret = operation.Execute();
            checkedOut = operation.IsItemLocked;

            return ret;
        }

        /// <summary>
        /// The item is undeleted before anything else, so a call with a null or empty file path
        /// only restores it. File data is then written to a specific revision: a path without "?"
        /// gets the cached revision appended, e.g. "…/a.dwg" with cached revision 4 becomes
        /// "…/a.dwg?r4". Without cached properties nothing is written.
        /// </summary>
        public void Update(string path, string fileSystemPath)
        {
            IFileRepository repository = GetRepository(path);

            // Restore the file.
            repository.Undelete(path, null);

            // A value of null tells the vault to not update the file data.
            // This also allows updating the object's properties without
            // changing the object's file data.
            if (String.IsNullOrEmpty(fileSystemPath))
                return;

            byte[] fileData = null;
            if (!String.IsNullOrEmpty(fileSystemPath))
                fileData = File.ReadAllBytes(fileSystemPath);

            var parts = path.Split('?');
            string librarianPath;

            if (parts.Length == 1)
            {
                VaultItem item;
                _properties.TryGetValue(path, out item);

                if (item == null)
                    return;

                librarianPath = path + "?r" + item.Revision.ToString();
            }
            else
                librarianPath = path;

            repository.Update(librarianPath, fileData);
        }

        /// <summary>
        /// Compares the cached item with the server before saving. Returns false to abort and true
        /// to go on, and may rewrite fullLibrarianPath: to the renamed server path, keeping any
        /// revision suffix, or to an empty string, which tells the caller to treat the save as a
        /// new file. A path with no cached properties passes unchanged.
        /// </summary>
        public bool ValidateCurrentProperties(ref string fullLibrarianPath, bool addingRevision)
        {
            VaultItem localItem;
            _properties.TryGetValue(fullLibrarianPath, out localItem);

            if (localItem == null)
                return true;

            // Check the connection string.
            IFileRepository repository = GetRepository(fullLibrarianPath);
            // A different connection string means the cached ItemID cannot be trusted for this
            // repository, so the lookup below has to work by path.
            bool connectionDifferent = !localItem.ConnectionString.EqualInvariantCultureIgnoreCase(repository.GetConnectionString());

            // Only the keys of this item matter; they name the properties to fetch, and the null
            // values are placeholders.
            VaultItem query = new VaultItem();
            query[VaultItem.Property.Path] = null;
            query[VaultItem.Property.IsDeleted] = null;
            VaultItem serverItem = null;

            // Same database: the item is looked up by ItemID, so it is found even after a rename.
            // Lookup errors are swallowed, and an item that cannot be found lets the save go ahead
            // unchanged.
            if (!connectionDifferent)
            {
                // The connection strings are the same - get the file using the ID.
                try
                {
                    serverItem = repository.Get(localItem.ItemID, query.Keys);
                }
                catch {}

                if (serverItem == null)
                    return true;
            }
            else
            {
                // Different database: a lookup by path is made only when adding a revision, and it
                // also fetches HeadRevision. Otherwise serverItem stays null and the
                // connection-changed branch below always runs.
                if (addingRevision)
                {
                    try
                    {
                        // Adding a revision - HeadRevision must match.
                        query[VaultItem.Property.HeadRevision] = null;
                        serverItem = repository.Get(localItem.Path, query.Keys);
                    }
                    catch {}
                }

                // Not found, or a different head revision, means the cached item does not match;
                // the hook may abort, and if it agrees the path is cleared so the caller saves it
                // as a new file.
                if (serverItem == null ||
                    localItem.HeadRevision != serverItem.HeadRevision)
                {
                    if (!OnDatabaseConnectionChanged(localItem.Path))
                        return false;

                    fullLibrarianPath = String.Empty;
                    return true;
                }
            }

            // Rename by another user, compared with EqualInvariantCultureIgnoreCase. Example:
            // "…/old.dwg?r3" with server path "…/new.dwg" becomes "…/new.dwg?r3".
            if (!localItem.Path.EqualInvariantCultureIgnoreCase(serverItem.Path))
            {
                if (!OnFileRenamedByOtherUser(localItem.Path, serverItem.Path))
                    return false;

                var parts = fullLibrarianPath.Split('?');

                fullLibrarianPath = serverItem.Path;
                if (parts.Length == 2)
                    fullLibrarianPath += "?" + parts[1];
            }

            // Cancel aborts and SaveAs clears the path. UndeleteAndSave needs VaultEdit when
            // adding a revision or when the current user holds the lock, VaultAdd otherwise; a
            // denial shows the message and aborts. Any other result carries on to true.
            if (serverItem.IsDeleted)
            {
                FileDeletedResult result = OnFileDeletedByOtherUser(serverItem.Path);
                switch (result)
                {
                case FileDeletedResult.Cancel:
                    return false;

                case FileDeletedResult.SaveAs:
                    {
                        fullLibrarianPath = String.Empty;
                        return true;
                    }

                case FileDeletedResult.UndeleteAndSave:
                    {
                        SecurityPermission permission;

                        if (addingRevision || IsCheckedOut(fullLibrarianPath, repository))
                            permission = SecurityPermission.VaultEdit;
                        else
                            permission = SecurityPermission.VaultAdd;

                        if (!HasPermission(permission, true)) 
                            return false;
                    }
                    break;
                }

            }

            return true;
        }

        public bool CheckOutIfNeeded(string path)
        {
            bool uiDisplayed;
            // Overload for callers that don't need to know whether UI was shown.
            return CheckOutIfNeeded(path, out uiDisplayed);
        }

        public bool CheckOutIfNeeded(string path, out bool uiDisplayed)
        {
            // Starts false so early returns and the catch report that no UI was shown.
            uiDisplayed = false;

            try
            {
                // Local files need no check-out; an item already locked by the current user is
                // treated the same way without running an operation. Any exception gives false.
                if (GetPathType(path) == PathType.File)
                    return true;

                if (IsCheckedOut(path))
                    // Already checked out
                    return true;

                CheckOutOperation operation = new CheckOutOperation(this, path);
                bool result = operation.Execute();
                uiDisplayed = operation.UiDisplayed;
                return result;
            }
            catch {}

            return false;
        }

        public bool CheckInIfNeeded(string path)
        {
            // Runs a CheckInOperation every time and returns its result; this method makes no
            // check of its own.
            CheckInOperation operation = new CheckInOperation(this, path);
            return operation.Execute();
        }

        /// <summary>
        /// True only when the item's lock user matches the current Windows account; local files and
        /// any exception during the lookup give false.
        /// </summary>
        public bool IsCheckedOut(string path)
        {
            try
            {
                if (GetPathType(path) == PathType.File)
                    return false;

                IFileRepository repository = GetRepository(path);

                return IsCurrentUser(GetLockUser(path, repository));
            }
            catch {}

            return false;
        }

        public bool IsCheckedOut(string path, IFileRepository repository)
        {
            try
            {
                // Same test, for callers that already hold a repository; no path-type check is
                // made here.
                return IsCurrentUser(GetLockUser(path, repository));
            }
            catch { }

            return false;
        }

        private bool IsCurrentUser(string user)
        {
            string currentUser = WindowsIdentity.GetCurrent().Name;
            return user.EqualInvariantCultureIgnoreCase(currentUser);
        }

        public bool Exists(string path)
        {
            // Non-vault paths and a missing repository both count as not existing.
            if (GetPathType(path) != PathType.Vault)
                return false;

            IFileRepository repository = GetRepository(path);

            if (repository == null)
                return false;

            return repository.Exists(path);
        }

        public bool DraftExists(string path)
        {
            try
            {
                // True only when GetDraft finds a draft that is still valid for the current user.
                // GetDraft deletes stale draft files, so this check can remove one as a side
                // effect.
                IFileRepository repository = GetRepository(path);
                return !String.IsNullOrEmpty(GetDraft(path, repository));
                
            }
            catch {}

            return false;
        }

        public static PathType GetPathType(string path)
        {
            try
            {
                // Null or empty input is Unknown.
                if (String.IsNullOrEmpty(path))
                    return PathType.Unknown;

                // The path is lowercased before the prefix test against the vault root.
                if (path.ToLowerInvariant().StartsWith(Constants.VaultRootString))
                    return PathType.Vault;

                // Anything else is parsed as a URI. An absolute local path such as "C:\a.txt" is a
                // file URI and gives File; relative paths make the constructor throw and fall to
                // Unknown, and web URLs are also Unknown.
                Uri uri = new Uri(path);
                if (uri.IsFile)
                    return PathType.File;
            }
            catch {}

            return PathType.Unknown;
        }

        public static string GetDirectoryName(string path)
        {
            try
            {
                // File paths use Path.GetDirectoryName. Vault paths keep everything up to and
                // including the last '/', e.g. "x/y/z.dwg" → "x/y/"; with no '/' the result is an
                // empty string. Null input throws inside the try and returns null.
                if (GetPathType(path) == PathType.File)
                    return Path.GetDirectoryName(path);

                return path.Substring(0, path.LastIndexOf('/') + 1);
            }
            catch {}
            return null;
        }

        public IFileRepository GetRepository(string path)
        {
            // Only vault paths have a repository; for any other path the result is null.
            PathType type = GetPathType(path);

            IFileRepository ret;

            switch (type)
            {
            case PathType.Vault:
                // Return the vault repository.
                ret = _vault;
                break;

            default:
                ret = null;
                break;
            }

            // automatically reconnect as needed.
            try
            {
                // Connect runs on every call so a dropped connection is set up again, and
                // connection errors are swallowed, so callers still receive the repository object.
                ret.Connect();
            }
            catch {}

            return ret;
        }

        public IWorkflow GetWorkflow(string path)
        {
            // Unlike GetRepository, this makes no connection attempt.
            PathType type = GetPathType(path);

            switch (type)
            {
            case PathType.Vault:
                // Return the vault workflow.
                return _workflow;

            default:
                return null;
            }
        }

        public FileState GetCurrentState(string path)
        {
            IFileRepository repository = GetRepository(path);

            return GetCurrentState(path, repository);
        }

        /// <summary>
        /// Returns the workflow state whose Name equals the item's State property, using a
        /// case-sensitive ==. The result is null for non-vault paths, a missing workflow or
        /// repository, an item that no longer exists, or a state name the workflow does not define.
        /// </summary>
        public FileState GetCurrentState(string path, IFileRepository repository)
        {
            FileState state = null;

            if (GetPathType(path) != PathType.Vault)
                return null;

            IWorkflow workflow = GetWorkflow(path);

            if (workflow != null && repository != null)
            {
                ReadOnlyCollection<FileState> states = workflow.GetStates();
                if (repository.Exists(path))
                {
                    VaultItem item = repository.Get(path, VaultItem.Property.State);

                    //  Find the file state that has the same name as the "state" property of item.
                    foreach (FileState s in states)
                    {
                        if (s.Name == item.State)
                        {
                            state = s;
                            break;
                        }
                    }
                }
            }

            return state;
        }

        public bool IsPublished(string path)
        {
            // The server is asked only whether the item exists; the published flag comes from the
            // properties cached by the last Obtain, so a path that was never obtained reports
            // false.
            if (GetPathType(path) != PathType.Vault)
                return false;

            if (!Exists(path))
                return false;

            VaultItem item;
            _properties.TryGetValue(path, out item);
            return (item != null) && item.IsPublished;
        }

        public bool HasNewerRevision(string path, out bool getPublished)
        {
            // Stays true on every early return; only a server item that was found overwrites it.
            getPublished = true;

            VaultItem oldItem;
            _properties.TryGetValue(path, out oldItem);
            if (oldItem == null)
                return false;

            // A potential-access check comes before any connection attempt, so a user without
            // access never reaches the server.
            if (!SecurityManager.HasPotentialPermission(SecurityPermission.VaultAccess, true))
                return false;

            IFileRepository repository = GetRepository(path);
            if (repository == null)
                return false;

            VaultItem search = new VaultItem();
            // When the VaultEdit check fails, the search only sees published revisions, so "newer"
            // means a newer published revision.
            if (!SecurityManager.HasPermission(SecurityPermission.VaultEdit, true))
                search.IsPublished = true;

            VaultItem newItem = repository.Get(path, CachedProperties, search);
            if (newItem == null)
                return false;

            // getPublished tells the caller which kind of revision to fetch next. A change in the
            // published flag counts as newer on its own: cached r5 unpublished against server r5
            // published → true. Otherwise only a higher revision number counts.
            getPublished = newItem.IsPublished;
            if (oldItem.IsPublished != newItem.IsPublished)
                return true;

            return newItem.Revision > oldItem.Revision;
        }

        public bool IsPromptForCheckInEnabled()
        {
            try
            {
                // Settings are loaded again on every call; if loading fails the method defaults to
                // prompting.
                VaultSettings settings = VaultSettings.Load();

                return settings.PromptForCheckIn;
            }
            catch {}
            return true;
        }

        public void SetPromptForCheckInEnabled(bool enabled)
        {
            try
            {
                // Load, change and save happen in one try, so any failure leaves the stored
                // setting as it was, with no error shown.
                VaultSettings settings = VaultSettings.Load();

                settings.PromptForCheckIn = enabled;

                // Save the settings.
                settings.Save();
            }
            catch {}
        }

        public bool HasPermissionToAddFiles(FileState state)
        {
            // Checks VaultEdit as well as the state permission.
            return HasPermissionToAddFiles(state, true);
        }

        public bool HasPermissionToAddFiles(FileState state, bool checkEditPermission)
        {
            // Builds up to two required permissions: VaultEdit when asked for, plus the workflow
            // state's permission when a state is given.
            List<SecurityPermission> permissions = new List<SecurityPermission>();

            if (checkEditPermission)
                permissions.Add(SecurityPermission.VaultEdit);

            if (state != null)
               permissions.Add(GetFileStatePermission(state));

            bool prevInteractive = SecurityManager.InteractiveSession;
            // InteractiveSession is forced on for this check and restored afterwards, whatever the
            // caller had set.
            SecurityManager.InteractiveSession = true;

            List<SecurityPermission> availablePermissions;
            // A single permission is checked directly; several go through HasPermissions, whose
            // result is read as the list of permissions that were granted.
            if (permissions.Count == 1)
            {
                availablePermissions = new List<SecurityPermission>();
                if (SecurityManager.HasPermission(permissions[0]))
                    availablePermissions.Add(permissions[0]);
            }
            else
                availablePermissions = SecurityManager.HasPermissions(permissions) as List<SecurityPermission>;

            SecurityManager.InteractiveSession = prevInteractive;

            // Any shortfall shows at most one message: the VaultEdit denial takes priority,
            // otherwise the state permission denial.
            if (availablePermissions.Count != permissions.Count)
            {
                if (checkEditPermission && !availablePermissions.Contains(SecurityPermission.VaultEdit))
                    OnPermissionDenied(SecurityPermission.VaultEdit);
                else if (state != null)
                    OnPermissionDenied(GetFileStatePermission(state));

                return false;
            }

            return true;
        }

        public SecurityPermission GetFileStatePermission(FileState state)
        {
            // Each workflow state maps to a permission under the LibrarianStates application,
            // found by the state's numeric Id.
            return SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianStates, (uint)state.Id);
        }

        private void RefreshConnection()
        {
            try
            {
                // Reconnects the vault; connection errors are ignored.
                _vault.Connect();
            }
            catch {}
        }

         /*============================================================*/
        /* public virtual functions                                   */
        /*============================================================*/
        public virtual bool OnCheckingOut(string path)
        {
            // Default hooks answer without asking the user: check-out proceeds, changes by others
            // are accepted, the latest revision is chosen, database changes and renames are
            // accepted, and deleted files are undeleted and saved. Override them to ask the user.
            return true;
        }

        public virtual bool OnFileModifiedByOtherUser(string path)
        {
            return true;
        }

        public virtual SelectRevisionResult OnSelectingRevision(string path)
        {
            // Returning Latest makes ObtainProperties fetch the newest revision, even when it is
            // unpublished.
            return SelectRevisionResult.Latest;
        }

        public virtual void OnFileLockedByOtherUser(string path)
        {}

        public virtual bool OnDatabaseConnectionChanged(string path)
        {
            return true;
        }

        public virtual bool OnFileRenamedByOtherUser(string oldPath, string newPath)
        {
            return true;
        }

        public virtual FileDeletedResult OnFileDeletedByOtherUser(string path)
        {
            // This default makes ValidateCurrentProperties go on to the permission check for
            // restoring the item.
            return FileDeletedResult.UndeleteAndSave;
        }

        public virtual void OnPermissionDenied(SecurityPermission permission)
        {
            
            // The resource string receives the current account, the permission's text and the
            // application's text, in that order.
            string msgText = String.Format(Seagull.Librarian.Properties.Resources.denyMessage,
                WindowsIdentity.GetCurrent().Name,
                SecurityManager.SecurityPermissionText(permission),
                SecurityManager.SecurityApplicationText(SecurityApplication.Librarian));

            Support.ShowMessage(msgText, MessageBoxIcon.Exclamation);
        }

        /*============================================================*/
        /* public functions                                           */
        /*============================================================*/
        public void Dispose()
	    {
	        // SuppressFinalize stops the finalizer from repeating the cleanup once Dispose has
	        // run.
	        Dispose(true);
	        GC.SuppressFinalize(this);
	    }

	    ~RepositoryClientSupport()
	    {
	        // Finalizer path: only unmanaged-style cleanup, meaning the temp files, is done.
	        Dispose(false);
	    }

        /// <summary>
        /// The SecurityManager is disposed only on an explicit Dispose. Temp files are deleted in
        /// both paths; only IOException is swallowed, so other exception types leave the loop early
        /// and _disposed stays false.
        /// </summary>
        protected virtual void Dispose(bool bCanDisposeManaged)
	    {   
	        if(_disposed)
	            return;

	        if (bCanDisposeManaged && _securityManager != null)
	            _securityManager.Dispose();

            // Remove the temporary files; one still open in another program stays.
            foreach (string path in _fileSystemPaths.Keys)
            {
                try
                {
                    File.Delete(_fileSystemPaths[path]);
                }
                catch (IOException)
                {
                }
            }

            _disposed = true;
	    }
		
        /*============================================================*/
        /* internal functions                                         */
        /*============================================================*/
        internal bool HasPotentialFileStatePermission(FileState fileState)
        {
            // A null state needs no permission.
            if (fileState == null)
                return true;

            // Dynamic permissions are set up again before every state permission lookup.
            SecurityManager.InitializeDynamicPermissions();

                SecurityPermission newStatePermission =
                    SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianStates, (uint)fileState.Id);

                bool hasPermission = SecurityManager.HasPotentialPermission(newStatePermission);

            return hasPermission;
        }

        internal bool HasFileStatesPermission(FileState[] fileStates, bool allowInteractive)
        {
            // Null or empty input needs no permission.
            if (fileStates == null || fileStates.Length == 0)
                return true;

            // Initialize the dynamic permission settings.
            SecurityManager.InitializeDynamicPermissions();

            bool prevInteractive = SecurityManager.InteractiveSession;
            // The caller's interactive choice is applied for the whole check and the previous
            // value is restored before the result is returned.
            SecurityManager.InteractiveSession = allowInteractive;

            bool hasPermission = false;

            // With one state a single check runs and a denial shows the standard permission
            // message.
            if (fileStates.Length == 1)
            {
                SecurityPermission newStatePermission =
                    SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianStates, (uint)fileStates[0].Id);

                hasPermission = SecurityManager.HasPermission(newStatePermission);

                if (!hasPermission)
                    if (allowInteractive)
                        OnPermissionDenied(newStatePermission);
            }
            else
            {
                // With several states, null entries are skipped and every remaining state
                // permission must be granted; a null result or a shorter list of granted
                // permissions means denied, and one generic change-state message is shown.
                List<SecurityPermission> permissions = new List<SecurityPermission>();
                foreach (FileState fileState in fileStates)
                {
                    if (fileState == null)
                        continue;

                    SecurityPermission permission = SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianStates, (uint)fileState.Id);

                    permissions.Add(permission);
                }

                List<SecurityPermission> availablePermissions =
                    SecurityManager.HasPermissions(permissions) as List<SecurityPermission>;

                if (availablePermissions == null || availablePermissions.Count < permissions.Count)
                    hasPermission = false;
                else
                    hasPermission = true;

                if (!hasPermission)
                {
                    if (allowInteractive)
                    {
                        string msgText = String.Format(Seagull.Librarian.Properties.Resources.denyChangeStateMessage,
                        WindowsIdentity.GetCurrent().Name,
                        SecurityManager.SecurityApplicationText(SecurityApplication.Librarian));

                        Support.ShowMessage(msgText, MessageBoxIcon.Exclamation);
                    }
                }
            }

            SecurityManager.InteractiveSession = prevInteractive;
            return hasPermission;
        }

        internal bool HasPermission(SecurityPermission permission, bool allowInteractive)
        {
            bool uiDisplayed;
            return HasPermission(permission, allowInteractive, out uiDisplayed);
        }

        /// <summary>
        /// uiDisplayed comes straight from SecurityManager; the denial message shown here on
        /// failure is not counted in it.
        /// </summary>
        internal bool HasPermission(SecurityPermission permission, bool allowInteractive, out bool uiDisplayed)
        {
            bool prevInteractive = SecurityManager.InteractiveSession;
            SecurityManager.InteractiveSession = allowInteractive;

            bool hasPermission = SecurityManager.HasPermission(permission, true, out uiDisplayed);

            SecurityManager.InteractiveSession = prevInteractive;

            if (!hasPermission)
                if (allowInteractive)
                    OnPermissionDenied(permission);

            return hasPermission;
        }

        internal string GetLockUser(string path, IFileRepository repository)
        {
            // Fetches only the LockedByUser property; the result can be null when nobody holds the
            // lock.
            return repository.Get(path, VaultItem.Property.LockedByUser).LockUser;
        }

        internal bool CopyToDraft(string librarianPath, IFileRepository repository)
        {
            try
            {

                // EnableDraft marks the item as in draft on the server and returns the item ID
                // that names the draft file.
                int itemID = repository.EnableDraft(librarianPath);

                string fileName = GenerateDraftFileName(librarianPath, itemID);

                // The working temp copy overwrites any earlier draft. A path that was never
                // obtained makes this indexer throw, and the error is reported and turned into
                // false like any other.
                File.Copy(_fileSystemPaths[librarianPath], fileName, true);

                return true;
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }

            return false;
        }

        internal bool CopyFromDraft(string librarianPath, IFileRepository repository)
        {
            // Get the local draft file.
            try
            {
                // GetDraft returns null when there is no valid draft, and File.Exists(null) is
                // false, so that case returns false without copying.
                string draft = GetDraft(librarianPath, repository);

                if (File.Exists(draft))
                {
                    File.Copy(draft, _fileSystemPaths[librarianPath], true);

                    return true;
                }
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }

            return false;
        }

        internal void DeleteDraft(string librarianPath, IFileRepository repository)
        {
            try
            {
                // GetDraft already deletes a stale draft; this removes a valid one too.
                string draft = GetDraft(librarianPath, repository);
                if (File.Exists(draft))
                    File.Delete(draft);
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }
        }

        /// <summary>
        /// Drafts ignore revisions: "…/a.dwg?r3" is reduced to "…/a.dwg", so all revisions of an
        /// item share one draft file.
        /// </summary>
        internal string GetDraft(string librarianPath, IFileRepository repository)
        {
            //  Don't support specific revisions on draft
            var parts = librarianPath.Split('?');
            if (parts.Length == 2)
                librarianPath = parts[0];

            VaultItem item = new VaultItem();
            item[VaultItem.Property.IsInDraft] = null;
            item[VaultItem.Property.ItemID] = null;
            item[VaultItem.Property.LockedByUser] = null;
            item = repository.Get(librarianPath, item.Keys);

            // Generate the location of the draft.
            string draftPath = GenerateDraftFileName(librarianPath, item.ItemID);

            if (File.Exists(draftPath))
            {
                // A draft counts only while the current user holds the lock and the server still
                // marks the item as in draft; otherwise the leftover file is deleted and null is
                // returned.
                if (IsCurrentUser(item.LockUser) && item.IsInDraft)
                    return draftPath;

                // Delete.
                File.Delete(draftPath);
            }

            return null;
        }

        internal static string GetBaseLibrarianPath(string path)
        {
            // Keeps the text before the first "?": "…/a.dwg?r2" → "…/a.dwg"; a path without "?"
            // comes back whole.
            var parts = path.Split('?');
            if (parts.Length > 0)
                return parts[0];

            return path;
        }

        protected virtual bool HasPotentialOpenPermission(bool published, out SecurityPermission permission)
        {
            // Published revisions need VaultAccess, unpublished ones VaultEdit. This checks
            // potential permission only and does not change InteractiveSession.
            permission = published ? SecurityPermission.VaultAccess : SecurityPermission.VaultEdit;
            return SecurityManager.HasPotentialPermission(permission, true);
        }

        protected virtual bool HasOpenPermission(bool published, bool allowInteractive, out SecurityPermission permission)
        {
            bool prevInteractive = SecurityManager.InteractiveSession;
            // Same permission mapping as HasPotentialOpenPermission, but a real check run with
            // InteractiveSession set to allowInteractive and then restored.
            SecurityManager.InteractiveSession = allowInteractive;

            permission = published ? SecurityPermission.VaultAccess : SecurityPermission.VaultEdit;
            bool ret = SecurityManager.HasPermission(permission, true);

            SecurityManager.InteractiveSession = prevInteractive;
            return ret;
        }

        /*============================================================*/
        /* private functions                                          */
        /*============================================================*/
        private VaultItem ObtainProperties(string path, bool getLastPublished, bool allowInteraction, 
                                           ref bool cancelled, IFileRepository repository)
        {
            // An item missing on the server gives null with cancelled left unchanged.
            if (!repository.Exists(path))
                return null;

            SecurityPermission permission;
            // Potential VaultAccess is required before anything can be opened; a denial sets
            // cancelled only when interaction is allowed.
            if (!HasPotentialOpenPermission(true, out permission))
            {
                if (allowInteraction)
                {
                    OnPermissionDenied(permission);
                    cancelled = true;
                }
                return null;
            }

            // An explicit revision suffix is fetched exactly as given, whatever getLastPublished
            // says.
            if (path.Contains("?"))
            {
                // The path contains a specific version.  Ignore
                // the getLastPublished parameter.
                return DoObtainProperties(path, false, repository);
            }

            VaultItem search = new VaultItem();
            search.IsPublished = true;
            // Whether any published revision exists decides the fallbacks below.
            bool existsPublished = repository.Exists(path, search);

            // Without potential VaultEdit only published revisions may be opened: use the last
            // published one if there is one, otherwise deny.
            if (!HasPotentialOpenPermission(false, out permission))
            {
                if (existsPublished)
                    // Unpublished version may not exist or may be older.
                    // Override parameter.
                    getLastPublished = true;
                else
                {
                    if (allowInteraction)
                    {
                        OnPermissionDenied(permission);
                        cancelled = true;
                    }
                    return null;
                }
            }
            else if (existsPublished)
            {
                // Check if the file has an unpublished revision.
                // If so, see if the user wants it.
                if (allowInteraction)
                {
                    // With edit rights, a published revision and interaction allowed, the latest
                    // revision is checked; if it is unpublished the hook chooses Published, Latest
                    // or Cancel. Without interaction the caller's getLastPublished is kept.
                    VaultItem item = repository.Get(path, VaultItem.Property.IsPublished);

                    if (!item.IsPublished)
                    {
                        // The file has a revision that has not been published.
                        // Allow the user to choose which revision to obtain.
                        SelectRevisionResult result = OnSelectingRevision(path);

                        // Latest maps to false and Published to true; Cancel also sets false here,
                        // but returns before it is used.
                        getLastPublished = (result == SelectRevisionResult.Published);

                        if (result == SelectRevisionResult.Cancel)
                        {
                            cancelled = true;
                            return null;
                        }
                    }
                }
            }
            else
                //  The published version doesn't exist so get latest version
                getLastPublished = false;

            // Reached with getLastPublished settled by the rules above.
            return DoObtainProperties(path, getLastPublished, repository);
        }

        private VaultItem DoObtainProperties (string path, bool getLastPublished,
                                       IFileRepository repository)
        {
            // An empty search matches the latest revision; with IsPublished set it matches the
            // last published one. Null means nothing matched.
            VaultItem search = new VaultItem();
            if (getLastPublished)
                search.IsPublished = true;

            VaultItem item = null;
            if (repository.Exists(path, search))
                item = repository.Get(path, CachedProperties, search);

            return item;
        }

        private bool CreateTempFile(string librarianPath, VaultItem item, IFileRepository repository)
        {
            // Deleted items are never written, so Obtain deletes the temp file.
            if (item.IsDeleted)
                return false;

            // Only when the chosen revision is the head can a draft held by the current user stand
            // in for server data.
            if (item.Revision == item.HeadRevision)
            {
                // If you were one of the users who made the draft, 
                // grab it and use that instead.
                if (CopyFromDraft(librarianPath, repository))
                    return true;
            }

            // Downloads the exact chosen revision, e.g. Path "…/a.dwg" with Revision 7 →
            // "…/a.dwg?r7".
            string path = item.Path + "?r" + item.Revision;
            VaultItem searchedItem = repository.Get(path, VaultItem.Property.FileData);

            // Create a temporary file on the disk.
            string fileSystemPath = _fileSystemPaths[librarianPath];
            // FileMode.Create truncates the reserved temp file, and FileShare.None blocks other
            // access while the bytes are written.
            using (FileStream stream = new FileStream(fileSystemPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                stream.Write(searchedItem.FileData, 0, searchedItem.FileData.Length);
            }

            return true;
        }

        private string GenerateDraftFileName(string librarianPath, int itemID)
        {
            // The name is the item ID plus the vault path's extension, e.g. 42 and "…/a.dwg" →
            // "42.dwg"; reading DraftDirectory creates the folder if it is missing.
            string fileName = itemID.ToString() + Path.GetExtension(librarianPath);
            return Path.Combine(DraftDirectory, fileName);
        }
    }
}
