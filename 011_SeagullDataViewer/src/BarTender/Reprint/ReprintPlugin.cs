/*
 * Ties a print-job grid, a label details panel and a label preview to one label searcher, wiring
 * their events in the constructor. A grid row change fills the details and preview for that job. A
 * details row change moves the preview, and a preview label change sets the details label. Search
 * outcomes switch the grid and details into or out of search mode and repopulate. Work that may
 * arrive off the UI thread is marshalled through the grid control's Invoke. Most handlers swallow
 * exceptions, so a failing step leaves the panels as they were.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.BtStringResources;

using Seagull.XpoDataAccess;
using Seagull.DataViewer.DataAccess;
using DevExpress.XtraNavBar;

namespace Seagull.DataViewer.BarTender.Reprint
{
    public class ReprintPlugin : ViewerPluginBase, IPrintJobPlugin
    {
        /// <summary>
        /// Plain string concatenation: a base path P becomes P\Reprint.
        /// </summary>
        public static readonly string RegistryPath = Viewer.RegistryPath + @"\Reprint";

        Main m_mainControl;
        ReprintDetails m_detailControl;
        Preview m_previewControl;

        /// <summary>
        /// Stays All until a navigation link click stores a new value through CurrentFilterType.
        /// </summary>
        FilterTypes m_currentFilterType = FilterTypes.All;
        /// <summary>
        /// Holds the job whose details and preview are shown; the row-change handler compares its
        /// PrintJobID with the newly selected job to decide between a full reload and a
        /// details-only refresh.
        /// </summary>
        DxPrintJobInfo m_lastPrintJob;

        /// <summary>
        /// Supplies the criteria strings that both the grid and the details panel query, and raises
        /// the events that report how a search ended.
        /// </summary>
        DbSearchLabels m_labelSearcher = new DbSearchLabels();

        /// <summary>
        /// Assigned only in InitializeGroup; before that, enabling it fails on a null reference
        /// inside SetThisComputerEnabledInvoked and the failure is swallowed.
        /// </summary>
        NavBarItemLink m_thisComputerItem; 
        
        public ReprintPlugin()
        {
            m_mainControl = new Main(this, false);
            m_detailControl = new ReprintDetails(this);
            m_previewControl = new Preview(this);

            // Each grid row change runs the details and preview synchronisation in
            // m_mainControl_OnRowChanged.
            m_mainControl.RowChanged += new DelegateUpdate(m_mainControl_OnRowChanged);
            m_mainControl.NeedUpdate += new DelegateUpdate(this.Populate);
            // The controls call the searcher's methods each time they need criteria, so they
            // always get its current criteria rather than a value captured here.
            m_mainControl.QueryPrintJobCriteria += new DelegateCriteria(m_labelSearcher.GetPrintJobCriteria);

            m_detailControl.LabelObjectRowChanged += new DelegateLabelObject(m_detailControl_LabelObjectRowChanged);
            m_detailControl.LabelRowChanged += new DelegateLabelDetails(m_detailControl_LabelRowChanged);
            m_detailControl.QueryLabelCriteria += new DelegateCriteriaFromLong(m_labelSearcher.GetLabelCriteria);
            m_detailControl.QueryObjectCriteria +=new DelegateCriteriaFromLong(m_labelSearcher.GetLabelObjectCriteria);

            m_previewControl.LabelChanged += new Preview.DelegateLabel(m_previewControl_OnLabelChanged);

            m_labelSearcher.ApplySearch += new DelegateLabelSearch(m_labelSearcher_OnApplySearch);
            m_labelSearcher.FailedSearch += new DelegateLabelSearch(m_labelSearcher_OnFailedSearch);

            // Subscribes to the shared connection singleton so a disconnect clears any active
            // search.
            XpoDatabaseConnection.Instance.OnBeforeDisconnect += new DatabaseConnectionDelegate(OnBeforeDisconnect);
        }

        /// <summary>
        /// Adds one link for each FilterTypes value except None, eight links in all, each routed to
        /// OnLinkClicked; the second argument of each call is passed through unchanged to
        /// CreateNavBarLinkItem.
        /// </summary>
        public void InitializeGroup()
        {
            NavBarLinkEventHandler handler = new NavBarLinkEventHandler(this.OnLinkClicked);

            CreateNavBarLinkItem(FilterTypes.All, 2, handler);
            CreateNavBarLinkItem(FilterTypes.Cancelled, 10, handler);
            CreateNavBarLinkItem(FilterTypes.WithError, 14, handler);
            CreateNavBarLinkItem(FilterTypes.ByPrinter, 9, handler);
            CreateNavBarLinkItem(FilterTypes.ByLabelFormat, 13, handler);
            CreateNavBarLinkItem(FilterTypes.ByComputer, 8, handler);
            // Only this link is kept, because its Enabled state follows whether the grid reports
            // this computer as available.
            m_thisComputerItem = CreateNavBarLinkItem(FilterTypes.ThisComputer, 12, handler);
            CreateNavBarLinkItem(FilterTypes.Custom, 0, handler);
        }

        /// <summary>
        /// The argument must box a FilterTypes value (or its underlying int); any other type makes
        /// the cast throw.
        /// </summary>
        protected override string GetViewSelectorName(object filterType)
        {
            return ViewerPlugin.GetFilterTagString((FilterTypes)filterType);
        }

        protected override string GetViewTitleName(object filterType)
        {
            return ViewerPlugin.GetFilterName((FilterTypes)filterType);
        }

        /// <summary>
        /// Clicks whose sender is not a NavBarItem are ignored.
        /// </summary>
        void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem item = sender as NavBarItem;

            if (item == null)
                return;

            Populate(item);
        }

        void SetThisComputerEnabled(bool enabled)
        {
            // Enabled is changed only on the grid's UI thread; Invoke blocks until the change has
            // run there.
            if (m_mainControl.InvokeRequired)
            {
                m_mainControl.Invoke(new DelegateBool(SetThisComputerEnabledInvoked), enabled);
            }
            else
            {
                SetThisComputerEnabledInvoked(enabled);
            }
        }
		 
        void SetThisComputerEnabledInvoked(bool enabled)
        {
            try
            {
                m_thisComputerItem.Item.Enabled = enabled;
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        /// <summary>
        /// Any failure while asking the grid, or while setting the link, leaves the link's previous
        /// Enabled state in place.
        /// </summary>
        void UpdateThisComputerFilterItem()
        {
            try
            {
                SetThisComputerEnabled(m_mainControl.IsThisComputerAvailable());
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        override public bool IsDataAvailable
        {
            get
            {
                // Defers to the base class check, passing PrintJobSummary as the record type.
                return CheckForData(typeof(PrintJobSummary));
            }
        }

        public bool LoadPlugin()
        {
            // Returns the RunAsReprintConsole preference unchanged, so the plugin loads only in
            // that mode.
            if (GeneralPreferences.RunAsReprintConsole)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        override public string Name
        {
            get
            {
                return ViewerPlugin.GetViewerPluginName();
            }
        }

        public string RegistryKey
        {
            get
            {
                return "BarTender Print Job";
            }
        }

        public int SortPriority
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The grid loads first, then the preview, then the ThisComputer link. An exception stops
        /// the remaining steps without notice; a failing grid load, for example, leaves the preview
        /// and the link untouched.
        /// </summary>
        public void Populate()
        {
            try
            {
                m_mainControl.Populate();
                m_previewControl.PopulateFromNavigator();
                UpdateThisComputerFilterItem();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Unlike Populate, this reruns the current search before refreshing the grid, so the grid
        /// shows fresh search results.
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
            catch (Exception)
            { }
        }

        public void Populate(NavBarItem item)
        {
            try
            {
                // The clicked item's Tag must box a FilterTypes value. A wrong Tag throws here,
                // and the catch leaves the filter and the view unchanged.
                CurrentFilterType = (FilterTypes)item.Tag;

                // Custom hides the timespan selector; every other filter shows it.
                if (CurrentFilterType == FilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // Without focus, only the new filter and the timespan visibility are applied; the
                // data is not reloaded.
                if (CallGetFocus())
                {
                    Populate();
                }
            }
            catch
            { }
        }

        override public Control MainControl
        {
            get
            {
                return m_mainControl;
            }
        }

        /// <summary>
        /// Saves the details state before the grid state. Nothing is caught here, so an exception
        /// reaches the caller and skips the grid save.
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
                return ViewerPlugin.GetFilterName(m_currentFilterType);
            }
        }

        /// <summary>
        /// The setter only stores the value; callers must repopulate to apply it, as
        /// Populate(NavBarItem) does.
        /// </summary>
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
            get { return BtStrings.IDS_LABELS_MENU; }
        }

        public string DetailsName
        {
            get { return BtStrings.IDS_LABELS; }
        }

        public string PreviewMenuName
        {
            get { return BtStrings.IDS_LABELIMAGE; }
        }

        public string PreviewName
        {
            get 
            {
                // Falls back to the resource caption when no preview control exists.
                if (m_previewControl == null)
                {
                    return BtStrings.IDS_LABEL_IMAGE;
                }
                else
                {
                    return m_previewControl.PreviewName;
                }

            }
        }
        
        public void PreviewMinSizeChanged()
        {
            // Forwarded only when a host plugin control is attached.
            if (MyPluginControl != null)
            {
                MyPluginControl.PreviewMinSizeChanged();
            }
        }

        public void LoadState()
        {
            // Restores the grid before the details, skipping any control that is null.
            if (m_mainControl != null)
            {
                m_mainControl.LoadState();
            }

            if (m_detailControl != null)
            {
                m_detailControl.LoadState();
            }
        }

        public void Localize(CultureInfo culture)
        {
            try
            {
                // Recomputes the group caption and each link caption from the link's FilterTypes
                // Tag. A failure partway through leaves the remaining captions in the old
                // language.
                m_navBarGroup.Caption = Name;

                foreach (NavBarItemLink item in m_navBarGroup.ItemLinks)
                {
                    item.Item.Caption = ViewerPlugin.GetFilterTagString((FilterTypes)item.Item.Tag);
                }
            }
            catch
            {}
        }

        public void NonResourceManagerLocalize()
        {
        }
        
        /// <summary>
        /// Keeps the details panel in step with the label picked in the preview, the reverse of the
        /// two details handlers below.
        /// </summary>
        void m_previewControl_OnLabelChanged(DataAccess.Label label)
        {
            try
            {
                m_detailControl.SetLabel(label);
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        void m_mainControl_OnRowChanged()
        {
            try
            {
                // Case trace: with no previous job, or a different ID (last 5, new 7), both panels
                // are cleared and then reloaded for job 7. With the same ID (5 and 5), only the
                // details are repopulated and the preview stays as it is. With no selected job,
                // the panels are cleared and the last job is reset.
                DxPrintJobInfo job = m_mainControl.CurrentPrintJob;

                //	Check of either job or last job are null, or if they jobid are different, then clear the sub panels
                if (m_lastPrintJob == null || job == null || (m_lastPrintJob.PrintJobID != job.PrintJobID))
                {
                    m_detailControl.Clear();
                    m_previewControl.ClearSync();
                }
                else if (m_lastPrintJob.PrintJobID == job.PrintJobID)
                {
                    // A reselection of the same job refreshes only the details and returns before
                    // the preview is touched.
                    m_detailControl.Populate(m_lastPrintJob.PrintJobID);
                    return;
                }

                // With no selected job, m_lastPrintJob is cleared, so the next
                // selection is always treated as a change.
                if (job == null)
                {
                    m_lastPrintJob = null;
                    return;
                }

                // Recorded before the panels are filled, so the next row change compares against
                // this job even if population throws.
                m_lastPrintJob = job;

                m_detailControl.Populate(m_lastPrintJob.PrintJobID);

                if (job == null)
                {
                    m_previewControl.PopulateFromNavigator();
                }
                else
                {
                    // The preview loads by the job's ID, the same ID that was used for the
                    // details.
                    m_previewControl.Populate(job.PrintJobID);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Selecting a label object row in the details panel moves the preview to that object.
        /// </summary>
        void m_detailControl_LabelObjectRowChanged(LabelObject labelObject)
        {
            try
            {
                m_previewControl.ChangeLabel(labelObject);
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        /// <summary>
        /// Selecting a label row in the details panel moves the preview to that label.
        /// </summary>
        void m_detailControl_LabelRowChanged(LabelDetails label)
        {
            try
            {
                m_previewControl.ChangeLabel(label);
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        //	Upon disconnect, the connection will go down, so the search is invalid.
        void OnBeforeDisconnect()
        {
            try
            {
                // The disconnect event may be raised off the UI thread, so clearing the search is
                // marshalled through the grid control.
                if (m_mainControl.InvokeRequired)
                {
                    m_mainControl.Invoke(new DelegateUpdate(HandleDisconnectInvoked));
                }
                else
                {
                    HandleDisconnectInvoked();
                }
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        //	Invokable method
        void HandleDisconnectInvoked()
        {
            try
            {
                ClearSearch();
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        void m_labelSearcher_OnFailedSearch(DbSearchLabels labelSearcher)
        {
            try
            {
                // Marshals through Invoke with no InvokeRequired check; called on the UI thread,
                // Invoke runs the delegate directly. If the grid has no window handle, the call
                // throws and the failure goes unreported.
                m_mainControl.Invoke(new DelegateUpdate(FailedSearchInvoked));
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        void FailedSearchInvoked()
        {
            //	Ok, we have to do some work on this one.  Since it is no longer indicating that there are no labels matching the search
            //	our code has to explicitly determine this state.

            try
            {
                // Maps the searcher's last error to a message: SearchResultsUnavailable2 shows the
                // no-results notice, AccessViolation2 shows a database error, and any other value
                // shows the empty-criteria error.
                if (m_labelSearcher.LastError == DbSearchError.SearchResultsUnavailable2)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.INF_NO_SEARCH_RESULTS);
                }
                else if (m_labelSearcher.LastError == DbSearchError.AccessViolation2)
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.ERR_DATABASE_VIOLATION);
                }
                else
                {
                    SeagullMessage.Show(SeagullMessage.MsgNum.ERR_EMPTY_SEARCH_CRITERIA);
                }

                // Listeners are notified only after the user has been shown the message.
                if (FailedSearch != null)
                {
                    FailedSearch(this);
                }
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        void m_labelSearcher_OnApplySearch(DbSearchLabels searcher)
        {
            ApplySearch();
        }

        //	Framework stuff for notification of search	


        public event DelegateISupportSearch FailedSearch;

        public event DelegateISupportSearch SuccessfulSearch;

        public bool Search(string criteria)
        {
            try
            {
                // Returns the searcher's StartSearch result, and any exception becomes false.
                return m_labelSearcher.StartSearch(criteria);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string Criteria
        {
            get
            {
                return m_labelSearcher.Criteria;
            }
        }

        void ApplySearch()
        {
            try
            {
                if (m_mainControl.InvokeRequired)
                {
                    m_mainControl.Invoke(new DelegateUpdate(ApplySearchInvoked));
                }
                else
                {
                    ApplySearchInvoked();
                }
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }

        void ApplySearchInvoked()
        {
            try
            {
                // Listeners learn of the success before the grid reloads.
                if (SuccessfulSearch != null)
                {
                    SuccessfulSearch(this);
                }

                //	These two functions have to know nothing.  The latest search is always used.
                m_mainControl.SearchMode = true;
                m_detailControl.SearchMode = true;

                m_mainControl.Populate();
                m_previewControl.PopulateFromNavigator();
            }
            catch
            {
                //	Swallow because it is not critical
            }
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
            catch
            {
                //	Swallow because it is not critical
            }
        }

        public void ClearSearchInvoked()
        {
            try
            {
                // The searcher is cleared before search mode is switched off, and only the grid is
                // repopulated here; unlike applying a search, the preview is not reloaded.
                m_labelSearcher.ClearSearch();
                m_mainControl.SearchMode = false;
                m_detailControl.SearchMode = false;
                m_mainControl.Populate();
            }
            catch
            {
                //	Swallow because it is not critical
            }
        }
    }
}
