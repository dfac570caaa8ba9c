/*
 * Shows print jobs as a main grid with a details pane for the selected job, filtered by a kind
 * chosen from navigation links. The constructor builds both controls and subscribes to grid events
 * so the details follow the grid: after each grid populate the details load the grid's current job
 * ID, and on a focused-row change they are cleared and reloaded. A link click stores the filter
 * kind from the link's Tag, sets timespan visibility, and repopulates only when CallGetFocus
 * returns true. Localize rebuilds the link captions with the same filter-to-text mapping used for
 * view titles.
 */
using System;
using System.Windows.Forms;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.BtStringResources;
using DevExpress.XtraNavBar;
using Seagull.DataViewer.Maestro.Properties;


namespace Seagull.DataViewer.MaestroJobs
{
    public class MaestroJobsPlugin : ViewerPluginBase,IViewerPlugin, Seagull.BtSystem.UI.ILocalizable
    {
        /// <summary>
        /// Holds the enum's default value until a link click or the setter assigns one.
        /// </summary>
        private MaestroJobFilterTypes m_currentFilterType;
        private PrintJobsMain m_main;
        private PrintJobsDetails m_details;

        /// <summary>
        /// Appends the same subkey name that RegistryKey returns to the viewer's registry path.
        /// </summary>
        public static string RegistryPath
        {
            get
            {
                return Viewer.RegistryPath + @"\Printer Maestro Jobs";
            }
        }

        /// <summary>
        /// The controls must exist before the handlers are attached, because both handlers read
        /// from m_details and m_main.
        /// </summary>
        public MaestroJobsPlugin()
        {
            m_main = new PrintJobsMain(this);
            m_details = new PrintJobsDetails(this);
            m_main.FocusedRowChanged += new MaestroJobHandler(OnMainFocusedRowChanged);
            m_main.AfterPopulate += new EventHandler(OnMainAfterPopulate);
            
        }
        
