/*
 * Plugs printer events into the viewer as one grid control with no detail or preview panel, plus a
 * navigation group of three filter links. Clicking a link goes through OnLinkClicked to
 * Populate(NavBarItem), which reads the filter from the item's Tag, stores it in
 * CurrentFilterType, shows the timespan control for every filter but Custom, and fills the grid
 * only when CallGetFocus returns true. Localize relabels the links that InitializeGroup creates,
 * using the same enum-to-text mapping as the view titles. LoadState and Close hand the grid's
 * state loading and saving to PrinterEventsMain.
 */
using System.Windows.Forms;
using System.Globalization;  
using DevExpress.XtraNavBar;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Maestro.Properties;
using Seagull.BtSystem.BtStringResources;


namespace Seagull.DataViewer.PrinterEvents
{
    public class PrinterEventsPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
    {
        PrinterEventFilterTypes m_currentFilterType;
        PrinterEventsMain m_main;

        public static string RegistryPath { get { return Viewer.RegistryPath + @"\Print Events";} }

        public PrinterEventsPlugin()
            : base()
        {
            // The grid is built eagerly and is given this plugin instance, so MainControl returns
            // it as soon as construction finishes.
            m_main = new PrinterEventsMain( this);
        }

        //Has to be mapped directly to the enum because we might let people extend the different views with their own plugins without creating a new enum
        protected override string GetViewSelectorName(object filterType)
        {
            // The unboxing cast throws unless filterType is a boxed PrinterEventFilterTypes, so
            // callers must pass the enum and not a plain integer.
            PrinterEventFilterTypes pEvent = (PrinterEventFilterTypes)filterType;

            switch (pEvent)
            {
                case PrinterEventFilterTypes.None:
                    return BtStrings.IDS_NONE;
                case PrinterEventFilterTypes.All:
                    return Resources.IDS_ALL_PRINTER_EVENTS;
                case PrinterEventFilterTypes.EventsByComputerAndPrinter:
                    return Resources.IDS_EVENTS_BY_PRINTER;
                case PrinterEventFilterTypes.Custom:
                    return BtStrings.IDS_CUSTOM;
                // An enum value without a case gets an empty caption rather than an exception.
                default:
                    return "";
            }
        }

        protected override string GetViewTitleName(object filterType)
        {
            // Titles and selector captions are the same text; for example, All maps to
            // IDS_ALL_PRINTER_EVENTS in both.
            return GetViewSelectorName(filterType);
        }

        /// <summary>
        /// The current view being shown.
        /// </summary>
        public PrinterEventFilterTypes CurrentFilterType
        {
            get { return m_currentFilterType; }
            set { m_currentFilterType = value; }
        }

        #region IViewerPlugin Members

        public override string Name
        {
            get { return string.Format( "{0}: {1}", Support.ProductNamePrinterMaestro, BtStrings.IDS_PRINTER_EVENTS); }
        }

        public string RegistryKey
        {
            get { return "Print Events"; }
        }

        public int SortPriority
        {
            get { return 4; }
        }

        public string DetailsMenuName
        {
            // Empty names here, together with the null DetailControl and PreviewControl, mean this
            // plugin supplies only a main panel.
            get { return ""; }
        }

        public string DetailsName
        {
            get { return ""; }
        }

        public string PreviewMenuName
        {
            get { return ""; }
        }

        public string PreviewName
        {
            get { return ""; }
        }

        public override System.Windows.Forms.Control MainControl
        {
            get { return m_main; }
        }

        public string CurrentFilterName
        {
            get { return GetViewTitleName(CurrentFilterType); }
        }

        public Control DetailControl
        {
            get { return null;}
        }

        public Control PreviewControl
        {
            get { return null; }
        }

        public override int DesiredIndex
        {
            get { return 3;}
        }

        public override bool IsDataAvailable
        {
            get { return base.CheckForData(typeof(DataAccess.PrinterEvent)); }
        }

        /// <summary>
        /// Method to decide whether or not the plugin should be instanced.  Called after the constructor.
        /// </summary>
        public bool LoadPlugin()
        {
            // Equivalent to !RunAsReprintConsole: in reprint-console mode the plugin reports that
            // it should not load.
            return (GeneralPreferences.RunAsReprintConsole) ? false : true;
        }

        public void Populate()
        {
            m_main.PopulateGrid();
        }

        public void Populate(NavBarItem item)
        {
            try
            {
                // A null Tag or a Tag of another type throws here, and the empty catch swallows
                // it, so the filter, timespan control and grid all stay as they were.
                CurrentFilterType = (PrinterEventFilterTypes)item.Tag;

                //A little hacky to wire up the plugin but we do not want timespan relationship for customized views
                if (CurrentFilterType == PrinterEventFilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // When focus is not granted, only the filter and the timespan visibility change
                // and the grid keeps its old rows.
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

        public void Close()
        {
            m_main.SaveState();
        }

        public void InitializeGroup()
        {
            NavBarLinkEventHandler delOnLinkClicked = new NavBarLinkEventHandler( OnLinkClicked);
            base.CreateNavBarLinkItem( PrinterEventFilterTypes.All, 2, delOnLinkClicked);
            base.CreateNavBarLinkItem( PrinterEventFilterTypes.EventsByComputerAndPrinter, 9, delOnLinkClicked);
            base.CreateNavBarLinkItem( PrinterEventFilterTypes.Custom, 0, delOnLinkClicked);   //0 means we will reset in UpdatePanelNames
        }

        public void LoadState()
        {
            if (m_main != null)
            {
                m_main.LoadState();
            }
        }

        #endregion

        #region PrinterEventsPlugin Members

        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // A sender that is not a NavBarItem is ignored, because Populate needs the item's Tag.
            NavBarItem item = sender as NavBarItem;
            if(item == null)
            {
                return;
            }

            Populate(item);
        }
        #endregion

        #region ILocalizable Members

        public void Localize(CultureInfo culture)
        {
            // Any exception stops the relabeling silently, so the links that come after the
            // failure keep their old captions.
            try
            {
                //Localize the parent group
                m_navBarGroup.Caption = this.Name;

                foreach (NavBarItemLink item in m_navBarGroup.ItemLinks)
                {
                    //You have to take the tag because the item may be "custom" and the filter may not.
                    item.Item.Caption = GetViewSelectorName((PrinterEventFilterTypes)item.Item.Tag);
                }
            }
            catch { }
        }

        #endregion

        public void NonResourceManagerLocalize()
        {
        }

        /// <summary>
        /// Explicit interface members forward to the base class, so calls made through
        /// IViewerPlugin reach the shared export code.
        /// </summary>
        void IViewerPlugin.ExportView()
        {
            base.ExportView();
        }
    }
}
