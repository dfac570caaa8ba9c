/*
 * Runs the print station's main window, with all settings read from and written back to one shared
 * AppData object. Construction restores the window and browser settings; on load it either shows a
 * startup panel to choose a site folder or fills the label browser at once, mapping three file
 * types to print or run commands. After the first render it starts the task manager singleton and,
 * if enabled, preloads documents from the MRU list and then the site folder, up to the
 * open-document limit. Leaving full screen and opening setup go through SecuritySupport checks and
 * an optional admin password. On Closing the window state, zoom and sort order go back to AppData;
 * on Closed the open-document list becomes the next MRU, AppData is saved and the application
 * shuts down.
 */
using System;
using System.Windows;
using PrintStation.Library.Graphics;
using System.Diagnostics;
using System.Windows.Controls;
using PrintStation.Support;
using PrintStation.Commands;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.UI.Windows;
using PrintStation.Tasks;
using System.IO;
using System.Windows.Forms;
using Seagull.Framework.About;
using Seagull.Framework;
using Seagull.Framework.Utility;
using Seagull.Framework.UI.Wpf;
using Seagull.BarTender.PrintServer;
using Seagull.BtSystem.Support;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Interop;
using System.Windows.Media;
using Wpf.Controls;
using PrintStation.Controls.LabelBrowser;

namespace PrintStation
{
	/// <summary>
	/// Interaction logic for Main.xaml
	/// </summary>
	///
	public partial class Main : Window
	{
		/// <summary>
		/// Size used when no usable saved bounds exist, together with centring on screen.
		/// </summary>
		private const int _defaultWidth = 700;
		private const int _defaultHeight = 500;

		// Local
		private bool _fullScreen;
		/// <summary>
		/// Shared settings object: read throughout startup, changed by the setup dialogs, updated
		/// on Closing and Closed, and saved in Window_Closed.
		/// </summary>
		private AppData _appData;

		/// <summary>
		/// Restores geometry before applying full screen, so that SetFullScreen( true ) saves the
		/// restored bounds rather than a default size.
		/// </summary>
		public Main( AppData appData )
		{
			try
			{
				this._appData = appData;

				this.InitializeComponent();

				this.LoadMainWindowState();

				// Permission is not checked here, so startup can leave or enter full screen
				// without a password prompt. With false, the exit branch still runs and resets the
				// border, resize mode and bounds.
				this.SetFullScreen( this._appData.ShowFullScreenAtStartup, false );

				this._labelBrowser.Zoom = this._appData.ZoomLevel;
				this._labelBrowser.ClickWaitMilliseconds = this._appData.ClickWaitMilliseconds;

				this._labelTitle.Text = this._appData.SiteTitle;
				this.ArrangeBrowserItems( this._appData.LastArrangeItems );
				// ArrangeBrowserItems sets the sort and tooltip; the toggle must match it, because
				// SortByType_Click and ShutdownApplication read IsChecked back as the current
				// sort.
				this._sortByTypeButton.IsChecked = ( this._appData.LastArrangeItems == AppData.ArrangeItems.ByType );

				this._sortByTypeToolTip.Content = Localize.GetString( "ToolTip_SortByType" );

				// Show/Hide Support menu items
				// This needs to be coded after localization
				bool showTechSupport = Seagull.Framework.Utility.HelpUtility.CanShowTechSupport;
				// Each support menu item is shown only when its tool is installed; the separator
				// is hidden when all three items are hidden.
				bool copySysInfo = SeagullAppManager.IsInstalled( "SysInfo.exe" );
				bool copySupportData = SeagullAppManager.IsInstalled( "SupportCollector.exe" );

				this._menuItemSystemInfo.Visibility = ( copySysInfo == true ) ? Visibility.Visible : Visibility.Collapsed;
				this._menuItemSendInfo.Visibility = ( copySupportData == true ) ? Visibility.Visible : Visibility.Collapsed;
				this._menuItemTechSupport.Visibility = ( showTechSupport == true ) ? Visibility.Visible : Visibility.Collapsed;
				this._separatorSupport.Visibility =
					( copySysInfo || copySupportData || showTechSupport ) ? Visibility.Visible : Visibility.Collapsed;
			}
			catch( Exception ex )
			{
				// Construction errors are shown to the user instead of thrown, so the window can
				// still be created with partial initialisation.
				this.DisplayUnknownError( ex );
			}
		}

