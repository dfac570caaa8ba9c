/*
 * Keeps recent file names in a list capped at a maximum count, newest first, loads and saves them
 * as numbered registry values, and calls the virtual Refresh after each change so a subclass can
 * redraw its menu. MruStripMenuInline puts one numbered item per file right after a placeholder
 * item and passes clicks through OnClicked to the handler given at construction. Saving happens
 * only when SaveToRegistry is called.
 */
namespace Seagull.BtSystem.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>
    /// A most-recently-used file list kept in the registry (values File1..FileN under a
    /// current-user key), newest first.
    /// </summary>
    public class MruStripMenu
    {
        public delegate void ClickedHandler(int number, string filename);

        private readonly List<string> _files = new List<string>();
        private readonly ClickedHandler _clickedHandler;
        private readonly string _registryKeyName;
        private readonly int _maxEntries;

        protected MruStripMenu(ClickedHandler clickedHandler, string registryKeyName, int maxEntries)
        {
            _clickedHandler = clickedHandler;
            _registryKeyName = registryKeyName;
            _maxEntries = maxEntries;
        }

        public IList<string> Files { get { return _files.AsReadOnly(); } }

        /// <summary>Puts the file at the top; an entry for the same file (any letter case) moves up.</summary>
        public void AddFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return;
            // Matching ignores letter case and the cap is applied after inserting: with a cap of
            // 3, adding d to a, b, c gives d, a, b, and adding A to b, a, c gives A, b, c.
            _files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            _files.Insert(0, fileName);
            if (_files.Count > _maxEntries)
                _files.RemoveRange(_maxEntries, _files.Count - _maxEntries);
            Refresh();
        }

        public void RemoveFile(string fileName)
        {
            _files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            Refresh();
        }

        public void SaveToRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryKeyName))
            {
                // Every slot up to the cap is visited so values past the current count are
                // deleted: with a cap of 4 and two files, File3 and File4 are removed if present.
                for (int i = 0; i < _maxEntries; i++)
                {
                    string name = "File" + (i + 1);
                    if (i < _files.Count)
                        key.SetValue(name, _files[i]);
                    else if (key.GetValue(name) != null)
                        key.DeleteValue(name);
                }
            }
        }

        public void LoadFromRegistry()
        {
            _files.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_registryKeyName))
            {
                // A missing key gives an empty list; empty or non-text values are skipped, so the
                // files read after them move up.
                for (int i = 0; key != null && i < _maxEntries; i++)
                {
                    string file = key.GetValue("File" + (i + 1)) as string;
                    if (!string.IsNullOrEmpty(file))
                        _files.Add(file);
                }
            }
            Refresh();
        }

        protected virtual void Refresh()
        {
        }

        protected void OnClicked(int number)
        {
            // The number is a zero-based index into the list as it was at the last Refresh, which
            // every change to the list calls.
            if (_clickedHandler != null)
                _clickedHandler(number, _files[number]);
        }
    }

    /// <summary>
    /// Shows the recent files inline in a menu, numbered, in place of a placeholder item that is
    /// shown (disabled) only while the list is empty.
    /// </summary>
    public class MruStripMenuInline : MruStripMenu
    {
        private readonly ToolStripMenuItem _owner;
        private readonly ToolStripMenuItem _placeholder;
        private readonly List<ToolStripMenuItem> _items = new List<ToolStripMenuItem>();

        public MruStripMenuInline(ToolStripMenuItem owningMenu, ToolStripMenuItem recentFileMenuItem,
            ClickedHandler clickedHandler, string registryKeyName, int maxEntries)
            : base(clickedHandler, registryKeyName, maxEntries)
        {
            _owner = owningMenu;
            _placeholder = recentFileMenuItem;
            // Loading runs here, after the menu fields are set, because it calls Refresh, which
            // uses them.
            LoadFromRegistry();
        }

        protected override void Refresh()
        {
            foreach (ToolStripMenuItem item in _items)
                _owner.DropDownItems.Remove(item);
            _items.Clear();
            _placeholder.Visible = Files.Count == 0;
            _placeholder.Enabled = false;
            // Items go right after the placeholder even while it is hidden; a placeholder not in
            // the menu gives -1 and puts them at the top.
            int position = _owner.DropDownItems.IndexOf(_placeholder) + 1;
            for (int i = 0; i < Files.Count; i++)
            {
                // A copy per pass, since the for loop's own variable is shared by every handler
                // and would hold Files.Count by the time of a click.
                int number = i;
                // The ampersand makes the next character the access key: the first file shows as 1
                // followed by its path, with the 1 underlined.
                ToolStripMenuItem item = new ToolStripMenuItem("&" + (i + 1) + " " + Files[i]);
                item.Click += delegate { OnClicked(number); };
                _owner.DropDownItems.Insert(position + i, item);
                _items.Add(item);
            }
        }
    }
}
