// Stand-in for the control suite's data grid control: a DataGridView bound to the data source, showing the main view's columns.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public partial class GridControl : UserControl, ISupportInitialize
    {
        internal readonly GridDataGridView Grid;
        private readonly RepositoryItemCollection _repositoryItems = new RepositoryItemCollection();
        private readonly ViewCollection _views = new ViewCollection();
        private object _dataSource;
        private BaseView _mainView;

        public GridControl()
        {
            Grid = new GridDataGridView(this);
            Grid.AllowUserToDeleteRows = false;
            Controls.Add(Grid);
        }

        public event KeyEventHandler ProcessGridKey;

        public RepositoryItemCollection RepositoryItems { get { return _repositoryItems; } }
        public ViewCollection ViewCollection { get { return _views; } }

        public BaseView MainView
        {
            get { return _mainView; }
            set { _mainView = value; if (value != null) value.GridControl = this; }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Grid.DataSource = value; RefreshColumns(); }
        }

        public void BeginInit() { }
        public void EndInit() { RefreshColumns(); }

        internal DataView DataView { get { return _dataSource as DataView; } }

        internal bool RaiseProcessGridKey(Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            if (ProcessGridKey != null)
                ProcessGridKey(this, e);
            return e.Handled;
        }

        /// <summary>
        /// Rebuilds the grid columns from the main view: visible columns in their visible order,
        /// a check box for boolean fields, the view's sort applied to a bound data view, and the rows
        /// grouped by the view's grouped columns.
        /// </summary>
        internal void RefreshColumns()
        {
            GridView view = _mainView as GridView;
            if (view == null)
                return;
            BuildDetails();
            Grid.Columns.Clear();
            DataView data = DataView;
            foreach (GridColumn column in view.Columns.VisibleOrder())
            {
                bool isBool = data != null && data.Table.Columns.Contains(column.FieldName)
                    && data.Table.Columns[column.FieldName].DataType == typeof(bool);
                // Check box columns appear here only for bool columns of a DataView source; the
                // DevExpress grid picks a check editor for boolean fields of any source.
                DataGridViewColumn gridColumn = isBool ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                gridColumn.Name = column.Name;
                gridColumn.DataPropertyName = column.HasPath ? "" : column.FieldName;
                gridColumn.HeaderText = column.Caption;
                gridColumn.ReadOnly = column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowEdit;
                gridColumn.Tag = column;
                if (column.Width > 0)
                    gridColumn.FillWeight = column.Width;
                Grid.Columns.Add(gridColumn);
            }
            if (data != null)
            {
                foreach (GridColumn column in view.Columns)
                    if (column.SortOrder != DevExpress.Data.ColumnSortOrder.None && data.Table.Columns.Contains(column.FieldName))
                    {
                        // Only the first sorted column found is applied, and only to a DataView;
                        // the DevExpress grid sorts by all sorted columns of any source.
                        data.Sort = column.FieldName + (column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? " DESC" : "");
                        break;
                    }
            }
            view.ShowGroups(_dataSource);
        }
    }

    public class ViewCollection : System.Collections.ObjectModel.Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (BaseView v in views) Add(v); }
    }

    /// <summary>The grid's DataGridView: hands keys to the owner first and reports cell edits to the view.</summary>
    internal partial class GridDataGridView : DataGridView
    {
        private readonly GridControl _owner;
        private bool _rowChanged;

        /// <summary>Fills its parent and shows the view's own columns only, with no new-row or header column.</summary>
        public GridDataGridView(GridControl owner)
        {
            _owner = owner;
            Dock = DockStyle.Fill;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = System.Drawing.SystemColors.Window;
        }

        private GridView View { get { return _owner.MainView as GridView; } }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (_owner.RaiseProcessGridKey(keyData))
                return true;
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            e.Control.TextChanged -= EditingControl_TextChanged;
            e.Control.TextChanged += EditingControl_TextChanged;
        }

        private void EditingControl_TextChanged(object sender, EventArgs e)
        {
            if (View != null && CurrentCell != null && IsCurrentCellInEditMode)
                View.RaiseCellValueChanging(CurrentCell.RowIndex, (GridColumn)Columns[CurrentCell.ColumnIndex].Tag, ((Control)sender).Text);
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            // A check box is committed as soon as it is clicked.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                foreach (RepositoryItem item in _owner.RepositoryItems)
                    if (item is RepositoryItemCheckEdit)
                        ((RepositoryItemCheckEdit)item).OnCheckedChanged();
                if (IsCurrentCellInEditMode)
                    EndEdit();
            }
        }

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            base.OnCellValidated(e);
            // The grid writes the editor's value into the row right after validating it, and ends the edit.
            if (FocusedView != null)
                FocusedView.PostingEditor = true;
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            if (FocusedView != null)
                FocusedView.PostingEditor = false;
            base.OnCellEndEdit(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (View != null && e.RowIndex >= 0 && e.ColumnIndex >= 0 && !View.SettingValue)
            {
                _rowChanged = true;
                View.RaiseCellValueChanged(e.RowIndex, (GridColumn)Columns[e.ColumnIndex].Tag, Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            GridView view = FocusedView;
            if (view != null)
                view.RaiseFocusedRowChanged();
        }

        protected override void OnRowValidated(DataGridViewCellEventArgs e)
        {
            base.OnRowValidated(e);
            if (_rowChanged && View != null)
            {
                _rowChanged = false;
                View.RaiseRowUpdated(e.RowIndex);
            }
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private readonly DevExpress.LookAndFeel.UserLookAndFeel _lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel();
        public string Name { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return _lookAndFeel; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public event EventHandler CheckedChanged;

        internal void OnCheckedChanged() { if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty); }
    }

    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) Add(i); }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A panel shown as the drop-down of a popup container editor.</summary>
    public class PopupContainerControl : Panel
    {
        public PopupContainerEdit OwnerEdit { get; set; }
    }

    public class PopupContainerEdit : TextBox
    {
        public PopupContainerControl PopupControl { get; set; }
        /// <summary>
        /// This only hides the panel; this stub editor is a plain TextBox with no drop-down window,
        /// unlike the DevExpress PopupContainerEdit.
        /// </summary>
        public void ClosePopup() { if (PopupControl != null) PopupControl.Visible = false; }
    }
}
