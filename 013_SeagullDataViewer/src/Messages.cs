/*
 * Supplies the viewer with a messages plugin that turns navigation bar clicks into a filtered
 * message grid. ViewerPlugins builds the plugin list, and it holds one ViewerPlugin unless the
 * reprint console preference is set. ViewerPlugin owns a Main control, built in its constructor,
 * and remembers the current FilterTypes value. A link click reads the FilterTypes from the item's
 * Tag, hides the time span selector for Custom and shows it otherwise, then repopulates the grid
 * only if the focus query returns true. The control's state is restored through LoadState and
 * saved through Close, and the explicit interface members simply forward to the base class.
 */
using System;
using System.Collections.Generic;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;
using BtSystem = Seagull.BtSystem;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Seagull.DataViewer;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Messages;

namespace Seagull.DataViewer
{
    /// <summary>
    /// Initial capacity is 1 because the list never receives more than one plugin.
    /// </summary>
    public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
    {
        public ViewerPlugins() : base(1)
        {
            // In reprint console mode the list stays empty, and LoadPlugin returns false in the
            // same mode.
            if (!GeneralPreferences.RunAsReprintConsole)
                Add(new ViewerPlugin());
        }
    }

    public class ViewerPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
    {
        /// <summary>
        /// Created once in the constructor; MainControl, Handle, populating, refreshing and state
        /// saving all go through this control.
        /// </summary>
        Main m_messages;
        /// <summary>
        /// Starts as None, so CurrentFilterName yields the IDS_NONE string until a link has been
        /// clicked.
        /// </summary>
        FilterTypes m_currentFilterType = FilterTypes.None;

        internal static string RegistryPath
        {
            get
            {
                // Appends a "Messages" subkey to the viewer's own registry path.
                return Viewer.RegistryPath + "\\Messages";
            }
        }
        
        #region IViewerPlugin Members


        public ViewerPlugin() : base()
        {
            // The control is given this plugin instance when it is built.
            m_messages = new Main(this);
        }



        public override int DesiredIndex
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Titles and selector captions share the same text, so changing one mapping changes both.
        /// </summary>
        protected override string GetViewTitleName(object typeObj)
        {
            return GetViewSelectorName(typeObj);
        }

        /// <summary>
        /// typeObj must be a boxed FilterTypes: a null or differently typed value throws on the
        /// cast, while an undefined enum number reaches the default branch and yields an empty
        /// string.
        /// </summary>
        protected override string GetViewSelectorName(object typeObj)
        {
            FilterTypes ft = (FilterTypes)typeObj;

            switch (ft)
            {
                case FilterTypes.All:
                    return BtStrings.IDS_ALLMESSAGES;
                case FilterTypes.ByApplication:
                    return BtStrings.IDS_MESSAGESBYAPPLICATION;
                case FilterTypes.ByComputer:
                    return BtStrings.IDS_MESSAGES_BY_COMPUTER;
                case FilterTypes.Custom:
                    return BtSystem.BtStringResources.BtStrings.IDS_CUSTOM;
                case FilterTypes.None:
                    return BtStrings.IDS_NONE;
                default:
                    return string.Empty;
            }
        }

        #region BarTenderSuite
        public override string Name
        {
            get
            {

                // The result reads as the suite product name, a colon, then the uppercase messages
                // string, and Localize uses it as the group caption.
                return string.Format("{0}: {1}", Seagull.BarTender.Update.Support.ProductNameBarTenderSuite, BtStrings.IDS_MESSAGES_UPPERCASE);
            }
        }
        #endregion

        /// <summary>
        /// Detail and preview are unused: both controls are null and their names are empty strings.
        /// </summary>
        public System.Windows.Forms.Control DetailControl
        {
            get { return null; }
        }

        public System.Windows.Forms.Control PreviewControl
        {
            get
            { return null; }
        }


        public string CurrentFilterName
        {
            get { return GetViewTitleName(m_currentFilterType); }
        }


        internal FilterTypes CurrentFilterType
        {
            get { return m_currentFilterType; }
            set { m_currentFilterType = value; }
        }



        public string DetailsMenuName
        {
            get { return string.Empty; }
        }

        public string DetailsName
        {
            get { return string.Empty; }
        }


        public string PreviewMenuName
        {
            get { return string.Empty; }
        }

        public string PreviewName
        {
            get { return string.Empty; }
        }



        public override bool IsDataAvailable
        {
            get
            {
                // Data availability depends only on whether CheckForData finds LogMessage records.
                return CheckForData(typeof(DataAccess.LogMessage));
            }
        }

        public override Control MainControl
        {
            get { return m_messages; }
        }

        public IntPtr Handle
        {
            get { return m_messages.Handle; }
        }

        public void InitializeGroup()
        {
            // One handler is shared by all four links. Populate and Localize read the FilterTypes
            // back from each item's Tag, so every link created here must carry that value.
            DevExpress.XtraNavBar.NavBarLinkEventHandler handler = new DevExpress.XtraNavBar.NavBarLinkEventHandler(OnLinkClicked);
            CreateNavBarLinkItem(FilterTypes.All, 5, handler);
            CreateNavBarLinkItem(FilterTypes.ByApplication, 15, handler);
            CreateNavBarLinkItem(FilterTypes.ByComputer, 8, handler);
            CreateNavBarLinkItem(FilterTypes.Custom, 0, handler);
        }

