/*
 * Shows the rows of one persistent class in a grid and reloads them on demand. PopulateGrid takes
 * its criteria from one of two places: the text typed in the custom panel, or the subclass's
 * filter combined with the plug-in's time span. It then loads an XPCollection sorted by SortField
 * and binds it. Focus changes go to OnFocusedRowChanged, and the Apply button goes back through
 * PopulateGrid. The grid layout is kept under the given registry key, and ExportText turns the
 * visible columns into tab-separated text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The main pane of a plug-in: a grid of one persistent class, loaded with the criteria of the
    /// current filter and time span, and a filter panel where a custom criteria is typed and applied.
    /// </summary>
    public partial class BasePluginMainControl : UserControl
    {
        protected readonly GridControl m_rowsGrid = new GridControl { Dock = DockStyle.Fill };
        protected readonly GridView m_rowsView = new GridView();
        protected readonly Panel m_customPanel = new Panel { Dock = DockStyle.Top, Height = 30, Visible = false };
        protected readonly TextBox m_customText = new TextBox { Location = new Point(4, 4), Width = 400, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        protected readonly Button m_customApply = new Button { Text = "Apply", Width = 80, Anchor = AnchorStyles.Top | AnchorStyles.Right };
        /// <summary>
        /// The persistent class that PopulateGrid queries; it is also what GetMainDataType returns
        /// to the other part of this class.
        /// </summary>
        private readonly Type _objectType;
        private readonly string _registryPath;

        public event EventHandler AfterPopulate;

        protected BasePluginMainControl() { }

        /// <summary>
        /// Each field name becomes one column whose name, field name and caption all equal that
        /// name, in the given order: fields "A", "B" get VisibleIndex 0 and 1.
        /// </summary>
        protected BasePluginMainControl(IViewerPlugin plugin, Type objectType, string registryPath, string timeField, params string[] fields)
        {
            _plugin = plugin;
            _objectType = objectType;
            _registryPath = registryPath;
            TimeField = timeField;
            m_rowsGrid.MainView = m_rowsView;
            foreach (string field in fields)
                m_rowsView.Columns.Add(new GridColumn { Name = field, FieldName = field, Caption = field, VisibleIndex = m_rowsView.Columns.Count });
            m_rowsView.FocusedRowChanged += (s, e) => OnFocusedRowChanged(FocusedRow);
            // Apply sits 84 pixels from the panel's right edge; the Resize handler keeps that
            // offset and keeps the text box 96 pixels short of the edge, so the two do not
            // overlap.
            m_customApply.Location = new Point(m_customPanel.Width - 84, 3);
            m_customApply.Click += (s, e) => PopulateGrid();
            m_customPanel.Controls.Add(m_customText);
            m_customPanel.Controls.Add(m_customApply);
            m_customPanel.Resize += (s, e) => { m_customApply.Left = m_customPanel.Width - 84; m_customText.Width = m_customPanel.Width - 96; };
            // The panel is added after the fill grid, so WinForms docks it first along the top and
            // the grid takes the remaining space.
            Controls.Add(m_rowsGrid);
            Controls.Add(m_customPanel);
        }

        public IViewerPlugin Plugin { get { return _plugin; } }
        public string TimeField { get; private set; }

        /// <summary>The custom criteria typed in the filter panel.</summary>
        public string CustomFilter { get { return m_customText.Text; } set { m_customText.Text = value; } }

        /// <summary>
        /// Zero when nothing is bound yet or when the data source is not an XPCollection.
        /// </summary>
        public int RowCount { get { XPCollection rows = m_rowsGrid.DataSource as XPCollection; return rows == null ? 0 : rows.Count; } }
        /// <summary>
        /// Needs a loaded XPCollection as data source and an index below RowCount.
        /// </summary>
        public object GetRow(int index) { return ((XPCollection)m_rowsGrid.DataSource)[index]; }
        public object FocusedRow { get { return m_rowsView.GetRow(m_rowsView.FocusedRowHandle); } }

        /// <summary>The criteria of the current filter (without the time span); "" for all rows.</summary>
        protected virtual string GetFilterString() { return string.Empty; }
        /// <summary>True when the current filter is the custom one (criteria from the filter panel).</summary>
        protected virtual bool IsCustomFilter { get { return false; } }
        /// <summary>The field the rows are sorted by (grouping filters sort by their field).</summary>
        protected virtual string SortField { get { return TimeField + " DESC"; } }

        protected virtual void OnFocusedRowChanged(object row) { }

        public void PopulateGrid()
        {
            // Panel visibility follows the filter even when the load below is skipped for lack of
            // a connection.
            m_customPanel.Visible = IsCustomFilter;
            // Custom text is used as typed, with no time span. Otherwise the filter's criteria and
            // the time-span criteria on TimeField (for example Today) are combined by
            // ViewerPluginHelper.And.
            string criteria = IsCustomFilter ? m_customText.Text
                : ViewerPluginHelper.And(GetFilterString(), ViewerPluginHelper.CreateFilterString(Plugin.CurrentTimeSpan, TimeField));
            XpoDatabaseConnection connection = XpoDatabaseConnection.Instance;
            // Without a connection nothing is loaded and the grid keeps the rows it had.
            if (!connection.IsConnected)
                return;
            // By default SortField puts the newest first; for a time field EventTimeUTC it is
            // "EventTimeUTC DESC".
            XPCollection rows = new XPCollection(connection.Session, _objectType, CriteriaOperator.Parse(criteria)) { Sorting = SortField };
            try
            {
                rows.Load();
            }
            catch (Exception ex)
            {
                // A failed load shows the error with the plug-in name as caption and leaves the
                // previously bound rows in place; AfterPopulate does not fire.
                MessageBox.Show(this, ex.Message, Plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_rowsGrid.DataSource = rows;
            // Panel names, the focused-row handler and AfterPopulate run only after the new rows
            // are bound, so they see the fresh data.
            Plugin.UpdatePanelNames();
            OnFocusedRowChanged(FocusedRow);
            if (AfterPopulate != null)
                AfterPopulate(this, EventArgs.Empty);
        }

        public void RefreshGrid()
        {
            PopulateGrid();
        }

        public void SaveState()
        {
            // Errors while saving or restoring the layout are swallowed, and the grid keeps
            // whatever layout it has.
            try { m_rowsView.SaveLayoutToRegistry(_registryPath); } catch { }
        }

        public void LoadState()
        {
            try { m_rowsView.RestoreLayoutFromRegistry(_registryPath); } catch { }
        }

        /// <summary>The rows shown, tab separated, with a header line.</summary>
        public string ExportText()
        {
            // Exports the designed grid's view when the subclass set one, and the rows view
            // otherwise. Hidden columns (VisibleIndex -1) are dropped and the rest are ordered by
            // position: B at 0, A at 1 and C hidden give the header "B\tA".
            GridView view = (_mainGrid == null ? null : _mainGrid.MainView as GridView) ?? m_rowsView;
            GridColumn[] columns = view.Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToArray();
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", columns.Select(c => c.Caption)));
            for (int i = 0; i < view.RowCount; i++)
                text.AppendLine(string.Join("\t", columns.Select(c => GridControl.CellText(view.GetRow(i), c))));
            return text.ToString();
        }
    }
}
