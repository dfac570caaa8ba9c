/*
 * Saves the print-job viewer's filter controls and grid layouts to the current user's registry and
 * restores them. It also builds the grid's filter criteria and fills the grid and the printer
 * combo. LoadState reads back the values that SaveState writes, and falls back to a last-24-hours
 * range when the key is absent. GetFilterString, CreateFilterString and UpdateFiltering combine
 * preset criteria, the printer choice, the time span and the host's job criteria, and
 * UpdateFiltering compares the result with the cached _filterString. The printer list loads on a
 * thread-pool thread and is marshalled back to the UI thread. Grid events turn focus changes into
 * row-change notifications and add a save-document menu command.
 */
namespace Seagull.DataViewer.BarTender
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.IO;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;

	using DevExpress.Data;
	using DevExpress.Data.Filtering;
	using DevExpress.XtraBars;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.Xpo;
	using Microsoft.Win32;

	using Seagull.XpoDataAccess;
	using Seagull.Librarian;
	using FileDialog = Seagull.Librarian.FileDialog;
	using Seagull.DataViewer.DataAccess;
	using Seagull.Framework.Utility;
	using Seagull.BtSystem.DevExpressUtil;
	using Seagull.BtSystem.BtStringResources;
	using Seagull.BtSystem.Support;
	using Seagull.BtSystem.UI;


	#region Main Class

	/// <summary>
	/// Main control for DynamicDataViewer.
	/// </summary>
	internal partial class Main : BasePluginMainControl
	{
		#region Save and Load State

		internal void LoadState()
		{
			// OpenSubKey returns null when SaveState has never created the key, and that case
			// takes the default-state path.
			RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath);
			try
			{
				if(key == null)
				{
					LoadDefaultState();

					return;
				}

				// Each cast throws if its value is missing or has another type, and the outer
				// catch then skips every later step. Because the view index is restored last, any
				// earlier failure leaves it unchanged.
				m_timeSpan.SelectedIndex = (int) key.GetValue("TimeSpan");

				try
				{
					// The 64-bit FILETIME value that SaveState writes is tried first, and if it
					// fails the string-valued "DateFrom" is parsed instead. If both fail, the
					// control keeps its value and the restore goes on. The three blocks below
					// follow the same pattern.
					m_dateFrom.DateTime = DateTime.FromFileTime((long) key.GetValue("DateFromFT"));
				}
				catch
				{
					try
					{
						m_dateFrom.DateTime = DateTime.Parse((string) key.GetValue("DateFrom"));
					}
					catch{}
				}

				try
				{
					m_dateTo.DateTime = DateTime.FromFileTime((long) key.GetValue("DateToFT"));
				}
				catch
				{
					try
					{
						m_dateTo.DateTime = DateTime.Parse((string) key.GetValue("DateTo"));
					}
					catch{}
				}

				try
				{
					m_timeFrom.Time = DateTime.FromFileTime((long) key.GetValue("TimeFromFT"));
				}
				catch
				{
					try
					{
						m_timeFrom.Time = DateTime.Parse((string) key.GetValue("TimeFrom"));
					}
					catch{}
				}

				try
				{
					m_timeTo.Time = DateTime.FromFileTime((long) key.GetValue("TimeToFT"));
				}
				catch
				{
					try
					{
						m_timeTo.Time = DateTime.Parse((string) key.GetValue("TimeTo"));
					}
					catch{}
				}

				// SaveState writes this flag with bool.ToString, which gives "True" or "False", so
				// bool.Parse reads it back.
				m_filterGroup.Expanded = bool.Parse((string) key.GetValue("FilterExpanded"));

				// SaveState stores IndexOf, which can be -1. An index outside Items throws here
				// and stops the rest of the restore.
				m_timeSpanItem.EditValue = m_timeSpanEdit.Items[(int) key.GetValue("UpperTimeSpanIndex")];

				// Each view's layout lives in a subkey named after the view, under the state key,
				// matching the paths that SaveState uses.
				string path = RegistryPath + @"\";

				foreach(BaseView view in m_grid.ViewCollection)
					view.RestoreLayoutFromRegistry(path + view.Name);

				m_view.SelectedIndex = (int) key.GetValue("View");
			}
			catch(Exception)
			{
			}
			finally
			{
				// The finally block runs on every path, including the early return for defaults,
				// where key is null.
				if(key != null)
					key.Close();
			}
		}

		internal void SaveState()
		{
			// CreateSubKey opens the key for writing and creates it if absent.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath);
			try
			{
				if(key == null)
					return;

				key.SetValue("View", m_view.SelectedIndex);
				key.SetValue("TimeSpan", m_timeSpan.SelectedIndex);
				// ToFileTime converts local time to a UTC FILETIME and LoadState's FromFileTime
				// converts it back, so the local date and time round-trip.
				key.SetValue("DateFromFT", m_dateFrom.DateTime.ToFileTime(), RegistryValueKind.QWord);
				key.SetValue("DateToFT", m_dateTo.DateTime.ToFileTime(), RegistryValueKind.QWord);
				key.SetValue("TimeFromFT", m_timeFrom.Time.ToFileTime(), RegistryValueKind.QWord);
				key.SetValue("TimeToFT", m_timeTo.Time.ToFileTime(), RegistryValueKind.QWord);
				key.SetValue("FilterExpanded", m_filterGroup.Expanded.ToString());
				// IndexOf gives -1 when the current EditValue is not among the items.
				key.SetValue("UpperTimeSpanIndex", m_timeSpanEdit.Items.IndexOf(m_timeSpanItem.EditValue));

				string path = RegistryPath + @"\";

				foreach(BaseView view in m_grid.ViewCollection)
					view.SaveLayoutToRegistry(path + view.Name);

				// The main view's layout is also written to one of two separate paths, keyed on
				// whether the last filter was Custom, so a custom layout and a preset layout are
				// kept apart.
				if(LastFilter == FilterTypes.Custom)
					m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastCustomGrid);
				else if(LastFilter != FilterTypes.Custom)
					m_grid.MainView.SaveLayoutToRegistry(RegistryPathLastGrid);
			}
			catch(Exception)
			{
			}
			finally
			{
				if(key != null)
					key.Close();
			}
		}

		/// <summary>
		/// Sets the range to the past 24 hours ending now, and runs only when no saved key exists.
		/// </summary>
		private void LoadDefaultState()
		{
			m_dateFrom.DateTime = DateTime.Now.AddDays(-1);
			m_timeFrom.Time = DateTime.Now.AddDays(-1);
			m_dateTo.DateTime = DateTime.Now;
			m_timeTo.Time = DateTime.Now;
		}

		#endregion

		#region Filtering

		/// <summary>
		/// Maps a preset filter type to criteria text. ByPrinter, ByComputer, All and any unlisted
		/// type return an empty string, which callers treat as no condition. PostUpdateFilter
		/// expresses ByPrinter and ByComputer through grouping instead.
		/// </summary>
		private string GetFilterString
			(
			FilterTypes filter,
			ImageComboPreQuery comboHelper
			)
		{
			string filterString = string.Empty;

			switch(filter)
			{
				case FilterTypes.WithError:
					filterString = "[ErrorOccurred] = true";
					break;

				case FilterTypes.Cancelled:
					// The JobState value tied to the localized cancelled text is looked up through
					// the combo helper and embedded as a literal.
					filterString =
						"[CurrentJobState] = " +
							comboHelper.FindAssociatedValue(
							typeof(JobState),
							BtStrings.IDS_CANCELLED);
					break;

				case FilterTypes.ByPrinter:
					break;

				case FilterTypes.ByComputer:
					break;

				case FilterTypes.ThisComputer:
				{
					// A probe object carrying only the local machine name is matched on Name with
					// the comparer passed in. If no server matches, the string stays empty, so
					// every server is shown.
					Server server = new Server();
					server.Name = Utils.LocalMachineName;

					Server foundServer =
						m_serverCache.LookupBySecondaryKey<string>(
							server,
							"Name",
							ReflectionUtility.CompareStringsInvariantIgnore);

					if(foundServer != null)
					{
						filterString =
							"[ServerID].[ServerID] = " +
							foundServer.ServerID.ToString();
					}
					break;
				}
				case FilterTypes.All:
					break;
			}

			return filterString;
		}

		/// <summary>
		/// In custom mode this returns the filter editor's text unchanged and connects the editor
		/// to the view. Otherwise it joins a preset condition with the filter manager's time
		/// filter. For example, the with-errors view plus a time filter T gives "[ErrorOccurred] =
		/// true And T".
		/// </summary>
		protected override string CreateFilterString()
		{
			if(m_view.SelectedIndex == IndexFilterCustom)
			{
				FilterControlConnectedToView = true;

				return m_filter.FilterString;
			}

			StringBuilder filterString = new StringBuilder();

			FilterControlConnectedToView = false;

			GridView activeView = m_grid.MainView as GridView;

			// Clears criteria left on the grid view by the custom editor before a preset condition
			// is built.
			if(activeView != null)
				activeView.ActiveFilterString = string.Empty;

			switch(m_view.SelectedIndex)
			{
				case IndexFilterCancelled:
					 filterString.Append(
						GetFilterString(
							FilterTypes.Cancelled,
							_imageComboHelper));
					break;

				case IndexFilterWithErrors:
					 filterString.Append(
						GetFilterString(
							FilterTypes.WithError,
							_imageComboHelper));
					break;

				case IndexFilterSentToPrinter:
					// When no printer is selected, or the name is not in the printer cache, no
					// printer condition is added and only the time filter applies.
					if(m_printer.SelectedItem != null)
					{
						string printerName = m_printer.SelectedItem.ToString();

						Printer printer = new Printer();
						printer.Name = printerName;

						Printer foundPrinter =
							m_printerCache.LookupBySecondaryKey<string>(
								printer,
								"Name",
								ReflectionUtility.CompareStringsInvariantIgnore);

						if(foundPrinter != null)
						{
							filterString.Append(
								"[PrinterID].[PrinterID] = " +
									foundPrinter.PrinterID.ToString());
						}
					}
					break;

				case IndexFilterAllJobs:
					break;
			}

			string timeFilter = _filterManager.TimeFilterString;

			// " And " is inserted only when both parts are non-empty. An empty preset yields just
			// the time filter, which may itself be empty.
			if(filterString.ToString() != string.Empty
				&& timeFilter != string.Empty)
				filterString.Append(" And ");

			filterString.Append(timeFilter);

			return filterString.ToString();
		}

		/// <summary>
		/// A failure here (such as a criteria with a syntax error) is shown in a message.
		/// </summary>
		private void ApplyCustomFilter()
		{
			// The order is CallUpdate, then the view's active filter from CreateFilterString, then
			// a re-run of the populator. Any exception, including a criteria syntax error, appears
			// as a warning titled with the plugin name.
			try
			{
				CallUpdate();

				GridView activeView = m_grid.MainView as GridView;

				if(activeView != null)
					activeView.ActiveFilterString = CreateFilterString();

				_populatorEngine.Execute();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, Plugin.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region Populate

		/// <summary>
		/// Does nothing unless the XPO connection is connected and not disconnecting. The grid is
		/// filled first, and the printer combo is then filled asynchronously.
		/// </summary>
		internal void Populate()
		{
			if(!XpoDatabaseConnection.Instance.Connected)
				return;

			if(XpoDatabaseConnection.Instance.Disconnecting)
				return;

			PopulateGrid();

			PopulatePrinterCombo();
		}

		/// <summary>
		/// The first load, when there is no data source yet, runs a full Execute, and later calls
		/// refresh instead. m_loadingGrid suppresses row-change notifications in
		/// OnGridFocusedRowChanged.
		/// </summary>
		private void PopulateGrid()
		{
			if(m_grid.DataSource != null)
			{
				RefreshGrid();

				return;
			}

			m_loadingGrid = true;

			_populatorEngine.Execute();
		}

		/// <summary>
		/// When Refresh reports no soft refresh, the loading flag is cleared at once and the caches
		/// are not refreshed. Otherwise the printer and server caches are refreshed and the flag is
		/// left set for OnPostAsyncLoadData to clear.
		/// </summary>
		public void RefreshGrid()
		{
			m_loadingGrid = true;

			bool isSoftRefresh = _populatorEngine.Refresh();

			if(!isSoftRefresh)
			{
				m_loadingGrid = false;

				return;
			}

			m_printerCache.Refresh();

			m_serverCache.Refresh();
		}

		/// <summary>
		/// When called off the UI thread, this uses a blocking Invoke to run the clear on that
		/// thread. Any exception from the marshalling or the clear is swallowed.
		/// </summary>
		private void ClearPrinterComboSync()
		{
			try
			{
				if(InvokeRequired)
					Invoke(new DelegateUpdate(ClearPrinterComboInvoked));
				else
					ClearPrinterComboInvoked();
			}
			catch
			{
			}
		}

		private void ClearPrinterComboInvoked()
		{
			try
			{
				m_printer.Properties.Items.Clear();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Replaces the combo contents with the single generating placeholder. It is called from
		/// the worker thread.
		/// </summary>
		private void SetPrinterComboGenerating()
		{
			try
			{
				if(InvokeRequired)
					Invoke(new DelegateUpdate(SetPrinterComboGeneratingInvoked));
				else
					SetPrinterComboGeneratingInvoked();
			}
			catch
			{
			}
		}

		/// <summary>
		/// This already runs on the UI thread, so ClearPrinterComboSync clears the items directly.
		/// </summary>
		private void SetPrinterComboGeneratingInvoked()
		{
			try
			{
				ClearPrinterComboSync();

				m_printer.Properties.Items.Add(Details.GeneratingText);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Nothing is queued before the control is created. The printer query runs on a thread-pool
		/// thread so the UI thread is not held by the database read.
		/// </summary>
		private void PopulatePrinterCombo()
		{
			try
			{
				if(!Created)
					return;

				ThreadPool.QueueUserWorkItem(PopulatePrintersComboInvoked1);
			}
			catch
			{
			}
		}

		/// <summary>
		/// On the worker thread, this shows the placeholder, loads the printer collection, and then
		/// uses BeginInvoke to post the fill to the UI thread without waiting. On an exception the
		/// combo is cleared.
		/// </summary>
		private void PopulatePrintersComboInvoked1(object state)
		{
			try
			{
				if(!Created)
					return;

				SetPrinterComboGenerating();

				XPCollection printerCollection =
					XpoCollectionUtility.CreateCollection(
						typeof(Printer),
						null,
						true);

				if(printerCollection == null)
					return;

				printerCollection.Load();

				BeginInvoke(
					new DelegateLoadCollection(PopulatePrintersComboInvoked2),
					printerCollection);
			}
			catch
			{
				ClearPrinterComboSync();
			}
		}

		/// <summary>
		/// Clears the placeholder and adds each printer name once. The Contains check means two
		/// printer records with the same name produce one entry.
		/// </summary>
		private void PopulatePrintersComboInvoked2(XPCollection printerCollection)
		{
			try
			{
				ClearPrinterComboSync();

				foreach(Printer printer in printerCollection)
				{
					if(!m_printer.Properties.Items.Contains(printer.Name))
						m_printer.Properties.Items.Add(printer.Name);
				}
			}
			catch
			{
				ClearPrinterComboSync();
			}
		}

		/// <summary>
		/// The printer chooser is visible only for the sent-to-printer view.
		/// </summary>
		private void UpdatePrinterVisibility()
		{
			if(m_view.SelectedIndex == IndexFilterSentToPrinter)
				m_printerLayout.ContentVisible = true;
			else
				m_printerLayout.ContentVisible = false;
		}

		#endregion

		/// <summary>
		/// After the copy item, column and row menus gain a save-document item, but only when the
		/// row's label format has a stored blob. The item's Tag holds the row handle for the click
		/// handler, and BeginGroup adds a separator when the menu already has items.
		/// </summary>
		private void OnGridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			SGridView.AddCopyToGridViewMenu(sender, e);

			if(e.Menu == null
				|| (e.Menu.MenuType != GridMenuType.Column
				&& e.Menu.MenuType != GridMenuType.Row))
				return;

			LabelFormat labelFormat =
				DxGridUtility.GetRowObjectById<LabelFormat>(
					m_grid.MainView as SGridView,
					e.HitInfo.RowHandle,
					gridColumnUnboundFormatId.FieldName);

			if(labelFormat == null)
				return;

			if(!labelFormat.HasBlob)
				return;

			DevExpress.Utils.Menu.DXMenuItem item =
				new DevExpress.Utils.Menu.DXMenuItem(
					BtStrings.IDS_SAVE_DOCUMENT);

			item.Image =
				global::Seagull.DataViewer.Properties.Resources.Save;

			item.Tag = e.HitInfo.RowHandle;

			item.Click += new EventHandler(OnSaveDocumentItemClick);

			if(e.Menu.Items.Count != 0)
				item.BeginGroup = true;

			e.Menu.Items.Add(item);
		}

		/// <summary>
		/// Requires administer permission and resolves the label format again from the row handle
		/// stored in Tag. It proposes the format's base file name with a "btw" default extension.
		/// </summary>
		private void OnSaveDocumentItemClick(object sender, EventArgs e)
		{
			if(!SecuritySupport.HasAdministerPermission())
				return;

			DevExpress.Utils.Menu.DXMenuItem item =
				sender as DevExpress.Utils.Menu.DXMenuItem;

			if(item == null)
				return;

			LabelFormat labelFormat =
				DxGridUtility.GetRowObjectById<LabelFormat>(
					m_grid.MainView as SGridView,
					(int) item.Tag,
					gridColumnUnboundFormatId.FieldName);

			if(labelFormat == null)
				return;

			FileDialog fileDialog = new FileDialog();

			fileDialog.CreatePrompt = true;
			fileDialog.DefaultExt = "btw";
			fileDialog.FileName = labelFormat.BaseFileName;
			fileDialog.CreatePrompt = false;
			fileDialog.OverwritePrompt = true;

			// Librarian paths get no initial directory. Other paths start the dialog in the
			// format's own folder.
			if(!SeagullPath.IsLibrarian(labelFormat.FileName))
				fileDialog.InitialDirectory = Path.GetDirectoryName(labelFormat.FileName);

			if(fileDialog.Save(Application.OpenForms[0]) == DialogResult.OK)
			{
				LabelFormatBlob formatBlob =
					XpoCollectionUtility.GetObjectByKey<LabelFormatBlob>(
					labelFormat.FormatID);

				// A missing or zero-length blob writes no file. Otherwise the blob is decompressed
				// to the chosen path.
				if(formatBlob == null
					|| formatBlob.Blob == null
					|| formatBlob.Blob.Length == 0)
					return;

				Utils.DecompressBlobToFile(formatBlob.Blob, fileDialog.FileName);
			}
		}

		private void OnFilterUpdateNeeded(object sender, EventArgs e)
		{
			ApplyCustomFilter();
		}

		/// <summary>
		/// The two spacer items are shown only outside custom filter mode, and the printer
		/// chooser's visibility is re-evaluated after the change.
		/// </summary>
		private void OnFilterManagerViewChanged(object sender, EventArgs e)
		{
			if(!_filterManager.IsCustomFilterMode)
			{
				emptySpaceItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				emptySpaceItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			}
			else
			{
				emptySpaceItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				emptySpaceItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			}

			UpdatePrinterVisibility();
		}

		private void OnPrinterSelectedIndexChanged(object sender, EventArgs e)
		{
			ApplyCustomFilter();
		}

		/// <summary>
		/// When the search combo gets focus, focus moves to the second item link of bar1. Any
		/// failure is ignored.
		/// </summary>
		private void OnSearchComboEditQueryFocus(object sender, EventArgs e)
		{
			try
			{
				bar1.ItemLinks[1].Focus();
			}
			catch
			{
			}
		}

		private void OnApplyFilterClick(object sender, EventArgs e)
		{
			ApplyCustomFilter();
		}

		/// <summary>
		/// Records the focused print job as the row loads, without raising a row-change
		/// notification.
		/// </summary>
		private void OnGridFocusedRowLoaded(object sender, RowEventArgs e)
		{
			SGridView view = sender as SGridView;

			if(view == null)
				return;

			GetFocusedPrintJob(view, e.RowHandle);
		}

		/// <summary>
		/// Raises a notification only when GetFocusedPrintJob succeeds and neither loading nor
		/// sorting is in progress. Focus moves during a load are covered by the single notification
		/// in OnPostAsyncLoadData.
		/// </summary>
		private void OnGridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			SGridView view = sender as SGridView;

			if(!GetFocusedPrintJob(view, e.FocusedRowHandle))
				return;

			if(!m_loadingGrid && !_sortingGrid)
				CallRowChanged();
		}

		/// <summary>
		/// Picks the navigator's record-count text format to match whichever of the three known
		/// views gained focus. Any other view leaves the format unchanged.
		/// </summary>
		private void OnGridFocusedViewChanged(object sender, ViewFocusEventArgs e)
		{
			try
			{
				if(e.View == null)
					return;

				if(e.View.Name == gridJobStatus.Name)
				{
					m_grid.EmbeddedNavigator.TextStringFormat =
						BtStrings.IDS_STATUS_TEXT_STRING_FORMAT;
				}
				else if(e.View.Name == gridPrintMessages.Name)
				{
					m_grid.EmbeddedNavigator.TextStringFormat =
						BtStrings.IDS_MESSAGE_TEXT_STRING_FORMAT;
				}
				else if(e.View.Name == printJobsView.Name)
				{
					m_grid.EmbeddedNavigator.TextStringFormat =
						BtStrings.IDS_JOB_TEXT_STRING_FORMAT;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Applies preferences to each newly registered view. A view that is not a GridView is
		/// passed as null.
		/// </summary>
		private void OnGridViewRegistered(object sender, ViewOperationEventArgs e)
		{
			try
			{
				SGridView.ApplyPreferencesToGridView(e.View as GridView);
			}
			catch
			{
			}
		}

		private void OnTimeSpanComboEditValueChanged(object sender, EventArgs e)
		{
			ViewerPluginHelper.UpdateTimeSpan(
				Plugin,
				m_timeSpanEdit,
				m_timeSpanItem);
		}

		/// <summary>
		/// F5 in a grid editor triggers the same update as the host's refresh.
		/// </summary>
		private void OnGridEditorKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F5)
				CallUpdate();
		}

		/// <summary>
		/// Returns true, and stores the new string, when the combined criteria differ from the last
		/// stored value. While the filter is focused it returns true without rebuilding. For
		/// example, preset P, time span T and job criteria C give "(C) And P And T".
		/// </summary>
		public override bool UpdateFiltering()
		{
			if(_filterFocused)
				return true;

			bool customFilter =
				Plugin.CurrentFilterType == FilterTypes.Custom;

			ConfigureCustomFiltering(customFilter);

			string currentFilter = string.Empty;

			if(customFilter)
			{
				currentFilter = CreateFilterString();
			}
			else
			{
				string timeSpanString =
					ViewerPluginHelper.CreateFilterString(
						Plugin.CurrentTimeSpan,
						"SpooledTimeUTC");

				string filterString =
					GetFilterString(
						Plugin.CurrentFilterType,
						_imageComboHelper);

				if(filterString != string.Empty
					&& timeSpanString != string.Empty)
				{
					StringBuilder builder = new StringBuilder();

					builder.Append(filterString);
					builder.Append(" And ");
					builder.Append(timeSpanString);

					currentFilter = builder.ToString();
				}
				else if(filterString != string.Empty
					|| timeSpanString != string.Empty)
					currentFilter = timeSpanString + filterString;
			}

			string jobCriteriaString = CallQueryPrintJobCriteria();

			// The parentheses keep an Or inside the job criteria from binding with the And that
			// follows, since And binds tighter.
			if(jobCriteriaString != string.Empty)
				jobCriteriaString = "(" + jobCriteriaString + ")";

			string filterGridString = string.Empty;

			if(jobCriteriaString != string.Empty
				&& currentFilter != string.Empty)
			{
				StringBuilder builder = new StringBuilder();

				builder.Append(jobCriteriaString);
				builder.Append(" And ");
				builder.Append(currentFilter);

				filterGridString = builder.ToString();
			}
			else if(jobCriteriaString != string.Empty
				|| currentFilter != string.Empty)
				filterGridString = currentFilter + jobCriteriaString;

			bool isNew =
				(filterGridString != _filterString);

			_filterString = filterGridString;

			return isNew;
		}

		/// <summary>
		/// Ends the loading and sorting states, re-reads the focused job and always raises one row
		/// change, even if focus did not move.
		/// </summary>
		public override void OnPostAsyncLoadData()
		{
			m_loadingGrid = false;
			_sortingGrid = false;

			SGridView view = m_grid.MainView as SGridView;

			if(view == null)
				return;

			GetFocusedPrintJob(view, view.FocusedRowHandle);

			CallRowChanged();
		}

		/// <summary>
		/// For preset filters this sets the grouping: computer then printer for ByPrinter, computer
		/// for ByComputer, and label format for ByLabelFormat. Other presets except None clear any
		/// grouping. Regrouping happens only when the current grouping differs, and preferences are
		/// re-applied afterwards.
		/// </summary>
		protected override void PostUpdateFilter()
		{
			FilterTypes filterType = Plugin.CurrentFilterType;

			if(filterType == FilterTypes.Custom)
				return;

			try
			{
				SGridView view = m_grid.MainView as SGridView;

				AllowCustomFilterControls(false);

				if(filterType == FilterTypes.ByPrinter
					&& (gridColumnComputer.GroupIndex != 0
					|| gridColumnPrinter.GroupIndex != 1
					|| view.GroupCount != 2))
				{
					view.ClearGrouping();

					gridColumnComputer.GroupIndex = 0;
					gridColumnPrinter.GroupIndex = 1;

					SGridView.ApplyPreferencesToGridView(view);
				}
				else if(filterType == FilterTypes.ByComputer
					&& (gridColumnComputer.GroupIndex != 0
					|| view.GroupCount > 1))
				{
					view.ClearGrouping();

					gridColumnComputer.GroupIndex = 0;

					SGridView.ApplyPreferencesToGridView(view);
				}
				else if(filterType == FilterTypes.ByLabelFormat
					&& (gridColumnLabelFormat.GroupIndex != 0
					|| view.GroupCount > 1))
				{
					view.ClearGrouping();

					gridColumnLabelFormat.GroupIndex = 0;

					SGridView.ApplyPreferencesToGridView(view);
				}
				else if(filterType != FilterTypes.ByLabelFormat
					&& filterType != FilterTypes.ByPrinter
					&& filterType != FilterTypes.ByComputer
					&& filterType != FilterTypes.None
					&& view.GroupCount > 0)
				{
					view.ClearGrouping();
				}

				// Grouping is disabled on the view after the preset grouping is set. Any
				// exception, including a view that is not an SGridView, is swallowed.
				view.GroupEnabled = false;
			}
			catch(Exception)
			{
			}
		}

		protected override Type GetMainDataType()
		{
			return typeof(PrintJobSummary);
		}

		protected override bool FilterIsNone(int filter)
		{
			// The host passes the filter as an int, which is cast to FilterTypes for comparison.
			FilterTypes filterType = (FilterTypes) filter;

			return filterType == FilterTypes.None;
		}

		protected override bool FilterIsCustom(int filter)
		{
			FilterTypes filterType = (FilterTypes) filter;

			return filterType == FilterTypes.Custom;
		}

		#region Localization

		protected override void LocalizeControls(
			System.Globalization.CultureInfo culture)
		{
			// Rebuilding the localized controls resets several of them, so the time values and the
			// filter text are captured first and written back afterwards. The combobox indexes
			// come from LocalizeComboboxes.
			try
			{
				DateTime from = m_timeFrom.Time;
				DateTime to = m_timeTo.Time;

				string filter = m_filter.FilterString;

				NonResourceManagerLocalize();

				UiHelper.Localize(this, typeof(Main), culture, false);

				LocalizeComboboxes();

				DxGridUtility.LocalizeLayout(m_layout, typeof(Main));

				_imageComboHelper.PopulateSync();

				DxGridUtility.LocalizeGrid(m_grid, typeof(Main));

				m_timeSpan.SelectedIndex = m_timeSpanIndex;
				m_view.SelectedIndex = m_viewIndex;

				System.ComponentModel.ComponentResourceManager resources =
					UiHelper.GetResourceManager(typeof(Main));

				resources.ApplyResources(
					m_submit.SuperTip.Items[0],
					"toolTipTitleItem1");
				resources.ApplyResources(
					m_submit.SuperTip.Items[1],
					"toolTipItem1");

				resources.ApplyResources(
					m_searchCombo.SuperTip.Items[0],
					"toolTipTitleItem2");
				resources.ApplyResources(
					m_searchCombo.SuperTip.Items[1],
					"toolTipItem2");

				DxGridUtility.ResizeToContents(
					Handle,
					20,
					m_searchCombo,
					m_timeSpanItem);

				m_timeFrom.Time = from;
				m_timeTo.Time = to;

				// The filter control is detached and reattached to the grid before its saved text
				// is re-applied.
				m_filter.FlushMenu();

				m_filter.SourceControl = null;
				m_filter.SourceControl = m_grid;
				m_filter.FilterString = filter;
				m_filter.ApplyFilter();
			}
			catch
			{
			}
		}

		public override void NonResourceManagerLocalize()
		{
			m_searchComboEdit.IdleText = BtStrings.IDS_OBJECTVALUESEARCH;

			UpdateTitle();

			printJobsView.EmptyMessage = BtStrings.IDS_NOPRINTJOBSVIEW;
			gridJobStatus.EmptyMessage = BtStrings.IDS_NO_DATA;
			gridPrintMessages.EmptyMessage = BtStrings.IDS_NO_DATA;
			m_grid.EmbeddedNavigator.TextStringFormat = BtStrings.IDS_JOB_TEXT_STRING_FORMAT;
		}

		/// <summary>
		/// The indexes returned for the time-span and view combos are stored for LocalizeControls
		/// to restore. The upper time-span selection is reset to its first item on every
		/// localization.
		/// </summary>
		private void LocalizeComboboxes()
		{
			System.ComponentModel.
				ComponentResourceManager resources =
				UiHelper.GetResourceManager(typeof(Main));

			m_timeSpanIndex =
				DxGridUtility.ApplyItemsToCombobox(m_timeSpan,
				resources.GetString("m_timeSpan.Properties.Items"),
				resources.GetString("m_timeSpan.Properties.Items1"),
				resources.GetString("m_timeSpan.Properties.Items2"),
				resources.GetString("m_timeSpan.Properties.Items3"),
				resources.GetString("m_timeSpan.Properties.Items4"));

			resources.ApplyResources(barStaticItem1, "barStaticItem1");

			DxGridUtility.ApplyItemsToCombobox(m_timeSpanEdit,
				resources.GetString("m_timeSpanEdit.Items"),
				resources.GetString("m_timeSpanEdit.Items1"),
				resources.GetString("m_timeSpanEdit.Items2"),
				resources.GetString("m_timeSpanEdit.Items3"));

			m_timeSpanItem.EditValue = m_timeSpanEdit.Items[0];

			m_viewIndex =
				DxGridUtility.ApplyItemsToCombobox(m_view,
				resources.GetString("m_view.Properties.Items"),
				resources.GetString("m_view.Properties.Items1"),
				resources.GetString("m_view.Properties.Items2"),
				resources.GetString("m_view.Properties.Items3"),
				resources.GetString("m_view.Properties.Items4"));
		}

		/// <summary>
		/// Maps an untranslated severity name to an image index, and returns -1 for unknown names.
		/// Verbose shares the Information image, and resourceName is not consulted.
		/// </summary>
		private int DetermineSeverityImageIndex(string resourceName, string fallbackValue)
		{
			switch(fallbackValue)
			{
				case "Error":
				{
					return (int) SeverityImageIndex.Error;
				}

				case "Warning":
				{
					return (int) SeverityImageIndex.Warning;
				}

				case "Information":
				{
					return (int) SeverityImageIndex.Information;
				}

				case "Verbose":
				{
					return (int) SeverityImageIndex.Information;
				}
			}

			return -1;
		}

		/// <summary>
		/// Creating, Queued, Sending and Resumed share the Working image, and both Sent variants
		/// share Success. Unknown maps to NotAvailable, and unlisted names return -1.
		/// </summary>
		private int DetermineJobStateImageIndex(string resourceName, string fallbackValue)
		{
			switch(fallbackValue)
			{
				case "Creating":
				{
					return (int) JobStateImageIndex.Working;
				}

				case "Queued":
				{
					return (int) JobStateImageIndex.Working;
				}

				case "Sending":
				{
					return (int) JobStateImageIndex.Working;
				}

				case "Resumed":
				{
					return (int) JobStateImageIndex.Working;
				}

				case "Paused":
				{
					return (int) JobStateImageIndex.Paused;
				}

				case "Sent":
				{
					return (int) JobStateImageIndex.Success;
				}

				case "Sent (Printing Verified)":
				{
					return (int) JobStateImageIndex.Success;
				}

				case "Cancelled":
				{
					return (int) JobStateImageIndex.Cancelled;
				}

				case "Error":
				{
					return (int) JobStateImageIndex.Error;
				}

				case "Unknown":
				{
					return (int) JobStateImageIndex.NotAvailable;
				}
			}

			return -1;
		}

		#endregion
	}

	#endregion
}
