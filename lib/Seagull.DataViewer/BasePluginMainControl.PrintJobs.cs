using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The part of the main pane that a designed plug-in control (the print jobs view) builds
    /// on: its grid, filter panel, title and time span items, the populator that loads the grid
    /// with the filter the control builds, and the focused print job.
    /// </summary>
    public partial class BasePluginMainControl
    {
        protected IViewerPlugin _plugin;
        protected GridPopulatorEngine _populatorEngine;
        protected CustomFilterManager _filterManager;
        protected GridControl _mainGrid;
        protected GridView _filteredView;
        protected BarStaticItem _titleItem;
        protected BarStaticItem _timeSpanLabel;
        protected BarEditItem _timeSpanEdit;
        protected SFilterControl _filter;
        protected ImageComboPreQuery _imageComboHelper;
        protected int _previousFilterType;
        protected bool _filterFocused;
        protected bool _sortingGrid;
        protected string _filterString = string.Empty;
        protected DxPrintJobInfo m_currentPrintJob;

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        protected virtual string RegistryPath { get { return _registryPath; } }
        protected virtual int CurrentFilterType { get { return 0; } }
        protected string RegistryPathLastGrid { get { return RegistryPath + @"\LastGrid"; } }
        protected string RegistryPathLastCustomGrid { get { return RegistryPath + @"\LastCustomGrid"; } }
        protected bool FilterControlConnectedToView { get; set; }

        /// <summary>Builds the filter of the current view into the filter string; true when it changed.</summary>
        public virtual bool UpdateFiltering() { return false; }
        public virtual void OnPostAsyncLoadData() { }
        public virtual void NonResourceManagerLocalize() { }
        protected virtual void PostUpdateFilter() { }
        protected virtual Type GetMainDataType() { return _objectType; }
        protected virtual bool FilterIsNone(int filter) { return filter == 0; }
        protected virtual bool FilterIsCustom(int filter) { return false; }
        protected virtual void LocalizeControls(CultureInfo culture) { }
        protected virtual string CreateFilterString() { return string.Empty; }

        internal Type MainDataType { get { return GetMainDataType(); } }
        internal string FilterString { get { return _filterString; } }
        internal BaseView MainView { get { return _mainGrid == null ? null : _mainGrid.MainView; } }
        internal void PostUpdateFilterInternal() { PostUpdateFilter(); _previousFilterType = CurrentFilterType; }
        internal void UpdateTitleInternal() { UpdateTitle(); }

        /// <summary>Fills the image combo items (job states, severities) before the first query.</summary>
        internal void PreQuery()
        {
            if (_imageComboHelper != null)
                _imageComboHelper.PopulateSync();
        }

        /// <summary>Binds the main grid to the rows, sorted as the view's sorted column says.</summary>
        internal void BindMainGrid(XPServerCollectionSource source)
        {
            GridView view = _mainGrid.MainView as GridView;
            if (view != null)
                foreach (GridColumn column in view.Columns)
                    if (column.SortOrder != DevExpress.Data.ColumnSortOrder.None && column.FieldName != null && !column.FieldName.Contains("."))
                    {
                        source.Sorting = column.FieldName + (column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? " DESC" : "");
                        break;
                    }
            _mainGrid.DataSource = source;
            if (view != null && view.RowCount > 0)
                view.FocusRow(0);
        }

        public void Localize(CultureInfo culture)
        {
            LocalizeControls(culture);
        }

        protected void OnFilterEnter(object sender, EventArgs e) { _filterFocused = true; }
        protected void OnFilterLeave(object sender, EventArgs e) { _filterFocused = false; }
        protected void OnGridStartSorting(object sender, EventArgs e) { _sortingGrid = true; }

        /// <summary>Takes the print job of the row as the focused one; false without a view.</summary>
        protected bool GetFocusedPrintJob(SGridView view, int rowHandle)
        {
            if (view == null)
                return false;
            object row = view.GetRow(rowHandle);
            System.Reflection.PropertyInfo id = row == null ? null : row.GetType().GetProperty("PrintJobID");
            m_currentPrintJob = id == null ? null : new DxPrintJobInfo(Convert.ToInt32(id.GetValue(row, null)), row);
            return true;
        }

        /// <summary>Shows the current filter's name as the title.</summary>
        protected void UpdateTitle()
        {
            if (_titleItem != null && _plugin != null)
                _titleItem.Caption = _plugin.CurrentFilterName;
        }

        /// <summary>Loads the grid again for a new connection.</summary>
        protected virtual void OnConnectionChanged()
        {
            if (_populatorEngine != null && XpoDatabaseConnection.Instance.IsConnected && _mainGrid != null && _mainGrid.DataSource != null)
                _populatorEngine.Execute();
        }

        /// <summary>Unbinds the grid before the connection goes.</summary>
        protected virtual void OnBeforeDisconnect()
        {
            if (_mainGrid != null)
                _mainGrid.DataSource = null;
            m_currentPrintJob = null;
        }

        protected void AllowCustomFilterControls(bool allow)
        {
            if (_filter != null)
                _filter.Enabled = allow;
        }

        /// <summary>The filter panel is shown for the custom view only.</summary>
        protected void ConfigureCustomFiltering(bool custom)
        {
            if (_filterManager != null)
                _filterManager.PanelVisible = custom;
            AllowCustomFilterControls(custom);
        }
    }
}
