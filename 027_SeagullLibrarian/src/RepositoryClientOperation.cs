using System;
using Seagull.Librarian.Core;
using Seagull.Security;

namespace Seagull.Librarian
{
    /// <summary>
    /// One client action on a library file: checks the file out first when the action needs the
    /// lock, runs OnLocked, and releases the lock afterwards when the action ends the check out.
    /// </summary>
    internal abstract class RepositoryClientOperation
    {
        protected RepositoryClientSupport _support;
        protected string _path;
        private bool _requiresLock;
        private bool _releasesLock;
        private IFileRepository _repository;
        private bool _uiDisplayed;
        private bool _isItemLocked;

        protected RepositoryClientOperation(RepositoryClientSupport support, string path, bool requiresLock, bool releasesLock)
        {
            _support = support;
            _path = path;
            _requiresLock = requiresLock;
            _releasesLock = releasesLock;
        }

        public IFileRepository FileRepository
        {
            get { return _repository ?? (_repository = _support.GetRepository(_path)); }
        }

        /// <summary>True when a dialog or message was shown.</summary>
        public bool UiDisplayed
        {
            get { return _uiDisplayed; }
            protected set { _uiDisplayed = value; }
        }

        /// <summary>Whether the current user holds the file checked out after Execute.</summary>
        public bool IsItemLocked
        {
            get { return _isItemLocked; }
        }

        public bool Execute()
        {
            string basePath = RepositoryClientSupport.GetBaseLibrarianPath(_path);
            bool exists = FileRepository.Exists(basePath);

            if (_requiresLock && exists && !_support.IsCheckedOut(basePath, FileRepository))
            {
                if (!_support.HasPermission(SecurityPermission.VaultEdit, true, out _uiDisplayed))
                    return Finish(false);
                if (!_support.OnCheckingOut(basePath))
                    return Finish(false);
                try
                {
                    FileRepository.Lock(basePath);
                }
                catch (VaultException ex)
                {
                    if (ex.ExceptionCode != VaultException.Code.LockedByAnotherUser)
                        throw;
                    _uiDisplayed = true;
                    _support.OnFileLockedByOtherUser(basePath);
                    return Finish(false);
                }
            }

            OnLocked();
            bool success = GetSuccess();

            if (success && _releasesLock && exists && _support.IsCheckedOut(basePath, FileRepository))
                FileRepository.Unlock(basePath);

            return Finish(success);
        }

        private bool Finish(bool result)
        {
            string basePath = RepositoryClientSupport.GetBaseLibrarianPath(_path);
            _isItemLocked = FileRepository.Exists(basePath) && _support.IsCheckedOut(basePath, FileRepository);
            return result;
        }

        protected virtual void OnLocked()
        {
        }

        protected virtual bool GetSuccess()
        {
            return true;
        }
    }

    /// <summary>Checks a library file out to the current user.</summary>
    internal class CheckOutOperation : RepositoryClientOperation
    {
        public CheckOutOperation(RepositoryClientSupport support, string path) : base(support, path, true, false)
        {
        }

        protected override bool GetSuccess()
        {
            return _support.IsCheckedOut(_path, FileRepository);
        }
    }

    /// <summary>Ends the current user's check out of a file that was not changed.</summary>
    internal class CheckInOperation : RepositoryClientOperation
    {
        public CheckInOperation(RepositoryClientSupport support, string path) : base(support, path, false, true)
        {
        }
    }

    /// <summary>
    /// Asks for comment and state (SubmitForm) and stores the local file as a new revision, or
    /// as the first one when the path is new.
    /// </summary>
    internal class SubmitOperation : RepositoryClientOperation
    {
        private string _fileSystemPath;
        private IntPtr _parent;
        private bool _submitted;

        public SubmitOperation(RepositoryClientSupport support, string path, string fileSystemPath, IntPtr parent)
            : base(support, path, true, false)
        {
            _fileSystemPath = fileSystemPath;
            _parent = parent;
        }

        protected override void OnLocked()
        {
            string basePath = RepositoryClientSupport.GetBaseLibrarianPath(_path);
            using (SubmitForm form = new SubmitForm(basePath, SubmitForm.SubmitMode.CheckIn))
            {
                form.RepositoryClientSupport = _support;
                UiDisplayed = true;
                if (form.ShowDialog(new Seagull.Framework.Utility.WindowWrapper(_parent)) != System.Windows.Forms.DialogResult.OK)
                    return;

                VaultItem item = new VaultItem();
                item.FileData = System.IO.File.ReadAllBytes(_fileSystemPath);
                item.Comment = form.Comments;
                item.Locked = form.LeaveCheckedOut;
                if (form.SelectedFileState != null)
                    item.State = form.SelectedFileState.Name;
                FileRepository.Put(basePath, item);
                // The local file is now the head revision, so its cached properties describe it, as after an obtain.
                _support.Properties[_path] = FileRepository.Get(basePath, _support.CachedProperties);
            }
            _support.DeleteDraft(basePath, FileRepository);
            _submitted = true;
        }

        protected override bool GetSuccess()
        {
            return _submitted;
        }
    }
}
