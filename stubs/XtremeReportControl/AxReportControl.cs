// Stand-in for the ActiveX report grid control: a WinForms control that draws sorted and grouped rows with icons and preview text, selects, edits in place and raises the grid's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XtremeReportControl;

namespace AxXtremeReportControl
{
    /// <summary>
    /// Derives from Control rather than AxHost, so no ActiveX control is created or hosted; rows,
    /// painting, selection, editing and events all come from the managed code below.
    /// </summary>
    public class AxReportControl : Control, ISupportInitialize
    {
        private readonly VScrollBar _scroll = new VScrollBar();
        private readonly ToolTip _toolTip = new ToolTip();
        private readonly List<int> _rowTops = new List<int>();
        private ReportRow _focused;
        private ReportRow _anchor;
        private bool _previewMode;
        private string _dragFormat;
        private XTPReportDragDrop _dragFlags;
        private Point _mouseDownAt;
        private bool _mayDrag;
        private TextBox _editor;
        private ReportRow _editRow;
        private ReportColumn _editColumn;
        private string _shownTip;

        public AxReportControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            _scroll.Dock = DockStyle.Right;
            _scroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(_scroll);
            Columns = new ReportColumns();
            Records = new ReportRecords();
            Rows = new ReportRows();
            SelectedRows = new ReportSelectedRows();
            SortOrder = new ReportColumnOrder();
            GroupsOrder = new ReportColumnOrder();
            PaintManager = new ReportPaintManager();
            Icons = new Dictionary<int, Image>();
            MultipleSelection = true;
            TieBreakItemIndex = -1;
        }

        #region Object model

        public ReportColumns Columns { get; private set; }
        public ReportRecords Records { get; private set; }
        public ReportRows Rows { get; private set; }
        public ReportSelectedRows SelectedRows { get; private set; }
        public ReportColumnOrder SortOrder { get; private set; }
        public ReportColumnOrder GroupsOrder { get; private set; }
        public ReportPaintManager PaintManager { get; private set; }
        /// <summary>Images of the icon ids that record items name.</summary>
        public Dictionary<int, Image> Icons { get; private set; }
        public bool MultipleSelection { get; set; }
        /// <summary>
        /// OcxState is only stored and never read here, unlike AxHost, which restores the persisted
        /// ActiveX properties from it.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        /// <summary>Item index compared when the sort columns tie (-1: none).</summary>
        public int TieBreakItemIndex { get; set; }
        public bool TieBreakAscending { get; set; }

        public OLEDropConstants OLEDropMode
        {
            get { return AllowDrop ? OLEDropConstants.xtpReportOLEDropManual : OLEDropConstants.xtpReportOLEDropNone; }
            set { AllowDrop = value == OLEDropConstants.xtpReportOLEDropManual; }
        }

        public bool PreviewMode
        {
            get { return _previewMode; }
            set { _previewMode = value; LayoutRows(); }
        }

        public ReportRow FocusedRow
        {
            get { return _focused; }
            set
            {
                _focused = value;
                SelectedRows.List.Clear();
                if (value != null)
                {
                    SelectedRows.List.Add(value);
                    EnsureVisible(value);
                }
                Invalidate();
                OnSelectionChanged();
            }
        }

        public void EnableDragDrop(string clipboardFormat, XTPReportDragDrop flags)
        {
            _dragFormat = clipboardFormat;
            _dragFlags = flags;
            if ((flags & XTPReportDragDrop.xtpReportAllowDrop) != 0)
                AllowDrop = true;
        }

        /// <summary>
        /// BeginInit and EndInit do nothing here, unlike AxHost, whose EndInit finishes
        /// initialization so that the ActiveX control can be created with its OcxState.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        #endregion

        #region Events