        void OnLinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Clicks whose sender is not a NavBarItem are ignored.
            DevExpress.XtraNavBar.NavBarItem item = sender as DevExpress.XtraNavBar.NavBarItem;
            if (item == null) return;
            Populate(item);
        }

        #region IRpsWnd Members

        /// <summary>
        /// Loads the plugin.
        /// </summary>
        public bool LoadPlugin()
        {
            if (GeneralPreferences.RunAsReprintConsole)
                return false;

            return true;
        }


        public string RegistryKey
        {
            get
            {

                return "Application Messages";
            }
        }


        public int SortPriority
        {
            get { return 1; }
        }



        public void Populate(DevExpress.XtraNavBar.NavBarItem item)
        {
            try
            {
                // If the Tag cast fails, the catch swallows the error and the previous filter
                // stays in place.
                CurrentFilterType = (FilterTypes)item.Tag;

                if (CurrentFilterType == FilterTypes.Custom)
                {
                    // Custom hides the time span selector and every other filter shows it, before
                    // any repopulation happens.
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // When the focus query returns false, the new filter is only stored, and a later
                // Populate() call will apply it.
                if (CallGetFocus())
                    Populate();
            }
            catch
            {
            }
        }

        public void Populate()
        {
            try
            {
                // The visibility toggle is repeated here so that calls not coming from a click
                // still match the selector to the stored filter.
                if (CurrentFilterType == FilterTypes.Custom)
                {
                    CallSetTimespanVisible(false);
                }
                else
                {
                    CallSetTimespanVisible(true);
                }

                // Errors from filling the grid are swallowed, leaving the grid in whatever state
                // it had reached.
                m_messages.PopulateGrid();
            }
            catch
            {
            }
        }

        public void Refresh()
        {
            try
            {
                m_messages.RefreshGrid();
            }
            catch
            {
            }
        }

        public void Close()
        {
            // Saves the control's state; LoadState later restores it.
            m_messages.SaveState();
        }

        public void PreviewMinSizeChanged()
        {
            // Nothing is forwarded while no plugin control has been assigned.
            if (MyPluginControl != null)
            {
                MyPluginControl.PreviewMinSizeChanged();
            }
        }

        /// <summary>
        /// Load the preferences
        /// </summary>
        public void LoadState()
        {
            if (m_messages != null)
                m_messages.LoadState();
        }


        public void Localize(System.Globalization.CultureInfo culture)
        {
            try
            {
                // Captions are recomputed for the new culture. Because exceptions are swallowed, a
                // failure partway through leaves the remaining links with their old captions.
                m_navBarGroup.Caption = Name;
                foreach (DevExpress.XtraNavBar.NavBarItemLink link in m_navBarGroup.ItemLinks)
                {
                    link.Item.Caption = GetViewSelectorName(link.Item.Tag);
                }
            }
            catch
            {
            }
        }

        public void NonResourceManagerLocalize() { }

        #endregion

        #region IViewerPlugin Members

        /// <summary>
        /// These explicit interface members only forward to the base class, so any behaviour lives
        /// there.
        /// </summary>
        void IViewerPlugin.UpdatePanelNames()
        {
            base.UpdatePanelNames();
        }

        void IViewerPlugin.ExportView()
        {
            base.ExportView();
        }

        DevExpress.XtraNavBar.NavBarGroup IViewerPlugin.NavGroup
        {
            get { return base.NavGroup; }
        }

        PluginControl IViewerPlugin.MyPluginControl
        {
            get
            {
                return base.MyPluginControl;
            }
            set
            {
                base.MyPluginControl = value;
            }
        }

        TimeSpans IViewerPlugin.CurrentTimeSpan
        {
            get
            {
                return base.CurrentTimeSpan;
            }
            set
            {
                base.CurrentTimeSpan = value;
            }
        }

        event QueryConnections IViewerPlugin.QueryConnections
        {
            add
            {
                base.QueryConnections += value;
            }
            remove
            {
                base.QueryConnections -= value;
            }
        }


        event DelegateViewerPluginBool IViewerPlugin.GetFocus
        {
            add
            {
                base.GetFocus += value;
            }
            remove
            {
                base.GetFocus -= value;
            }
        }

        event DelegateBool IViewerPlugin.OnSetTimespanVisible
        {
            add
            {
                base.OnSetTimespanVisible += value;
            }
            remove
            {
                base.OnSetTimespanVisible -= value;
            }
        }


        #endregion // IViewerPlugin Members

        #endregion // IViewerPlugin Members
    }



}

namespace Seagull.DataViewer.Messages
{
    /// <summary>
    /// None is the default value; the other values are stored in nav bar item Tags and mapped to
    /// captions by GetViewSelectorName.
    /// </summary>
    enum FilterTypes
    {
        None,
        All,
        ByApplication,
        ByComputer,
        Custom
    }
    
    /// <summary>
    /// All is pinned to 0 and the rest count up from it, so Information is 1, Warning 2, Error 3
    /// and Custom 4.
    /// </summary>
    enum IndexMessageSeverity
    {
        All = 0,
        Information,
        Warning,
        Error,
        Custom,
    }

}
