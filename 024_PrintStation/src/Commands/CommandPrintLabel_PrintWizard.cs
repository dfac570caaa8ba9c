/*
 * Runs a print of one label document from the label browser as a wizard. Execute first compares
 * the file's last-write time with the browser's document cache and refreshes the BarTender
 * document when it differs, then builds a PrintWizardWindow and hides the browser items. In Full
 * mode a GetLabelFormatTask reads the format, the print page is filled from its print setup, and
 * the printing page queues a BtTask_Print with the chosen copy counts; InstantPrint goes straight
 * to the printing page. Tasks are queued from dispatcher callbacks, their completion handlers post
 * results back to the dispatcher, and each outcome ends in WizardFinished or WizardCanceled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using PrintStation.Controls.LabelBrowser;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Support;
using PrintStation.Tasks;
using PrintStation.UI.MessageResponse;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    #region Class CommandPrintLabel_PrintWizard
    /// <summary>
    /// Handler methods receive no item or task, so the browser item, format and tasks are kept in
    /// fields between Execute and the later events; one instance may run Execute repeatedly with
    /// the same pages.
    /// </summary>
    internal class CommandPrintLabel_PrintWizard : PrintStation.Controls.LabelBrowser.Core.IBrowserCommand
    {
        /// <summary>
        /// Full shows the reading, print-settings and printing pages; InstantPrint shows only the
        /// printing page and does not copy copy counts into the print task.
        /// </summary>
        public enum WizardMode
		{
			Full,
			InstantPrint
		}

        #region Instance Access

        #region Constructors

        public CommandPrintLabel_PrintWizard(
			AppData appData,
			System.Windows.Controls.Grid owner,
            LabelBrowser labelBrowser)
		{
			// Starts in Full; callers switch to InstantPrint through Mode before calling Execute.
			Mode = WizardMode.Full;
			_appData = appData;
			_owner = owner;
            _labelBrowser = labelBrowser;
		}

        #endregion

        #region Public Methods

        public WizardMode Mode { get; set; }

        #endregion

        #endregion

        #region IBrowserCommand Members
 
        /// <summary>
        /// Returns false only when no TaskManager is available; a null item returns true and shows
        /// nothing. Execute only sets up and shows the wizard, and the rest of the flow runs later
        /// in page and task event handlers.
        /// </summary>
        public bool Execute(PrintStation.Controls.LabelBrowser.Core.BrowserItem browserItem)
		{
			// Make sure our connection to the task manager is valid.
			TaskManager taskManager = TaskManagerSingleton.GetInstance();
			if (taskManager == null)
			{
				return false;
			}

			if (browserItem != null)
			{
				// Save this file in case we call it asynchronously.
				_browserItem = browserItem;

                // Make sure we're using the most current version of the BarTender document.
                try
                {
                    // The cache holds one UTC last-write time per full path. A known file is
                    // refreshed only when its time differs from the cached one; a file not yet in
                    // the cache is only recorded, with no refresh.
                    if (_labelBrowser.DocumentCacheInfo.Contains(_browserItem.FileInfo.FullName))
                    {
                        if (BrowserItemsDocumentHasChanged(_browserItem))
                        {
                            BarTenderTaskHelper.RefreshBarTenderDocument(_browserItem.FileInfo.FullName, taskManager);
                            // Storing the new time means a later Execute on the unchanged file
                            // skips the refresh.
                            _labelBrowser.DocumentCacheInfo.Update(_browserItem.FileInfo.FullName, _browserItem.FileInfo.LastWriteTimeUtc);
                        }
                    }
                    else
                    {
                        _labelBrowser.DocumentCacheInfo.Add(_browserItem.FileInfo.FullName, _browserItem.FileInfo.LastWriteTimeUtc);
                    }
                }
                catch
                {
                    // Anything fails, we still print the label format with its current settings.
                }

				// A new window is created on each Execute, so its two handlers are attached to
				// that new instance only.
				_printWizardWindow = new PrintWizardWindow(_owner, _appData);
				_printWizardWindow.WizardCanceled += new EventHandler(PrintWizardWindow_WizardCanceled);
				_printWizardWindow.WizardFinished += new EventHandler(PrintWizardWindow_WizardFinished);

				if (Mode == WizardMode.Full)
				{
					// Initialize the specific pages for this type of print wizard.
                    if (_readingLabelFormatPage == null)
                    {
					    // Pages are created and wired only once per command instance; the null
					    // guard keeps later Executes from attaching the same handler again, which
					    // would start the read more than once.
					    _readingLabelFormatPage = new ReadingLabelFormatPage();
					    _readingLabelFormatPage.ReadLabelFormat += new EventHandler(ReadLabelFormatPage_ReadLabelFormat);
					    _readingLabelFormatPage.CancelReading += new EventHandler(ReadLabelFormatPage_CancelReading);
                    }

					// Reset on every Execute because the reused page may still point at the
					// previously printed item.
					_readingLabelFormatPage.PreviewImageDataContext = browserItem;

                    if (_printLabelFormatPage == null)
                    {
					    _printLabelFormatPage = new PrintLabelFormatPage();
					    _printLabelFormatPage.Initialize += new EventHandler(LabelFormatPrintPage_Initialize);
                    }

					// Read from app data each time, so a changed setting applies from the next
					// Execute.
					_printLabelFormatPage.IsPrinterSelectionEnabled = _appData.AllowPrinterSelection;
					_printLabelFormatPage.PreviewImageDataContext = browserItem;

                    if (_printingPage == null)
                    {
					    _printingPage = new PrintingPage();
					    _printingPage.StatusMessage = Localize.GetString("Message_PrintingStatus");
					    _printingPage.StartPrinting += new EventHandler(PrintingPage_StartPrinting);
					    _printingPage.CancelPrinting += new EventHandler(PrintingPage_CancelPrinting);
                    }

					_printingPage.PreviewImageDataContext = browserItem;

					// Add the pages to the wizard.
					_printWizardWindow.Add(_readingLabelFormatPage);
					// Added in the order the wizard shows them: read the format, choose settings,
					// print.
					_printWizardWindow.Add(_printLabelFormatPage);
					_printWizardWindow.Add(_printingPage);
				}
				else if (Mode == WizardMode.InstantPrint)
				{
                    if (_printingPage == null)
                    {
					    _printingPage = new PrintingPage();
					    _printingPage.StatusMessage = Localize.GetString("Message_PrintingStatus");
					    _printingPage.StartPrinting += new EventHandler(PrintingPage_StartPrinting);
					    _printingPage.CancelPrinting += new EventHandler(PrintingPage_CancelPrinting);
                    }

					_printingPage.PreviewImageDataContext = browserItem;

					// Add the pages to the wizard.
					_printWizardWindow.Add(_printingPage);
				}

                // Make sure we turn off the label dragging and display the modal dialog.
				_labelBrowser.ShowBrowserItems = false;
				// Browser items stay hidden until WizardFinished or WizardCanceled sets them
				// visible again.
				_printWizardWindow.Show();
			}

			return true;
		}

        #endregion

        #region ReadingLabelFormatPage Helpers

        /// <summary>
        /// Takes the path from _browserItem rather than the event, so Execute must have stored the
        /// item first.
        /// </summary>
        void ReadLabelFormatPage_ReadLabelFormat(object sender, EventArgs e)
		{
            GetLabelFormatData(_browserItem.FileInfo.FullName);
		}

		/// <summary>
		/// Completed and Aborted are detached before the abort so events from the terminated read
		/// are not processed after the wizard has already been canceled.
		/// </summary>
		void ReadLabelFormatPage_CancelReading(object sender, EventArgs e)
		{
			_getLabelFormatTask.Completed -= new EventHandler<TaskEventArgs>(GetLabelData_TaskCompleted);
			_getLabelFormatTask.Aborted -= new EventHandler<TaskEventArgs>(TaskAborted);
			TerminateTask(_getLabelFormatTask);
			WizardCanceled();
		}

		#endregion

		#region BtTask_GetLabelData Handling

		/// <summary>
		/// Creates the LabelFormat and task on the calling thread and only defers the queuing to
		/// the dispatcher at Background priority. Any exception during construction becomes a
		/// single Error message and cancels the wizard.
		/// </summary>
		private void GetLabelFormatData(string labelFilename)
		{
			try
			{
				// Now we can create an instance of GetLabelDataTask to handle reading the label document.
				_labelFormat = new LabelFormat(labelFilename);
				_getLabelFormatTask = new GetLabelFormatTask(_labelFormat);
                // Keeping the format open means the LabelFormat returned by the task still has a
                // readable PrintSetup when the print page initializes.
                _getLabelFormatTask.CloseFormatAfterCompletion = false;

				// Always run this type of task on the main UI thread!
				_printWizardWindow.Dispatcher.BeginInvoke(
					System.Windows.Threading.DispatcherPriority.Background, 
					new System.Windows.Threading.DispatcherOperationCallback(GetLabelData_RunBackground), 
					_getLabelFormatTask);
			}
			catch (Exception ex)
			{
                // Wraps the exception text as one message with id 0 and Error severity so it goes
                // through the same message window as task messages.
                Messages messages = new Seagull.BarTender.Print.Messages();
                messages.Add(new Seagull.BarTender.Print.Message(ex.Message, 0, MessageSeverity.Error, ""));
				CancelWizardAndDisplayMessages(messages);
			}
		}

        /// <summary>
        /// Dispatcher callback: handlers are attached before the task is queued, so it cannot
        /// finish before they exist. Without a TaskManager the task is not queued.
        /// </summary>
        object GetLabelData_RunBackground(object taskIn)
		{
            GetLabelFormatTask t = taskIn as GetLabelFormatTask;
            t.Completed += new EventHandler<TaskEventArgs>(GetLabelData_TaskCompleted);
            t.Aborted += new EventHandler<TaskEventArgs>(TaskAborted);

			TaskManager taskManager = TaskManagerSingleton.GetInstance();
			if (taskManager != null)
			{
			    taskManager.TaskQueue.QueueTask(t);
            }

			return null;
        }

        /// <summary>
        /// Raised by the task, not by the UI, so all page and window work is posted to the
        /// dispatcher. Error and every other non-Completed status take the same error path.
        /// </summary>
        void GetLabelData_TaskCompleted(object sender, TaskEventArgs e)
        {
            // Process the results.
            GetLabelFormatTask t = sender as GetLabelFormatTask;

            switch (t.Status)
            {
                case TaskStatus.Completed:
                    // Stored before posting so that LabelFormatPrintPage_Initialize, which runs on
                    // the next page, sees the loaded format.
                    _labelFormat = t.LabelFormat;
		            _printWizardWindow.Dispatcher.BeginInvoke(
			            System.Windows.Threading.DispatcherPriority.Normal,
			            new System.Windows.Threading.DispatcherOperationCallback(GetLabelData_CompletedForUI),
			            t);
                    break;

                case TaskStatus.Error:
                    goto default;

                default:
		            _printWizardWindow.Dispatcher.BeginInvoke(
			            System.Windows.Threading.DispatcherPriority.Normal,
			            new System.Windows.Threading.DispatcherOperationCallback(GetLabelData_ErrorForUI),
			            t);
                    break;
            }
        }
 
        /// <summary>
        /// The task argument is unused; _labelFormat was already stored in the completion handler.
        /// </summary>
        object GetLabelData_CompletedForUI(object taskIn)
		{
			// Display the results.
			_readingLabelFormatPage.ReadingLabelFormatIsDone = true;

			return null;
        }

        /// <summary>
        /// Messages come from the _getLabelFormatTask field rather than the argument; both are the
        /// same task for the current read.
        /// </summary>
        object GetLabelData_ErrorForUI(object taskIn)
		{
			System.Diagnostics.Debug.Assert(_getLabelFormatTask != null);

			// Display the results.
            CancelWizardAndDisplayMessages(_getLabelFormatTask.Messages);

			return null;
        }

        #endregion

        #region PrintLabelFormatPage Helpers

        /// <summary>
        /// Copy counts are copied only for options the label supports, and the matching option is
        /// hidden otherwise. When _labelFormat is null the page keeps its current values.
        /// </summary>
        void LabelFormatPrintPage_Initialize(object sender, EventArgs e)
		{
			PrintLabelFormatPage page = sender as PrintLabelFormatPage;

            if (_labelFormat != null)
            {
                // Update the page's print settings based on what's defined on the label and what's defined by the site.
                string currentPrinter = _labelFormat.PrintSetup.PrinterName;
                string defaultPrinter = _appData.SiteDefaultPrinter;
                // Example: label printer A with an empty site default shows A; a site default of B
                // shows B whatever the label names.
                string printerName = (string.IsNullOrEmpty(defaultPrinter)) ? currentPrinter : defaultPrinter;

                page.PrinterName = printerName;
                // Should we hide the Identical Copies option?
                page.HideIdenticalCopies = !_labelFormat.PrintSetup.SupportsIdenticalCopies;
                // Should we hide the Serialized Copies option?
                page.HideSerializedCopies = !_labelFormat.PrintSetup.SupportsSerializedLabels;
                // Set the identical copies count.
                if (!page.HideIdenticalCopies)
                {
                    page.IdenticalCopies = _labelFormat.PrintSetup.IdenticalCopiesOfLabel;
                }
                // Set the serialized copies count.
                if (!page.HideSerializedCopies)
                {
                    page.SerializedCopies = _labelFormat.PrintSetup.NumberOfSerializedLabels;
                }
            }

        }
	    #endregion

		#region PrintLabelFormat Handling

		/// <summary>
		/// Shared by the read and print tasks: an abort terminates the engine that ran the task.
		/// </summary>
		void TaskAborted(object sender, TaskEventArgs e)
		{
			e.TaskEngine.Terminate();
		}

		/// <summary>
		/// Builds the print task from the file name stored by Execute, not from the _labelFormat
		/// read earlier.
		/// </summary>
		void PrintingPage_StartPrinting(object sender, EventArgs e)
		{
            PrintLabelFormat(_browserItem.FileInfo.FullName);
		}

		void PrintingPage_CancelPrinting(object sender, EventArgs e)
		{
			_printTask.Completed -= new EventHandler<TaskEventArgs>(PrintLabelFormat_TaskCompleted);
            _printTask.Aborted -= new EventHandler<TaskEventArgs>(TaskAborted);
            TerminateTask(_printTask);
			WizardCanceled();
		}

		/// <summary>
		/// In Full mode the copy counts come from the print page the user edited; InstantPrint
		/// leaves the task's own values. Construction errors become one Error message and cancel
		/// the wizard.
		/// </summary>
		private void PrintLabelFormat(string labelFilename)
		{
			try
			{
				// Create an instance of BtTask_Print to handle printing a label.
				_printTask = new BtTask_Print(labelFilename);
			
				// Only update these parameters if we're doing a full wizard.
				if (Mode == WizardMode.Full)
				{
					_printTask.IdenticalCopies = _printLabelFormatPage.IdenticalCopies;
					_printTask.SerializedCopies = _printLabelFormatPage.SerializedCopies;
				}

				// The document is saved after printing only when field values changed; that save
				// can change the file's last-write time, which completion then records in the
				// cache.
				_printTask.SaveAfterPrint = true;
                _printTask.SaveAfterPrintCondition = Seagull.BarTender.PrintServer.Tasks.PrintLabelFormatTask.SaveAfterPrintConditions.IfFieldsChanged;
                // Leaves the format open after the task, as for the read task.
                _printTask.CloseFormatAfterCompletion = false;

                // Make sure we use the Site Default Printer.

                string defaultPrinter = _appData.SiteDefaultPrinter;
                // An empty or null site default leaves the printer stored in the document;
                // otherwise the site default overrides it.
                if (!string.IsNullOrEmpty(defaultPrinter))
                {
                    _printTask.LabelFormat.PrintSetup.PrinterName = defaultPrinter;
                }

				// Always run this type of task on the main UI thread!
                _printWizardWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(PrintLabelFormat_RunBackground), _printTask);
			}
			catch (Exception ex)
			{
                Messages messages = new Seagull.BarTender.Print.Messages();
                messages.Add(new Seagull.BarTender.Print.Message(ex.Message, 0, MessageSeverity.Error, ""));
				CancelWizardAndDisplayMessages(messages);
			}
		}

        /// <summary>
        /// Dispatcher callback for printing: attaches handlers before queuing and posts a window
        /// activation ahead of the queue call. Without a TaskManager nothing is queued.
        /// </summary>
        object PrintLabelFormat_RunBackground(object taskIn)
		{
            BtTask_Print t = taskIn as BtTask_Print;
            t.Completed += new EventHandler<TaskEventArgs>(PrintLabelFormat_TaskCompleted);
            t.Aborted += new EventHandler<TaskEventArgs>(TaskAborted);

            // Prepare the printing page for possible messages that may appear before printing begins.
            ActivateTopWindow();

			TaskManager taskManager = TaskManagerSingleton.GetInstance();
			if (taskManager != null)
			{
			    taskManager.TaskQueue.QueueTask(t);
            }

			return null;
        }

        /// <summary>
        /// The Error status is handled like other failures, closing the wizard and showing messages.
        /// On completion the cache is updated first, so a later Execute does not mistake this
        /// print's own save for an outside edit and refresh again.
        /// </summary>
        void PrintLabelFormat_TaskCompleted(object sender, TaskEventArgs e)
        {
            // Process the results.
            BtTask_Print t = sender as BtTask_Print;

            switch (t.Status)
            {
                case TaskStatus.Completed:
                    // Update the cache with information from the latest format.
                    UpdateDocumentCacheWithLabelFormat(t.LabelFormat);

		            _printWizardWindow.Dispatcher.BeginInvoke(
			            System.Windows.Threading.DispatcherPriority.Normal,
			            new System.Windows.Threading.DispatcherOperationCallback(PrintLabelFormat_CompletedForUI),
			            t);
                    break;

                case TaskStatus.Error:
                    goto default;

                default:
		            _printWizardWindow.Dispatcher.BeginInvoke(
			            System.Windows.Threading.DispatcherPriority.Normal,
			            new System.Windows.Threading.DispatcherOperationCallback(PrintLabelFormat_ErrorForUI),
			            t);
                    break;
            }
        }
 
        /// <summary>
        /// Closes the wizard, shows any task messages modally, then restores the browser items and
        /// activates the top window.
        /// </summary>
        object PrintLabelFormat_CompletedForUI(object taskIn)
		{
			// Display the results.
			_printingPage.PrintingIsDone = true;
			_printWizardWindow.Close();
			DisplayPrintMessages(_printTask.Messages, _browserItem.FileInfo.FullName);
			WizardFinished();

			return null;
        }

        /// <summary>
        /// Reads messages from _printTask, the task started by the current print.
        /// </summary>
        object PrintLabelFormat_ErrorForUI(object taskIn)
		{
			System.Diagnostics.Debug.Assert(_printTask != null);

			// Display the results.
			CancelWizardAndDisplayMessages(_printTask.Messages);
			return null;
        }

        #endregion

		#region PrintWizardWindow Events

		private void PrintWizardWindow_WizardFinished(object sender, EventArgs e)
		{
			WizardFinished();
		}

		private void PrintWizardWindow_WizardCanceled(object sender, EventArgs e)
		{
			WizardCanceled();
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Abort errors are swallowed so a cancel always goes on to WizardCanceled.
		/// </summary>
		private void TerminateTask(Seagull.BarTender.PrintServer.Tasks.Task task)
		{
			// Make sure our connection to the task manager is valid.
			TaskManager taskManager = TaskManagerSingleton.GetInstance();

			try
			{
				if (taskManager != null)
				{
					taskManager.AbortTask(task);
				}
			}
			catch (Exception)
			{
				// Ignore errors here.
			}
		}

        /// <summary>
        /// The title inserts only the file name, without folder, into the localized text. The
        /// window is shown, modally and owned by the main window, only when there is at least one
        /// message, so a print with no messages ends without a dialog.
        /// </summary>
        private void DisplayPrintMessages(Seagull.BarTender.Print.Messages messages, string labelFormatName)
		{
            string label = string.Format(Localize.GetString("Control_LabelFormat"), Path.GetFileName(labelFormatName));
            MessagesWindow messagesWindow = new MessagesWindow(label, messages, _appData);
			if (messagesWindow.HasMessages)
			{
				messagesWindow.Owner = Application.Current.MainWindow;
                messagesWindow.Title = Localize.GetString("Control_PrintCompleted");
				messagesWindow.ShowDialog();
			}
		}

        /// <summary>
        /// Order: close the wizard, show the messages modally, then restore the browser items.
        /// </summary>
        private void CancelWizardAndDisplayMessages(Seagull.BarTender.Print.Messages messages)
		{
			_printWizardWindow.Close();
			DisplayPrintMessages(messages, _browserItem.FileInfo.FullName);
			WizardCanceled();
		}

		/// <summary>
		/// Both end states do the same work: close the window, show the browser items and post
		/// activation of the top window.
		/// </summary>
		private void WizardFinished()
		{
			_printWizardWindow.Close();
            _labelBrowser.ShowBrowserItems = true;
            ActivateTopWindow();
		}

		private void WizardCanceled()
		{
			_printWizardWindow.Close();
            _labelBrowser.ShowBrowserItems = true;
            ActivateTopWindow();
		}

        /// <summary>
        /// Posted rather than called directly, so activation runs after the dispatcher work already
        /// queued, such as closing the wizard.
        /// </summary>
        private void ActivateTopWindow()
        {
            // Queue a event for UI elements.
            _printWizardWindow.Dispatcher.BeginInvoke(
		        System.Windows.Threading.DispatcherPriority.Normal,
		        new System.Windows.Threading.DispatcherOperationCallback(PrintWizard_ActivateTopWindow),
		        null);
        }

		object PrintWizard_ActivateTopWindow(object notUsed)
		{
			Window topParent = GetTopParent();
			if (topParent != null)
			{
				topParent.Activate();
			}
                
			return null;
        }

		/// <summary>
		/// Walks up the logical tree from the browser's parent and stops at the first ancestor
		/// whose immediate base type is Window.
		/// </summary>
		private Window GetTopParent()
		{
			// Recurse through the logical tree and pick out UI related elements.
			DependencyObject parent = this._labelBrowser.Parent;
			do
			{
				parent = LogicalTreeHelper.GetParent(parent);
			} while (parent.GetType().BaseType != typeof(System.Windows.Window));

			return parent as Window;
		}

        /// <summary>
        /// Example: cached time T1 and file time T2 that differs returns true; no cache entry
        /// returns false. The check reads _browserItem, which Execute has just set to the same item
        /// as the parameter.
        /// </summary>
        private bool BrowserItemsDocumentHasChanged(PrintStation.Controls.LabelBrowser.Core.BrowserItem browserItem)
        {
            DateTime cachedLastModifiedTime;
            if (_labelBrowser.DocumentCacheInfo.GetLastModifiedTime(_browserItem.FileInfo.FullName, out cachedLastModifiedTime))
            {
                return !_browserItem.FileInfo.LastWriteTimeUtc.Equals(cachedLastModifiedTime);
            }

            return false;
        }

        /// <summary>
        /// Builds a fresh FileInfo from the format's file name, so the cache gets the time written
        /// by the print's save rather than the older time held in _browserItem.FileInfo. A null
        /// format leaves the cache unchanged.
        /// </summary>
        private void UpdateDocumentCacheWithLabelFormat(LabelFormat labelFormat)
        {
            if (labelFormat == null)
            {
                return;
            }

            // Now update cache to reflect latest full paths and last modified time.
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(labelFormat.FileName);
            if (fileInfo != null)
            {
                if (_labelBrowser.DocumentCacheInfo.Contains(fileInfo.FullName))
                {
                    _labelBrowser.DocumentCacheInfo.Update(fileInfo.FullName, fileInfo.LastWriteTimeUtc);
                }
                else
                {
                    _labelBrowser.DocumentCacheInfo.Add(fileInfo.FullName, fileInfo.LastWriteTimeUtc);
                }
            }
        }

        #endregion

        #region Member Vars

        // Associated BrowserItem for this command.
        private PrintStation.Controls.LabelBrowser.Core.BrowserItem _browserItem = null;

        // Accessible BarTender LabelFormat.
        private LabelFormat _labelFormat = null;
        
        // Accessible Print Station app data.
		private AppData _appData = null;

		// BarTender's GetLabelFormatTask task.
        private GetLabelFormatTask _getLabelFormatTask = null;

		// BarTender's BtTask_Print task.
        private BtTask_Print _printTask = null;

		// Visual pages data.
        private PrintWizardWindow _printWizardWindow;
        /// <summary>
        /// These pages outlive a single Execute and are reused, which is why Execute creates them
        /// only when null.
        /// </summary>
        private ReadingLabelFormatPage _readingLabelFormatPage;
        private PrintLabelFormatPage _printLabelFormatPage;
        private PrintingPage _printingPage;

		// Parent object that owns this wizard.
        private System.Windows.Controls.Grid _owner;

        // LabelBrowser
        private LabelBrowser _labelBrowser;

        #endregion
    }
    #endregion
}
