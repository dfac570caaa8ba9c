// Stand-in for the control suite's grid view, columns and cell events: reads and writes the rows of the grid control's data source.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using Microsoft.Win32;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle; Column = column; Value = value;
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2)
        {
            Column = column; Value1 = value1; Value2 = value2;
        }
        public GridColumn Column { get; private set; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public abstract partial class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public virtual GridControl GridControl { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { if (GridControl != null) GridControl.RefreshColumns(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridOptionsCustomization { public bool AllowFilter { get; set; } = true; public bool AllowGroup { get; set; } = true; }
    public class GridOptionsFilter { public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowFilterEditor { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; }
    public class OptionsLayoutGrid { public string LayoutVersion { get; set; } public bool StoreDataSettings { get; set; } = true; public bool StoreVisualOptions { get; set; } = true; }
    public class GridOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; }
    public class GridOptionsView { public bool ShowGroupPanel { get; set; } = true; }

    public partial class GridView : BaseView
    {
        private readonly GridColumnCollection _columns;
        internal bool SettingValue;
        internal bool PostingEditor;

        public GridView()
        {
            _columns = new GridColumnCollection(this);
            OptionsCustomization = new GridOptionsCustomization();
            OptionsFilter = new GridOptionsFilter();
            OptionsLayout = new OptionsLayoutGrid();
            OptionsMenu = new GridOptionsMenu();
            OptionsView = new GridOptionsView();
        }

        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event RowObjectEventHandler RowUpdated;
        public event CustomColumnSortEventHandler CustomColumnSort;

        public GridColumnCollection Columns { get { return _columns; } }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsFilter OptionsFilter { get; private set; }
        public OptionsLayoutGrid OptionsLayout { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsView OptionsView { get; private set; }

        private DataGridView Grid { get { return DetailGrid ?? (GridControl == null ? null : GridControl.Grid); } }

        /// <summary>The editor of the cell being edited, or null.</summary>
        public Control ActiveEditor { get { return Grid == null ? null : Grid.EditingControl; } }

        public int FocusedRowHandle
        {
            // Gives -1 when there is no grid or current cell, unlike DevExpress, which returns
            // GridControl.InvalidRowHandle when no row is focused.
            get { return Grid == null || Grid.CurrentCell == null ? -1 : Handle(Grid.CurrentCell.RowIndex); }
        }

        public GridColumn FocusedColumn
        {
            get { return Grid == null || Grid.CurrentCell == null ? null : Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn; }
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public int RowCount { get { return Grid == null ? 0 : Grid.Rows.Count - GroupRowCount; } }
        public int DataRowCount { get { return RowCount; } }

        /// <summary>The object shown in the row (a DataRowView or a bound object).</summary>
        public object GetRow(int rowHandle)
        {
            int index = Index(rowHandle);
            return Grid != null && index >= 0 && index < Grid.Rows.Count ? Grid.Rows[index].DataBoundItem ?? Grid.Rows[index].Tag : null;
        }

        /// <summary>
        /// Always sends -1 as the previous row handle, unlike DevExpress, whose FocusedRowChanged
        /// event carries the handle of the row that was focused before.
        /// </summary>
        internal void RaiseFocusedRowChanged()
        {
            if (FocusedRowChanged != null)
                FocusedRowChanged(this, new FocusedRowChangedEventArgs(-1, FocusedRowHandle));
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataRowView row = RowView(rowHandle);
            return row == null ? null : row.Row;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            DataRowView row = RowView(rowHandle);
            return row == null ? null : row[column.FieldName];
        }

        /// <summary>Writes the value into the row and reports it as a changed cell.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            DataRowView row = RowView(rowHandle);
            if (row == null)
                return;
            try
            {
                SettingValue = true;
                row[column.FieldName] = value ?? DBNull.Value;
                row.EndEdit();
            }
            finally
            {
                SettingValue = false;
            }
            if (Grid != null)
                Grid.InvalidateRow(rowHandle);
            RaiseCellValueChanged(rowHandle, column, value);
        }

        /// <summary>Posts the editor's value and closes it; asked while a value is being written into the row, it does nothing.</summary>
        public void CloseEditor()
        {
            if (Grid != null && Grid.IsCurrentCellInEditMode && !SettingValue && !PostingEditor)
                Grid.EndEdit();
        }

        public void UpdateCurrentRow()
        {
            if (Grid != null && Grid.DataSource != null && Grid.BindingContext != null)
                Grid.BindingContext[Grid.DataSource].EndCurrentEdit();
        }

        /// <summary>Stores each column's width and visible index under the registry key.</summary>
        public override void SaveLayoutToRegistry(string path)
        {
            // Saves only the layout version and each column's width and visible index, while
            // DevExpress saves the full view layout, including sorting, grouping and filtering.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                key.SetValue("LayoutVersion", OptionsLayout.LayoutVersion ?? string.Empty);
                foreach (GridColumn column in Columns)
                {
                    DataGridViewColumn shown = Grid == null || column.Name == null ? null : Grid.Columns[column.Name];
                    key.SetValue(column.Name + ".Width", shown != null ? shown.Width : column.Width);
                    key.SetValue(column.Name + ".VisibleIndex", column.VisibleIndex);
                }
            }
        }

        /// <summary>Restores the column layout saved under the registry key, when its layout version matches.</summary>
        public override void RestoreLayoutFromRegistry(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                // A stored layout version that differs from OptionsLayout.LayoutVersion makes this
                // stub skip the restore silently, unlike DevExpress, which restores the layout and
                // raises the LayoutUpgrade event.
                if (key == null || (key.GetValue("LayoutVersion") as string ?? string.Empty) != (OptionsLayout.LayoutVersion ?? string.Empty))
                    return;
                foreach (GridColumn column in Columns)
                {
                    object width = key.GetValue(column.Name + ".Width");
                    object index = key.GetValue(column.Name + ".VisibleIndex");
                    if (width is int) column.Width = (int)width;
                    if (index is int) column.VisibleIndex = (int)index;
                }
            }
            if (GridControl != null)
                GridControl.RefreshColumns();
        }

        internal void RaiseCellValueChanging(int rowHandle, GridColumn column, object value)
        {
            if (CellValueChanging != null)
                CellValueChanging(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        internal void RaiseCellValueChanged(int rowHandle, GridColumn column, object value)
        {
            if (CellValueChanged != null)
                CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        internal void RaiseRowUpdated(int rowHandle)
        {
            if (RowUpdated != null)
                RowUpdated(this, new RowObjectEventArgs(rowHandle, RowView(rowHandle)));
        }

        private DataRowView RowView(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                return Grid.Rows[rowHandle].DataBoundItem as DataRowView;
            DataView data = GridControl == null ? null : GridControl.DataView;
            return data != null && rowHandle >= 0 && rowHandle < data.Count ? data[rowHandle] : null;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Views.Grid;

    public partial class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
    }

    public partial class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    public partial class GridColumn : Component
    {
        private readonly AppearanceObject _appearanceHeader = new AppearanceObject();
        private readonly OptionsColumn _optionsColumn = new OptionsColumn();
        private readonly OptionsColumnFilter _optionsFilter = new OptionsColumnFilter();
        private int _visibleIndex = -1;

        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get { return _visibleIndex >= 0; } set { if (!value) _visibleIndex = -1; else if (_visibleIndex < 0) _visibleIndex = 0; } }
        public int VisibleIndex { get { return _visibleIndex; } set { _visibleIndex = value; } }
        public ColumnSortMode SortMode { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public AppearanceObject AppearanceHeader { get { return _appearanceHeader; } }
        public OptionsColumn OptionsColumn { get { return _optionsColumn; } }
        public OptionsColumnFilter OptionsFilter { get { return _optionsFilter; } }
        public GridView View { get; internal set; }
    }

    public class GridColumnCollection : System.Collections.ObjectModel.Collection<GridColumn>
    {
        private readonly GridView _view;

        public GridColumnCollection(GridView view) { _view = view; }

        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }

        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
        }

        internal IEnumerable<GridColumn> VisibleOrder()
        {
            return this.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex);
        }
    }
}
