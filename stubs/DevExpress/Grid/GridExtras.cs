// Stand-in for the control suite's grid (part 2): master-detail levels shown as tabs below the main rows, unbound and reference columns, image-combo cells, selection, grouping (group rows), popup menus and the embedded navigator.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.Utils
{
    public partial class AppearanceOptions
    {
        public bool UseBorderColor { get; set; }
    }

    public partial class AppearanceObject
    {
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }

    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { base.AddRange(nodes); }
    }

    public class NavigatorButton { public bool Visible { get; set; } = true; }

    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
    }

    /// <summary>The record navigator under the grid: shows "record {0} of {1}".</summary>
    public class GridEmbeddedNavigator
    {
        internal Label Label;
        private string _format = "Record {0} of {1}";
        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
        public string TextStringFormat { get { return _format; } set { _format = value; } }
        internal void Update(int position, int count)
        {
            if (Label != null)
                try { Label.Text = string.Format(_format ?? "", position, count); } catch (FormatException) { Label.Text = _format; }
        }
    }

    public partial class GridControl
    {
        private TabControl _details;
        private Label _navigator;

        public event ViewOperationEventHandler ViewRegistered;
        public event ViewFocusEventHandler FocusedViewChanged;
        public event KeyEventHandler EditorKeyDown;

        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public GridEmbeddedNavigator EmbeddedNavigator { get; } = new GridEmbeddedNavigator();
        public bool ShowOnlyPredefinedDetails { get; set; }

        private bool _useNavigator;
        public bool UseEmbeddedNavigator
        {
            get { return _useNavigator; }
            // Setting this back to false only stores the flag; the label stays docked and visible
            // in this stub, whereas the library hides its navigator. The navigator here is a text
            // label with no buttons, so the Buttons flags have nothing to show or hide.
            set
            {
                _useNavigator = value;
                if (value && _navigator == null)
                {
                    _navigator = new Label { Dock = DockStyle.Bottom, Height = 18 };
                    EmbeddedNavigator.Label = _navigator;
                    Controls.Add(_navigator);
                }
            }
        }

        /// <summary>The detail levels: one tab each under the main rows, each with its own rows grid.</summary>
        internal void BuildDetails()
        {
            // Details are read-only tabs docked under all the main rows. They are built once from
            // LevelTree, and only for GridView templates. The library instead opens each detail
            // view inside its expanded master row, where it can be edited.
            // ShowOnlyPredefinedDetails is stored but not read here.
            if (_details != null || LevelTree.Nodes.Count == 0)
                return;
            _details = new TabControl { Dock = DockStyle.Bottom, Height = 150 };
            foreach (GridLevelNode node in LevelTree.Nodes)
            {
                GridView view = node.LevelTemplate as GridView;
                if (view == null)
                    continue;
                TabPage page = new TabPage(string.IsNullOrEmpty(view.ViewCaption) ? view.Name : view.ViewCaption);
                view.GridControl = this;
                view.DetailGrid = new GridDataGridView(this, view) { ReadOnly = true };
                view.DetailGrid.Enter += (s, e) => RaiseFocusedViewChanged(view);
                page.Controls.Add(view.DetailGrid);
                _details.TabPages.Add(page);
                view.RefreshDetailColumns();
            }
            Controls.Add(_details);
            _details.SendToBack();
            if (_navigator != null)
                _navigator.SendToBack();
        }

        internal void RaiseViewRegistered(BaseView view)
        {
            if (ViewRegistered != null)
                ViewRegistered(this, new ViewOperationEventArgs(view));
        }

        internal void RaiseFocusedViewChanged(BaseView view)
        {
            if (FocusedViewChanged != null)
                FocusedViewChanged(this, new ViewFocusEventArgs(view));
        }

        internal void RaiseEditorKeyDown(KeyEventArgs e)
        {
            if (EditorKeyDown != null)
                EditorKeyDown(this, e);
        }

        internal void UpdateNavigator()
        {
            GridView view = MainView as GridView;
            if (view != null)
                EmbeddedNavigator.Update(view.FocusedRowHandle + 1, view.RowCount);
        }

        /// <summary>The text a cell of the row shows.</summary>
        public static string CellText(object row, GridColumn column)
        {
            object value = null;
            if (row != null && column.FieldName != null && !column.HasPath)
            {
                System.Data.DataRowView data = row as System.Data.DataRowView;
                PropertyInfo property = data == null ? row.GetType().GetProperty(column.FieldName) : null;
                value = data != null ? data[column.FieldName] : property == null ? null : property.GetValue(row, null);
            }
            value = CellValue(row, column, value);
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>The cell text of a column that is not a plain field: a reference path or an image-combo item.</summary>
        internal static object CellValue(object row, GridColumn column, object value)
        {
            if (row == null)
                return value;
            // Only a bare property path is taken from the expression: the brackets are removed and
            // the dots followed. Operators and functions that the library's expression engine
            // would evaluate are not supported in this stub.
            string path = !string.IsNullOrEmpty(column.UnboundExpression) ? column.UnboundExpression.Replace("[", "").Replace("]", "")
                : column.FieldName != null && column.FieldName.Contains(".") ? column.FieldName : null;
            if (path != null)
            {
                value = row;
                foreach (string part in path.Split('.'))
                {
                    if (value == null)
                        break;
                    PropertyInfo property = value.GetType().GetProperty(part);
                    value = property == null ? null : property.GetValue(value, null);
                }
            }
            RepositoryItemImageComboBox combo = column.ColumnEdit as RepositoryItemImageComboBox;
            if (combo != null && value != null)
            {
                // The cell shows only the matching item's Description, while the library's image
                // combo also draws the item's image.
                ImageComboBoxItem item = combo.Items.Find(i => i.Value != null && Convert.ToString(i.Value) == Convert.ToString(value));
                if (item != null)
                    value = item.Description;
            }
            return value;
        }
    }

    internal partial class GridDataGridView
    {
        private readonly GridView _detailView;

        /// <summary>The view whose rows this grid shows (a detail level's, else the main view).</summary>
        private GridView FocusedView { get { return _detailView ?? _owner.MainView as GridView; } }

        public GridDataGridView(GridControl owner, GridView detailView) : this(owner)
        {
            _detailView = detailView;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            GridColumn column = Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null)
                return;
            bool special = column.HasPath || column.ColumnEdit is RepositoryItemImageComboBox;
            if (!special)
                return;
            object value = GridControl.CellValue(Rows[e.RowIndex].DataBoundItem, column, e.Value);
            e.Value = value == null ? "" : value.ToString();
            e.FormattingApplied = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Right)
                return;
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (hit.RowIndex >= 0)
            {
                if (!Rows[hit.RowIndex].Selected)
                {
                    ClearSelection();
                    CurrentCell = Rows[hit.RowIndex].Cells[Math.Max(0, hit.ColumnIndex)];
                }
            }
            GridView view = FocusedView;
            if (view == null)
                return;
            DXPopupMenu menu = view.RaisePopupMenuShowing(hit.RowIndex >= 0 ? GridMenuType.Row : GridMenuType.Column, hit.RowIndex >= 0 ? view.Handle(hit.RowIndex) : int.MinValue);
            GridColumn column = hit.Type == DataGridViewHitTestType.ColumnHeader && _detailView == null ? Columns[hit.ColumnIndex].Tag as GridColumn : null;
            if (menu != null && column != null && view.OptionsCustomization.AllowGroup && column.OptionsColumn.AllowGroup != DefaultBoolean.False)
                menu.Items.Add(new DXMenuItem(column.GroupIndex < 0 ? "Group By This Column" : "UnGroup", (s, a) =>
                {
                    int index = column.GroupIndex;
                    foreach (GridColumn grouped in view.Columns)
                        if (index >= 0 && grouped.GroupIndex > index)
                            grouped.GroupIndex--;
                    column.GroupIndex = index < 0 ? view.GroupCount : -1;
                    _owner.RefreshColumns();
                }));
            if (menu != null && menu.Items.Count > 0)
                menu.Show(this, e.Location);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _owner.RaiseEditorKeyDown(e);
            base.OnKeyDown(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            _owner.UpdateNavigator();
        }

        /// <summary>A group row shows its column caption and value across the row, indented by its level.</summary>
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            GroupedRow group = FocusedView == null ? null : FocusedView.GroupRowAt(e.RowIndex);
            if (group == null)
                return;
            bool selected = Rows[e.RowIndex].Selected || (CurrentCell != null && CurrentCell.RowIndex == e.RowIndex);
            Rectangle bounds = new Rectangle(e.RowBounds.X, e.RowBounds.Y, e.RowBounds.Width, e.RowBounds.Height - 1);
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, bounds);
            bounds.X += 4 + 16 * group.Level;
            TextRenderer.DrawText(e.Graphics, group.Text, Font, bounds, selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; private set; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] items) { foreach (GridColumnSortInfo i in items) { i.Column.SortOrder = i.SortOrder; Add(i); } }
    }

    public partial class OptionsColumn
    {
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool AllowShowHide { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
    }

    public partial class GridColumn
    {
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public RepositoryItem ColumnEdit { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public int GroupIndex { get; set; } = -1;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public int MinWidth { get; set; }

        /// <summary>True when the cell shows an unbound expression or a reference path (a dotted field name), not a plain field.</summary>
        internal bool HasPath { get { return !string.IsNullOrEmpty(UnboundExpression) || (FieldName != null && FieldName.Contains(".")); } }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    using DevExpress.XtraGrid.Views.Grid;

    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view, GridMenuType type) { View = view; MenuType = type; }
        public GridView View { get; private set; }
        public GridMenuType MenuType { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public int RowHandle { get; set; } = -1;
        public bool InRow { get { return RowHandle >= 0; } }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
    public delegate void ViewFocusEventHandler(object sender, ViewFocusEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }

    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }

    public class ViewFocusEventArgs : EventArgs
    {
        public ViewFocusEventArgs(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }

    public abstract partial class BaseView
    {
        /// <summary>
        /// Empty in this stub, so nothing is written to or read from the registry, whereas the
        /// library saves and restores the view's layout there.
        /// </summary>
        public virtual void SaveLayoutToRegistry(string path) { }
        public virtual void RestoreLayoutFromRegistry(string path) { }
        public string ViewCaption { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridMenuType { User, Summary, Column, Group, Row }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckAllDetails, CheckDefaultDetail }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridViewMenu menu, GridHitInfo hitInfo) { Menu = menu; HitInfo = hitInfo; }
        public GridViewMenu Menu { get; private set; }
        public GridHitInfo HitInfo { get; private set; }
        public GridMenuType MenuType { get { return Menu.MenuType; } }
        public bool Allow { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool AllowExpandEmptyDetails { get; set; }
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsPrint { public bool PrintDetails { get; set; } }

    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    /// <summary>A row shown while the view is grouped: its row handle (negative for a group row), level and group text.</summary>
    internal class GroupedRow
    {
        public int Handle;
        public int Level;
        public string Text;
    }

    public partial class GridView
    {
        internal DataGridView DetailGrid;
        private object _detailSource;
        private List<GroupedRow> _shown;
        private int _groupRows;

        public event EventHandler StartSorting;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowEventHandler FocusedRowLoaded;

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public string ActiveFilterString { get; set; }

        public int GroupCount { get { return Columns.Count(c => c.GroupIndex >= 0); } }

        public void ClearGrouping()
        {
            foreach (GridColumn column in Columns)
                column.GroupIndex = -1;
            if (GridControl != null)
                GridControl.RefreshColumns();
        }

        /// <summary>A group row's level is its column's group index; data rows are one level below the last group.</summary>
        public int GetRowLevel(int rowHandle)
        {
            int index = Index(rowHandle);
            return _shown == null || index < 0 ? 0 : _shown[index].Level;
        }

        /// <summary>The handle of the row shown at the grid index: data rows count from 0, group rows from -1 down.</summary>
        internal int Handle(int index) { return _shown == null || index < 0 || index >= _shown.Count ? index : _shown[index].Handle; }
        internal int Index(int rowHandle) { return _shown == null ? rowHandle : _shown.FindIndex(r => r.Handle == rowHandle); }
        internal int GroupRowCount { get { return _shown == null ? 0 : _groupRows; } }
        internal GroupedRow GroupRowAt(int index) { return _shown != null && index >= 0 && index < _shown.Count && _shown[index].Handle < 0 ? _shown[index] : null; }

        /// <summary>
        /// Shows the rows grouped by the columns that have a group index: ordered by the grouped
        /// columns ahead of the source's own order, with a group row above each new value of each
        /// level (a group row keeps its first row as its row). Without grouping the grid is bound.
        /// </summary>
        internal void ShowGroups(object dataSource)
        {
            GridColumn[] groups = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToArray();
            DataGridView grid = GridControl.Grid;
            _shown = null;
            if (groups.Length == 0)
            {
                if (grid.DataSource != dataSource)
                    grid.DataSource = dataSource;
                return;
            }
            System.Collections.IList rows = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource as System.Collections.IList;
            grid.DataSource = null;
            grid.Rows.Clear();
            foreach (DataGridViewColumn column in grid.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            _shown = new List<GroupedRow>();
            _groupRows = 0;
            if (rows == null)
                return;
            // Groups are ordered by cell text compared as strings, so numeric values sort as "10"
            // before "9". The library sorts group rows by the column's values by default.
            IOrderedEnumerable<object> ordered = rows.Cast<object>().OrderBy(r => GridControl.CellText(r, groups[0]));
            foreach (GridColumn column in groups.Skip(1))
                ordered = ordered.ThenBy(r => GridControl.CellText(r, column));
            string[] last = null;
            foreach (object row in ordered)
            {
                string[] values = groups.Select(c => GridControl.CellText(row, c)).ToArray();
                int level = 0;
                while (last != null && level < groups.Length && values[level] == last[level])
                    level++;
                // Every group row is followed at once by its data rows and cannot be collapsed in
                // this stub, whereas the library's group rows can be collapsed and expanded.
                for (; level < groups.Length; level++)
                    AddShown(grid, row, new object[0], new GroupedRow { Handle = -++_groupRows, Level = level, Text = groups[level].Caption + ": " + values[level] });
                AddShown(grid, row, grid.Columns.Cast<DataGridViewColumn>().Select(c => (object)GridControl.CellText(row, (GridColumn)c.Tag)).ToArray(),
                    new GroupedRow { Handle = _shown.Count - _groupRows, Level = groups.Length });
                last = values;
            }
        }

        private void AddShown(DataGridView grid, object row, object[] values, GroupedRow shown)
        {
            _shown.Add(shown);
            DataGridViewRow gridRow = new DataGridViewRow { Tag = row };
            gridRow.CreateCells(grid, values);
            grid.Rows.Add(gridRow);
        }

        public int[] GetSelectedRows()
        {
            if (Grid == null)
                return new int[0];
            int[] rows = Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                .Union(Grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)).Distinct().OrderBy(i => i).Select(Handle).ToArray();
            return rows.Length == 0 && FocusedRowHandle >= 0 ? new[] { FocusedRowHandle } : rows;
        }

        public void SelectRow(int rowHandle)
        {
            int index = Index(rowHandle);
            if (Grid != null && index >= 0 && index < Grid.Rows.Count)
                Grid.Rows[index].Selected = true;
        }

        public void ClearSelection() { if (Grid != null) Grid.ClearSelection(); }

        /// <summary>Moves the focus to the row (and selects it); a shown grid too small to show a whole row keeps its focus (Mono's grid fails to scroll it).</summary>
        public void FocusRow(int rowHandle)
        {
            int index = Index(rowHandle);
            if (Grid != null && index >= 0 && index < Grid.Rows.Count && Grid.Columns.Count > 0 && !(Grid.Visible && Grid.DisplayedRowCount(false) == 0))
            {
                int column = Grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index;
                Grid.CurrentCell = Grid.Rows[index].Cells[column];
                Grid.Rows[index].Selected = true;
            }
        }

        /// <summary>The data of a detail level (the rows of the focused master row).</summary>
        public object DetailDataSource
        {
            get { return _detailSource; }
            set
            {
                _detailSource = value;
                if (DetailGrid == null)
                    return;
                // The detail rows are filled as they are shown (unbound), each keeping its object.
                DetailGrid.Rows.Clear();
                System.Collections.IList rows = value is IListSource ? ((IListSource)value).GetList() : value as System.Collections.IList;
                if (rows == null)
                    return;
                foreach (object item in rows)
                {
                    int index = DetailGrid.Rows.Add(DetailGrid.Columns.Cast<DataGridViewColumn>().Select(c => (object)GridControl.CellText(item, (GridColumn)c.Tag)).ToArray());
                    DetailGrid.Rows[index].Tag = item;
                }
            }
        }

        internal void RefreshDetailColumns()
        {
            DetailGrid.Columns.Clear();
            foreach (GridColumn column in Columns.VisibleOrder())
                DetailGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = column.Name, HeaderText = column.Caption, Tag = column });
        }

        protected void RaiseStartSorting() { if (StartSorting != null) StartSorting(this, EventArgs.Empty); }

        internal void RaiseFocusedRowLoaded(int rowHandle)
        {
            if (FocusedRowLoaded != null)
                FocusedRowLoaded(this, new RowEventArgs(rowHandle));
        }

        internal DXPopupMenu RaisePopupMenuShowing(GridMenuType type, int rowHandle)
        {
            GridViewMenu menu = new GridViewMenu(this, type);
            PopupMenuShowingEventArgs e = new PopupMenuShowingEventArgs(menu, new GridHitInfo { RowHandle = rowHandle });
            OnPopupMenuShowing(e);
            return e.Allow ? menu : null;
        }

        protected virtual void OnPopupMenuShowing(PopupMenuShowingEventArgs e)
        {
            if (PopupMenuShowing != null)
                PopupMenuShowing(this, e);
        }
    }
}
