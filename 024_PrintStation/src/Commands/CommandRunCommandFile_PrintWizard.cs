/*
 * Runs a BarTender XML script or batch file from the label browser as a wizard. Execute builds a
 * new PrintWizardWindow with freshly created pages each time. Full mode shows a run-command page
 * followed by a printing page, with texts switched for batch files, while InstantPrint shows only
 * the printing page. Starting the printing page creates an XMLScriptTask for the file and queues
 * it from a dispatcher callback, and its completion handler posts either the finish path or the
 * error path back to the UI thread. Both outcomes close the window and show the browser items
 * again.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using PrintStation.Controls.LabelBrowser;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Support;
using PrintStation.UI.MessageResponse;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    #region Class CommandRunCommandFile_PrintWizard
    /// <summary>
    /// The mode is fixed at construction, and the pages are recreated on every Execute, so each new
    /// page gets its handlers exactly once.
    /// </summary>
    internal class CommandRunCommandFile_PrintWizard : PrintStation.Controls.LabelBrowser.Core.IBrowserCommand
    {
        public enum WizardMode
		{
			Full,
			InstantPrint
		}

        #region Instance Access

        #region Constructors

        public CommandRunCommandFile_PrintWizard(
            WizardMode wizardMode,
			AppData appData,
			System.Windows.Controls.Grid owner,
            LabelBrowser labelBrowser)
		{
            _wizardMode = wizardMode;
			_appData = appData;
			_owner = owner;
            _labelBrowser = labelBrowser;
		}

        #endregion

        #endregion

        #region IBrowserCommand Members
 
        /// <summary>
        /// Returns false only when no TaskManager is available; a null item returns true and shows
        /// nothing.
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

				_printWizardWindow = new PrintWizardWindow(_owner, _appData);
				_printWizardWindow.WizardCanceled += new EventHandler(PrintWizardWindow_WizardCanceled);
				_printWizardWindow.WizardFinished += new EventHandler(PrintWizardWindow_WizardFinished);

				if (_wizardMode == WizardMode.Full)
				{
                    // Initialize the specific pages for this type of print wizard.
                    _runCommandFilePage = new RunCommandFilePage();
                    // Default button text, replaced below for batch files.
                    _runCommandFilePage.RunButtonDescription = Localize.GetString("Control_Run");
                    _runCommandFilePage.PreviewImageDataContext = browserItem;

					_printingPage = new PrintingPage();
					_printingPage.PreviewImageDataContext = browserItem;
					_printingPage.StatusMessage = Localize.GetString("Message_RunXmlScriptStatus");
					_printingPage.StartPrinting += new EventHandler(PrintingPage_StartPrinting);
					_printingPage.CancelPrinting += new EventHandler(PrintingPage_CancelPrinting);

					// Batch files use the same pages and task; only the header, description,
					// button and status texts differ.
					if (browserItem.FileType is PrintStation.Controls.LabelBrowser.Core.FileTypeBtBatch)
					{
                        _runCommandFilePage.HeaderText = Localize.GetString("Control_RunBtBatch");
                        _runCommandFilePage.DescriptionText = Localize.GetString("Control_RunBtBatchDescription");
                        _runCommandFilePage.RunButtonDescription = Localize.GetString("Control_Print");
						_printingPage.StatusMessage = Localize.GetString("Message_RunBtBatchStatus");
					}

					// Add the pages to the wizard.
					_printWizardWindow.Add(_runCommandFilePage);
					_printWizardWindow.Add(_printingPage);
					
				}
				else if (_wizardMode == WizardMode.InstantPrint)
				{
					// Add the pages to the wizard.
					_printingPage = new PrintingPage();
					_printingPage.PreviewImageDataContext = browserItem;
					_printingPage.StatusMessage = Localize.GetString("Message_RunXmlScriptStatus");
					_printingPage.StartPrinting += new EventHandler(PrintingPage_StartPrinting);
					_printingPage.CancelPrinting += new EventHandler(PrintingPage_CancelPrinting);

					_printWizardWindow.Add(_printingPage);
				}

                // Make sure we turn off the label dragging and display the modal dialog.
                _labelBrowser.ShowBrowserItems = false;
				_printWizardWindow.Show();
			}

			return true;
		}

        #endregion

        #region Printing Page Helpers

        void PrintingPage_StartPrinting(object sender, EventArgs e)
		{
            RunCommandFile(_browserItem.FileInfo.FullName);
		}

		/// <summary>
		/// Only Completed is detached before the abort, so the aborted script does not also reach
		/// the finish or error path.
		/// </summary>
		void PrintingPage_CancelPrinting(object sender, EventArgs e)
		{
			_xmlScriptTask.Completed -= new EventHandler<TaskEventArgs>(RunCommandFile_TaskCompleted);
			TerminateTask(_xmlScriptTask);
			WizardCanceled();
		}
		#endregion

		#region XML Script File Handling

		/// <summary>
		/// The path is passed as a file source for the script task. Any construction exception
		/// becomes one Error message and cancels the wizard.
		/// </summary>
		private void RunCommandFile(string commandFile)
		{
			try
			{
				// Create an instance of XMLScriptTask to handle running an XML script.
				_xmlScriptTask = new XMLScriptTask(commandFile, Seagull.BarTender.Print.XMLSourceType.File);
                // Formats opened by the script stay open after the task ends.
                _xmlScriptTask.CloseFormatsAfterCompletion = false;

				// Always run this type of task on the main UI thread!
				_printWizardWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(RunCommandFile_RunBackground), _xmlScriptTask);
			}
			catch (Exception ex)
			{
                Messages messages = new Seagull.BarTender.Print.Messages();
                messages.Add(new Seagull.BarTender.Print.Message(ex.Message, 0, MessageSeverity.Error, ""));
				CancelWizardAndDisplayMessages(messages);
			}
		}

        /// <summary>
        /// Dispatcher callback: handlers are attached before queuing so the task cannot finish
        /// before they exist. Without a TaskManager nothing is queued.
        /// </summary>
        object RunCommandFile_RunBackground(object taskIn)
		{
            XMLScriptTask t = taskIn as XMLScriptTask;
            t.Completed += new EventHandler<TaskEventArgs>(RunCommandFile_TaskCompleted);
            t.Aborted += new EventHandler<TaskEventArgs>(RunCommandFile_TaskAborted);

			TaskManager taskManager = TaskManagerSingleton.GetInstance();
			if (taskManager != null)
			{
			    taskManager.TaskQueue.QueueTask(t);
            }

			return null;
        }

        /// <summary>
        /// Terminates the engine that ran the aborted script.
        /// </summary>
        void RunCommandFile_TaskAborted(object sender, TaskEventArgs e)
        {
            e.TaskEngine.Terminate();
        }

        /// <summary>
        /// May be raised off the UI thread, so all window work is marshalled through the
        /// dispatcher. Any status other than Completed, including Error, is shown as a cancel
        /// with the task's messages.
        /// </summary>
        void RunCommandFile_TaskCompleted(object sender, TaskEventArgs e)
        {
            // Process the results.
            XMLScriptTask t = sender as XMLScriptTask;

            switch (t.Status)
            {
                case TaskStatus.Completed:
		            _printWizardWindow.Dispatcher.BeginInvoke(
			            System.Windows.Threading.DispatcherPriority.Normal,
			            new System.Windows.Threading.DispatcherOperationCallback(RunXmlScript_CompletedForUI),
			            t);
                    break;

                case TaskStatus.Error:
                    _printWizardWindow.Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new System.Windows.Threading.DispatcherOperationCallback(RunXmlScript_ErrorForUI),
                        t);
                    break;

                default:
		            _printWizardWindow.Dispatcher.BeginInvoke(
			            System.Windows.Threading.DispatcherPriority.Normal,
			            new System.Windows.Threading.DispatcherOperationCallback(RunXmlScript_ErrorForUI),
			            t);
                    break;
            }
        }
 
        /// <summary>
        /// Closes the wizard, shows any script messages modally, then restores the browser items.
        /// </summary>
        object RunXmlScript_CompletedForUI(object taskIn)
		{
			// Display the results.
			_printingPage.PrintingIsDone = true;
            _printWizardWindow.Close();
            DisplayPrintMessages(_xmlScriptTask.Messages, _browserItem.FileInfo.FullName);
            WizardFinished();

			return null;
        }

        /// <summary>
        /// Reads messages from the _xmlScriptTask field, the task started by the current run.
        /// </summary>
        object RunXmlScript_ErrorForUI(object taskIn)
		{
			System.Diagnostics.Debug.Assert(_xmlScriptTask != null);

			// Display the results.
            CancelWizardAndDisplayMessages(_xmlScriptTask.Messages);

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
		/// Abort errors are ignored so a cancel always goes on to WizardCanceled.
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
        /// Batch items use the Control_BTBatch text and all other items use Control_XMLScript, each
        /// formatted with the file name without folder. A window appears only when there are
        /// messages.
        /// </summary>
        private void DisplayPrintMessages(Seagull.BarTender.Print.Messages messages, string fileName)
		{
            string resource = (_browserItem.FileType is PrintStation.Controls.LabelBrowser.Core.FileTypeBtBatch) ? "Control_BTBatch" : "Control_XMLScript";
            string label = string.Format(Localize.GetString(resource), Path.GetFileName(fileName));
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
		/// Both end states only close the window and show the browser items; neither activates
		/// another window.
		/// </summary>
		private void WizardFinished()
		{
			_printWizardWindow.Close();
            _labelBrowser.ShowBrowserItems = true;
		}

		private void WizardCanceled()
		{
			_printWizardWindow.Close();
            _labelBrowser.ShowBrowserItems = true;
		}

        #endregion

        #region Member Vars

        // Associated BrowserItem for this command.
        private PrintStation.Controls.LabelBrowser.Core.BrowserItem _browserItem = null;

        // Accessible Print Station app data.
		private AppData _appData = null;

        /// <summary>
        /// Set once in the constructor; decides which pages Execute adds.
        /// </summary>
        private WizardMode _wizardMode;

		// BarTender's XML script task.
		private XMLScriptTask _xmlScriptTask = null;

		// Visual pages data.
        private PrintWizardWindow _printWizardWindow;
        private RunCommandFilePage _runCommandFilePage;
		private PrintingPage _printingPage;

		// Parent object that owns this wizard.
        private System.Windows.Controls.Grid _owner;

        // LabelBrowser
        private LabelBrowser _labelBrowser;

            #endregion
    }
    #endregion
}
