/*
 * Grid view for the print job viewer that decides which rows can be reprinted, adds a reprint item
 * to the row context menu and hands the selected rows to a ReprintJob. The row type is read once
 * from the grid's XPO data source and picks one of three paths. LabelObject rows reprint
 * individual labels, PrintJobSummary rows reprint whole jobs from the summary, and PrintJob rows
 * reprint whole jobs from the details. In label views the selection is first widened to include
 * the duplex front or back of each selected label. That step uses the duplex type, blank-page
 * flag, label detail source and async flag supplied through the internal properties. Exceptions in
 * reprinting and in building the menu are discarded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Xpo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Menu;
using Seagull.XpoDataAccess;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Properties;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Label = Seagull.DataViewer.DataAccess.Label;

namespace Seagull.DataViewer.BarTender
{
    public class ReprintGridView : SGridView
    {
        #region Constants

        /// <summary>
        /// Field names matched against a grouped column's FieldName to recognize page and
        /// label-number group rows. PrintJobID is also the lookup key for summary rows.
        /// </summary>
        protected const string PrintedPageNumber = "PrintedPageNumber";
        protected const string JobLabelNumber = "JobLabelNumber";
        protected const string PrintJobID = "PrintJobID";

        #endregion

        #region Data members

        /// <summary>
        /// Cached after the first successful lookup and not refreshed if the grid's data source
        /// changes later. It stays null while the grid has no recognized XPO source.
        /// </summary>
        Type m_objectType = null;
        /// <summary>
        /// Tri-state cache where null means not yet computed. ResetLabelBacks puts it back to null
        /// so the next HasLabelBacks read scans the rows again.
        /// </summary>
        bool? m_labelBacks = null;
        EDuplexType m_duplexType = EDuplexType.None;
        bool m_blankPages = false;
        /// <summary>
        /// Label detail records passed to DuplexLabelHelper when blank pages are added to a label
        /// reprint. While it is null no blank-page expansion happens.
        /// </summary>
        XPServerCollectionSource m_labelDetails = null;
        /// <summary>
        /// When true, FindLabelBacks reads each row by copying its values into a new LabelObject
        /// through DxGridUtility instead of casting the result of GetRow.
        /// </summary>
        bool m_asyncDataSource = false;

        #endregion
        
        #region Properties

        private Type ObjectType
        {
            get
            {
                if ((null == m_objectType) && (null != this.GridControl))
                {
                    // Server-mode and instant-feedback sources both expose the persistent type.
                    // Any other data source leaves the type null, which makes Reprint do nothing
                    // and keeps the menu item off.
                    XPServerCollectionSource xpCollection = this.GridControl.DataSource as XPServerCollectionSource;
                    if (null != xpCollection)
                    {
                        m_objectType = xpCollection.ObjectType;
                    }
                    else
                    {
                        XPInstantFeedbackSource xpNewCollection = this.GridControl.DataSource as XPInstantFeedbackSource;
                        if (null != xpNewCollection)
                        {
                            m_objectType = xpNewCollection.ObjectType;
                        }
                    }
                }
                return m_objectType;
            }            
        }

        public bool HasLabelBacks
        {
            get
            {
                if (!m_labelBacks.HasValue)
                {
                    m_labelBacks = FindLabelBacks();
                }

                // After the assignment above the nullable always has a value, so this returns the
                // cached scan result.
                return (m_labelBacks.HasValue ? m_labelBacks.GetValueOrDefault() : false);
            }
        }

        internal bool HasBlankPages
        {
            get
            {
                return m_blankPages;
            }
            set
            {
                m_blankPages = value;
            }
        }

        internal XPServerCollectionSource LabelDetailSource
        {
            set
            {
                m_labelDetails = value;
            }
        }

        internal EDuplexType DuplexType
        {
            get
            {
                return m_duplexType;
            }
            set
            {
                m_duplexType = value;
            }
        }

        internal bool HasAsyncDataSource
        {
            get
            {
                return m_asyncDataSource;
            }
            set
            {
                m_asyncDataSource = value;
            }
        }

        #endregion

        #region Methods

        public void Reprint(int[] rowHandles)
        {
            try
            {
                // Dispatches on the row type; an unrecognized or null type does nothing. Any
                // exception from the chosen path, including those thrown by ReprintLabelObject's
                // checks, is discarded here.
                if (ObjectType == typeof(LabelObject))
                {
                    ReprintLabelObject(rowHandles);
                }
                else if (ObjectType == typeof(PrintJobSummary))
                {
                    ReprintPrintSummary(rowHandles);
                }
                else if (ObjectType == typeof(PrintJob))
                {
                    ReprintPrintDetails(rowHandles);
                }
            }
            catch (Exception)
            {
            }
        }

        public bool IsRowReprintable(int rowHandle)
        {
            // A group header row isn't a label, can't re-print it, unless it's the first cell group indicating page number
            if (rowHandle < 0)
            {
                if (ObjectType == typeof(LabelObject))
                {
                    // A group row's level equals the GroupIndex of the column it groups by; for
                    // example, level 0 matches the first grouped column. Only page-number and
                    // label-number groups are reprintable.
                    int level = this.GetRowLevel(rowHandle);
                    foreach (GridColumn column in this.Columns)
                    {
                        if (level == column.GroupIndex)
                        {
                            if ((column.FieldName == PrintedPageNumber) ||
                                (column.FieldName == JobLabelNumber))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            // Every data row, meaning any non-negative handle, is reprintable.
            return true;
        }

        public void ResetLabelBacks()
        {
            // Clears the cache so label backs are searched for again on the next HasLabelBacks
            // read.
            m_labelBacks = null;
        }

        public int[] GetSelectedFrontBacks()
        {
            List<int> selectedRows = new List<int>(this.GetSelectedRows());
            List<int> sortedRows = new List<int>();

            // Without any backs in the grid the selection is returned unchanged, group rows
            // included.
            if( !HasLabelBacks )
            {
                return selectedRows.ToArray();
            }

            if( m_duplexType == EDuplexType.None )
            {
                // Backs exist but no duplex type is set to pair them, so null is returned instead
                // of a list.
                return null;
            }

            // Loop through each row in the selected row list
            // for any label back in the row list, find
            // the front label of the labelback and add it to the 
            // row list
            foreach (int currentRow in selectedRows)
            {
                int frontLabel = -1;
                int backLabel = -1;

                // Rows that don't resolve to a LabelObject, such as group rows, are left out of
                // the result.
                LabelObject label = this.GetRow(currentRow) as LabelObject;
                if (null != label)
                {
                    if (label.Back)
                    {
                        backLabel = currentRow;
                        // Companions are searched only among unselected rows, and the front is
                        // always added before the back. For example, selecting only row 5, a back
                        // whose front is row 4, yields [4, 5].
                        frontLabel = FindCompanionRow(label, selectedRows);
                    }
                    else
                    {
                        frontLabel = currentRow;
                        backLabel = FindCompanionRow(label, selectedRows);
                    }

                    // Add to selected label list if they aren't already there
                    if ((frontLabel != -1) && !sortedRows.Contains(frontLabel))
                    {
                        sortedRows.Add(frontLabel);
                    }
                    if ((backLabel != -1) && !sortedRows.Contains(backLabel))
                    {
                        sortedRows.Add(backLabel);
                    }
                }
            }

            return sortedRows.ToArray();
        }

        #endregion

        #region Interal methods

        private void ReprintLabelObject( int []rowHandles )
        {
            List<int> labelList = new List<int>();

            // Get the labels going back to the job's label table
            LabelObject label = null;
            foreach (int rowHandle in rowHandles)
            {
                // A single row that doesn't resolve to a LabelObject aborts the whole reprint.
                label = this.GetRow(rowHandle) as LabelObject;
                if (null == label)
                {
                    throw new Exception("Error generating label ID list: unable to find all labels in database!");
                }

                // If the user selects the page level, we need to use a criteria to 
                // get all labels on that page.
                int[] ids = null;
                bool isPageNextLevel = false;
                if (rowHandle < 0)
                {
                    // Row handle is negative, so this selected record isn't a label row
                    int rowLevel = this.GetRowLevel(rowHandle);
                    // If several columns match the level the last one decides; only a
                    // PrintedPageNumber group counts as a page selection.
                    foreach (GridColumn col in this.Columns)
                    {
                        if (rowLevel == col.GroupIndex)
                        {
                            isPageNextLevel = (col.FieldName == PrintedPageNumber);
                        }
                    }
                }
                if (isPageNextLevel)
                {
                    // Build criteria for the given page
                    DevExpress.Data.Filtering.CriteriaOperator criteria = DevExpress.Data.Filtering.CriteriaOperator.Parse("PrintedPageNumber = ? AND PrintJobID = ?",
                                                            label.PrintedPageNumber,
                                                            label.PrintJobID);

                    // Queries every Label with this page number in this print job, so a page row
                    // contributes all of that page's label ids.
                    XPServerCollectionSource source = XpoCollectionUtility.CreateServerCollection(typeof(Label), criteria);

                    IList pageLabelIds = XpoCollectionUtility.GetIList(source);

                    if (0 == pageLabelIds.Count)
                    {
                        throw new Exception("Error building label ID list: invalid page ID");
                    }

                    ids = new int[pageLabelIds.Count];
                    for (int i = 0; i < pageLabelIds.Count; i++)
                    {
                        // Get the labels from the database
                        Label someLabel = pageLabelIds[i] as Label;
                        if (null != someLabel)
                        {
                            ids[i] = someLabel.PrintedLabelID;
                        }
                    }
                }
                else
                {
                    // A label row, or a group row at any other level, contributes only its own
                    // PrintedLabelID.
                    ids = new int[] { label.PrintedLabelID };
                }

                // Accumulate into the complete label ID list, making sure they aren't duplicates
                foreach (int nextID in ids)
                {
                    // Duplicates are skipped and first-seen order is kept; for example, a page
                    // giving [7, 8] followed by label 8 leaves [7, 8].
                    if (!labelList.Contains(nextID))
                    {
                        labelList.Add(nextID);
                    }
                }
            }

            // Make sure we have a label, and we have a job summary
            if (null == label)
            {
                // label holds the last row processed, so it is null only when rowHandles was
                // empty.
                throw new Exception("Error trying to build ID list: no label selected");
            }

            // Build the Reprint job
            if (m_blankPages && (null != m_labelDetails))
            {
                // Blank pages are added to the id list through the helper. This is skipped when
                // the flag is off or the detail source is missing.
                labelList = DuplexLabelHelper.GetRecordsAndBlankPages(labelList, XpoCollectionUtility.GetIList(m_labelDetails), null);
            }

            {
                // The first open form becomes the parent for help topics. All collected ids are
                // filed under the print job of the last label processed.
                ReprintJob reprint = new ReprintJob(Application.OpenForms[0]);
                reprint.AddReprint(label, labelList.ToArray());

                reprint.Execute();
            }
        }

        private void ReprintPrintSummary(int[] rowHandles)
        {
            ReprintJob reprint = new ReprintJob(Application.OpenForms[0]);

            foreach (int rowHandle in rowHandles)
            {
                // Summary rows are resolved through their PrintJobID column value. Rows that don't
                // resolve are skipped, and the job still executes.
                PrintJobSummary summary = DxGridUtility.GetRowObjectById<PrintJobSummary>(this, rowHandle, PrintJobID);
                if (null != summary)
                {
                    reprint.AddReprint(summary);
                }
            }
            reprint.Execute();
        }

        private void ReprintPrintDetails(int[] rowHandles)
        {
            ReprintJob reprint = new ReprintJob(Application.OpenForms[0]);

            foreach (int rowHandle in rowHandles)
            {
                // Detail rows are cast directly, and each one adds its whole print job.
                PrintJob details = this.GetRow(rowHandle) as PrintJob;
                if (null != details)
                {
                    reprint.AddReprint(details);
                }
            }
            reprint.Execute();
        }

        protected override void ShowRowMenu(object sender, PopupMenuShowingEventArgs e)
        {
            try
            {
                // Only return a menu if we're showing Print Job Details
                if( (ObjectType != typeof(LabelObject))
                 && (ObjectType != typeof(PrintJobSummary))
                 && (ObjectType != typeof(PrintJob)) )
                {
                    // Views of any other type get no reprint item.
                    return; 
                }

                GridView view = sender as GridView;
                if (view == null) return;

                bool isPageLevel = false;
                int rowHandle = e.HitInfo.RowHandle;
                // Negative handles are group rows, and only label views offer the item for them.
                if (rowHandle < 0)  
                {
                    // A group level, or other handle --need to get the record back
                    if (ObjectType == typeof(LabelObject)) 
                    {
                        // Look for the group level we're at
                        // The page level will be "PrintedPageNumber"
                        int level = view.GetRowLevel(rowHandle);
                        // A level that matches no grouped column falls through and is treated as
                        // an ordinary label row.
                        foreach (GridColumn col in view.Columns)
                        {
                            if (level == col.GroupIndex)
                            {
                                if (col.FieldName == PrintedPageNumber)
                                {
                                    // Selected the page number group -- re-print all labels of the page
                                    isPageLevel = true;
                                }
                                else if (col.FieldName != JobLabelNumber)
                                {
                                    // Unknown level
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // Setup the "re-print entire page" vs "re-print label menu" items
                string reprintLabel = null;
                bool actuallyHaveLabels = true;
                if (ObjectType == typeof(LabelObject))
                {
                    if (isPageLevel)
                    {
                        reprintLabel = BtStrings.IDS_REPRINT_THIS_PAGE;
                    }
                    else
                    {
                        reprintLabel = BtStrings.IDS_REPRINT_THIS_LABEL;
                    }
                }
                else
                {
                    reprintLabel = BtStrings.IDS_REPRINT_CONTEXT;

                    if (ObjectType == typeof(PrintJobSummary))
                    {
                        PrintJobSummary summaryRow = DxGridUtility.GetRowObjectById<PrintJobSummary>(this, rowHandle, PrintJobID);

                        // The item is disabled when the summary row can't be resolved or reports
                        // zero labels.
                        actuallyHaveLabels = !((null == summaryRow) || (0 == summaryRow.TotalLabels));
                    }
                }


                DXMenuItem item = new DXMenuItem( reprintLabel );
                item.Enabled = actuallyHaveLabels;
                item.Image = Resources.Print;
                // The click handler reprints the current selection widened to duplex companions;
                // it does not read this Tag.
                item.Tag = e.HitInfo.RowHandle;
                item.Click += new EventHandler(reprintItem_Click);

                e.Menu.Items.Add(item);
            }
            catch (Exception)
            {
            }
        }

        private void reprintItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Reprints the whole current selection, not just the clicked row; exceptions are
                // discarded.
                Reprint(this.GetSelectedFrontBacks());
            }
            catch (Exception)
            {
            }
        }

        private int FindCompanionRow(LabelObject label, List<int> selectedRows)
        {
            // Data rows occupy handles 0 to DataRowCount - 1. The first unselected row that
            // DuplexLabelHelper judges complementary under m_duplexType wins, and -1 means none
            // was found.
            for (int i = 0; i < this.DataRowCount; i++)
            {
                if( !selectedRows.Contains(i) )
                {
                    ILabelDetails match = this.GetRow(i) as ILabelDetails;
                    if ((null != match) && DuplexLabelHelper.IsComplementaryLabel(label, match, m_duplexType) )
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private bool FindLabelBacks()
        {
            // A front and its back need at least two rows, so with zero or one data row no scan
            // happens.
            if( 1 >= this.DataRowCount )
            {
                return false;
            }
            
            //
            // The grid will only contain LabelObject objects..
            //
            for (int i = 0; i < this.DataRowCount; i++)
            {
                LabelObject label = null;
                if (m_asyncDataSource)
                {
                    label = new LabelObject();
                    // Rows whose values can't be copied are skipped.
                    if (!DxGridUtility.GetGridRowAsObject(this, i, label))
                    {
                        continue;
                    }
                }
                else
                {
                    label = this.GetRow(i) as LabelObject;
                }

                if ((null != label) && label.Back)
                {
                    // The scan stops at the first back found.
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
