/*
 * A ListView, in details view by default, that ShowDirectory fills with the folders and files of
 * one directory, read from the library repository or from the local file system depending on the
 * path type. SetPatterns turns a filter such as "*.txt;*.log" into regular expressions, which
 * Matches applies to file names only; folders are not filtered. Each row keeps a private Entry in
 * its Tag. SelectedPaths, IsDirectorySelected and OnItemActivate read that Entry back, and
 * OnItemActivate raises DirectoryActivated or FileActivated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// List of the folders and files of one directory, local or in the library, filtered by the
    /// file dialog's patterns.
    /// </summary>
    public class VaultListControl : ListView
    {
        private IFileRepository _repository;
        /// <summary>
        /// Stays empty until the first successful ShowDirectory.
        /// </summary>
        private string _directory = string.Empty;
        /// <summary>
        /// An empty array means every file matches.
        /// </summary>
        private Regex[] _patterns = new Regex[0];
        private bool _showFiles = true;

        /// <summary>Raised when a folder is opened (double click or Enter).</summary>
        public event EventHandler<PathEventArgs> DirectoryActivated;

        /// <summary>Raised when a file is opened (double click or Enter).</summary>
        public event EventHandler<PathEventArgs> FileActivated;

        public VaultListControl()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Columns.Add(Properties.Resources.name, 220);
            Columns.Add(Properties.Resources.size, 80, HorizontalAlignment.Right);
            Columns.Add(Properties.Resources.modified, 140);
            Columns.Add(Properties.Resources.revision, 60, HorizontalAlignment.Right);
        }

        public IFileRepository Repository
        {
            // Created on first use when no repository was set.
            get { return _repository ?? (_repository = new Vault()); }
            set { _repository = value; }
        }

        public string CurrentDirectory
        {
            get { return _directory; }
        }

        public bool ShowFiles
        {
            get { return _showFiles; }
            set { _showFiles = value; }
        }

        /// <summary>
        /// Write-only. Thumbnail maps to tile view, and Details or any other value maps to the
        /// details view.
        /// </summary>
        public FileDialog.ViewType ViewType
        {
            set
            {
                switch (value)
                {
                    case FileDialog.ViewType.Icons: View = View.LargeIcon; break;
                    case FileDialog.ViewType.List: View = View.List; break;
                    case FileDialog.ViewType.Thumbnail: View = View.Tile; break;
                    default: View = View.Details; break;
                }
            }
        }

        /// <summary>
        /// Names shown in the list, for the file name box's completion.
        /// </summary>
        public string[] AutoCompleteItemCollection
        {
            get
            {
                List<string> names = new List<string>();
                // Only the rows currently shown, that is, after filtering.
                foreach (ListViewItem item in Items)
                    names.Add(item.Text);
                return names.ToArray();
            }
        }

        public List<string> SelectedPaths
        {
            get
            {
                List<string> paths = new List<string>();
                foreach (ListViewItem item in SelectedItems)
                    paths.Add(((Entry)item.Tag).Path);
                return paths;
            }
        }

        public bool IsDirectorySelected
        {
            // False when nothing, or more than one row, is selected.
            get { return SelectedItems.Count == 1 && ((Entry)SelectedItems[0].Tag).IsDirectory; }
        }

        /// <summary>
        /// File patterns of one filter entry, e.g. "*.txt;*.log".
        /// </summary>
        public void SetPatterns(string patterns)
        {
            List<Regex> list = new List<Regex>();
            // A null filter counts as "*"; the parts are split on semicolons.
            foreach (string pattern in (patterns ?? "*").Split(';'))
            {
                string p = pattern.Trim();
                // Empty parts and the catch-alls "*" and "*.*" add nothing, so a filter made only
                // of them leaves no patterns and every file passes.
                if (p.Length > 0 && p != "*.*" && p != "*")
                    list.Add(new Regex("^" + Regex.Escape(p).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase));
            }
            _patterns = list.ToArray();
        }

        /// <summary>
        /// Shows the folders and matching files of a local directory or a library directory.
        /// </summary>
        public void ShowDirectory(string directory)
        {
            List<Entry> entries = new List<Entry>();
            // Library paths are listed through the repository, and any other path is read as a
            // local directory.
            if (RepositoryClientSupport.GetPathType(directory) == RepositoryClientSupport.PathType.Vault)
            {
                foreach (VaultItem item in Repository.GetDirectoryListing(directory, ListingFlags.None))
                    entries.Add(new Entry(item.Path, item.Name, item.IsDirectory, item.IsDirectory ? 0 : item.Size, item.IsDirectory ? (DateTime?)null : item.ModifiedTime, item.IsDirectory ? string.Empty : item.Revision.ToString()));
            }
            else
            {
                DirectoryInfo info = new DirectoryInfo(directory);
                foreach (DirectoryInfo d in info.GetDirectories())
                {
                    // Local folders and files whose names start with a dot are left out.
                    if (!d.Name.StartsWith("."))
                        entries.Add(new Entry(d.FullName, d.Name, true, 0, d.LastWriteTime, string.Empty));
                }
                foreach (FileInfo f in info.GetFiles())
                {
                    if (!f.Name.StartsWith("."))
                        entries.Add(new Entry(f.FullName, f.Name, false, f.Length, f.LastWriteTime, string.Empty));
                }
                // Folders come before files, because b is compared with a and true sorts after
                // false; ties are ordered by name, ignoring case.
                entries.Sort(delegate(Entry a, Entry b) { return a.IsDirectory != b.IsDirectory ? b.IsDirectory.CompareTo(a.IsDirectory) : string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });
            }

            // Set only after the listing succeeded, so a directory that fails to read leaves the
            // previous CurrentDirectory.
            _directory = directory;
            // Redrawing is held back while all rows are replaced.
            BeginUpdate();
            Items.Clear();
            foreach (Entry entry in entries)
            {
                // A file is dropped when ShowFiles is false or its name fails the patterns;
                // folders always pass.
                if (!entry.IsDirectory && (!_showFiles || !Matches(entry.Name)))
                    continue;
                ListViewItem item = new ListViewItem(entry.Name);
                item.Tag = entry;
                item.SubItems.Add(entry.IsDirectory ? string.Empty : Utility.ToHumanReadableBytes(entry.Size));
                // Short date and time in the current culture; library folders have no date and
                // show an empty cell.
                item.SubItems.Add(entry.Modified == null ? string.Empty : entry.Modified.Value.ToString("g"));
                item.SubItems.Add(entry.Revision);
                if (entry.IsDirectory)
                    item.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
                Items.Add(item);
            }
            EndUpdate();
        }

        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);
            // Activation with several rows selected raises no event.
            if (SelectedItems.Count != 1)
                return;
            Entry entry = (Entry)SelectedItems[0].Tag;
            // Only the event that matches the entry kind is raised, and only when a handler is
            // attached.
            if (entry.IsDirectory && DirectoryActivated != null)
                DirectoryActivated(this, new PathEventArgs(entry.Path));
            else if (!entry.IsDirectory && FileActivated != null)
                FileActivated(this, new PathEventArgs(entry.Path));
        }

        private bool Matches(string name)
        {
            // No patterns means every file matches.
            if (_patterns.Length == 0)
                return true;
            foreach (Regex pattern in _patterns)
            {
                if (pattern.IsMatch(name))
                    return true;
            }
            return false;
        }

        private class Entry
        {
            public string Path, Name, Revision;
            public bool IsDirectory;
            public long Size;
            public DateTime? Modified;

            public Entry(string path, string name, bool isDirectory, long size, DateTime? modified, string revision)
            {
                Path = path;
                Name = name;
                IsDirectory = isDirectory;
                Size = size;
                Modified = modified;
                Revision = revision;
            }
        }
    }

    /// <summary>
    /// Carries the path of the opened folder or file: a local full path or the library path, as
    /// stored in the row's Entry.
    /// </summary>
    public class PathEventArgs : EventArgs
    {
        private string _path;

        public PathEventArgs(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
        }
    }
}
