/*
 * Builds and runs a modal window that lists a program's registered locations with their current
 * paths, read from a LocationManager. Callers register each location with AddSetupLocation before
 * calling Show. Change asks the entry's ILocationStrategy for a new place, moves the old content
 * or creates the new place through it, and writes the new path to the manager only after that
 * succeeded; Reset removes the stored path. Both refill the list afterwards. The _changed flag,
 * cleared at the start of Show, tells the caller whether any location was rewritten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Framework.Utility;
using Seagull.Librarian.Properties;

namespace Seagull.Librarian.LocationSetup
{
    /// <summary>
    /// The "folder and file locations" window of a program: lists its locations and lets the
    /// user change each (moving its content along) or reset it to the default.
    /// </summary>
    public class LocationSetup
    {
        /// <summary>
        /// Static, so one value is shared by every instance in the process.
        /// </summary>
        private static string _baseRegistryKey;

        private string _applicationName;
        private LocationManager _manager;
        private List<Entry> _entries = new List<Entry>();
        /// <summary>
        /// Set by Change after a successful move or create, and by the reset button; returned by
        /// Show.
        /// </summary>
        private bool _changed;

        public LocationSetup(string applicationName, LocationManager manager)
        {
            _applicationName = applicationName;
            _manager = manager;
        }

        /// <summary>Registry key of the calling program, under which it keeps its settings.</summary>
        public static string BaseRegistryKey
        {
            get { return _baseRegistryKey; }
            set { _baseRegistryKey = value; }
        }

        public void AddSetupLocation(string applicationName, string locationName, int settingId, string displayName, ILocationStrategy strategy)
        {
            // A null display name falls back to the location name; rows appear in the order
            // entries are added.
            _entries.Add(new Entry(applicationName, locationName, settingId, displayName ?? locationName, strategy));
        }

        /// <summary>
        /// Shows the window; true when a location was changed.
        /// </summary>
        public bool Show(IntPtr parent)
        {
            // Cleared first so that each Show reports only its own changes.
            _changed = false;
            using (Form form = new Form())
            {
                form.Text = _applicationName + " - " + Resources.locationSetup;
                form.ClientSize = new Size(600, 300);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;

                ListView list = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
                list.SetBounds(12, 12, 576, 236);
                list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                list.Columns.Add(Resources.location, 200);
                list.Columns.Add(Resources.path, 360);
                Button change = new Button { Text = Resources.change, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
                change.SetBounds(12, 260, 90, 25);
                Button reset = new Button { Text = Resources.reset, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
                reset.SetBounds(108, 260, 90, 25);
                Button close = new Button { Text = Resources.close, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
                close.SetBounds(498, 260, 90, 25);
                form.Controls.AddRange(new Control[] { list, change, reset, close });
                form.CancelButton = close;

                // Rebuilds every row from the manager, so after a change or reset the list shows
                // what was actually stored; a location without an element shows an empty path.
                Action fill = delegate
                {
                    list.Items.Clear();
                    foreach (Entry entry in _entries)
                    {
                        ListViewItem item = new ListViewItem(entry.DisplayName);
                        item.SubItems.Add(_manager.GetLocation(entry.ApplicationName, entry.LocationName) ?? string.Empty);
                        item.Tag = entry;
                        list.Items.Add(item);
                    }
                };
                fill();

                change.Click += delegate
                {
                    // MultiSelect is false, so this check only rules out having nothing selected.
                    if (list.SelectedItems.Count == 1)
                    {
                        Change((Entry)list.SelectedItems[0].Tag, form);
                        fill();
                    }
                };
                reset.Click += delegate
                {
                    if (list.SelectedItems.Count == 1)
                    {
                        Entry entry = (Entry)list.SelectedItems[0].Tag;
                        // Removes only the stored Path, so the default shows again; _changed is
                        // set even when no Path was stored.
                        _manager.ResetToDefault(entry.ApplicationName, entry.LocationName);
                        _changed = true;
                        fill();
                    }
                };

                // A zero handle shows the window without an owner; otherwise the native handle is
                // wrapped in a WindowWrapper and used as owner.
                form.ShowDialog(parent == IntPtr.Zero ? null : new WindowWrapper(parent));
            }
            // The using block has already disposed the form when the flag is returned.
            return _changed;
        }

        private void Change(Entry entry, IWin32Window owner)
        {
            string current = _manager.GetLocation(entry.ApplicationName, entry.LocationName);
            string selected;
            // Stops when the user cancels, picks nothing, or picks the current path; the
            // comparison is exact, so a change of case alone counts as a new path.
            if (!entry.Strategy.SelectLocation(current, owner, out selected) || string.IsNullOrEmpty(selected) || selected == current)
                return;

            bool moved = true;
            // Existing content at the current place is moved; otherwise the new place is only
            // created if it is missing. For example, a first choice with no old folder just
            // creates the new folder.
            if (!string.IsNullOrEmpty(current) && entry.Strategy.Exists(current))
                moved = entry.Strategy.Move(current, owner, selected);
            else if (!entry.Strategy.Exists(selected))
                moved = entry.Strategy.Create(selected);

            // A failed move or create keeps the old path in the manager and leaves _changed unset.
            if (moved)
            {
                _manager.SetLocation(entry.ApplicationName, entry.LocationName, selected);
                _changed = true;
            }
        }

        private class Entry
        {
            public string ApplicationName, LocationName, DisplayName;
            public int SettingId;
            public ILocationStrategy Strategy;

            public Entry(string applicationName, string locationName, int settingId, string displayName, ILocationStrategy strategy)
            {
                ApplicationName = applicationName;
                LocationName = locationName;
                SettingId = settingId;
                DisplayName = displayName;
                Strategy = strategy;
            }
        }
    }
}
