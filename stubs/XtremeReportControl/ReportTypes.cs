// Stand-in for the ActiveX report grid's object model: columns, records, record items, rows, orders and enums.
using System;
using System.Collections;
using System.Collections.Generic;
using AxXtremeReportControl;

namespace XtremeReportControl
{
    [Flags]
    public enum XTPReportColumnOrderChangedReason
    {
        xtpReportColumnOrderChanged = 0x1,
        xtpReportColumnGroupOrderChanged = 0x2,
        xtpReportColumnPropExchange = 0x4,
        xtpReportColumnCaptionClick = 0x8,
        xtpReportColumnAddedToFieldChooser = 0x10,
        xtpReportColumnRemovedFromFieldChooser = 0x20,
        xtpReportColumnChangeSortOrder = 0x40,
        xtpReportColumnShown = 0x200,
        xtpReportColumnHidden = 0x400
    }

    [Flags]
    public enum XTPReportDragDrop
    {
        xtpReportAllowDragCopy = 1,
        xtpReportAllowDragMove = 2,
        xtpReportAllowDrop = 4
    }

    public enum OLEDropConstants
    {
        xtpReportOLEDropNone = 0,
        xtpReportOLEDropManual = 1
    }

    public class ReportColumn
    {
        internal ReportColumn(int itemIndex, string caption, int width, bool resizable)
        {
            ItemIndex = itemIndex; Caption = caption; Width = width; Resizable = resizable;
            Visible = true; AllowRemove = true; SortAscending = true;
        }
        public int ItemIndex { get; private set; }
        public string Caption { get; set; }
        /// <summary>Relative width: visible columns share the control's width in proportion.</summary>
        public int Width { get; set; }
        public bool Resizable { get; set; }
        public bool Visible { get; set; }
        public bool AllowRemove { get; set; }
        public bool SortAscending { get; set; }
    }

    public class ReportColumns : IEnumerable
    {
        internal readonly List<ReportColumn> List = new List<ReportColumn>();
        public ReportColumn Add(int itemIndex, string caption, int width, bool resizable)
        {
            ReportColumn column = new ReportColumn(itemIndex, caption, width, resizable);
            List.Add(column);
            return column;
        }
        public int Count { get { return List.Count; } }
        public ReportColumn this[int index] { get { return List[index]; } }
        public ReportColumn Find(int itemIndex) { return List.Find(c => c.ItemIndex == itemIndex); }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    /// <summary>Sort or group order: the columns in the order they apply.</summary>
    public class ReportColumnOrder : IEnumerable
    {
        internal readonly List<ReportColumn> List = new List<ReportColumn>();
        public void Add(ReportColumn column) { if (!List.Contains(column)) List.Add(column); }
        public void DeleteAll() { List.Clear(); }
        public int Count { get { return List.Count; } }
        public ReportColumn this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    public class ReportRecordItemEditOptions
    {
        public bool SelectTextOnEdit { get; set; }
    }

    public class ReportRecordItem
    {
        internal bool HasSortPriority;
        private int _sortPriority;
        internal ReportRecordItem(ReportRecord record, object value) { Record = record; Value = value; Icon = -1; }
        public ReportRecord Record { get; private set; }
        public object Value { get; set; }
        public int Icon { get; set; }
        public string Tooltip { get; set; }
        public bool Editable { get; set; }
        public bool Focusable { get; set; }
        public int Index { get { return Record.Items.IndexOf(this); } }
        /// <summary>Sort key used instead of the value when set.</summary>
        public int SortPriority { get { return _sortPriority; } set { _sortPriority = value; HasSortPriority = true; } }
        public ReportRecordItemEditOptions EditOptions { get; private set; }
        public void CreateEditOptions() { if (EditOptions == null) EditOptions = new ReportRecordItemEditOptions(); }
        public override string ToString()
        {
            if (Value is DateTime) return ((DateTime)Value) == DateTime.MinValue ? string.Empty : ((DateTime)Value).ToString("g");
            return Convert.ToString(Value);
        }
    }

