/*
 * Shows print jobs in a grid that can expand each job into two detail views, its status history
 * and its print messages, and raises events so other tab pages can follow the selection and
 * refresh. The constructor does all the wiring. It builds the printer and server caches and the
 * grid populator. It sets up the designer controls, columns, event handlers and child views. It
 * hooks database connection events, the filter manager and the search box, then loads saved state.
 * Tooltip providers turn id cells into cached objects. The SearchMode setter moves calls onto the
 * UI thread.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.Properties;
using Seagull.XpoDataAccess;
using Seagull.Framework.Utility;

namespace Seagull.DataViewer.BarTender
{
	internal partial class Main : BasePluginMainControl
	{
		/// <summary>
		/// Filter view indices; IndexFilterCustom is given to the filter manager as its custom view
		/// index, and IndexFilterAllJobs is passed to the search box initializer.
		/// </summary>
		private const int IndexFilterAllJobs = 0;
		private const int IndexFilterCancelled = 1;
		private const int IndexFilterWithErrors = 2;
		private const int IndexFilterSentToPrinter = 3;
		private const int IndexFilterCustom = 4;
		private const int IndexAllTime = 0;
		private const int IndexToday = 1;
		private const int IndexLastWeek = 2;
		private const int IndexLastMonth = 3;
		private const int IndexCustomTime = 4;
		private int m_timeSpanIndex;
		private int m_viewIndex;
		private bool m_loadingGrid;
		/// <summary>
		/// Links the two detail views to the main view, matching each child row's PrintJobID to the
		/// main row's PrintJobID.
		/// </summary>
		private Seagull.BtSystem.DevExpressUtil.ChildGridManager m_childGridManager;
		private Seagull.XpoDataAccess.XpoObjectCache<int, Seagull.DataViewer.DataAccess.Printer> m_printerCache;
		/// <summary>
		/// IsThisComputerAvailable searches this cache by the server Name rather than by its int
		/// key.
		/// </summary>
		private Seagull.XpoDataAccess.XpoObjectCache<int, Seagull.DataViewer.DataAccess.Server> m_serverCache;
		private System.ComponentModel.IContainer components;
		private Seagull.BtSystem.DevExpressUtil.SGridControl m_grid;
		private DevExpress.XtraLayout.LayoutControl m_layout;
		private DevExpress.XtraEditors.ComboBoxEdit m_printer;
		private Seagull.BtSystem.DevExpressUtil.SFilterControl m_filter;
		private DevExpress.XtraEditors.TimeEdit m_timeTo;
		private DevExpress.XtraEditors.TimeEdit m_timeFrom;
		private DevExpress.XtraEditors.SimpleButton m_submit;
		private Seagull.BtSystem.DevExpressUtil.SDateEdit m_dateTo;
		private Seagull.BtSystem.DevExpressUtil.SDateEdit m_dateFrom;
		private DevExpress.XtraEditors.ComboBoxEdit m_timeSpan;
		private DevExpress.XtraEditors.ComboBoxEdit m_view;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup m_filterGroup;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem m_timeSpanLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_printerLayout;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraLayout.LayoutControlItem m_dateFromLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_dateToLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_timeFromLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_timeToLayout;
		private DevExpress.XtraLayout.LayoutControlItem m_filterLayout;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarEditItem m_searchCombo;
		private Seagull.DataViewer.DevExpressUtil.SRepositoryItemSearchBox m_searchComboEdit;
		private DevExpress.XtraBars.BarButtonItem m_searchButton;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
		private DevExpress.XtraBars.BarEditItem m_timeSpanItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_timeSpanEdit;
		private DevExpress.Utils.ImageCollection m_searchButtonImages;
		private DevExpress.XtraBars.BarStaticItem m_titleItem;

		#region Events

		/// <summary>
		/// Event fired when the main grid selects a new job.
		/// </summary>
		internal event Seagull.BtSystem.Support.DelegateUpdate RowChanged;

		/// <summary>
		/// Event fired when the main grid selects a new job.
		/// </summary>
		internal event DelegateLabelObject LabelRowChanged;

		/// <summary>
		/// Event fired when the main view performed an action
		/// that may require update in the other Tab Pages.
		/// </summary>
		internal event Seagull.BtSystem.Support.DelegateUpdate NeedUpdate;

		/// <summary>
		/// Obtain selection criteria as a string.
		/// </summary>
		internal event DelegateCriteria QueryPrintJobCriteria;

		#endregion

		public bool SearchMode {
			get { return printJobsView.SearchMode; }
			// Setting the grid's search mode from a worker thread would touch the control off its
			// owning thread, so the set is routed through Invoke. Invoke is synchronous and
			// returns only after SetSearchModeInvoked has run on the UI thread.
			set {
				if (InvokeRequired) {
					var d = new DelegateBool(SetSearchModeInvoked);
					Invoke(d, new object[] { value });
				} else
					SetSearchModeInvoked(value);
			}
		}

		protected override string RegistryPath {
			// Nests this control's saved settings one level below the plugin's key; if the plugin
			// path is "X", settings go under "X\Main".
			get { return ViewerPlugin.RegistryPath + "\\Main"; }
		}

		internal DxPrintJobInfo CurrentPrintJob {
			get { return m_currentPrintJob; }
		}

		protected override int CurrentFilterType {
			// The base class works with plain ints, so the plugin's enum filter type is cast here.
			get { return (int)Plugin.CurrentFilterType; }
		}

		private FilterTypes LastFilter {
			// The enum is kept in the base class's int field, so both sides must cast with the
			// same FilterTypes values.
			get { return (FilterTypes)_previousFilterType; }
			set { _previousFilterType = (int)value; }
		}

		private IPrintJobPlugin Plugin {
			// The plugin is stored in the base field under a more general type, and this getter
			// casts it back, so _plugin must only ever be set to an IPrintJobPlugin.
			get { return (IPrintJobPlugin)_plugin; } 
			set { _plugin = value; }
		}

		internal Main(IPrintJobPlugin pjPlugin, bool showDetails)
		{

			// The caches and the plugin are set before the populator engine and the designer code
			// run, so anything that reaches them during construction finds them ready.
			m_printerCache = new XpoObjectCache<int, Printer>();
			m_serverCache = new XpoObjectCache<int, Server>();

			Plugin = pjPlugin;

			this._populatorEngine = new GridPopulatorEngine(this);

			// The designer-created controls must exist before CustomizeComponent and
			// InitializeColumns, which fill their image lists and columns.
			InitializeComponent();
			CustomizeComponent();
			InitializeColumns();

			m_filter.Enter += OnFilterEnter;
			m_filter.Leave += OnFilterLeave;
			// Hands the designer controls to the base class fields so the shared base logic can
			// drive this grid, filter and title.
			_mainGrid = m_grid;
			_filteredView = printJobsView;

			_titleItem = m_titleItem;
			_timeSpanLabel = barStaticItem1;
			_timeSpanEdit = m_timeSpanItem;

			_filter = m_filter;

			// Allowing master-detail support
			printJobsView.OptionsDetail.AllowExpandEmptyDetails = true;
			printJobsView.OptionsDetail.SmartDetailExpandButtonMode = DetailExpandButtonMode.AlwaysEnabled;
			// With showDetails false, rows cannot open the job status and message detail views,
			// though the child views are still registered below.
			printJobsView.OptionsDetail.EnableMasterViewMode = showDetails;

			// Register for preferences language change
			//
			GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);

			Dock = DockStyle.Fill;

			var grid = m_grid.MainView as GridView;
			printJobsView.StartSorting += OnGridStartSorting;
			grid.FocusedRowChanged += OnGridFocusedRowChanged;
			m_grid.ViewRegistered += OnGridViewRegistered;
			m_grid.FocusedViewChanged += OnGridFocusedViewChanged;
			m_grid.EditorKeyDown += OnGridEditorKeyDown;

			// The key field is set only when the main view is an SGridView; for other view types
			// the cast yields null and the step is skipped.
			var mainView = m_grid.MainView as SGridView;
			if (mainView != null)
				mainView.KeyFieldName = "PrintJobID";

			gridJobStatus.KeyFieldName = "JobStatusID";
			gridPrintMessages.KeyFieldName = "MessageEventID";

			// Two child slots are created. Slot 0 holds job status rows and slot 1 holds print
			// message rows, and both join on PrintJobID.
			m_childGridManager = new ChildGridManager(m_grid.MainView as GridView, 2);
			m_childGridManager.AddChildView(0, gridJobStatus, typeof(JobStatus));
			m_childGridManager.SetForeignKeyFromMainView(0, "PrintJobID", "PrintJobID");
			m_childGridManager.AddChildView(1, gridPrintMessages, typeof(PrintMessage));
			m_childGridManager.SetForeignKeyFromMainView(1, "PrintJobID", "PrintJobID");

			XpoDatabaseConnection.Instance.OnConnectionChanged += new DatabaseConnectionDelegate(OnConnectionChanged);
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += new DatabaseConnectionDelegate(OnBeforeDisconnect);
			// When an asynchronous data load finishes, the populator engine handles it rather than
			// this control.
			printJobsView.AsyncCompleted += _populatorEngine.OnAsyncDataLoadComplete;

			// Creating the menu items in the popup menu
			//
			grid.PopupMenuShowing += OnGridPopupMenuShowing;
			// The detail views only get the standard copy menu; the main grid uses its own popup
			// handler.
			gridJobStatus.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;
			gridPrintMessages.PopupMenuShowing += SGridView.AddCopyToGridViewMenu;

			gridPrintMessages.GroupEnabled = false;
			gridJobStatus.GroupEnabled = false;

			// The first time span item is selected before the change handler is attached, so this
			// starting value does not trigger a reload.
			m_timeSpanItem.EditValue = m_timeSpanEdit.Items[0];
			m_timeSpanItem.EditValueChanged += new EventHandler(OnTimeSpanComboEditValueChanged);

			m_memoEditPrintMessages.Customize();
			m_jobStatusDescription.Customize();
			LoadState();

			// The filter manager gets the layout items it shows and hides, plus the column that
			// time filters apply to. The height values are the layout sizes it switches between
			// for the hidden, custom filter and time span states.
			_filterManager = new CustomFilterManager(m_layout, m_filterGroup, m_dateFromLayout, m_dateToLayout, m_timeFromLayout, m_timeToLayout, layoutControlItem1, m_timeSpanLayout, m_filterLayout, "SpooledTimeUTC");
			_filterManager.CustomViewIndex = IndexFilterCustom;
			_filterManager.HeightGroupHidden = 50;
			_filterManager.HeightCustomFilter = 215;
			_filterManager.HeightTimeSpanCustom = 157;
			_filterManager.HeightTimeSpanNoCustom = 106;
			_filterManager.ViewChanged += new EventHandler(OnFilterManagerViewChanged);
			_filterManager.FilterUpdateNeeded += new EventHandler(OnFilterUpdateNeeded);
			// Update runs only after every height and handler is set, so the first layout pass
			// uses the final settings.
			_filterManager.Update();

			UpdatePrinterVisibility();

			m_searchComboEdit.IdleText = BtStrings.IDS_OBJECTVALUESEARCH;
			// The search box shares the plugin and the bar's edit and button items. It is given
			// the all-jobs view index as its starting view.
			m_searchComboEdit.Initialize(Plugin, m_searchCombo, m_searchButton, IndexFilterAllJobs, 1);
			m_searchComboEdit.QueryFocus += new EventHandler(OnSearchComboEditQueryFocus);

			// Set main tab page text
			UpdateTitle();

			// to make sure memo edit is always in grid bounds so that we can close it with 
			// mouse wheel action
			m_memoEditPrintMessages.Parent = m_grid;
			m_jobStatusDescription.Parent = m_grid;

			// Starts with an empty filter expression, so no custom filter is applied at first.
			m_filter.FilterString = string.Empty;
			NonResourceManagerLocalize();

			// Resize the tool-bar edit items to get rid of extra empty
			// space to the right.
			//
			DxGridUtility.ResizeToContents(Handle, 20, m_searchCombo, m_timeSpanItem);
		}

    /// <summary>
    /// Registers the enum types whose values show as images, along with the delegates that pick
    /// each image index. JobState feeds two different combo item lists. Date columns are registered
    /// in both local and UTC form for each view. GridColumnState hooks then attach row tooltips and
    /// keep the error flag and format columns out of custom filtering.
    /// </summary>
    void InitializeColumns()
    {
      _imageComboHelper = new ImageComboPreQuery();
      _imageComboHelper.RegisterType(typeof(JobState), m_currentStatusComboEdit.Items);
      _imageComboHelper.RegisterType(typeof(MessageSeverity), m_printMessageSeverityComboEdit.Items);
      _imageComboHelper.RegisterType(typeof(JobState), m_jobStateComboEdit.Items);
      _imageComboHelper.RegisterDelegate(typeof(JobState), new DelegateImageIndex(DetermineJobStateImageIndex));
      _imageComboHelper.RegisterDelegate(typeof(MessageSeverity), new DelegateImageIndex(DetermineSeverityImageIndex));

      _imageComboHelper.RegisterView(printJobsView, gridColumnLastStatus);
      _imageComboHelper.RegisterView(gridJobStatus, gridColumnStatusENU);
      _imageComboHelper.RegisterView(gridPrintMessages, gridColumnSeverity);

      gridPrintMessages.RegisterDateColumn(gridColumnMessageDateTime);
      gridPrintMessages.RegisterDateColumn(gridColumnMessageUTC);
      gridJobStatus.RegisterDateColumn(gridColumnStatusDateTime);
      gridJobStatus.RegisterDateColumn(gridColumnStatusUTC);
      printJobsView.RegisterDateColumn(gridColumnCreatedUTC);
      printJobsView.RegisterDateColumn(gridColumnCreatedTime);

      GridColumnState gcs;
      gcs = new GridColumnState(gridColumnLastStatus);
      gcs.QueryRowTooltip += GetStatusRowDescription;

      gcs = new GridColumnState(gridColumnPrinter);
      gcs.QueryRowTooltip += GetPrinterRowDescription;

      gcs = new GridColumnState(gridColumnErrorOccurred);
      // The error flag column is kept out of both column customization and custom filtering; it
      // still appears as a normal column.
      gcs.ExcludeFromCustomization = true;
      gcs.ExcludeFromCustomFiltering = true;

      gcs = new GridColumnState(gridColumnComputer);
      gcs.QueryRowTooltip += GetComputerRowDescription;

      gcs = new GridColumnState(gridColumnLabelFormat);
      gcs.QueryRowTooltip += GetFormatRowDescription;
      gcs.ExcludeFromCustomFiltering = true;

      gcs = new GridColumnState(gridColumnLabelFormatPath);
      gcs.QueryRowTooltip += GetFormatRowDescription;
      gcs.ExcludeFromCustomFiltering = true;
    }

		/// <summary>
		/// Each image's index in its collection follows the order it is added. For example, status
		/// icons run from 0 for start to 5 for unknown, severity icons from 0 for error to 2 for
		/// information, and the search button uses 0 for zoom and 1 for clear. Reordering these
		/// lines changes which image each index selects.
		/// </summary>
		private void CustomizeComponent()
		{
			m_statusIcons.AddImage(Resources.PrintStart);
			m_statusIcons.AddImage(Resources.PrintPause);
			m_statusIcons.AddImage(Resources.PrintCancel);
			m_statusIcons.AddImage(Resources.PrintComplete);
			m_statusIcons.AddImage(Resources.PrintError);
			m_statusIcons.AddImage(Resources.PrintUnknown);

			m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
			m_severityIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
			m_severityIcons.AddImage(Resources.Information);

			m_searchButtonImages.AddImage(Resources.Zoom);
			m_searchButtonImages.AddImage(Resources.Clear);

			Support.CustomizeSuperTip(m_submit.SuperTip);
			Support.CustomizeSuperTip(m_searchCombo.SuperTip);
		}

		/// <summary>
		/// The tooltip is built from the row's current state and status codes. If either cell
		/// returns int.MinValue it is treated as missing and an empty string comes back. Otherwise
		/// a temporary PrintJobSummary is filled in so its description logic can be reused. Any
		/// exception also yields an empty string, so showing a tooltip never throws.
		/// </summary>
		private string GetStatusRowDescription(GridColumnState state, int rowHandle)
		{
			try {
				int jobState = DxGridUtility.GetIntCellValue(state.View as SGridView, rowHandle, "CurrentJobState");
				if (jobState == int.MinValue)
					return string.Empty;

				int jobStatus = DxGridUtility.GetIntCellValue(state.View as SGridView, rowHandle, "CurrentJobStatus");
				if (jobStatus == int.MinValue)
					return string.Empty;

				var summary = new PrintJobSummary();
				summary.CurrentJobState = jobState;
				summary.CurrentJobStatus = jobStatus;
				return summary.CurrentStatusDescription;
			} catch {
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the format id from the hidden unbound column and resolves it to a LabelFormat. An
		/// unresolved id or any exception gives an empty tooltip.
		/// </summary>
		private string GetFormatRowDescription(GridColumnState state, int rowHandle)
		{
			try {
				var format = DxGridUtility.GetRowObjectById<LabelFormat>(printJobsView, rowHandle, gridColumnUnboundFormatId.FieldName);
				if (format == null)
					return string.Empty;

				return LabelFormat.GetFormatTooltip(format);
			} catch {
				return string.Empty;
			}
		}
		/// <summary>
		/// Works the same way as the format tooltip, using the unbound server id column and the
		/// server's own tooltip text.
		/// </summary>
		private string GetComputerRowDescription(GridColumnState state, int rowHandle)
		{
			try {
				var computer = DxGridUtility.GetRowObjectById<Server>(printJobsView, rowHandle, gridColumnUnboundServerId.FieldName);
				if (computer == null)
					return string.Empty;

				return Server.GetServerTooltip(computer);
			} catch {
				return string.Empty;
			}
		}

		/// <summary>
		/// Works the same way again, resolving the printer from the unbound printer id column.
		/// </summary>
		private string GetPrinterRowDescription(GridColumnState state, int rowHandle)
		{
			try {
				var printer = DxGridUtility.GetRowObjectById<Printer>(printJobsView, rowHandle, gridColumnUnboundPrinterId.FieldName);
				if (printer == null)
					return string.Empty;

				return Printer.GetPrinterTooltip(printer);
			} catch {
				return string.Empty;
			}
		}

		// Set the True or False value for "Enabled" on all control which will trigger a 
		// new query should the user press the Apply button
		public void EnableFilterControls(bool enabled)
		{
			// The search box and submit button are left as they are; only the inputs that shape
			// the next query are toggled.
			m_view.Enabled = enabled;
			m_timeSpan.Enabled = enabled;
			m_dateFrom.Enabled = enabled;
			m_dateTo.Enabled = enabled;
			m_timeFrom.Enabled = enabled;
			m_timeTo.Enabled = enabled;
			m_filter.Enabled = enabled;
		}

		/// <summary>
		/// Invoke the NeedUpdate event handlers
		/// </summary>
		private void CallUpdate()
		{
			// The null check skips the call when nothing is subscribed, which would otherwise
			// throw.
			if (null != NeedUpdate)
				NeedUpdate();
		}

		private void CallRowChanged()
		{
			if (null != RowChanged)
				RowChanged();
		}

		private void SetSearchModeInvoked(bool searchMode)
		{
			// Errors from the grid while switching search mode are swallowed, so the caller never
			// sees a failure.
			try {
				printJobsView.SearchMode = searchMode;
			}
			catch {
			}
		}


		private string CallQueryPrintJobCriteria()
		{
			// With no subscriber the criteria are an empty string. With several subscribers the
			// multicast call returns only the last handler's result.
			if (null != QueryPrintJobCriteria)
				return QueryPrintJobCriteria();
			return string.Empty;
		}

		public bool IsThisComputerAvailable()
		{
			// Builds a probe Server holding only the lower-cased local machine name. The cache is
			// then searched by Name with an invariant, case-ignoring comparison. A match means
			// this machine is known, and any exception gives false.
			try {
				var s = new Server();
				s.Name = Seagull.BtSystem.Support.Utils.LocalMachineName.ToLowerInvariant();
				return m_serverCache.LookupBySecondaryKey<string>(s, "Name", ReflectionUtility.CompareStringsInvariantIgnore) != null;
			}catch {
				return false;
			}
		}
    }
}
