/*
 * Shows a folder-picking dialog from any calling thread and hands back the user's choice. Callers
 * set the option properties, then call ShowDialog. If the caller already runs in a single-threaded
 * apartment, the dialog opens inline. Otherwise it opens on a new STA thread while the caller
 * waits. On both paths ShowFolderBrowser copies the options into the dialog and writes the outcome
 * into _results and _selectedPath, which ShowDialog and SelectedPath then read.
 */
using System.Windows.Forms;
using System.Threading;

namespace Seagull.Librarian {
	public class FolderBrowser {
		private IWin32Window _parent;
		/// <summary>
		/// Holds the outcome of the last dialog and stays Ignore until a dialog has returned.
		/// </summary>
		private DialogResult _results = DialogResult.Ignore;
		private string _description = string.Empty;
		private string _rootFolder = string.Empty;
		/// <summary>
		/// Has no setter: it only changes when ShowFolderBrowser copies the dialog's selection
		/// back. It is also fed in as the dialog's initial selection, so a later ShowDialog starts
		/// at the previous choice.
		/// </summary>
		private string _selectedPath = string.Empty;
		private bool _showNewFolderButton = true;
		private bool _showVault;
		private string _title;
		private string _selectButtonText;

		public string Description {
			get { return _description; }
			set { _description = value; }
		}

		public string StartingFolder {
			get { return _rootFolder; }
			set { _rootFolder = value; }
		}

		public string SelectedPath {
			get { return _selectedPath; }
		}

		public bool ShowNewFolderButton {
			get { return _showNewFolderButton; }
			set { _showNewFolderButton = value; }
		}

		public bool ShowVault {
			get { return _showVault; }
			set { _showVault = value; }
		}

		public string Title {
			get { return _title; }
			set { _title = value; }
		}

		public string SelectButtonText {
			get { return _selectButtonText; }
			set { _selectButtonText = value; }
		}

		public DialogResult ShowDialog() {
			return StartFolderBrowserThread();
		}

		public DialogResult ShowDialog(IWin32Window parent) {
			_parent = parent;
			return StartFolderBrowserThread();
		}

		private DialogResult StartFolderBrowserThread() {
			// The dialog needs an STA thread; an STA caller runs it directly and is blocked until
			// it closes.
			if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA) {
				ShowFolderBrowser();
			} else {
				// A caller on a non-STA thread gets a dedicated STA worker so the dialog can still
				// run.
				Thread thread = new Thread(ShowFolderBrowser);
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();

				// Polls every 60 ms and pumps the caller's queue so its windows keep repainting;
				// the loop ends once the worker has finished, after which the results
				// fields have been written.
				while (!thread.Join(0)) {
					Thread.Sleep(60);
					Application.DoEvents();
				}
			}

			return _results;
		}

		private void ShowFolderBrowser() {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.RootFolder = _rootFolder;
            folderBrowserDialog.SelectedPath = _selectedPath;
            folderBrowserDialog.ShowNewFolderButton = _showNewFolderButton;
            folderBrowserDialog.ShowVault = _showVault;
            folderBrowserDialog.Description = _description;
            // Title and select-button text are only overridden when non-empty, so otherwise the
            // dialog keeps its own defaults.
            if (!string.IsNullOrEmpty(_title)) {
                folderBrowserDialog.Title = _title;
            }
            if (!string.IsNullOrEmpty(_selectButtonText)) {
                folderBrowserDialog.SelectButtonText = _selectButtonText;
            }
			// Runs on whichever thread StartFolderBrowserThread chose; both result fields are
			// written only after the dialog closes.
			_results = folderBrowserDialog.ShowDialog(_parent);
			_selectedPath = folderBrowserDialog.SelectedPath;
        }
	}
}