    public class ReportRecord
    {
        internal readonly List<ReportRecordItem> Items = new List<ReportRecordItem>();
        public object Tag { get; set; }
        public string PreviewText { get; set; }
        public bool Visible { get; set; } = true;
        public ReportRecordItem AddItem(object value)
        {
            ReportRecordItem item = new ReportRecordItem(this, value);
            Items.Add(item);
            return item;
        }
        public ReportRecordItem this[int index] { get { return index >= 0 && index < Items.Count ? Items[index] : null; } }
        public int ItemCount { get { return Items.Count; } }
        public void DeleteAll() { Items.Clear(); }
    }

    public class ReportRecords : IEnumerable
    {
        internal readonly List<ReportRecord> List = new List<ReportRecord>();
        public ReportRecord Add() { ReportRecord r = new ReportRecord(); List.Add(r); return r; }
        public void Remove(ReportRecord record) { List.Remove(record); }
        public void DeleteAll() { List.Clear(); }
        public int Count { get { return List.Count; } }
        public ReportRecord this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    /// <summary>A shown line: a record, or the header of a group (Record null).</summary>
    public class ReportRow
    {
        private readonly AxReportControl _owner;
        internal ReportRow(AxReportControl owner, ReportRecord record, string groupCaption)
        {
            _owner = owner; Record = record; GroupCaption = groupCaption;
        }
        public ReportRecord Record { get; private set; }
        public bool GroupRow { get { return Record == null; } }
        internal string GroupCaption;
        public int Index { get { return _owner.Rows.List.IndexOf(this); } }
        public bool Selected
        {
            get { return _owner.SelectedRows.List.Contains(this); }
            set { _owner.SetSelected(this, value); }
        }
    }

    public class ReportRows : IEnumerable
    {
        internal readonly List<ReportRow> List = new List<ReportRow>();
        public int Count { get { return List.Count; } }
        public ReportRow this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    public class ReportSelectedRows : IEnumerable
    {
        internal readonly List<ReportRow> List = new List<ReportRow>();
        public int Count { get { return List.Count; } }
        public ReportRow this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    public class ReportPaintManager
    {
        public string NoItemsText { get; set; }
    }

    /// <summary>The files of a drop; Files is 1-based like the OLE collection.</summary>
    public class ReportDataObject
    {
        private readonly string[] _files;
        public ReportDataObject(string[] files) { _files = files ?? new string[0]; Files = new ReportDataObjectFiles(_files); }
        public ReportDataObjectFiles Files { get; private set; }
    }

    public class ReportDataObjectFiles
    {
        private readonly string[] _files;
        internal ReportDataObjectFiles(string[] files) { _files = files; }
        public int Count { get { return _files.Length; } }
        public object this[int index] { get { return _files[index - 1]; } }
    }

    /// <summary>Named values of a saved layout: written when saving, read back when loading.</summary>
    public class PropExchange
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        public bool IsLoading { get; private set; }
        public string Section { get; private set; }
        public void CreateAsXML(bool loading, string section) { IsLoading = loading; Section = section; }
        public string this[string key]
        {
            get { string v; return _values.TryGetValue(key, out v) ? v : null; }
            set { _values[key] = value; }
        }
        /// <summary>The values as one XML element named after the section.</summary>
        public string Xml
        {
            get
            {
                System.Xml.Linq.XElement e = new System.Xml.Linq.XElement(Section ?? "Layout");
                foreach (KeyValuePair<string, string> p in _values)
                    e.Add(new System.Xml.Linq.XElement("Value", new System.Xml.Linq.XAttribute("Name", p.Key), p.Value));
                return e.ToString();
            }
            set
            {
                _values.Clear();
                foreach (System.Xml.Linq.XElement v in System.Xml.Linq.XElement.Parse(value).Elements("Value"))
                    _values[(string)v.Attribute("Name")] = v.Value;
            }
        }
    }
}
