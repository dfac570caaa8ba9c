/*
 * Shows, as a read-only grid, the rows of one persistent class that a subclass picks with a
 * criteria string. The constructor adds one non-editable column per field name. Populate loads an
 * XPCollection through the shared connection and binds it, and Clear unbinds it. The grid layout
 * is saved to and restored from the registry path given.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    /// <summary>A details pane: a read-only grid of the rows of one persistent class that belong to the selected row.</summary>
    public class DetailGrid : UserControl
    {
        protected readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };
        protected readonly GridView m_view = new GridView();
        private readonly Type _objectType;
        private readonly string _registryPath;

        public DetailGrid(Type objectType, string registryPath, params string[] fields)
        {
            _objectType = objectType;
            _registryPath = registryPath;
            m_grid.MainView = m_view;
            foreach (string field in fields)
                m_view.Columns.Add(new GridColumn { Name = field, FieldName = field, Caption = field, VisibleIndex = m_view.Columns.Count, OptionsColumn = { AllowEdit = false } });
            Controls.Add(m_grid);
        }

        public int RowCount { get { XPCollection rows = m_grid.DataSource as XPCollection; return rows == null ? 0 : rows.Count; } }
        /// <summary>
        /// Before Populate or after Clear, DataSource is null and this cast throws, while RowCount
        /// gives 0.
        /// </summary>
        public object GetRow(int index) { return ((XPCollection)m_grid.DataSource)[index]; }

        public void Clear() { m_grid.DataSource = null; }

        protected void Populate(string criteria, string sortField)
        {
            // Without a connection the grid stays bound to whatever it showed before.
            if (!XpoDatabaseConnection.Instance.IsConnected)
                return;
            XPCollection rows = new XPCollection(XpoDatabaseConnection.Instance.Session, _objectType, CriteriaOperator.Parse(criteria)) { Sorting = sortField };
            rows.Load();
            m_grid.DataSource = rows;
        }

        public void SaveState() { try { m_view.SaveLayoutToRegistry(_registryPath); } catch { } }
        public void LoadState() { try { m_view.RestoreLayoutFromRegistry(_registryPath); } catch { } }
    }
}
