using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AxXtremeReportControl;
using Seagull.Librarian.Core.Drawing;
using XtremeReportControl;

namespace Librarian.Controls
{
    /// <summary>Where the last right click on a report grid landed (Popup: a group heading).</summary>
    public enum ReportControlZone { None, Header, Rows, Empty, Popup }

    /// <summary>
    /// Keeps the records of a report grid by key (the record tag), and the grid's selection,
    /// context menus, field chooser, icons and saved layout.
    /// </summary>
    public class ReportControlHelper<T>
    {
        private readonly AxReportControl _control;
        private readonly Dictionary<T, ReportRecord> _records = new Dictionary<T, ReportRecord>();
        private readonly ContextMenuStrip _headerMenu = new ContextMenuStrip();
        private ContextMenuStrip _menu;
        private string _fieldsCaption;
        private int _secondarySortOrder = -1;

        public ReportControlHelper(AxReportControl control)
        {
            _control = control;
            _control.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Right)
                    return;
                ReportRow row = _control.RowAt(e.Location);
                bool header = _control.IsHeaderAt(e.Location);
                ContextMenuZone = header ? ReportControlZone.Header : row == null ? ReportControlZone.Empty
                    : row.Record == null ? ReportControlZone.Popup : ReportControlZone.Rows;
                try
                {
                    if (header)
                        _headerMenu.Show(_control, e.Location);
                    else if (_menu != null)
                        _menu.Show(_control, e.Location);
                }
                catch (System.NullReferenceException)
                {
                    // The pane's menu has nothing to act on (no row selected).
                }
            };
            _headerMenu.Opening += delegate { FillFieldsMenu(_headerMenu.Items); };
            foreach (KeyValuePair<int, Image> icon in ImageManager.Added)
                _control.Icons[icon.Key] = icon.Value;
        }

        /// <summary>True between DeleteAllRecords and the next Populate.</summary>
        public bool IsUpdating { get; private set; }

        public ReportControlZone ContextMenuZone { get; private set; }

        /// <summary>Item index that orders records the sort columns leave equal.</summary>
        public int SecondarySortOrder
        {
            get { return _secondarySortOrder; }
            set { _secondarySortOrder = value; _control.TieBreakItemIndex = value; }
        }

        public bool SecondarySortAscending
        {
            get { return _control.TieBreakAscending; }
            set { _control.TieBreakAscending = value; }
        }

        /// <summary>The keys of the selected records, in row order.</summary>
        public List<T> Selection
        {
            get
            {
                List<T> keys = new List<T>();
                foreach (ReportRow row in _control.SelectedRows)
                {
                    if (row.Record != null)
                        keys.Add((T)row.Record.Tag);
                }
                return keys;
            }
        }

        public ReportRecord AddRecord(T key)
        {
            ReportRecord record = _control.Records.Add();
            record.Tag = key;
            _records[key] = record;
            return record;
        }

        public ReportRecord FindRecord(T key)
        {
            ReportRecord record;
            return key != null && _records.TryGetValue(key, out record) ? record : null;
        }

        public void DeleteRecord(T key)
        {
            ReportRecord record = FindRecord(key);
            if (record == null)
                return;
            _records.Remove(key);
            _control.RemoveRecordEx(record);
        }

        /// <summary>
        /// Removes every record at once; with showProgressMessage the grid says it is loading
        /// until the next Populate.
        /// </summary>
        public void DeleteAllRecords(bool showProgressMessage)
        {
            _records.Clear();
            _control.Records.DeleteAll();
            IsUpdating = true;
            _control.PaintManager.NoItemsText = showProgressMessage ? "..." : string.Empty;
            _control.Populate();
        }

        /// <summary>Files the record under a new key (after a rename).</summary>
        public void ReassignRecord(T oldKey, T newKey)
        {
            ReportRecord record = FindRecord(oldKey);
            if (record == null)
                return;
            _records.Remove(oldKey);
            record.Tag = newKey;
            _records[newKey] = record;
        }

        public void RecordChanged(ReportRecord record)
        {
            _control.UpdateRecord(record, false);
        }

        public void RedrawChanges()
        {
            _control.Redraw();
        }

        public void Populate()
        {
            IsUpdating = false;
            _control.PaintManager.NoItemsText = string.Empty;
            _control.Populate();
        }

        /// <summary>Selects exactly the rows given and focuses one of them.</summary>
        public void SelectRows(List<ReportRow> rows, ReportRow focusedRow)
        {
            foreach (ReportRow row in _control.Rows)
                row.Selected = false;
            foreach (ReportRow row in rows)
                row.Selected = true;
            if (focusedRow != null && rows.Count <= 1)
                _control.FocusedRow = focusedRow;
        }

        public void GroupBy(int itemIndex)
        {
            ReportColumn column = _control.Columns.Find(itemIndex);
            _control.GroupsOrder.DeleteAll();
            if (column != null)
                _control.GroupsOrder.Add(column);
        }

        /// <summary>The menu shown on a right click over the rows.</summary>
        public void AttachContextMenu(ContextMenuStrip menu)
        {
            _menu = menu;
        }

        /// <summary>
        /// The menu item (and the column header's context menu) lists the columns that can be
        /// shown or hidden.
        /// </summary>
        public void InitializeFieldsMenu(ToolStripMenuItem menuItem, string caption)
        {
            _fieldsCaption = caption;
            menuItem.DropDownItems.Add(new ToolStripMenuItem());
            menuItem.DropDownOpening += delegate { FillFieldsMenu(menuItem.DropDownItems); };
        }

        private void FillFieldsMenu(ToolStripItemCollection items)
        {
            items.Clear();
            if (_fieldsCaption != null)
                items.Add(new ToolStripLabel(_fieldsCaption) { Font = new Font(_control.Font, FontStyle.Bold) });
            foreach (ReportColumn column in _control.Columns)
            {
                ReportColumn c = column;
                ToolStripMenuItem item = new ToolStripMenuItem(c.Caption) { Checked = c.Visible, Enabled = c.AllowRemove };
                item.Click += delegate
                {
                    c.Visible = !c.Visible;
                    _control.Populate();
                    _control.RaiseColumnOrderChanged(c, c.Visible ? XTPReportColumnOrderChangedReason.xtpReportColumnShown : XTPReportColumnOrderChangedReason.xtpReportColumnHidden);
                };
                items.Add(item);
            }
        }

        /// <summary>Adds a stock icon to the grid under its own index.</summary>
        public void AddIcon(int index)
        {
            SetIcon(index, index, ImageManager.Variant.Plain);
        }

        private void SetIcon(int index, int image, ImageManager.Variant variant)
        {
            _control.Icons[index] = ImageManager.Added[index] = ImageManager.CreateIcon(image, variant);
        }

        /// <summary>
        /// Adds the icons of one file type: the plain one, and the variants shown for a file that
        /// is not checked out, a dimmed (deleted or cut) file and a checked-out file.
        /// </summary>
        public void AddSmallIcon(int original, int plain, int dimmed, int checkedOut)
        {
            SetIcon(original, original, ImageManager.Variant.Plain);
            SetIcon(plain, original, ImageManager.Variant.Plain);
            SetIcon(dimmed, original, ImageManager.Variant.Dimmed);
            SetIcon(checkedOut, original, ImageManager.Variant.CheckedOut);
        }

        /// <summary>
        /// Loads the column layout (visibility, width, sort) from the exchange, or saves it there.
        /// </summary>
        public void DoPropExchange(PropExchange propExchange)
        {
            foreach (ReportColumn column in _control.Columns)
            {
                string key = "Column" + column.ItemIndex;
                if (propExchange.IsLoading)
                {
                    string value = propExchange[key];
                    if (value == null)
                        continue;
                    string[] parts = value.Split(',');
                    column.Visible = parts[0] == "1" || !column.AllowRemove;
                    column.Width = int.Parse(parts[1]);
                    column.SortAscending = parts[2] == "1";
                }
                else
                {
                    propExchange[key] = (column.Visible ? "1" : "0") + "," + column.Width + "," + (column.SortAscending ? "1" : "0");
                }
            }
            if (propExchange.IsLoading)
            {
                string sort = propExchange["Sort"];
                if (!string.IsNullOrEmpty(sort))
                {
                    _control.SortOrder.DeleteAll();
                    foreach (string index in sort.Split(','))
                    {
                        ReportColumn column = _control.Columns.Find(int.Parse(index));
                        if (column != null)
                            _control.SortOrder.Add(column);
                    }
                }
                _control.Populate();
                _control.RaiseColumnOrderChanged(null, XTPReportColumnOrderChangedReason.xtpReportColumnPropExchange | XTPReportColumnOrderChangedReason.xtpReportColumnShown | XTPReportColumnOrderChangedReason.xtpReportColumnHidden);
            }
            else
            {
                List<string> sort = new List<string>();
                foreach (ReportColumn column in _control.SortOrder)
                    sort.Add(column.ItemIndex.ToString());
                propExchange["Sort"] = string.Join(",", sort.ToArray());
            }
        }
    }
}
