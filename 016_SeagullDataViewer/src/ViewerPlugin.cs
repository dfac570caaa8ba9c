/*
 * Provides the security permission-check view for a data viewer host; the shown code hides it
 * whenever GeneralPreferences.RunAsReprintConsole is set. ViewerPlugins registers one
 * ViewerPlugin, and that plugin wraps a UserActions.Main control as its main control.
 * InitializeGroup adds one nav bar link per filter type. A click flows through
 * Populate(NavBarItem), which records the filter in m_currentFilterType, shows or hides the time
 * span, and fills the grid through Populate() only when CallGetFocus returns true. Captions and
 * CurrentFilterName all come from the single filter-to-string mapping in GetViewTitleName.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

using DevExpress.XtraNavBar;

using Seagull.BtSystem;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;

using Seagull.DataViewer.Core;

using Seagull.DataViewer.DataAccess;
using Seagull.UIViewerLib;

namespace Seagull.DataViewer
{
	/// <summary>
	/// Capacity 1 because at most one plugin is added; in reprint console mode the list stays
	/// empty, which matches LoadPlugin returning false.
	/// </summary>
	public class ViewerPlugins : System.Collections.Generic.List<IViewerPlugin>, IViewerPlugins
	{
		public ViewerPlugins() : base(1)
		{
			if (!GeneralPreferences.RunAsReprintConsole)
                Add(new ViewerPlugin());
		}
	}

	public class ViewerPlugin : ViewerPluginBase, IViewerPlugin, ILocalizable
	{
		#region Private Data Members

		private UserActions.Main		       m_actions;
		/// <summary>
		/// Holds the enum's default value until Populate(NavBarItem) assigns the filter of a
		/// clicked link.
		/// </summary>
		private UserActions.FilterTypes	m_currentFilterType;

		#endregion Private Data Members
		#region Internal Properties

        internal static string RegistryPath { get { return Viewer.RegistryPath + @"\Security"; } }

		#endregion Internal Properties
		#region Constructors


		public ViewerPlugin()
		{
			m_actions = new UserActions.Main(this);
		}

        /// <summary>
        /// Maps each FilterTypes value to its localized string, and any other value to an empty
        /// string; a null or non-FilterTypes argument makes the unboxing cast throw.
        /// </summary>
        protected override string GetViewTitleName(object typeObj)
        {
			UserActions.FilterTypes type = (UserActions.FilterTypes)typeObj;

			switch (type)
			{
				case UserActions.FilterTypes.All:
					return BtStrings.IDS_PERMISSION_CHECKS_ALL;

				case UserActions.FilterTypes.ByAction:
					return BtStrings.IDS_PERMISSION_CHECKS_BY_ACTION;

				case UserActions.FilterTypes.ByUser:
					return BtStrings.IDS_PERMISSION_CHECKS_BY_USER;

				case UserActions.FilterTypes.ByComputer:
					return BtStrings.IDS_PERMISSION_CHECKS_BY_COMPUTER;

				case UserActions.FilterTypes.Denied:
					return BtStrings.IDS_PERMISSION_DENIED;

				case UserActions.FilterTypes.Custom:
					return BtStrings.IDS_CUSTOM;

				case UserActions.FilterTypes.None:
					return BtStrings.IDS_NONE;
			}

			return "";
		}

		/// <summary>
		/// Reuses the title text so nav links and the view title match; Localize depends on this to
		/// rebuild link captions.
		/// </summary>
		protected override string GetViewSelectorName(object typeObj)
		{
			return GetViewTitleName(typeObj);
		}

		#endregion Constructors
		#region ViewerPluginBase Members

		public override bool IsDataAvailable
		{
			get { return (base.CheckForData(typeof(SecurityEvent))); }
		}

		public override int DesiredIndex { get { return 5; } }

		public void InitializeGroup()
		{
			// One handler serves every link, so the filter is told apart only by the clicked
			// item's Tag, which Populate(NavBarItem) unboxes as FilterTypes; None gets no link.
			NavBarLinkEventHandler	evHandler = OnLinkClicked;

			CreateNavBarLinkItem(UserActions.FilterTypes.All, 5, evHandler);
			CreateNavBarLinkItem(UserActions.FilterTypes.ByAction, 0, evHandler);
			CreateNavBarLinkItem(UserActions.FilterTypes.ByUser, 16, evHandler);
			CreateNavBarLinkItem(UserActions.FilterTypes.ByComputer, 8, evHandler);
			CreateNavBarLinkItem(UserActions.FilterTypes.Denied, 1, evHandler);
			CreateNavBarLinkItem(UserActions.FilterTypes.Custom, 0, evHandler);
		}

		private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
		{
			// Clicks whose sender is not a NavBarItem are ignored.
			NavBarItem item = sender as NavBarItem;

			if (item == null)
				return;

			// Populate the grid
			Populate(item);
		}

		#endregion ViewerPluginBase Members
		#region IViewerPlugin Members

		public bool LoadPlugin()
		{
			// Do not load this plugin (Security) in run as reprint console
			if (GeneralPreferences.RunAsReprintConsole)
				return false;
			return true;
		}

		public override string Name { get { return string.Format("{0}: {1}", Support.ProductNameSecurityCenter, BtStrings.IDS_PERMISSION_CHECKS); } }

		public string RegistryKey { get { return "Security Events"; } }

		public int SortPriority { get { return 2; } }

		public void Populate(NavBarItem item)
		{
			//
			// The plugin changed so we need to reset, since
			// it will be called from the Main.cs file as
			// well.
			//
			try
			{
				// If the Tag is not a FilterTypes the cast throws before the filter changes, and
				// the catch below leaves the previous filter in place.
				CurrentFilterType = (UserActions.FilterTypes)item.Tag;

				if(CurrentFilterType == UserActions.FilterTypes.Custom)
				{
					CallSetTimespanVisible(false);
				}
				else
				{
					CallSetTimespanVisible(true);
				}

				// Without focus only the filter and time span visibility are updated; the grid
				// waits for a later Populate() call.
				if(CallGetFocus())
				{
					// Load up the data
					Populate();
				}
			}
			catch
			{
				// Eat logging since it doesn't matter
			}
		}

		public void Populate()
		{
			//
			// The plugin did not change so we follow a
			// different path, showing the data we have for
			// the time span.
			//
			try
			{
				// This visibility step is repeated here because Populate() can be called on its
				// own, without a new item; Custom hides the time span and every other filter shows
				// it.
				if(CurrentFilterType == UserActions.FilterTypes.Custom)
				{
					CallSetTimespanVisible(false);
				}
				else
				{
					CallSetTimespanVisible(true);
				}

				m_actions.PopulateGrid();
			}
			catch
			{
				// Eat logging since it doesn't matter
			}
		}

		public void Refresh()
		{
			try
			{
				m_actions.RefreshGrid();
			}
			catch
			{
				// Eat logging since it doesn't matter
			}
		}

		/// <summary>
		/// MainControl and Handle both expose the same UserActions.Main instance created in the
		/// constructor.
		/// </summary>
		public override Control MainControl { get { return m_actions; } }

		public IntPtr Handle { get { return m_actions.Handle;	} }


		/// <summary>
		/// SaveState here pairs with LoadState below, so view state persists across sessions of the
		/// control.
		/// </summary>
		public void Close()
		{
			m_actions.SaveState();
		}

		public Control DetailControl
		{
			get
			{
				return (null);
			}
		}

		public Control PreviewControl
		{
			get
			{
				return (null);
			}
		}

		/// <summary>
		/// Uses the title mapping, so a None or unmapped filter yields IDS_NONE or an empty name.
		/// </summary>
		public string CurrentFilterName { get { return GetViewTitleName(m_currentFilterType); } }

		internal UserActions.FilterTypes CurrentFilterType { get { return m_currentFilterType; } set { m_currentFilterType = value; } }

		public string DetailsMenuName { get { return ""; } }

		public string DetailsName { get { return ""; } }

		public string PreviewMenuName { get { return ""; } }

		public string PreviewName { get { return ""; } }

		public void PreviewMinSizeChanged()
		{
			if (MyPluginControl != null)
				MyPluginControl.PreviewMinSizeChanged();
		}

		public void LoadState()
		{
			if (m_actions != null)
				m_actions.LoadState();
		}

		/// <summary>
		/// Re-reads Name and each link's Tag after a culture change; an exception on one link stops
		/// the captions of the remaining links from updating.
		/// </summary>
		public void Localize(CultureInfo culture)
		{
			try
			{
				m_navBarGroup.Caption = Name;
				foreach (NavBarItemLink link in m_navBarGroup.ItemLinks)
				{
					link.Item.Caption = GetViewSelectorName(link.Item.Tag);
				}
			}
			catch
			{
				// Eat logging since it doesn't matter
			}
		}

		public void NonResourceManagerLocalize()
		{
		}

		void IViewerPlugin.UpdatePanelNames()
		{
			UpdatePanelNames();
		}

		void IViewerPlugin.ExportView()
		{
			ExportView();
		}

        /// <summary>
        /// Explicit interface members forward to the base class so the host reaches the same time
        /// span, events and control as ViewerPluginBase.
        /// </summary>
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

		NavBarGroup IViewerPlugin.NavGroup
		{
			get
			{
				return (NavGroup);
			}
		}

		PluginControl IViewerPlugin.MyPluginControl
		{
			get
			{
				return MyPluginControl;
			}

			set
			{
				MyPluginControl = value;
			}
		}

		event QueryConnections IViewerPlugin.QueryConnections
		{
			add
			{
				QueryConnections += value;
			}

			remove
			{
				QueryConnections -= value;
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

		#endregion IViewerPlugin Members
	}
}
