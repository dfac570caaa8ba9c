/*
 * Shows the label objects of one print job in a read-only, multi-select DevExpress grid fed by XPO
 * server-mode collections. LabelGrid builds the columns, keeps the grid layout in the registry
 * under a path fixed at construction, and reloads data through Load. Details picks the job, asks a
 * handler for an optional search filter, and forwards each focused object to its LabelRowChanged
 * subscribers.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Columns;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;
using Label = Seagull.DataViewer.DataAccess.Label;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// The printed objects of a print job's labels (page, label, template, object, value) in a
    /// reprint grid: its row menu reprints the selected labels.
    /// </summary>
    class LabelGrid : UserControl
    {
        protected readonly SGridControl m_grid = new SGridControl { Dock = DockStyle.Fill };
        protected readonly ReprintGridView m_view = new ReprintGridView();
        private readonly string _registryPath;

        public LabelGrid(string registryPath)
        {
            _registryPath = registryPath;
            m_grid.MainView = m_view;
            m_view.Name = "labelObjectsView";
            m_view.OptionsSelection.MultiSelect = true;
            // VisibleIndex reads Columns.Count before each Add, so the six columns get indexes 0
            // to 5 in array order, and AllowEdit false keeps every cell read-only.
            foreach (string field in new[] { "PrintedPageNumber", "JobLabelNumber", "TemplateName", "ObjectName", "ObjectType", "Value" })
                m_view.Columns.Add(new GridColumn { Name = field, FieldName = field, Caption = Caption(field), VisibleIndex = m_view.Columns.Count, OptionsColumn = { AllowEdit = false } });
            // The focused row goes to the overridable hook as a LabelObject, or as null when the
            // row is not one.
            m_view.FocusedRowChanged += (s, e) => OnObjectChanged(FocusedObject);
            Controls.Add(m_grid);
        }

        /// <summary>
        /// Fields without a case keep their own name as caption, so "PrintedPageNumber" shows as
        /// "Page" while "Value" stays "Value".
        /// </summary>
        private static string Caption(string field)
        {
            switch (field)
            {
                case "PrintedPageNumber": return "Page";
                case "JobLabelNumber": return "Label";
                case "TemplateName": return "Template";
                case "ObjectName": return "Object";
                case "ObjectType": return "Type";
                default: return field;
            }
        }

        public bool SearchMode { get; set; }
        public LabelObject FocusedObject { get { return m_view.GetRow(m_view.FocusedRowHandle) as LabelObject; } }

        protected virtual void OnObjectChanged(LabelObject labelObject) { }

        /// <summary>Shows the job's objects, narrowed by the extra criteria ("" for all).</summary>
        protected void Load(int printJobID, string extra)
        {
            // Without a connection the method returns early and the previous data source stays in
            // place.
            if (!XpoDatabaseConnection.Instance.IsConnected)
                return;
            // Parentheses keep an Or inside the extra criteria under the job filter: job 42 with
            // "[Value] Like 'A%'" gives "[PrintJobID] = 42 And ([Value] Like 'A%')".
            string criteria = "[PrintJobID] = " + printJobID + (string.IsNullOrEmpty(extra) ? "" : " And (" + extra + ")");
            XPServerCollectionSource source = XpoCollectionUtility.CreateServerCollection(typeof(LabelObject), CriteriaOperator.Parse(criteria));
            source.Sorting = "JobLabelNumber";
            m_view.ResetLabelBacks();
            // The label collection is filtered by job only, never by the extra criteria.
            m_view.LabelDetailSource = XpoCollectionUtility.CreateServerCollection(typeof(Label), CriteriaOperator.Parse("[PrintJobID] = " + printJobID));
            m_grid.DataSource = source;
            if (m_view.RowCount > 0)
                m_view.FocusRow(0);
        }

        public void Clear()
        {
            m_grid.DataSource = null;
        }

        /// <summary>Focuses the first object of the label.</summary>
        public void SetLabel(Label label)
        {
            if (label == null)
                return;
            // Loop indexes serve as row handles. The first object with a matching PrintedLabelID
            // wins, and selection is left alone when that row already has focus; a null label or
            // no match changes nothing.
            for (int i = 0; i < m_view.DataRowCount; i++)
            {
                LabelObject row = m_view.GetRow(i) as LabelObject;
                if (row != null && row.PrintedLabelID == label.PrintedLabelID)
                {
                    if (m_view.FocusedRowHandle != i)
                    {
                        m_view.ClearSelection();
                        m_view.FocusRow(i);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Registry errors are swallowed, so saving or restoring the layout never throws.
        /// </summary>
        public void SaveState() { try { m_view.SaveLayoutToRegistry(_registryPath); } catch { } }
        public void LoadState() { try { m_view.RestoreLayoutFromRegistry(_registryPath); } catch { } }
    }

    /// <summary>The details pane of the print jobs view: the objects of the selected job's labels.</summary>
    class Details : LabelGrid
    {
        public static string GeneratingText { get { return Seagull.BtSystem.BtStringResources.BtStrings.IDS_GENERATING; } }

        /// <summary>
        /// Layout is kept under a "Details" subkey of the plugin's registry path.
        /// </summary>
        public Details(ViewerPlugin plugin) : base(ViewerPlugin.RegistryPath + @"\Details") { }

        internal event DelegateLabelObject LabelRowChanged;
        internal event DelegateCriteriaFromLong QueryLabelDataCriteria;

        public void Populate(DxPrintJobInfo job)
        {
            if (job == null)
            {
                Clear();
                return;
            }
            // The search filter is requested only in SearchMode with a handler attached; otherwise
            // the empty extra shows every object of the job, and a null job clears the grid
            // instead.
            Load(job.PrintJobID, SearchMode && QueryLabelDataCriteria != null ? QueryLabelDataCriteria(job.PrintJobID) : string.Empty);
        }

        public void ClearSync()
        {
            // Clear changes the grid, so when called off the control's thread it runs there
            // through a blocking Invoke.
            if (InvokeRequired)
                Invoke(new MethodInvoker(Clear));
            else
                Clear();
        }

        protected override void OnObjectChanged(LabelObject labelObject)
        {
            // Null objects are never forwarded, and the event fires only when someone has
            // subscribed.
            if (labelObject != null && LabelRowChanged != null)
                LabelRowChanged(labelObject);
        }
    }
}