		protected override void OnKeyDown( System.Windows.Input.KeyEventArgs e )
		{
			// Auto-repeated key presses are ignored, so holding Ctrl+F or Escape switches full
			// screen only once.
			if( !e.IsRepeat && e.IsDown )
			{
				if( System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
					&& e.Key == System.Windows.Input.Key.F && !this._fullScreen )
				{
					// Ctrl+F only enters full screen; Escape is the only key that leaves it.
					this.SetFullScreen( true, true );
				}

				if( e.Key == System.Windows.Input.Key.Escape && this._fullScreen )
				{
					// Passes true so that leaving full screen by keyboard requires permission and,
					// if set, the admin password.
					this.SetFullScreen( false, true );
				}

				if( System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
					&& e.Key == System.Windows.Input.Key.S )
				{
					// Ctrl+S opens setup, which repeats its own permission and password checks.
					this.ShowSetupWindow();
				}

				if( System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
					&& e.Key == System.Windows.Input.Key.T )
				{
					// The two flags set the toggle buttons: tile first, thumbnail second, so
					// Thumbnails checks only the thumbnail button.
					this.SetBrowserView( LabelBrowser.BrowserView.Thumbnails, false, true );
				}

				if( System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
					&& e.Key == System.Windows.Input.Key.V )
				{
					this.SetBrowserView( LabelBrowser.BrowserView.Tiles, true, false );
				}

				if( e.Key == System.Windows.Input.Key.F1 && !e.IsRepeat )
				{
					this.ShowHelp();
				}
			}

			base.OnKeyDown( e );
		}

		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			// In full screen, closing needs the same permission as leaving full screen; if it is
			// refused, the close is cancelled.
			if( this._fullScreen && !this.CheckExitFullScreenPermission() )
			{
				e.Cancel = true;
			}

			// Skipping the base call when cancelled means handlers of the Closing event do not
			// run, so shutdown work happens only for a close that goes ahead.
			if( !e.Cancel )
			{
				base.OnClosing( e );
			}
		}

		#region Event Handlers
		private void FullScreen_Click( object sender, RoutedEventArgs e )
		{
			// The toolbar button toggles; leaving full screen this way also checks permission.
			this.SetFullScreen( !this._fullScreen, true );
		}

		private void SortByType_Click( object sender, RoutedEventArgs e )
		{
			// IsChecked is a nullable bool, so the comparison with true treats null as unchecked,
			// which means sorting by name.
			if( this._sortByTypeButton.IsChecked == true )
			{
				this.ArrangeBrowserItems( AppData.ArrangeItems.ByType );
			}
			else
			{
				this.ArrangeBrowserItems( AppData.ArrangeItems.ByName );
			}

			// Forces the browser to redraw in the new order.
			this._labelBrowser.Invalidate();
		}

