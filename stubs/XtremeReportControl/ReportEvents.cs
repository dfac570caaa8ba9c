// Stand-in for the ActiveX report grid's event interfaces: the event argument classes and handlers.
using System;
using XtremeReportControl;

namespace AxXtremeReportControl
{
    public delegate void _DReportControlEvents_RowDblClickEventHandler(object sender, _DReportControlEvents_RowDblClickEvent e);
    public delegate void _DReportControlEvents_ColumnOrderChangedExEventHandler(object sender, _DReportControlEvents_ColumnOrderChangedExEvent e);
    public delegate void _DReportControlEvents_KeyDownEventHandler(object sender, _DReportControlEvents_KeyDownEvent e);
    public delegate void _DReportControlEvents_EditCanceledEventHandler(object sender, _DReportControlEvents_EditCanceledEvent e);
    public delegate void _DReportControlEvents_ValueChangedEventHandler(object sender, _DReportControlEvents_ValueChangedEvent e);
    public delegate void _DReportControlEvents_ValueChangingEventHandler(object sender, _DReportControlEvents_ValueChangingEvent e);
    public delegate void _DReportControlEvents_BeginDragEventHandler(object sender, _DReportControlEvents_BeginDragEvent e);
    public delegate void _DReportControlEvents_OLEDragDropEventHandler(object sender, _DReportControlEvents_OLEDragDropEvent e);
    public delegate void _DReportControlEvents_OLEDragOverEventHandler(object sender, _DReportControlEvents_OLEDragOverEvent e);

    public class _DReportControlEvents_RowDblClickEvent
    {
        public ReportRow row; public ReportRecordItem item;
        public _DReportControlEvents_RowDblClickEvent(ReportRow row, ReportRecordItem item) { this.row = row; this.item = item; }
    }

    public class _DReportControlEvents_ColumnOrderChangedExEvent
    {
        public ReportColumn column; public XTPReportColumnOrderChangedReason reason;
        public _DReportControlEvents_ColumnOrderChangedExEvent(ReportColumn column, XTPReportColumnOrderChangedReason reason) { this.column = column; this.reason = reason; }
    }

    public class _DReportControlEvents_KeyDownEvent
    {
        public short keyCode; public short shift;
        public _DReportControlEvents_KeyDownEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; }
    }

    public class _DReportControlEvents_EditCanceledEvent
    {
        public ReportRecordItem item;
        public _DReportControlEvents_EditCanceledEvent(ReportRecordItem item) { this.item = item; }
    }

    public class _DReportControlEvents_ValueChangedEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item;
        public _DReportControlEvents_ValueChangedEvent(ReportRow row, ReportColumn column, ReportRecordItem item) { this.row = row; this.column = column; this.item = item; }
    }

    public class _DReportControlEvents_ValueChangingEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item; public bool cancel; public object newValue;
        public _DReportControlEvents_ValueChangingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue) { this.row = row; this.column = column; this.item = item; this.newValue = newValue; }
    }

    public class _DReportControlEvents_BeginDragEvent
    {
        public ReportRecords records;
        public _DReportControlEvents_BeginDragEvent(ReportRecords records) { this.records = records; }
    }

    public class _DReportControlEvents_OLEDragDropEvent
    {
        public ReportDataObject data; public int effect; public short button; public short shift; public int x; public int y;
        /// <summary>
        /// The constructor takes no button or shift, so both fields stay 0 unless a caller sets
        /// them afterwards. The wrapper class generated from the ActiveX control takes every event
        /// parameter in its constructor, including button and shift.
        /// </summary>
        public _DReportControlEvents_OLEDragDropEvent(ReportDataObject data, int effect, int x, int y) { this.data = data; this.effect = effect; this.x = x; this.y = y; }
    }

    public class _DReportControlEvents_OLEDragOverEvent
    {
        public ReportDataObject data; public int effect; public short button; public short shift; public int x; public int y; public short state;
        /// <summary>
        /// The button, shift and state fields are not constructor parameters here, so they stay 0
        /// unless set later. The generated ActiveX wrapper fills every event parameter through its
        /// constructor.
        /// </summary>
        public _DReportControlEvents_OLEDragOverEvent(ReportDataObject data, int effect, int x, int y) { this.data = data; this.effect = effect; this.x = x; this.y = y; }
    }
}