        /// <summary>
        /// Unboxes filterType, so a boxed value of any other type throws an InvalidCastException.
        /// Enum values without a case give an empty string. Localize, GetViewTitleName and
        /// CurrentFilterName all rely on this mapping.
        /// </summary>
        protected override string GetViewSelectorName(object filterType)
        {
            MaestroJobFilterTypes type = (MaestroJobFilterTypes)filterType;
            
            switch (type)
            {
                case MaestroJobFilterTypes.None:
                    return BtStrings.IDS_NONE;
                case MaestroJobFilterTypes.All:
                    return Resources.IDS_ALL_PRINT_JOBS;
                case MaestroJobFilterTypes.JobsWithErrors:
                    return Resources.IDS_JOBS_WITH_ERRORS;
                case MaestroJobFilterTypes.JobsWithWarnings:
                    return Resources.IDS_JOBS_WITH_WARNINGS;
                case MaestroJobFilterTypes.JobsByComputer:
                    return Resources.IDS_JOBS_BY_COMPUTER;
                case MaestroJobFilterTypes.JobsByComputerAndPrinter:
                    return Resources.IDS_JOBS_BY_PRINTER;
                case MaestroJobFilterTypes.Custom:
                    return BtStrings.IDS_CUSTOM;
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// A view's title text is the same as its selector caption.
        /// </summary>
        protected override  string  GetViewTitleName(object filterType)
        {
            	return GetViewSelectorName(filterType);
        }
        
        public MaestroJobFilterTypes CurrentFilterType
        {
            get
            {
                return this.m_currentFilterType;
            }
            set
            {
                this.m_currentFilterType = value;
            }
        }
        /// <summary>
        /// Loads the details for the grid's CurrentJobID after each populate, so a refill or
        /// refresh that moves the current row keeps the details in step.
        /// </summary>
        private void OnMainAfterPopulate(object sender, EventArgs e)
        {
            m_details.Populate(m_main.CurrentJobID);
        }
        /// <summary>
        /// Clears the details before loading the newly focused job.
        /// </summary>
        private void OnMainFocusedRowChanged(object sender, int maestroJobID)
        {
            m_details.ClearAndRetrievingSync();
            m_details.Populate(maestroJobID);
        }
        #region IViewerPlugin Members

        public override int DesiredIndex
        {
            get { return 2; }
        }

        /// <summary>
        /// Asks the base class whether any MaestroJob data exists.
        /// </summary>
        public override bool IsDataAvailable
        {
            get { return CheckForData(typeof(MaestroJob)); }
        }

        /// <summary>
        /// The plugin declines to load when the application runs as the reprint console, and loads
        /// otherwise.
        /// </summary>
        public bool  LoadPlugin() 
        {
            if (GeneralPreferences.RunAsReprintConsole)
            {
                return false;
            }
            return true;
        }

        public void Populate()
        {
            m_main.PopulateGrid();
        }

        /// <summary>
        /// The link's Tag carries the filter kind. For example, Custom hides the timespan selector,
        /// and All or any other kind shows it. If the cast or a later call throws, the exception is
        /// caught and ignored, so the view stays as it was.
        /// </summary>
        public void Populate(NavBarItem item)
        {
            try
            {
                this.CurrentFilterType =  (MaestroJobFilterTypes)item.Tag;
                if (this.CurrentFilterType == MaestroJobFilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }
                // The grid is only refilled when the host grants focus through CallGetFocus.
                if (CallGetFocus())
                {
                    Populate();
                }
            }
            catch
            {
            }

        }

        public void Refresh()
        {
            m_main.RefreshGrid();
        }

        public void Close()
        {
            m_main.SaveState();
        }
        /// <summary>
        /// All links share one click handler. They are added in this order, each with its filter
        /// kind and a number passed as-is to CreateNavBarLinkItem.
        /// </summary>
        public void InitializeGroup()
        {
            NavBarLinkEventHandler handler = new NavBarLinkEventHandler(OnLinkClicked);
            CreateNavBarLinkItem(MaestroJobFilterTypes.All, 2, handler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsWithWarnings, 3, handler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsWithErrors, 1, handler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsByComputer, 8, handler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.JobsByComputerAndPrinter, 9, handler);
            CreateNavBarLinkItem(MaestroJobFilterTypes.Custom, 0, handler);
        }

        /// <summary>
        /// The null checks only matter if a control was never created, since the constructor
        /// normally builds both.
        /// </summary>
        public void LoadState()
        {
            if (m_main != null)
            {
                m_main.LoadState();
            }
            if (m_details != null)
            {
                m_details.LoadState();
            }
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

        /// <summary>
        /// Combines the product name and the print-jobs string. Localize also uses it as the group
        /// caption.
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format("{0}: {1}", Support.ProductNamePrinterMaestro, BtStrings.IDS_PRINT_JOBS);
            }
        }

        public string RegistryKey
        {
            get { return @"Printer Maestro Jobs"; }
        }

        public int SortPriority
        {
            get
            {
                return 3;
            }
        }

        public string DetailsMenuName
        {
            get
            {
                return Resources.IDS_SELECTED_PRINTER_MAESTRO_JOBS_DETAILS;
            }
        }

        public string DetailsName
        {
            get
            {
                return Resources.IDS_SELECTED_PRINTER_MAESTRO_JOBS_DETAILS;
            }
        }

        public string PreviewMenuName
        {
            get { return ""; }
        }

        public string PreviewName
        {
            get { return ""; }
        }

        public override Control MainControl
        {
            get
            {
                return m_main;
            }
        }

        /// <summary>
        /// Derived from the current filter on each read, so it changes as soon as CurrentFilterType
        /// is set.
        /// </summary>
        public string CurrentFilterName
        {
            get
            {
                return GetViewTitleName(CurrentFilterType);
            }
        }

        public Control DetailControl
        {
            get
            {
                return m_details;
            }
        }

        /// <summary>
        /// This plugin offers no preview pane, which matches the empty preview names.
        /// </summary>
        public Control PreviewControl
        {
            get
            {
                return null;
            }

        }
        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Reapplies the group caption, then recomputes each link's caption from the filter kind
        /// stored in its Tag. Any exception is caught and ignored.
        /// </summary>
        public void Localize(System.Globalization.CultureInfo culture)
        {
            try 
            {
                m_navBarGroup.Caption = this.Name;
                
                foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
                {
                    link.Item.Caption = GetViewSelectorName((MaestroJobFilterTypes)link.Item.Tag);
                }
            }
            catch
            {
            }

        }
        #endregion

        #region ILocalizable

        public void NonResourceManagerLocalize()
        {
        }

        #endregion
   
        #region IViewerPlugin Members

        /// <summary>
        /// These explicit interface members forward to the members of the same name that this class
        /// inherits.
        /// </summary>
        void IViewerPlugin.UpdatePanelNames()
        {
            this.UpdatePanelNames();
        }

        void IViewerPlugin.ExportView()
        {
            this.ExportView();
        }

        Seagull.DataViewer.DataAccess.TimeSpans IViewerPlugin.CurrentTimeSpan
        {
            get
            {
                return this.CurrentTimeSpan;
            }
            set
            {
                this.CurrentTimeSpan = value;
            }
        }

        DevExpress.XtraNavBar.NavBarGroup IViewerPlugin.NavGroup
        {
            get { return this.NavGroup; }
        }

        /// <summary>
        /// Handlers are added to and removed from the inherited event, so subscribers through the
        /// interface and through the class share one list.
        /// </summary>
        event QueryConnections IViewerPlugin.QueryConnections
        {
            add { this.QueryConnections+=value; }
            remove { this.QueryConnections-=value; }
        }

        event DelegateViewerPluginBool IViewerPlugin.GetFocus
        {
            add { this.GetFocus += value; }
            remove { this.GetFocus -= value; }
        }

        event DelegateBool IViewerPlugin.OnSetTimespanVisible
        {
            add { this.OnSetTimespanVisible += value; }
            remove { this.OnSetTimespanVisible -= value; }
        }

        PluginControl IViewerPlugin.MyPluginControl
        {
            get
            {
                return this.MyPluginControl;
            }
            set
            {
                this.MyPluginControl = value;
            }
        }

        #endregion

    }
}