		private void Window_Closing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			this.ShutdownApplication();
		}

		private void Window_Loaded( object sender, RoutedEventArgs e )
		{
			try
			{
				// Set before any permission checks, since those may show dialogs that need a
				// parent window.
				SecuritySupport.ParentWindow = this;

				// Get Settings
				if( string.IsNullOrEmpty( this._appData.SiteFolder ) )
				{
					// No site folder is configured yet: a startup panel is placed over the main
					// grid, and the browser is not built until its OK button is clicked.
					StartupWindow startupWindow = new StartupWindow( this._mainGrid ); // (nested inside "Main" grid)
					startupWindow.OKButtonClick += new RoutedEventHandler( this.StartupWindow_OKButtonClick );
					startupWindow.ExitButtonClick += new RoutedEventHandler( this.StartupWindow_ExitButtonClick );

					startupWindow.SiteLocation = this._appData.SiteFolder;

					try
					{
						// The splash is closed before the panel is shown, so it cannot cover the
						// panel.
						Splash.Instance.Close();
					}
					catch( Exception )
					{
						// Swallow Exception - can occur if early initializations fail
					}

					this.Activate();

					// Row 0 with a span of 3 lets the panel cover every row of the grid.
					startupWindow.SetValue( Grid.RowProperty, 0 );
					startupWindow.SetValue( Grid.RowSpanProperty, 3 );
					startupWindow.Show();
				}
				else
				{
					// A site folder exists, so the browser is built and pointed at it while the
					// splash stays up with a searching message.
					Splash.Instance.LoadingProgressText = Localize.GetString( "Message_Searching" );
					this.InitializeLabelBrowser();
					this.UpdateLabelBrowser();

					try
					{
						Splash.Instance.Close();
					}
					catch( Exception )
					{
						// Swallow Exception - can occur if early initializations fail
					}

					this.Activate();
				}

				// The maximized state is applied after loading; LoadMainWindowState set the normal
				// bounds earlier.
				if( this._appData.LastMainWindowState == WindowState.Maximized )
				{
					this.WindowState = WindowState.Maximized;
				}
			}
			catch( Exception ex )
			{
				// The splash is closed first so the error box is not hidden behind it.
				Splash.Instance.Close();
				this.DisplayUnknownError( ex );
			}
		}

		/// <summary>
		/// Runs after the first render, when the window handle that StartBarTender gives the task
		/// manager exists. Documents can be loaded only after the task manager has started.
		/// </summary>
		private void Window_ContentRendered( object sender, EventArgs e )
		{
			// Open TaskManager
			this.StartBarTender();

			// Launch any documents in the MRU list.
			if( this._appData.OpenDocumentsOnStartup )
			{
				// Passes true so MRU documents are opened before folder documents.
				this.LoadBarTenderDocuments( true );
			}
		}

		private void StartupWindow_ExitButtonClick( object sender, RoutedEventArgs e )
		{
			this.Close();
		}

		private void StartupWindow_OKButtonClick( Object sender, RoutedEventArgs e )
		{
			try
			{
				// The wait cursor is restored in the finally block, even if building the browser
				// throws.
				this.Cursor = System.Windows.Input.Cursors.Wait; // Mouse.Cursor is an internal error in .NET 3.5 SP1

				// The sender is the StartupWindow that raised the event; its chosen location
				// becomes the site folder that UpdateLabelBrowser applies.
				StartupWindow startupWindow = sender as StartupWindow;
				this._appData.SiteFolder = startupWindow.SiteLocation;

				this.InitializeLabelBrowser();
				this.UpdateLabelBrowser();
			}
			finally
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow; // Mouse.Cursor is an internal error in .NET 3.5 SP1
			}
		}

		private void Setup_Click( object sender, RoutedEventArgs e )
		{
			this.ShowSetupWindow();
		}

		private void About_Click( object sender, RoutedEventArgs e )
		{
			this.ShowAbout();
		}

		private void AdminSetup_Click( object sender, RoutedEventArgs e )
		{
			this.ShowAdministrationSetup();
		}

		private void Help_Click( object sender, RoutedEventArgs e )
		{
			this.ShowHelp();
		}

		private void TechSupport_Click( object sender, RoutedEventArgs e )
		{
			Seagull.Framework.Utility.HelpUtility.ShowTechSupport( null );
		}

		private void SystemInfo_Click( object sender, RoutedEventArgs e )
		{
			SeagullAppManager.LaunchSystemInfo();
		}

		private void SendInfo_Click( object sender, RoutedEventArgs e )
		{
			SeagullAppManager.LaunchSupportCollector();
		}

		private void Register_Click( object sender, RoutedEventArgs e )
		{
			Seagull.Framework.Utility.HelpUtility.ShowRegisterOnTheWeb();
		}

		private void Web_Click( object sender, RoutedEventArgs e )
		{
			Seagull.Framework.Utility.HelpUtility.ShowSeagullOnTheWeb();
		}

		private void ThumbnailViewButton_Click( object sender, RoutedEventArgs e )
		{
			this.SetBrowserView( LabelBrowser.BrowserView.Thumbnails, false, true );
		}

		private void TileViewButton_Click( object sender, RoutedEventArgs e )
		{
			this.SetBrowserView( LabelBrowser.BrowserView.Tiles, true, false );
		}
		#endregion

		/// <summary>
		/// Builds the browser's file-type table and view state. It runs once, from either
		/// Window_Loaded or the startup panel's OK button, before UpdateLabelBrowser sets the
		/// folder.
		/// </summary>
		private void InitializeLabelBrowser()
		{
			// Create Commands
			var printLabel = new CommandPrintLabel( this._appData, this._mainGrid, this._labelBrowser );
			// One command object serves both the XML command file type and the batch file type.
			var runDataLink = new CommandRunCommandFile( this._appData, this._mainGrid, this._labelBrowser );

			// Create FileTypes
			this._labelBrowser.Site.ErrorMessage_FolderNotSpecified = Localize.GetString( "Message_FolderNotSpecified" );
			// Localized messages the browser site shows instead of items when the folder is
			// missing, inaccessible, unset or empty.
			this._labelBrowser.Site.ErrorMessage_NoBrowserItemsFound = Localize.GetString( "Message_NoBrowserItemsFound" );
			this._labelBrowser.Site.ErrorMessage_FolderDeniedAccess = Localize.GetString( "Message_FolderDeniedAccess" );
			this._labelBrowser.Site.ErrorMessage_FolderDoesNotExist = Localize.GetString( "Message_FolderDoesNotExist" );

			// Based on fileType,
			//		FileTypeBTW (BarTender Label File )				--> Print label
			//		FileTypeBTXML (BarTender Command File)	--> Run command file
			this._labelBrowser.Site.AddFileType(
				this.CreateLabelBrowserFileType(
					this.InitializeFileType( new FileTypeBtw() ), printLabel, "Control_BarTenderLabelFormatDescription" ) );
			this._labelBrowser.Site.AddFileType(
				this.CreateLabelBrowserFileType(
					this.InitializeFileType( new FileTypeBtXml() ), runDataLink, "Control_BarTenderXMLScriptDescription" ) );
			this._labelBrowser.Site.AddFileType(
				this.CreateLabelBrowserFileType(
					this.InitializeFileType( new FileTypeBtBatch() ), runDataLink, "Control_BarTenderBatchDescription" ) );

			// LastSetting reuses the view stored by SetBrowserView; any other value maps to
			// Thumbnails only for Thumbnails and to Tiles otherwise.
			if( this._appData.DefaultSiteView == AppData.SiteView.LastSetting )
			{
				this._labelBrowser.View = this._appData.LastSiteView;
			}
			else
			{
				this._labelBrowser.View =
					( this._appData.DefaultSiteView == AppData.SiteView.Thumbnails ) ? 
					LabelBrowser.BrowserView.Thumbnails : LabelBrowser.BrowserView.Tiles;
			}

			int tileColumns = this._appData.TileViewColumns;
			// Only 1 to 5 columns are applied. For example 0 or 6 is ignored, and the browser
			// keeps its own column count.
			if( tileColumns > 0 && tileColumns <= 5 )
				this._labelBrowser.TileViewColumns = tileColumns;

			// Initalize View controls
			this.UpdateViewToggles( this._thumbnailViewButton, this._labelBrowser.View == LabelBrowser.BrowserView.Thumbnails );
			// Exactly one toggle is checked, because the view is one of the two values compared.
			this.UpdateViewToggles( this._tileViewButton, this._labelBrowser.View == LabelBrowser.BrowserView.Tiles );

			// Enable Browser Controls if no site error has occured.
			this.EnableLabelBrowserControls( !this._labelBrowser.HasError );
		}

		/// <summary>
		/// Applies the configured thumbnail create and decode sizes, then returns the same object
		/// so calls can be chained.
		/// </summary>
		private IFileType InitializeFileType( IFileType fileType )
		{
			fileType.ImageCreateSize = this._appData.ThumbnailCreateSize;
			fileType.ImageDecodeSize = this._appData.ThumbnailDecodeSize;

			return fileType;
		}

		private void EnableLabelBrowserControls( bool enable )
		{
			this._thumbnailViewButton.IsEnabled = enable;
			this._tileViewButton.IsEnabled = enable;
			this._zoomSlider.IsEnabled = enable;
			this._fullScreenButton.IsEnabled = enable;
			this._sortByTypeButton.IsEnabled = enable;
			this._labelZoom.IsEnabled = enable;
		}

		/// <summary>
		/// Attaches the command run when an item of this type is activated, plus the localized
		/// strings shown for the item.
		/// </summary>
		private IFileType CreateLabelBrowserFileType( IFileType fileTypeObject, IBrowserCommand executeCommand, string descriptionResourceName )
		{
			fileTypeObject.ExecuteCommand = executeCommand;
			fileTypeObject.StringDescription = Localize.GetString( descriptionResourceName );
			fileTypeObject.StringDateModified = Localize.GetString( "Control_DateModified" );
			fileTypeObject.StringFileSize = Localize.GetString( "Control_FileSize" );

			return fileTypeObject;
		}

		/// <summary>
		/// Applies site settings to an existing browser; setup calls it again after an accepted
		/// dialog.
		/// </summary>
		private void UpdateLabelBrowser()
		{
			// Call OnSettings for each setting, this causes an Invalidation
			if( this._appData == null)
				return;

			// Site
			this._labelBrowser.LabelFolder = this._appData.SiteFolder;
			// The title is set here as well as in the constructor, so a title changed in setup
			// shows at once.
			this._labelTitle.Text = this._appData.SiteTitle;

			// Events
			this._labelBrowser.SingleClickToPrint = ( this._appData.ClickPrintMethod == AppData.ClickMethod.SingleClick );
		}

		private void UpdateViewToggles( System.Windows.Controls.Primitives.ToggleButton toggleButton, bool isChecked )
		{
			toggleButton.IsChecked = isChecked;
		}

		/// <summary>
		/// Opens documents in the task manager and records each one in the browser's
		/// DocumentCacheInfo with its last write time. The MRU list comes first, then site folder
		/// label files, and the two together count toward one OpenDocumentLimit.
		/// </summary>
		private void LoadBarTenderDocuments( bool loadMRU )
		{
			if( this._appData == null )
				return;

			// Open each btw found in the settings, up to the document limit.
			if( this._appData.OpenDocumentsOnStartup )
			{
				// One count covers both sources, so the limit is shared between MRU and folder
				// files.
				TaskManager taskManager = TaskManagerSingleton.GetInstance();
				int docCount = 0; // document load count

				// Load MRU
				bool loadBtwFolder = false;
				if( loadMRU )
				{
					String [] docs = this._appData.MRU;
					// loadBtwFolder becomes true only when a non-empty MRU list was used; the
					// folder pass then skips paths already cached by it.
					loadBtwFolder = ( docs != null && docs.Length > 0 );
					if( loadBtwFolder )
					{
						// MRU paths that no longer exist are skipped and not counted. For example,
						// with a limit of 3 and MRU paths A (missing), B and C, only B and C are
						// opened, and docCount becomes 2.
						for( int i = 0; i < docs.Length && docCount < this._appData.OpenDocumentLimit; ++i ) // document limit
						{
							FileInfo docInfo = new FileInfo( docs[i] );
							if( docInfo.Exists )
							{
								BarTenderTaskHelper.LoadBarTenderDocument( docs[i], taskManager );
								this._labelBrowser.DocumentCacheInfo.Add( docs[i], docInfo.LastWriteTimeUtc );
								++docCount;
							}
						}
					}
				}

				// Load BtwFolder
				if( docCount < this._appData.OpenDocumentLimit )
				{
					// The site's file list is locked so it cannot change during the pass.
					lock( this._labelBrowser.Site.Files.SyncObject ) // ThreadSafe
					{
						foreach( FileItem fileItem in this._labelBrowser.Site.Files )
						{
							if( fileItem.FileType is FileTypeBtw )
							{
								// Continuing that example, one folder label file is opened,
								// docCount reaches 3, and the loop stops at the next label file.
								if( docCount >= this._appData.OpenDocumentLimit ) // document limit
									break;

								// Only label files are loaded from the folder; XML and batch files
								// are never opened here.
								if( !loadBtwFolder
									|| !this._labelBrowser.DocumentCacheInfo.Contains( fileItem.FullPath ) )
								{
									BarTenderTaskHelper.LoadBarTenderDocument( fileItem.FullPath, taskManager );
									this._labelBrowser.DocumentCacheInfo.Add( fileItem.FullPath, fileItem.FileInfo.LastWriteTimeUtc );
									++docCount;
								}
							}
						} // looking for FileTypeBtw
					} // ThreadSafe
				} // BtwFolder
			}
		}

		/// <summary>
		/// Builds one message from the localized text, the exception message and the stack trace,
		/// titled with the main window caption.
		/// </summary>
		private void DisplayUnknownError( Exception ex )
		{
			string caption = Localize.GetString( "Control_MainWindowTitle" );
			string errorMessage = Localize.GetString( "Message_Unknown" );
			errorMessage = errorMessage + "\n\n " + ex.Message + " \n\n" + ex.StackTrace;

			System.Windows.MessageBox.Show( errorMessage, caption );
		}

		/// <summary>
		/// Does nothing without administer permission. When an admin password exists, cancelling
		/// its prompt skips the setup dialog.
		/// </summary>
		private void ShowSetupWindow()
		{
			// Check permissions
			if( !SecuritySupport.HasAdministerPermission() )
				return;

			try
			{
				bool showWindow = true;
				this.Cursor = System.Windows.Input.Cursors.Wait; // Mouse.Cursor is an internal error in .NET 3.5 SP1

				if( !String.IsNullOrEmpty( this._appData.AdminPassword ) )
				{
					AdminPasswordWindow password = new AdminPasswordWindow( this._appData.AdminPassword );
					password.Owner = this;

					if( password.ShowDialog() == false )
					{
						showWindow = false;
					}
				}

				if( showWindow )
				{
					PrintStationSetupWindow setupWindow = new PrintStationSetupWindow( this._appData.LastSetupTab, this._appData );
					setupWindow.Owner = this;
					// Changes are applied only when the dialog returns true.
					if( setupWindow.ShowDialog() == true )
					{
						this.UpdateLabelBrowser();

						// Restart BarTender if need be
						if( setupWindow.RequiresDocumentCacheReload )
						{
							// A document cache reload clears the cache, restarts the task manager
							// and reopens folder label files only; passing false skips the MRU
							// list.
							this._labelBrowser.DocumentCacheInfo.Clear();
							this.RestartBarTender();
							this.LoadBarTenderDocuments( false );
						}
					}
				}
			}
			finally
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow; // Mouse.Cursor is an internal error in .NET 3.5 SP1
			}
		}

		/// <summary>
		/// Callers pass the toggle states that match view, because this method does not derive
		/// them.
		/// </summary>
		private void SetBrowserView( LabelBrowser.BrowserView view, bool tileChecked, bool thumbChecked )
		{
			try
			{
				this.Cursor = System.Windows.Input.Cursors.Wait; // Mouse.Cursor is an internal error in .NET 3.5 SP1

				this._labelBrowser.View = view;
				// The view is read back from the browser, so the stored value is whatever the
				// browser accepted.
				this._appData.LastSiteView = this._labelBrowser.View;

				this.UpdateViewToggles( this._tileViewButton, tileChecked );
				this.UpdateViewToggles( this._thumbnailViewButton, thumbChecked );
			}
			finally
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow; // Mouse.Cursor is an internal error in .NET 3.5 SP1
			}
		}

		private void ShowHelp()
		{
			PrintStation.Support.HelpUtility.ShowHelp( "PrintStationOverview" );
		}

		private void ShowAbout()
		{
			try
			{
				this.Cursor = System.Windows.Input.Cursors.Wait; // Mouse.Cursor is an internal error in .NET 3.5 SP1

				AboutDialog about = new AboutDialog();

				// The main window is Topmost in full screen, so the dialog must also be topmost to
				// appear above it.
				if( this._fullScreen )
				{
					about.TopMost = true;
				}

				about.Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
				about.Title = Localize.GetString( "Control_MainWindowTitle" );
				about.SubTitle = Localize.GetString( "Control_AboutSubTitle" );
				about.CollectData();

				// --- Center Dialog ---
				about.CenterOnOwner( (int)this.Left, (int)this.Top, (int)this.Width, (int)this.Height );

				about.ShowDialog();
			}
			finally
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow; // Mouse.Cursor is an internal error in .NET 3.5 SP1
			}
		}

		/// <summary>
		/// Requires administer permission, like setup, but shows no password prompt before the
		/// password setup dialog.
		/// </summary>
		private void ShowAdministrationSetup()
		{
			// Check permissions
			if( !SecuritySupport.HasAdministerPermission() )
				return;

			try
			{
				this.Cursor = System.Windows.Input.Cursors.Wait; // Mouse.Cursor is an internal error in .NET 3.5 SP1

				AdminPasswordSetupWindow passwordSetupWindow = new AdminPasswordSetupWindow( this._appData );
				passwordSetupWindow.Owner = this;

				passwordSetupWindow.ShowDialog();
			}
			finally
			{
				this.Cursor = System.Windows.Input.Cursors.Arrow; // Mouse.Cursor is an internal error in .NET 3.5 SP1
			}
		}

		/// <summary>
		/// The tooltip names what the next click does: when sorted by type it offers sorting by
		/// name, and the reverse. Any other value leaves the sort and tooltip unchanged.
		/// </summary>
		private void ArrangeBrowserItems( AppData.ArrangeItems arrangeItemsBy )
		{
			if( arrangeItemsBy == AppData.ArrangeItems.ByType )
			{
				this._labelBrowser.Site.SortBy = BrowserSite.SortFlags.ExtensionDescending;
				this._sortByTypeToolTip.Content = Localize.GetString( "ToolTip_SortByName" );
			}
			else if( arrangeItemsBy == AppData.ArrangeItems.ByName )
			{
				this._labelBrowser.Site.SortBy = BrowserSite.SortFlags.NameDescending;
				this._sortByTypeToolTip.Content = Localize.GetString( "ToolTip_SortByType" );
			}
		}

		/// <summary>
		/// Restores the saved bounds and state. Both an empty rect and a zero-by-zero rect fall
		/// back to the 700 by 500 centred default.
		/// </summary>
		private void LoadMainWindowState()
		{
			Rect rect = this._appData.LastMainWindowPositionAndSize;
			if( rect != Rect.Empty )
			{
				if( rect.Width == 0 && rect.Height == 0 )
				{
					this.SetDefaultWindowState();
					return;
				}

				this.Left = rect.Left;
				this.Top = rect.Top;
				this.Width = rect.Width;
				this.Height = rect.Height;

				this.WindowState = this._appData.LastMainWindowState;
			}
			else
			{
				this.SetDefaultWindowState();
			}
		}

		private void SaveMainWindowState()
		{
			// WPF returns Rect.Empty for RestoreBounds before the window is shown, so the earlier
			// saved bounds are kept in that case.
			if( this.RestoreBounds != Rect.Empty )
				this._appData.LastMainWindowPositionAndSize = this.RestoreBounds;

			this._appData.LastMainWindowState = this.WindowState;
		}

		private void SetDefaultWindowState()
		{
			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			this.Width = Main._defaultWidth;
			this.Height = Main._defaultHeight;
		}

		/// <summary>
		/// Called on Closing to copy window, zoom and sort settings into AppData. Saving them to
		/// storage happens later, in Window_Closed.
		/// </summary>
		private void ShutdownApplication()
		{
			this.SaveMainWindowState();
			this._appData.ZoomLevel = this._labelBrowser.Zoom;
			this._appData.LastArrangeItems =
				this._sortByTypeButton.IsChecked == true ? AppData.ArrangeItems.ByType : AppData.ArrangeItems.ByName;
			this._labelBrowser.Shutdown();
		}

		private void StartBarTender()
		{
			if( this._appData != null )
			{
				// Each limit is passed as 0 when its option is turned off.
				int saveAsNum = ( this._appData.LimitOpenDocuments ) ? this._appData.OpenDocumentLimit : 0;
				int idleTime = ( this._appData.CloseUnusedDocuments ) ? this._appData.OpenDocumentIdleTime : 0;
				const int maxActiveDesignEngines = 0;

				TaskManagerSingleton.StartInstance( saveAsNum, idleTime, maxActiveDesignEngines );

				// The main window's handle is passed to the task manager as its parent window.
				IntPtr windowHandle = ( new WindowInteropHelper( this ) ).Handle;
				TaskManagerSingleton.ParentWindow = windowHandle;
			}
		}

		private void RestartBarTender()
		{
			// The old instance is deleted before a new one is started with the current settings.
			TaskManagerSingleton.DeleteInstance();
			this.StartBarTender();
		}

		/// <summary>
		/// Switches between borderless, topmost, maximized full screen and a normal resizable
		/// window. The current bounds are saved on entry and restored on exit, and the task
		/// manager's TopMost follows the window's Topmost.
		/// </summary>
		private void SetFullScreen( bool fullScreen, bool checkPermission )
		{
			ImageSourceConverter myImageSourceConverter = new ImageSourceConverter();

			if( fullScreen )
			{
				// Saved before the style changes, so leaving full screen returns to the
				// pre-full-screen bounds.
				this.SaveMainWindowState();

				this.ResizeMode = ResizeMode.NoResize;
				this.Topmost = true;
				this._fullScreen = true;
				this._fullScreenIcon.Source = (ImageSource)myImageSourceConverter.ConvertFromString( @"pack://application:,,/Resources/Restore.png" );
				this._fullScreenToolTip.Content = Localize.GetString( "ToolTip_FullScreenExit" );
				this.WindowStyle = WindowStyle.None;
				// Going through Normal makes the Maximized assignment take effect even when the
				// window was already maximized, so it re-maximizes with no border.
				this.WindowState = WindowState.Normal; // These two lines are for going back and forth in
				this.WindowState = WindowState.Maximized; // full-screen with Ctrl+F enabled.			
				TaskManagerSingleton.TopMost = true;

				// The toolbar stays hidden until full screen is left, when it is always made
				// visible again.
				if( !this._appData.ShowToolbarInFullScreen )
					this._toolbarPanel.Visibility = Visibility.Collapsed;

				this._mainGrid.InvalidateVisual();
				this.ShowFullScreenEscMessage();
				this.Activate();
			}
			else
			{
				// When checkPermission is false, the exit happens without any check.
				if( !checkPermission || this.CheckExitFullScreenPermission() )
				{
					this.ResizeMode = ResizeMode.CanResize;
					this.WindowStyle = WindowStyle.ThreeDBorderWindow;
					this.Topmost = false;
					// Restores the bounds saved on entry, or the default size if none were saved.
					this.LoadMainWindowState();
					this._fullScreen = false;
					this._fullScreenIcon.Source = (ImageSource)myImageSourceConverter.ConvertFromString( @"pack://application:,,/Resources/FullScreen.png" );
					this._fullScreenToolTip.Content = Localize.GetString( "ToolTip_FullScreen" );
					this._toolbarPanel.Visibility = Visibility.Visible;
					this._mainGrid.InvalidateVisual();
					TaskManagerSingleton.TopMost = false;
					this.Activate();
				}
			}
		}

		/// <summary>
		/// Returns false at once without exit-full-screen permission. Otherwise the admin password
		/// is asked only when the window is loaded, the option is on and a password is set, and
		/// cancelling it refuses the exit.
		/// </summary>
		private bool CheckExitFullScreenPermission()
		{
			if( !SecuritySupport.HasExitFullScreenPermission() )
				return false;

			bool exit = true;
			if( this.IsLoaded && this._appData.RequireAdminPasswordToExitFullscreen
				&& !String.IsNullOrEmpty( this._appData.AdminPassword ) )
			{
				AdminPasswordWindow password = new AdminPasswordWindow( this._appData.AdminPassword );

				password.Owner = this;

				if( password.ShowDialog() == false )
				{
					exit = false;
				}
			}

			return exit;
		}

		/// <summary>
		/// Adds a full-screen exit hint to grid row 1, then queues its fade at Background priority
		/// so the hint is drawn before the fade work runs.
		/// </summary>
		private void ShowFullScreenEscMessage()
		{
			UI.Controls.FullScreenEscMessage escMessage = new UI.Controls.FullScreenEscMessage();

			// Add message to GRID, position is set here because this must be placed outside the grids
			// otherwise it will move based on the LabelZoom which is too small.
			escMessage.SetValue( Grid.RowProperty, 1 );
			escMessage.Visibility = Visibility.Visible;
			escMessage.Opacity = 1;
			this._mainGrid.Children.Add( escMessage );

			// Fade asynchronously
			System.Windows.Application app = System.Windows.Application.Current;
			app.Dispatcher.BeginInvoke( System.Windows.Threading.DispatcherPriority.Background,
							(System.Windows.Threading.DispatcherOperationCallback)this.FadeEscMessageAway, escMessage );
		}

		/// <summary>
		/// Runs on the dispatcher as a DispatcherOperationCallback, which is why it takes and
		/// returns object. The value 0.8 is passed to the fade effect, and errors are shown rather
		/// than thrown.
		/// </summary>
		private object FadeEscMessageAway( object escMessage )
		{
			try
			{
				Yield.Wait( 1500 );

				UI.Controls.FullScreenEscMessage localEscMessage = escMessage as UI.Controls.FullScreenEscMessage;
				FadeOutEffect fadeEffect = new FadeOutEffect( .8 );
				fadeEffect.Completed += new EventHandler( this.FadeEsc_Completed );

				fadeEffect.Start( localEscMessage );
			}
			catch( Exception ex1 )
			{
				this.DisplayUnknownError( ex1 );
			}

			return null;
		}

		private void FadeEsc_Completed( object sender, EventArgs e )
		{
			try
			{
				// Redraws the grid after the fade ends.
				this._mainGrid.InvalidateVisual();
			}
			catch( Exception ex1 )
			{
				this.DisplayUnknownError( ex1 );
			}
		}

		/// <summary>
		/// Runs after the close has gone ahead. It refreshes the MRU from the task manager when
		/// startup loading is enabled, saves AppData and then shuts down the application.
		/// </summary>
		private void Window_Closed( object sender, EventArgs e )
		{
			// Get MRU for next session
			if( this._appData.OpenDocumentsOnStartup )
			{
				// Clear task queue and get documentPaths
				BtTask_GetOpenDocument task = new BtTask_GetOpenDocument();
				// If no task manager instance exists, the MRU keeps its previous value.
				TaskManager taskManager = TaskManagerSingleton.GetInstance();
				if( taskManager != null )
				{
					// Pending tasks are cleared so the query task is not queued behind them, and
					// 10000 is the wait limit given to QueueTaskAndWait.
					taskManager.TaskQueue.Clear();
					TaskStatus taskStatus = taskManager.TaskQueue.QueueTaskAndWait( task, 10000 );
					// The MRU is replaced only when the task succeeds; on a timeout or failure the
					// previous list is kept.
					if( taskStatus == TaskStatus.Succeeded )
						this._appData.MRU = task.OpenDocumentPathsCollection.ToArray();
				}
			}

			try
			{
				this._appData.Save();
			}
			catch
			{
				// Swallow any Exception - data is not saved, but we are closing anyway.
			}
			// Shutdown is called whether or not the save succeeded.
			System.Windows.Application.Current.Shutdown();
		}
	}
}