        public event EventHandler SelectionChanged;
        public event _DReportControlEvents_RowDblClickEventHandler RowDblClick;
        public event _DReportControlEvents_ColumnOrderChangedExEventHandler ColumnOrderChangedEx;
        public event _DReportControlEvents_KeyDownEventHandler KeyDownEvent;
        public event _DReportControlEvents_EditCanceledEventHandler EditCanceled;
        public event _DReportControlEvents_ValueChangedEventHandler ValueChanged;
        public event _DReportControlEvents_ValueChangingEventHandler ValueChanging;
        public event _DReportControlEvents_BeginDragEventHandler BeginDrag;
        public event _DReportControlEvents_OLEDragDropEventHandler OLEDragDrop;
        public event _DReportControlEvents_OLEDragOverEventHandler OLEDragOver;

        protected virtual void OnSelectionChanged()
        {
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Tells the handlers that columns were shown, hidden or re-sorted.</summary>
        public void RaiseColumnOrderChanged(ReportColumn column, XTPReportColumnOrderChangedReason reason)
        {
            if (ColumnOrderChangedEx != null) ColumnOrderChangedEx(this, new _DReportControlEvents_ColumnOrderChangedExEvent(column, reason));
        }

        #endregion

        #region Rows

        /// <summary>
        /// Rebuilds the shown rows from the records: sorted by SortOrder, grouped by the first
        /// column of GroupsOrder. Selected and focused records stay selected.
        /// </summary>
        public void Populate()
        {
            HashSet<ReportRecord> selected = new HashSet<ReportRecord>(SelectedRows.List.Select(r => r.Record).Where(r => r != null));
            ReportRecord focused = _focused == null ? null : _focused.Record;

            List<ReportRecord> records = Records.List.Where(r => r.Visible).ToList();
            records.Sort(CompareRecords);
            Rows.List.Clear();
            // Only the first column of GroupsOrder makes groups here, unlike the real grid, which
            // nests one group level for each column in GroupsOrder.
            if (GroupsOrder.Count > 0)
            {
                ReportColumn group = GroupsOrder[0];
                var groups = records.GroupBy(r => Convert.ToString(r[group.ItemIndex] == null ? null : r[group.ItemIndex].Value)).ToList();
                groups.Sort((a, b) => Sign(group.SortAscending, CompareItems(a.First()[group.ItemIndex], b.First()[group.ItemIndex])));
                foreach (var g in groups)
                {
                    Rows.List.Add(new ReportRow(this, null, group.Caption + ": " + g.Key));
                    foreach (ReportRecord r in g)
                        Rows.List.Add(new ReportRow(this, r, null));
                }
            }
            else
            {
                foreach (ReportRecord r in records)
                    Rows.List.Add(new ReportRow(this, r, null));
            }

            SelectedRows.List.Clear();
            _focused = _anchor = null;
            foreach (ReportRow row in Rows.List)
            {
                if (row.Record != null && selected.Contains(row.Record)) SelectedRows.List.Add(row);
                if (row.Record != null && row.Record == focused) _focused = row;
            }
            LayoutRows();
        }

        /// <summary>Redraws the record's row; a record without a row yet gets one.</summary>
        public void UpdateRecord(ReportRecord record, bool updateChildren)
        {
            if (Records.List.Contains(record) && !Rows.List.Exists(r => r.Record == record))
                Populate();
            else
                Invalidate();
        }

        /// <summary>Removes the record together with its row.</summary>
        public void RemoveRecordEx(ReportRecord record)
        {
            Records.Remove(record);
            ReportRow row = Rows.List.Find(r => r.Record == record);
            if (row == null)
                return;
            SelectedRows.List.Remove(row);
            if (_focused == row) _focused = null;
            if (_anchor == row) _anchor = null;
            Rows.List.Remove(row);
            LayoutRows();
        }
        public void Redraw() { Invalidate(); }

        internal void SetSelected(ReportRow row, bool selected)
        {
            if (selected && !SelectedRows.List.Contains(row))
            {
                if (!MultipleSelection) SelectedRows.List.Clear();
                SelectedRows.List.Add(row);
                SelectedRows.List.Sort((a, b) => a.Index.CompareTo(b.Index));
            }
            else if (!selected)
            {
                SelectedRows.List.Remove(row);
            }
            Invalidate();
        }

        private int CompareRecords(ReportRecord a, ReportRecord b)
        {
            foreach (ReportColumn column in SortOrder)
            {
                int c = Sign(column.SortAscending, CompareItems(a[column.ItemIndex], b[column.ItemIndex]));
                if (c != 0) return c;
            }
            if (TieBreakItemIndex >= 0)
                return Sign(TieBreakAscending, CompareItems(a[TieBreakItemIndex], b[TieBreakItemIndex]));
            return 0;
        }

        private static int Sign(bool ascending, int c) { return ascending ? c : -c; }

        private static int CompareItems(ReportRecordItem x, ReportRecordItem y)
        {
            if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
            if (x.HasSortPriority && y.HasSortPriority) return x.SortPriority.CompareTo(y.SortPriority);
            if (x.Value is IComparable && y.Value != null && x.Value.GetType() == y.Value.GetType())
                return ((IComparable)x.Value).CompareTo(y.Value);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region Layout and painting

        private int HeaderHeight { get { return Font.Height + 8; } }
        private int LineHeight { get { return Font.Height + 6; } }

        private int RowHeight(ReportRow row)
        {
            if (row.Record == null) return LineHeight + 4;
            return LineHeight + (_previewMode && !string.IsNullOrEmpty(row.Record.PreviewText) ? Font.Height + 2 : 0);
        }

        private void LayoutRows()
        {
            _rowTops.Clear();
            int y = 0;
            foreach (ReportRow row in Rows.List)
            {
                _rowTops.Add(y);
                y += RowHeight(row);
            }
            int view = Math.Max(1, ClientSize.Height - HeaderHeight);
            _scroll.LargeChange = view;
            _scroll.SmallChange = LineHeight;
            _scroll.Maximum = Math.Max(0, y);
            _scroll.Enabled = y > view;
            if (!_scroll.Enabled) _scroll.Value = 0;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutRows();
        }

        /// <summary>The visible columns with their pixel bounds; widths share the width in proportion.</summary>
        private List<KeyValuePair<ReportColumn, Rectangle>> ColumnBounds()
        {
            List<ReportColumn> visible = Columns.List.Where(c => c.Visible).ToList();
            int total = Math.Max(1, visible.Sum(c => Math.Max(1, c.Width)));
            int width = ClientSize.Width - (_scroll.Visible ? _scroll.Width : 0);
            List<KeyValuePair<ReportColumn, Rectangle>> bounds = new List<KeyValuePair<ReportColumn, Rectangle>>();
            int x = 0;
            foreach (ReportColumn c in visible)
            {
                int w = width * Math.Max(1, c.Width) / total;
                bounds.Add(new KeyValuePair<ReportColumn, Rectangle>(c, new Rectangle(x, 0, w, HeaderHeight)));
                x += w;
            }
            return bounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            List<KeyValuePair<ReportColumn, Rectangle>> columns = ColumnBounds();
            int top = HeaderHeight - _scroll.Value;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    ReportRow row = Rows[i];
                    int y = top + _rowTops[i];
                    int h = RowHeight(row);
                    if (y + h < HeaderHeight || y > ClientSize.Height) continue;
                    int right = columns.Count > 0 ? columns[columns.Count - 1].Value.Right : ClientSize.Width;
                    if (row.Record == null)
                    {
                        TextRenderer.DrawText(g, row.GroupCaption, bold, new Rectangle(4, y, right - 4, h - 2), SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                        g.DrawLine(SystemPens.ControlDark, 2, y + h - 2, right, y + h - 2);
                        continue;
                    }
                    bool selected = SelectedRows.List.Contains(row);
                    Color fore = selected ? SystemColors.HighlightText : SystemColors.WindowText;
                    if (selected) g.FillRectangle(SystemBrushes.Highlight, 0, y, right, h);
                    if (row == _focused && Focused) ControlPaint.DrawFocusRectangle(g, new Rectangle(0, y, right, h));
                    int indent = GroupsOrder.Count > 0 ? 12 : 0;
                    bool first = true;
                    foreach (KeyValuePair<ReportColumn, Rectangle> c in columns)
                    {
                        Rectangle cell = new Rectangle(c.Value.X + 4 + (first ? indent : 0), y, c.Value.Width - 6 - (first ? indent : 0), LineHeight);
                        ReportRecordItem item = row.Record[c.Key.ItemIndex];
                        if (item == null) { first = false; continue; }
                        Image icon;
                        if (item.Icon >= 0 && Icons.TryGetValue(item.Icon, out icon) && icon != null)
                        {
                            g.DrawImage(icon, cell.X, y + (LineHeight - 16) / 2, 16, 16);
                            cell = new Rectangle(cell.X + 20, cell.Y, cell.Width - 20, cell.Height);
                        }
                        TextRenderer.DrawText(g, item.ToString(), Font, cell, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                        first = false;
                    }
                    if (_previewMode && !string.IsNullOrEmpty(row.Record.PreviewText))
                        TextRenderer.DrawText(g, row.Record.PreviewText, Font, new Rectangle(28, y + LineHeight - 2, right - 32, Font.Height + 2), selected ? fore : Color.SteelBlue, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                }
            }
            if (Records.Count == 0 && !string.IsNullOrEmpty(PaintManager.NoItemsText))
                TextRenderer.DrawText(g, PaintManager.NoItemsText, Font, new Rectangle(0, HeaderHeight + 8, ClientSize.Width, LineHeight), SystemColors.GrayText, TextFormatFlags.HorizontalCenter);

            // Header over the rows.
            g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, HeaderHeight);
            foreach (KeyValuePair<ReportColumn, Rectangle> c in columns)
            {
                ControlPaint.DrawBorder3D(g, c.Value, Border3DStyle.RaisedInner);
                string caption = c.Key.Caption;
                if (SortOrder.Count > 0 && SortOrder[0] == c.Key)
                    caption += c.Key.SortAscending ? "  \u25B2" : "  \u25BC";
                TextRenderer.DrawText(g, caption, Font, Rectangle.Inflate(c.Value, -4, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        #endregion

        #region Hit testing

        public bool IsHeaderAt(Point p) { return p.Y >= 0 && p.Y < HeaderHeight; }

        public ReportRow RowAt(Point p)
        {
            if (p.Y < HeaderHeight) return null;
            int y = p.Y - HeaderHeight + _scroll.Value;
            for (int i = 0; i < Rows.Count; i++)
            {
                if (y >= _rowTops[i] && y < _rowTops[i] + RowHeight(Rows[i])) return Rows[i];
            }
            return null;
        }

        private ReportColumn ColumnAt(int x)
        {
            foreach (KeyValuePair<ReportColumn, Rectangle> c in ColumnBounds())
                if (x >= c.Value.Left && x < c.Value.Right) return c.Key;
            return null;
        }

        private void EnsureVisible(ReportRow row)
        {
            int i = Rows.List.IndexOf(row);
            if (i < 0 || i >= _rowTops.Count) return;
            int view = ClientSize.Height - HeaderHeight;
            int value = _scroll.Value;
            if (_rowTops[i] < value) value = _rowTops[i];
            else if (_rowTops[i] + RowHeight(row) > value + view) value = _rowTops[i] + RowHeight(row) - view;
            _scroll.Value = Math.Max(0, Math.Min(value, Math.Max(0, _scroll.Maximum - _scroll.LargeChange + 1)));
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            EndEdit(true);
            if (IsHeaderAt(e.Location))
            {
                ReportColumn column = ColumnAt(e.X);
                if (column != null && e.Button == MouseButtons.Left)
                {
                    if (SortOrder.Count > 0 && SortOrder[0] == column)
                        column.SortAscending = !column.SortAscending;
                    else
                        SortOrder.List.Remove(column);
                    SortOrder.List.Insert(0, column);
                    Populate();
                    RaiseColumnOrderChanged(column, XTPReportColumnOrderChangedReason.xtpReportColumnChangeSortOrder);
                }
                base.OnMouseDown(e);
                return;
            }

            ReportRow row = RowAt(e.Location);
            if (row != null && row.Record == null) row = null;
            if (e.Button == MouseButtons.Left)
            {
                if (row == null)
                {
                    SelectedRows.List.Clear();
                }
                else if ((ModifierKeys & Keys.Control) != 0 && MultipleSelection)
                {
                    SetSelected(row, !row.Selected);
                }
                else if ((ModifierKeys & Keys.Shift) != 0 && MultipleSelection && _anchor != null)
                {
                    int a = _anchor.Index, b = row.Index;
                    SelectedRows.List.Clear();
                    for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++)
                        if (Rows[i].Record != null) SelectedRows.List.Add(Rows[i]);
                }
                else
                {
                    if (!(row.Selected && SelectedRows.Count > 1))
                    {
                        SelectedRows.List.Clear();
                        SelectedRows.List.Add(row);
                    }
                    _anchor = row;
                    _mouseDownAt = e.Location;
                    _mayDrag = _dragFormat != null;
                }
                _focused = row;
                Invalidate();
                OnSelectionChanged();
            }
            else if (e.Button == MouseButtons.Right && row != null && !row.Selected)
            {
                SelectedRows.List.Clear();
                SelectedRows.List.Add(row);
                _focused = _anchor = row;
                Invalidate();
                OnSelectionChanged();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _mayDrag = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_mayDrag && e.Button == MouseButtons.Left && SelectedRows.Count > 0
                && (Math.Abs(e.X - _mouseDownAt.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - _mouseDownAt.Y) > SystemInformation.DragSize.Height))
            {
                _mayDrag = false;
                ReportRecords dragged = new ReportRecords();
                foreach (ReportRow r in SelectedRows) dragged.List.Add(r.Record);
                if (BeginDrag != null) BeginDrag(this, new _DReportControlEvents_BeginDragEvent(dragged));
                DragDropEffects allowed = ((_dragFlags & XTPReportDragDrop.xtpReportAllowDragCopy) != 0 ? DragDropEffects.Copy : 0)
                    | ((_dragFlags & XTPReportDragDrop.xtpReportAllowDragMove) != 0 ? DragDropEffects.Move : 0);
                DoDragDrop(new DataObject(_dragFormat, dragged.List.Select(r => Convert.ToString(r.Tag)).ToArray()), allowed);
                return;
            }
            ReportRow row = RowAt(e.Location);
            string tip = row != null && row.Record != null && row.Record[0] != null ? row.Record[0].Tooltip : null;
            if (tip != _shownTip)
            {
                _shownTip = tip;
                _toolTip.SetToolTip(this, tip ?? string.Empty);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ReportRow row = RowAt(e.Location);
            if (e.Button == MouseButtons.Left && row != null && row.Record != null && RowDblClick != null)
                RowDblClick(this, new _DReportControlEvents_RowDblClickEvent(row, row.Record[0]));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_scroll.Enabled)
                _scroll.Value = Math.Max(0, Math.Min(_scroll.Value - e.Delta / 120 * 3 * LineHeight, Math.Max(0, _scroll.Maximum - _scroll.LargeChange + 1)));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Home || key == Keys.End || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (KeyDownEvent != null)
                KeyDownEvent(this, new _DReportControlEvents_KeyDownEvent((short)e.KeyCode, (short)((e.Shift ? 1 : 0) | (e.Control ? 2 : 0) | (e.Alt ? 4 : 0))));
            // Only Up and Down move the focus here. Home and End are accepted as input keys but
            // change nothing, unlike the real grid, which moves to the first and last row.
            int step = e.KeyCode == Keys.Up ? -1 : e.KeyCode == Keys.Down ? 1 : 0;
            if (step != 0 && Rows.Count > 0)
            {
                int i = _focused == null ? (step > 0 ? -1 : Rows.Count) : _focused.Index;
                do { i += step; } while (i >= 0 && i < Rows.Count && Rows[i].Record == null);
                if (i >= 0 && i < Rows.Count) FocusedRow = _anchor = Rows[i];
            }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        #endregion

        #region Drop

        private static ReportDataObject DropData(DragEventArgs e)
        {
            return new ReportDataObject(e.Data.GetDataPresent(DataFormats.FileDrop) ? e.Data.GetData(DataFormats.FileDrop) as string[] : null);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            _DReportControlEvents_OLEDragOverEvent ev = new _DReportControlEvents_OLEDragOverEvent(DropData(e), e.Data.GetDataPresent(DataFormats.FileDrop) ? 1 : 0, e.X, e.Y);
            if (OLEDragOver != null) OLEDragOver(this, ev);
            e.Effect = ev.effect == 0 ? DragDropEffects.None : DragDropEffects.Copy;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (OLEDragDrop != null && e.Data.GetDataPresent(DataFormats.FileDrop))
                OLEDragDrop(this, new _DReportControlEvents_OLEDragDropEvent(DropData(e), 1, e.X, e.Y));
        }

        #endregion

        #region Editing

        /// <summary>
        /// Edits the item of the row's column in a text box over the cell. Enter or leaving the
        /// box raises ValueChanging, then ValueChanged unless cancelled (EditCanceled if it was);
        /// Escape raises EditCanceled.
        /// </summary>
        public void EditItem(ReportRow row, ReportColumn column)
        {
            EndEdit(false);
            ReportRecordItem item = row == null || row.Record == null ? null : row.Record[column.ItemIndex];
            if (item == null || !item.Editable) return;
            EnsureVisible(row);
            KeyValuePair<ReportColumn, Rectangle> bounds = ColumnBounds().FirstOrDefault(c => c.Key == column);
            int y = HeaderHeight - _scroll.Value + _rowTops[row.Index];
            _editRow = row;
            _editColumn = column;
            _editor = new TextBox();
            _editor.Bounds = new Rectangle(bounds.Value.X + 2, y, Math.Max(60, bounds.Value.Width - 4), LineHeight);
            _editor.Text = item.ToString();
            _editor.KeyDown += delegate(object s, KeyEventArgs k)
            {
                if (k.KeyCode == Keys.Enter) { k.Handled = k.SuppressKeyPress = true; EndEdit(true); }
                else if (k.KeyCode == Keys.Escape) { k.Handled = k.SuppressKeyPress = true; EndEdit(false); }
            };
            _editor.LostFocus += delegate { EndEdit(true); };
            Controls.Add(_editor);
            _editor.Focus();
            if (item.EditOptions != null && item.EditOptions.SelectTextOnEdit) _editor.SelectAll();
        }

        /// <summary>The text box of an edit in progress, null when none.</summary>
        public TextBox Editor { get { return _editor; } }

        public void EndEdit(bool commit)
        {
            TextBox editor = _editor;
            if (editor == null) return;
            _editor = null;
            string text = editor.Text;
            Controls.Remove(editor);
            editor.Dispose();
            Focus();
            ReportRecordItem item = _editRow.Record[_editColumn.ItemIndex];
            if (commit)
            {
                _DReportControlEvents_ValueChangingEvent changing = new _DReportControlEvents_ValueChangingEvent(_editRow, _editColumn, item, text);
                if (ValueChanging != null) ValueChanging(this, changing);
                if (!changing.cancel)
                {
                    item.Value = changing.newValue;
                    if (ValueChanged != null) ValueChanged(this, new _DReportControlEvents_ValueChangedEvent(_editRow, _editColumn, item));
                    Invalidate();
                    return;
                }
            }
            if (EditCanceled != null) EditCanceled(this, new _DReportControlEvents_EditCanceledEvent(item));
            Invalidate();
        }

        #endregion
    }
}
