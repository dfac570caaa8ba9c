/*
 * Builds the browsed folder's list of files: Load checks the folder, keeps each file whose
 * extension matches a type registered through AddFileType, sorts the matches by SortBy and swaps
 * them into Files under its lock. A failed check or an empty result leaves its message in Error
 * and an empty Files list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrintStation.Library.Helpers;

namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>The files of the site folder.</summary>
    public class FileItemCollection : List<FileItem>
    {
        /// <summary>
        /// Readers of the list lock this same object, so they never see it half-rebuilt by Load.
        /// </summary>
        private readonly object _syncObject = new object();

        public object SyncObject { get { return _syncObject; } }
    }

    /// <summary>The browsed folder: its files of the known types, their order, and the error that kept them from being read.</summary>
    public class BrowserSite
    {
        public enum SortFlags { NameAscending, NameDescending, ExtensionAscending, ExtensionDescending }

        private readonly List<IFileType> _fileTypes = new List<IFileType>();
        private readonly FileItemCollection _files = new FileItemCollection();

        public string ErrorMessage_FolderNotSpecified { get; set; } = "No folder is specified.";
        public string ErrorMessage_NoBrowserItemsFound { get; set; } = "No documents were found.";
        public string ErrorMessage_FolderDeniedAccess { get; set; } = "The folder cannot be read.";
        public string ErrorMessage_FolderDoesNotExist { get; set; } = "The folder does not exist.";

        public SortFlags SortBy { get; set; }
        public FileItemCollection Files { get { return _files; } }

        /// <summary>The message of the last Load's error, or null.</summary>
        public string Error { get; private set; }

        public void AddFileType(IFileType fileType) { _fileTypes.Add(fileType); }

        /// <summary>Reads the folder's files of the known types in the SortBy order.</summary>
        public void Load(string folder)
        {
            List<FileItem> items = new List<FileItem>();
            // Cleared first, so a load that succeeds drops the previous load's message.
            Error = null;
            if (string.IsNullOrEmpty(folder))
                Error = ErrorMessage_FolderNotSpecified;
            else if (!Directory.Exists(folder))
                Error = ErrorMessage_FolderDoesNotExist;
            else if (!HasReadAccess(folder))
                Error = ErrorMessage_FolderDeniedAccess;
            else
            {
                foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
                {
                    // A type's Extension has no dot, so "btw" matches a file ending ".BTW". When
                    // two registered types share an extension, the one added first wins.
                    IFileType type = _fileTypes.FirstOrDefault(t => string.Equals(file.Extension, "." + t.Extension, StringComparison.OrdinalIgnoreCase));
                    if (type != null)
                        items.Add(new FileItem(file, type));
                }
                // A readable folder with no matching files counts as an error too, though nothing
                // went wrong reading it.
                if (items.Count == 0)
                    Error = ErrorMessage_NoBrowserItemsFound;
            }
            // This runs on every path, so an error also empties the list that was shown before.
            lock (_files.SyncObject)
            {
                _files.Clear();
                _files.AddRange(Sort(items));
            }
        }

        private IEnumerable<FileItem> Sort(IEnumerable<FileItem> items)
        {
            switch (SortBy)
            {
                case SortFlags.NameDescending: return items.OrderByDescending(i => i.FileInfo.Name, StringComparer.CurrentCultureIgnoreCase);
                // Extensions compare with the default string comparer, not the case-insensitive
                // one. Ties fall back to the name, so b.btw and a.btxml with A.btw give A.btw,
                // b.btw, a.btxml.
                case SortFlags.ExtensionAscending: return items.OrderBy(i => i.FileType.Extension).ThenBy(i => i.FileInfo.Name, StringComparer.CurrentCultureIgnoreCase);
                case SortFlags.ExtensionDescending: return items.OrderByDescending(i => i.FileType.Extension).ThenBy(i => i.FileInfo.Name, StringComparer.CurrentCultureIgnoreCase);
                // Covers NameAscending and any value outside the enum.
                default: return items.OrderBy(i => i.FileInfo.Name, StringComparer.CurrentCultureIgnoreCase);
            }
        }

        private static bool HasReadAccess(string folder)
        {
            try
            {
                // An exception here means the check could not be made, not that access is denied.
                // The fallback treats only UnauthorizedAccessException from listing the folder as
                // no access.
                return DirectoryHelper.HasReadAccess(folder);
            }
            catch (Exception)
            {
                // No access list to read (another file system): the folder's listing decides.
                try { Directory.GetFiles(folder); return true; }
                catch (UnauthorizedAccessException) { return false; }
            }
        }
    }
}
