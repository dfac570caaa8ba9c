using System;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraNavBar;
using Seagull.DataViewer.DataAccess;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.Maestro.Properties;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.InventoryEvents
{
    /// <summary>
    /// Navigation-bar plugin for inventory events, with a detail panel that follows the focused
    /// grid row.
    /// </summary>
    public class InventoryEventsPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
    {
        #region Strings/Constants/Variables

        InventoryEventFilterTypes m_currentFilterType;
        InventoryEventsMain m_main;
        InventoryEventDetails m_details;

        #endregion

        public static string RegistryPath { get { return Viewer.RegistryPath + @"\Inventory Events";} }

        public InventoryEventsPlugin()
            : base()
        {
            // Both controls must exist before the handlers below are attached, since each handler
            // reaches m_details or m_main.
            m_main = new InventoryEventsMain( this);
            m_details = new InventoryEventDetails( this);
            m_main.FocusedEventChanged += OnMainFocusedEventChanged;
            m_main.AfterPopulate += OnMainAfterPopulate;
        }

        //Has to be mapped directly to the enum because we might let people extend the different views with their own plugins
        //without creating a new enum
        protected override string GetViewSelectorName(object filterType)
        {
            InventoryEventFilterTypes iEvent = (InventoryEventFilterTypes)filterType;

            switch (iEvent)
            {
                case InventoryEventFilterTypes.None:
                    return BtStrings.IDS_NONE;
                case InventoryEventFilterTypes.All:
                    return Resources.IDS_ALL_INVENTORY_EVENTS;
                case InventoryEventFilterTypes.GroupByDescription:
                    return Resources.IDS_EVENTS_BY_ITEM;
                case InventoryEventFilterTypes.Custom:
                    return BtStrings.IDS_CUSTOM;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Title and selector share one caption, so renaming a view changes both.
        /// </summary>
        protected override string GetViewTitleName(object filterType)
        {
            return GetViewSelectorName(filterType);
        }

        /// <summary>
        /// The current view being shown.
        /// </summary>
        public InventoryEventFilterTypes CurrentFilterType
        {
            get { return m_currentFilterType; }
            set { m_currentFilterType = value; }
        }

        /// <summary>
        /// When the focused event changes we have to clear out the detail panel and repopulate it.
        /// The reason for the code is that when the user changes the filter type or the timespan, we will be
        /// using an SQL query to repopulate the data.  We found in tests that if the user holds down the up/down
        /// arrow, there is a lag when they stop pressing the up/down arrow.  The solution is to not populate
        /// the detail panel async
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="selectedEvent"></param>
        private void OnMainFocusedEventChanged(object sender, DataAccess.InventoryEvent selectedEvent)
        {
            // The detail panel is cleared synchronously before refilling, so details of the
            // previously focused event never remain beside the new one.
            m_details.ClearSync();
            m_details.Populate(selectedEvent);
        }

        /// <summary>
        /// After the grid reloads, the details are refilled for the current row; when the grid has
        /// no current event the panel keeps its previous content.
        /// </summary>
        private void OnMainAfterPopulate( object sender, EventArgs e)
        {
            if(m_main.CurrentEvent != null)
            {
                m_details.Populate( m_main.CurrentEvent);
            }
        }

        #region IViewerPlugin Members

        public override string Name
        {
            get { return string.Format("{0}: {1}", Support.ProductNamePrinterMaestro, BtStrings.IDS_INVENTORY_EVENTS); }
        }

        public string RegistryKey
        {
            get { return "Inventory Events"; }
        }

        public int SortPriority
        {
            get { return 5; }
        }

        /// <summary>
        /// Menu and panel share one caption; both are non-empty because this plugin does supply a
        /// detail control.
        /// </summary>
        public string DetailsMenuName
        {
            get { return Resources.IDS_SELECTED_INVENTORY_EVENTS_DETAILS; }
        }

        public string DetailsName
        {
            get { return Resources.IDS_SELECTED_INVENTORY_EVENTS_DETAILS; }
        }

        public string PreviewMenuName
        {
            get { return string.Empty; }
        }

        public string PreviewName
        {
            get { return string.Empty; }
        }

        public override System.Windows.Forms.Control MainControl
        {
            get { return m_main; }
        }

        public string CurrentFilterName
        {
            get { return GetViewTitleName(CurrentFilterType); }
        }

        /// <summary>
        /// Unlike the printer events plugin, this returns a real control, so the host gets a detail
        /// panel.
        /// </summary>
        public Control DetailControl
        {
            get {return m_details;}
        }

        public Control PreviewControl
        {
            get { return null; }
        }

        public override int DesiredIndex
        {
            get { return 4;}
        }

        public override bool IsDataAvailable
        {
            get { return base.CheckForData(typeof(DataAccess.InventoryEvent)); }
        }

        /// <summary>
        /// Method to decide whether or not the plugin should be instanced.  Called after the constructor.
        /// </summary>
        public bool LoadPlugin()
        {
            return (GeneralPreferences.RunAsReprintConsole) ? false : true;
        }

        public void Populate()
        {
            m_main.PopulateGrid();
        }

        /// <summary>
        /// The link's Tag must be an InventoryEventFilterTypes; any failure, including a bad cast,
        /// is swallowed and the previous filter stays current.
        /// </summary>
        public void Populate(NavBarItem item)
        {
            try
            {
                CurrentFilterType = (InventoryEventFilterTypes)item.Tag;

                //A little hacky to wire up the plugin but we do not want timespan relationship for customized views
                if (CurrentFilterType == InventoryEventFilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // The grid is only queried when the plugin has focus.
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

        void IViewerPlugin.UpdatePanelNames()
        {
            base.UpdatePanelNames();
        }

        /// <summary>
        /// Only the grid layout is saved here, even though LoadState also restores the detail
        /// panel.
        /// </summary>
        public void Close()
        {
            m_main.SaveState();
        }

        /// <summary>
        /// Tags set here are what Populate and Localize cast back, so each link's tag must stay an
        /// InventoryEventFilterTypes.
        /// </summary>
        public void InitializeGroup()
        {
            NavBarLinkEventHandler delOnLinkClicked = new NavBarLinkEventHandler(OnLinkClicked);
            base.CreateNavBarLinkItem( InventoryEventFilterTypes.All, 5, delOnLinkClicked);
            base.CreateNavBarLinkItem( InventoryEventFilterTypes.GroupByDescription, 17, delOnLinkClicked);
            base.CreateNavBarLinkItem( InventoryEventFilterTypes.Custom, 0, delOnLinkClicked);   //0 means we will reset in UpdatePanelNames
        }

        /// <summary>
        /// Grid and detail panel restore their layouts separately; each null check covers its own
        /// control.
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

        #endregion

        #region InventoryEventsPlugin Members

        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem item = sender as NavBarItem;
            if (item == null)
            {
                return;
            }

            Populate(item);
        }
        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Any exception stops captioning quietly and leaves the remaining captions as they were.
        /// </summary>
        public void Localize(CultureInfo culture)
        {
            try
            {
                //Localize the parent group
                m_navBarGroup.Caption = this.Name;
                
                foreach (NavBarItemLink item in m_navBarGroup.ItemLinks)
                {
                    //You have to take the tag because the item may be "custom" and the filter may not.
                    item.Item.Caption = GetViewSelectorName((InventoryEventFilterTypes)item.Item.Tag);
                }
            }
            catch{}
        }

        #endregion

        public void NonResourceManagerLocalize()
        {
        }

        void IViewerPlugin.ExportView()
        {
            base.ExportView();
        }
    }
}
