/*
 * Hosts the print job view by tying three panes together: a main grid of print jobs, a details
 * pane and a label preview pane, plus a label searcher that supplies query criteria. Row changes
 * in the grid drive the details and preview panes, and m_lastPrintJob remembers which job they
 * last showed. Nav bar links set m_currentFilterType from their tag and repopulate the grid.
 * Search results and database disconnects can arrive from other threads, so their handlers marshal
 * work onto the main control's thread before touching any pane. Most handlers swallow exceptions,
 * so a failing step silently skips the steps after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.Utils;
using Seagull.DataViewer.BarTender;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;
using Seagull.XpoDataAccess;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Interfaces;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.DevExpressUtil;


namespace Seagull.DataViewer
{
    public class ViewerPlugin : ViewerPluginBase, IPrintJobPlugin, IViewerPlugin, ILocalizable, ISupportSearch
    {
        /// <summary>
        /// Set once by the static constructor through Utils.GetDomain, together with PartOfDomain,
        /// before any instance exists.
        /// </summary>
        static public readonly string Domain;
        static public readonly bool PartOfDomain;

        #region Local Variables

        private Main m_mainControl;
        private Details m_detailControl;
        private Preview m_previewControl;
        private FilterTypes m_currentFilterType;
        /// <summary>
        /// The job the details and preview panes were last filled from; OnMainControlRowChanged
        /// compares its PrintJobID with the grid's current row to decide whether the panes must be
        /// unsynced first.
        /// </summary>
        private DxPrintJobInfo m_lastPrintJob;
        /// <summary>
        /// Created first in the constructor because the criteria queries of the main and detail
        /// controls are bound to its methods.
        /// </summary>
        private DbSearchLabels m_labelSearcher;

        #endregion Local Variables

        #region Constructors

        static ViewerPlugin()
        {
            Utils.GetDomain(out Domain, out PartOfDomain);
        }

        /// <summary>
        /// The searcher must exist before the controls' events are wired, since
        /// QueryPrintJobCriteria and QueryLabelDataCriteria are bound directly to its methods. The
        /// plugin also subscribes to the shared database connection so it can reset its state
        /// before a disconnect.
        /// </summary>
        public ViewerPlugin()
        {
            m_labelSearcher = new DbSearchLabels();

            m_mainControl = new Main(this, true);
            m_detailControl = new Details(this);
            m_previewControl = new Preview(this);

            m_mainControl.RowChanged += new Seagull.BtSystem.Support.DelegateUpdate(OnMainControlRowChanged);
            m_mainControl.LabelRowChanged += new DelegateLabelObject(OnLabelRowChanged);
            m_mainControl.NeedUpdate += new Seagull.BtSystem.Support.DelegateUpdate(DoForegroundRefresh);
            // The grid asks the searcher for its filter, so an active search narrows the rows the
            // grid shows.
            m_mainControl.QueryPrintJobCriteria += new DelegateCriteria(m_labelSearcher.GetPrintJobCriteria);

            m_detailControl.LabelRowChanged += new DelegateLabelObject(OnLabelRowChanged);
            m_detailControl.QueryLabelDataCriteria += new DelegateCriteriaFromLong(m_labelSearcher.GetLabelObjectCriteria);

            m_previewControl.LabelChanged += new Preview.DelegateLabel(OnPreviewControlLabelChanged);

            m_labelSearcher.ApplySearch += new DataAccess.DelegateLabelSearch(OnApplySearch);
            m_labelSearcher.FailedSearch += new DataAccess.DelegateLabelSearch(OnFailedSearch);

            XpoDatabaseConnection.Instance.OnBeforeDisconnect += new DatabaseConnectionDelegate(OnBeforeDisconnect);
        }
        #endregion Constructors

        #region Static

        public static string RegistryPath
        {
            get
            {
                // Appends the product string as a subkey, giving Viewer.RegistryPath followed by a
                // backslash and that name.
                return Viewer.RegistryPath + "\\" + Seagull.BtSystem.BtStringResources.BtStrings.IDS_BARTENDER;
            }
        }

        public static string GetViewerPluginName()
        {
            return string.Format("{0}: {1}", Support.ProductNameBarTender, BtStrings.IDS_PRINT_JOBS);
        }

        public static string GetFilterName(FilterTypes type)
        {
            // Filter names are the same as the names of the link items in the nav group.
            // There is no need for an external display lookup.
            return GetFilterTagString(type);
        }

        /// <summary>
        /// Any value not listed, including an undefined enum value, maps to an empty string.
        /// </summary>
        public static string GetFilterTagString(FilterTypes type)
        {
            switch(type)
            {
            case FilterTypes.All:
                return BtStrings.IDS_ALLBARTENDERJOBS;
            case FilterTypes.WithError:
                return BtStrings.IDS_JOBS_WITH_ERRORS;
            case FilterTypes.Cancelled:
                return BtStrings.IDS_CANCELLED_JOBS;
            case FilterTypes.ByPrinter:
                return BtStrings.IDS_BYPRINTER;
            case FilterTypes.ByLabelFormat:
                return BtStrings.IDS_JOBS_BY_LABEL_FORMAT;
            case FilterTypes.ByComputer:
                return BtStrings.IDS_JOBSBYCOMPUTER;
            case FilterTypes.ThisComputer:
                return BtStrings.IDS_JOBSBYTHISCOMPUTER;
            case FilterTypes.Custom:
                return BtStrings.IDS_CUSTOM;
            case FilterTypes.None:
                return BtStrings.IDS_NONE;
            default:
                return string.Empty;
            }
        }
        #endregion Static

        #region Group and Item Initialization
        /// <summary>
        /// Every link shares one click handler, which reads the FilterTypes back from the clicked
        /// item's tag. Only the ThisComputer link is kept, so its enabled state can be changed
        /// after each populate or refresh.
        /// </summary>
        public void InitializeGroup()
        {
            NavBarLinkEventHandler handler = new NavBarLinkEventHandler(OnLinkClicked);
            CreateNavBarLinkItem(FilterTypes.All, 2, handler);
            CreateNavBarLinkItem(FilterTypes.Cancelled, 10, handler);
            CreateNavBarLinkItem(FilterTypes.WithError, 14, handler);
            CreateNavBarLinkItem(FilterTypes.ByPrinter, 9, handler);
            CreateNavBarLinkItem(FilterTypes.ByLabelFormat, 13, handler);
            CreateNavBarLinkItem(FilterTypes.ByComputer, 8, handler);
            m_thisComputerItem = CreateNavBarLinkItem(FilterTypes.ThisComputer, 12, handler);
            CreateNavBarLinkItem(FilterTypes.Custom, 0, handler);
        }

        protected override string GetViewSelectorName(object filterType)
        {
            return GetFilterTagString((FilterTypes)filterType);
        }

        protected override string GetViewTitleName(object filterType)
        {
            return GetFilterName((FilterTypes)filterType);
        }
        #endregion Group and Item Initialization

        #region This Computer Item
        private NavBarItemLink m_thisComputerItem;

        /// <summary>
        /// Callers may be on a worker thread, so the change is sent to the thread that owns the
        /// main control when required.
        /// </summary>
        private void SetThisComputerEnabled(bool enabled)
        {
            if (m_mainControl.InvokeRequired)
            {
                m_mainControl.Invoke(new DelegateBool(SetThisComputerEnabledInvoked), new object[] { enabled });
            }
            else
            {
                SetThisComputerEnabledInvoked(enabled);
            }
        }

        private void SetThisComputerEnabledInvoked(bool enabled)
        {
            try
            {
                // Errors are swallowed, for example when InitializeGroup has not yet set
                // m_thisComputerItem.
                m_thisComputerItem.Item.Enabled = enabled;
            }
            catch { ; }
        }

        /// <summary>
        /// The link is enabled only when the main control reports the current computer as
        /// available; this runs after each Populate and Refresh.
        /// </summary>
        private void UpdateThisComputerFilterItem()
        {
            try
            {
                SetThisComputerEnabled(m_mainControl.IsThisComputerAvailable());
            }
            catch { ; }
        }

        #endregion This Computer Item

        #region Events
        /// <summary>
        /// Senders that are not a NavBarItem are ignored.
        /// </summary>
        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem item = sender as NavBarItem;

            if (item is null)
            {
                return;
            }
            else
            {
                Populate(item);
            }
        }
        #endregion Events

        #region Properties

        public override bool IsDataAvailable
        {
            get
            {
                return base.CheckForData(typeof(PrintJobSummary));
            }
        }

        public override Int32 DesiredIndex
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The plugin declines to load in reprint console mode, the same condition ViewerPlugins
        /// uses to choose the reprint plugin instead.
        /// </summary>
        public bool LoadPlugin()
        {
            if (GeneralPreferences.RunAsReprintConsole)
                return false;

            return true;
        }

        public override string Name
        {
            get
            {
                return GetViewerPluginName();
            }
        }

        public string RegistryKey
        {
            get
            {
                return "BarTender Print Jobs";
            }
        }

        public int SortPriority
        {
            get
            {
                return 0;
            }
        }

        #endregion Properties

        #region Populating Methods

        /// <summary>
        /// After the grid is filled, the ThisComputer link is re-evaluated, because the available
        /// data may have changed.
        /// </summary>
        public void Populate()
        {
            try 
            {
                if (m_mainControl is object)
                {
                    m_mainControl.Populate();
                    UpdateThisComputerFilterItem();
                }
            }
            catch { ; }
        }

        /// <summary>
        /// The item's tag must be a FilterTypes; any other tag throws on the cast, and the
        /// exception is swallowed, leaving the filter unchanged. The timespan control is hidden
        /// only for Custom. The grid is repopulated only when CallGetFocus returns true.
        /// </summary>
        public void Populate(NavBarItem item)
        {
            try
            {
                CurrentFilterType = (FilterTypes)item.Tag;

                if (CurrentFilterType == FilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                if (CallGetFocus())
                {
                    Populate();            
                }
            }
            catch { ; }
        }
        #endregion Populating Methods

        #region Public Methods
        public void DoForegroundRefresh()
        {
            Refresh();
        }
        /// <summary>
        /// The order matters: the search is refreshed first, so the grid is rebuilt with current
        /// criteria and the preview follows the grid's position. An exception in any step skips the
        /// remaining steps.
        /// </summary>
        public void Refresh()
        {
            try 
            {
                m_labelSearcher.RefreshSearch();
                m_mainControl.RefreshGrid();
                m_previewControl.PopulateFromNavigator();
                UpdateThisComputerFilterItem();
            }
            catch { ; }
        }
        #endregion Public Methods

        #region Control Properties
        public override Control MainControl
        {
            get
            {
                return m_mainControl;
            }
        }

        /// <summary>
        /// Saves the detail pane state, then the main grid state; the counterpart of LoadState.
        /// </summary>
        public void Close()
        {
            m_detailControl.SaveState();
            m_mainControl.SaveState();
        }

        public Control DetailControl
        {
            get
            {
                return m_detailControl;
            }
        }

        public Control PreviewControl
        {
            get
            {
                return m_previewControl;
            }
        }

        public string CurrentFilterName
        {
            get
            {
                return GetFilterName(m_currentFilterType);
            }
        }

        public FilterTypes CurrentFilterType
        {
            get
            {
                return m_currentFilterType;
            }
            set
            {
                m_currentFilterType = value;
            }
        }

        public string DetailsMenuName
        {
            get
            {
                return BtStrings.IDS_SELECTED_PRINT_JOB_DETAILS;
            }
        }

        public string DetailsName
        {
            get
            {
                return BtStrings.IDS_PRINTJOBDETAILS;
            }
        }

        public string PreviewMenuName
        {
            get
            {
                return BtStrings.IDS_LABELIMAGE;
            }
        }

        public string PreviewName
        {
            get
            {
                // Falls back to the generic label image caption when there is no preview control.
                if (m_previewControl is null)
                {
                    return BtStrings.IDS_LABEL_IMAGE;
                }
                else
                {
                    return m_previewControl.PreviewName;
                }
            }
        }

        /// <summary>
        /// Passed on to the hosting plugin control only when one is attached.
        /// </summary>
        public void PreviewMinSizeChanged()
        {
            if (MyPluginControl is object)
                MyPluginControl.PreviewMinSizeChanged();
        }
        #endregion Control Properties

        #region Interface Methods
        /// <summary>
        /// Each control restores its own saved state; missing controls are skipped.
        /// </summary>
        public void LoadState()
        {
            if (m_mainControl is object)
            {
                m_mainControl.LoadState();
            }

            if (m_detailControl is object)
            {
                m_detailControl.LoadState();
            }
        }

        /// <summary>
        /// The group caption and each link caption are re-read from the string resources, using
        /// each link's FilterTypes tag. An error stops the walk, leaving the later links with their
        /// old captions.
        /// </summary>
        public void Localize(CultureInfo culture)
        {
            try
            {
                m_navBarGroup.Caption = Name;
                foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
                {
                    link.Item.Caption = GetFilterTagString((FilterTypes)link.Item.Tag);
                }
            }
            catch { ; }
        }

        public void NonResourceManagerLocalize()
        {
            
        }
        #endregion Interface Methods

        #region Misc Events
        /// <summary>
        /// Clearing m_lastPrintJob forces the next row change to unsync and fully repopulate both
        /// panes. The search is then cleared on the UI thread.
        /// </summary>
        private void OnBeforeDisconnect()
        {
            try
            {
                m_lastPrintJob = null;

                if (m_mainControl.InvokeRequired)
                {
                    m_mainControl.Invoke(new DelegateUpdate(HandleDisconnectedInvoked));
                }
                else
                {
                    HandleDisconnectedInvoked();
                }
            }
            catch { ; }
        }

        private void HandleDisconnectedInvoked()
        {
            try 
            {
                // Clear the search criteria.
                ClearSearch();
            } 
            catch { ; }
        }

        /// <summary>
        /// Always marshals to the main control's thread; if Invoke throws, for example before the
        /// control has a handle, no message is shown.
        /// </summary>
        private void OnFailedSearch(DataAccess.DbSearchLabels searcher)
        {
            try
            {
                m_mainControl.Invoke(new Seagull.BtSystem.Support.DelegateUpdate(FailedSearchInvoked));
            }
            catch { ; }
        }

        /// <summary>
        /// The message is chosen from the searcher's LastError, with the tree-mismatch message for
        /// any other error, and FailedSearch subscribers are notified only after the user has seen
        /// it.
        /// </summary>
        private void FailedSearchInvoked()
        {
            try
            {
                if (m_labelSearcher.LastError == DataAccess.DbSearchError.InvalidFilter)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.FILTER_INVALID);
                }
                else if (m_labelSearcher.LastError == DataAccess.DbSearchError.FileWithoutPrintJob)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.BTW_WITHOUT_PRINT_JOB);
                }
                else
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.FILTER_DIDNT_MATCH_TREE);
                }

                if (dele_FailedSearch is object)
                    dele_FailedSearch(this);
            }
            catch { ; }
        }

        private void m_labelSearcher_OnClearSearch(DataAccess.DbSearchLabels searcher)
        {
            ClearSearch();
        }

        #region event DelegateISupportSearch FailedSearch;

        /// <summary>
        /// Backing delegate for FailedSearch; the Synchronized accessors lock the instance while
        /// handlers are combined or removed, so concurrent subscriptions are not lost.
        /// </summary>
        private DelegateISupportSearch dele_FailedSearch;
        public event DelegateISupportSearch FailedSearch
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                dele_FailedSearch = (DelegateISupportSearch)System.Delegate.Combine(this.dele_FailedSearch, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                dele_FailedSearch = (DelegateISupportSearch)System.Delegate.Remove(this.dele_FailedSearch, value);
            }
        }

        #endregion.
        #region event DelegateISupportSearch SuccessfulSearch;

        private DelegateISupportSearch dele_SuccessfulSearch;
        public event DelegateISupportSearch SuccessfulSearch
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                dele_SuccessfulSearch = (DelegateISupportSearch)System.Delegate.Combine(this.dele_SuccessfulSearch, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                dele_SuccessfulSearch = (DelegateISupportSearch)System.Delegate.Remove(this.dele_SuccessfulSearch, value);
            }
        }

        #endregion.
        public string Criteria
        {
            get
            {
                return m_labelSearcher.Criteria;
            }
        }

        /// <summary>
        /// The boolean comes from the searcher, and any exception becomes false. The actual results
        /// arrive later through the searcher's ApplySearch or FailedSearch events.
        /// </summary>
        public bool Search(string criteria)
        {
            try
            {
                return m_labelSearcher.StartSearch(criteria);
            }
            catch
            {
                return false;
            }
        }

        internal void RefreshSearch()
        {
            try
            { 
                m_labelSearcher.RefreshSearch();
            }
            catch { ; }
        }

        public void ClearSearch()
        {
            try
            {
                if (m_mainControl.InvokeRequired)
                {
                    m_mainControl.Invoke(new DelegateUpdate(ClearSearchInvoked));
                }
                else
                {
                    ClearSearchInvoked();
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Both panes leave search mode before the grid reloads. Repopulation is skipped while the
        /// connection is disconnecting, which is the case when this runs from the disconnect
        /// handler.
        /// </summary>
        public void ClearSearchInvoked()
        {
            try
            { 
                m_labelSearcher.ClearSearch();
                m_mainControl.SearchMode = false;
                m_detailControl.SearchMode = false;

                if (!XpoDatabaseConnection.Instance.Disconnecting)
                {
                    m_mainControl.Populate();
                    m_mainControl.RefreshGrid();
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Always marshals to the main control's thread; a failed Invoke drops the result silently.
        /// </summary>
        private void OnApplySearch(DataAccess.DbSearchLabels searcher)
        {
            try
            {
                m_mainControl.Invoke(new DelegateUpdate(OnApplySearchInvoked));
            }
            catch { ; }
        }

        /// <summary>
        /// SuccessfulSearch subscribers are notified before the panes switch to search mode and the
        /// grid reloads with the searcher's criteria.
        /// </summary>
        private void OnApplySearchInvoked()
        {
            try
            {
                if (dele_SuccessfulSearch is object)
                    dele_SuccessfulSearch(this);
                m_mainControl.SearchMode = true;
                m_detailControl.SearchMode = true;
                m_mainControl.Populate();
            }
            catch { ; }
        }

        private void OnPreviewControlLabelChanged(DataAccess.Label label)
        {
            try
            {
                m_detailControl.SetLabel(label);
            }
            catch { ; }
        }

        /// <summary>
        /// Example: if the last job is 5 and the current row is also 5, only the details pane is
        /// repopulated and the preview is left alone. If the current row is 7, or either job is
        /// null, both panes are unsynced, job 7 is remembered, the details are filled and the
        /// preview loads job 7. When there is no current job, the preview falls back to the
        /// navigator.
        /// </summary>
        private void OnMainControlRowChanged()
        {
            try
            {
                DxPrintJobInfo currentPrintJob = m_mainControl.CurrentPrintJob;

                if (m_lastPrintJob is null || currentPrintJob is null || m_lastPrintJob.PrintJobID != currentPrintJob.PrintJobID)
                {
                    // STEP 1 ==> UNSYNC DETAIL PANE!
                    m_detailControl.ClearSync();
                    // STEP 2 ==> UNSYNC PREVIEW PANE!
                    m_previewControl.ClearSync();
                }
                else if (m_lastPrintJob.PrintJobID == currentPrintJob.PrintJobID)
                {
                    m_detailControl.Populate(m_lastPrintJob);
                    return;
                }

                // AFTER ALL THIS ==> POPULATE LABEL AND LABEL OBJECT CONTROLS!
                m_lastPrintJob = currentPrintJob;
                m_detailControl.Populate(m_lastPrintJob);
                if (currentPrintJob is null)
                {
                    m_previewControl.PopulateFromNavigator();
                }
                else
                {
                    m_previewControl.Populate(currentPrintJob.PrintJobID);
                }
            }
            catch (Exception) { ; }
        }

        /// <summary>
        /// A label row picked in either the grid or the details pane switches the preview; there is
        /// no try/catch, so errors reach whichever control raised the event.
        /// </summary>
        private void OnLabelRowChanged(Seagull.DataViewer.DataAccess.LabelObject labelObject)
        {
            m_previewControl.ChangeLabel(labelObject);
        }

        /// <summary>
        /// Requires a current row in the grid, since PrintJobID is read from it without a null
        /// check.
        /// </summary>
        private DataAccess.PrintJob GetCurrentPrintJob()
        {
            return DataAccess.PrintJob.GetPrintJob(m_mainControl.CurrentPrintJob.PrintJobID, XpoDatabaseConnection.Instance);
        }
        #endregion
    }
}
