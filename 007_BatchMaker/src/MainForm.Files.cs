using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.Win32;

using Seagull.BarTender.Print;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Framework.About;
using Seagull.Framework.Utility;
using Seagull.Librarian;
using Seagull.Librarian.LocationSetup;

using DevExpress.XtraGrid.Views.Base;

namespace BatchMaker
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, ILocalizable
	{
		// It is set to true when the script is opened/saved via vault
		// and when the script is modified for the first time if it was
		// opened/saved via vault.
		public bool ValidateTabPageActivity
		{
			// Install and remove only on a real change. Adding the filter twice would run
			// PreFilterMessage twice per message, and the flag keeps RemoveMessageFilter from
			// running for a filter that was never added.
			set
			{
				if (value)
				{
					if (!m_validatingTabPageActivity)
					{
						Application.AddMessageFilter(m_mouseFilter);
						m_validatingTabPageActivity = true;
					}
				}
				else if (m_validatingTabPageActivity)
				{
					Application.RemoveMessageFilter(m_mouseFilter);
					m_validatingTabPageActivity = false;
				}
			}
		}

		/// <summary>
		/// Shows its own error box on every false return. Callers should not report the failure
		/// again.
		/// </summary>
		private bool IsBartenderLabelFormat(String fileName)
		{
			try
			{
				// A vault display path is mapped to a local file before it is opened. Any failure
				// here or while reading lands in the catch and is reported as cannot-open.
				fileName = LibrarianSupport.Instance.GetFileSystemPath(fileName);

				using (FileStream stream = File.OpenRead(fileName))
				{
					int mark = stream.ReadByte();

					// This is because if the mark is 0x16, it is followed by another
					// byte 0x22.  Otherwise, 0x22 is not a valid BTScript, but
					// is valid SBD file.  In any case, their is only one byte
					// and must be skipped if it is not 0x16...

					if (mark != 0x16)
						stream.ReadByte();

					byte[] bytesMark = new byte[FormatFileId.Length];
					// A short read, such as a file of one or two bytes, is treated the same as a
					// wrong signature.
					int bytes = stream.Read(bytesMark, 0, bytesMark.Length);

					if (bytes < bytesMark.Length || System.Text.Encoding.ASCII.GetString(bytesMark) != FormatFileId)
					{
						// if we got less bytes then we expected or the bytes does
						// not contain the expected mark, then this file is not a bartender file
						MessageBox.Show(
							string.Format(Properties.Resources.IdsNotSupportedFileType, Path.GetFileName(fileName)),
							"Batch Maker", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(
					string.Format(Properties.Resources.IdsCannotOpenFile, fileName, exc.Message),
					"Batch Maker", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		private void RefreshDefaultPrinter()
		{
			PrinterSettings printerSettings = new PrinterSettings();
			DefaultPrinter = printerSettings.PrinterName;
		}

		private void InitializeControls()
		{
			subStringsGridControl.Dock = DockStyle.Fill;
			queryPromptsGridControl.Dock = DockStyle.Fill;
			subStringsErrorLabel.Dock = DockStyle.Fill;
			queryPromptsErrorLabel.Dock = DockStyle.Fill;

			// AutoSize is turned off first so that fill docking controls the panel size.
			panel1.AutoSize = false;
			panel1.Dock = DockStyle.Fill;
			panel2.AutoSize = false;
			panel2.Dock = DockStyle.Fill;

			// Items are cleared first so a second call does not duplicate the entries.
			promptingComboBox.Items.Clear();
			promptingComboBox.Items.Add(new ComboBoxItem<bool>(Properties.Resources.IdsEnabled, true));
			promptingComboBox.Items.Add(new ComboBoxItem<bool>(Properties.Resources.IdsDisabled, false));

			actionComboBox.Items.Clear();
			actionComboBox.Items.Add(new ComboBoxItem<MediaHandlingAction>(Properties.Resources.IdsUseDriverSettings, MediaHandlingAction.btMHDriverSettings));
			actionComboBox.Items.Add(new ComboBoxItem<MediaHandlingAction>(Properties.Resources.IdsPageBreak, MediaHandlingAction.btMHPageBreak));
			actionComboBox.Items.Add(new ComboBoxItem<MediaHandlingAction>(Properties.Resources.IdsPause, MediaHandlingAction.btMHPause));
			actionComboBox.Items.Add(new ComboBoxItem<MediaHandlingAction>(Properties.Resources.IdsWaitForLabelTakenSensor, MediaHandlingAction.btMHWaitForLabelTakenSensor));
			actionComboBox.Items.Add(new ComboBoxItem<MediaHandlingAction>(Properties.Resources.IdsCut, MediaHandlingAction.btMHCut));
			actionComboBox.Items.Add(new ComboBoxItem<MediaHandlingAction>(Properties.Resources.IdsCutAndPause, MediaHandlingAction.btMHCutAndPause));

			occurrenceComboBox.Items.Clear();
			occurrenceComboBox.Items.Add(new ComboBoxItem<MediaHandlingOccurrence>(Properties.Resources.IdsAtEndOfPrintJob, MediaHandlingOccurrence.btMHAtEndOfPrintJob));
			occurrenceComboBox.Items.Add(new ComboBoxItem<MediaHandlingOccurrence>(Properties.Resources.IdsAfterEveryPage, MediaHandlingOccurrence.btMHAfterEveryPage));
			occurrenceComboBox.Items.Add(new ComboBoxItem<MediaHandlingOccurrence>(Properties.Resources.IdsAfterEveryRecord, MediaHandlingOccurrence.btMHAfterEveryRecord));
			occurrenceComboBox.Items.Add(new ComboBoxItem<MediaHandlingOccurrence>(Properties.Resources.IdsAfterIdenticalCopies, MediaHandlingOccurrence.btMHAfterIdenticalCopies));
			occurrenceComboBox.Items.Add(new ComboBoxItem<MediaHandlingOccurrence>(Properties.Resources.IdsAfterDataChange, MediaHandlingOccurrence.btMHAfterDataChange));
			occurrenceComboBox.Items.Add(new ComboBoxItem<MediaHandlingOccurrence>(Properties.Resources.IdsAfterSpecifiedNumberOfLabels, MediaHandlingOccurrence.btMHAfterNumberOfLabels));

			dataItemTypeComboBox.Items.Clear();
			dataItemTypeComboBox.Items.Add(new ComboBoxItem<MediaHandlingDataItemType>(Properties.Resources.IdsDatabaseField, MediaHandlingDataItemType.btMHDatabaseField));
			dataItemTypeComboBox.Items.Add(new ComboBoxItem<MediaHandlingDataItemType>(Properties.Resources.IdsNamedSubstring, MediaHandlingDataItemType.btMHNamedSubString));
			dataItemTypeComboBox.Items.Add(new ComboBoxItem<MediaHandlingDataItemType>(Properties.Resources.IdsLabelObjectString, MediaHandlingDataItemType.btMHNamedObject));
		}

		/// <summary>
		/// Called each time the Tools menu opens, so the availability of the tools reflects the
		/// current installation.
		/// </summary>
		private void InitializeToolsMenu()
		{
			// Reset Registry info in case BarTender System Task Service was restarted after
			// this application was opened.
			BarTenderLicensingRegistryInfo.Refresh();

			UiHelper.InitializeToolsMenuItem(barTenderToolStripMenuItem, "BarTend.exe");
			UiHelper.InitializeToolsMenuItem(commanderToolStripMenuItem, "Cmdr.exe");
			UiHelper.InitializeToolsMenuItem(printerMaestroToolStripMenuItem, "Maestro.exe");
			UiHelper.InitializeToolsMenuItem(reprintConsoleToolStripMenuItem, "ReprintConsole.exe");
			UiHelper.InitializeToolsMenuItem(historyExplorerToolStripMenuItem, "HistoryExplorer.exe");
			UiHelper.InitializeToolsMenuItem(librarianToolStripMenuItem, "Librarian.exe");
			UiHelper.InitializeToolsMenuItem(securityCenterToolStripMenuItem, "SecurityCenter.exe");
			UiHelper.InitializeToolsMenuItem(licenseServerToolStripMenuItem, "SLS.exe");
			UiHelper.InitializeToolsMenuItem(systemDatabaseSetupToolStripMenuItem, "SystemDatabaseSetup.exe");
			UiHelper.InitializeToolsMenuItem(printStationToolStripMenuItem, "PrintStation.exe");
		}

		private void UpdateFileMenu()
		{
			// Without a current file there is nothing to check in, so the item is hidden.
			if (string.IsNullOrEmpty(m_currentFileName))
			{
				saveAndCheckInToolStripMenuItem.Visible = false;
				saveAndCheckInToolStripMenuItem.Enabled = false;
			}
			else
			{
				String filename = LibrarianSupport.Instance.GetFileName(m_currentFileName);
				// Shown for vault files only, and enabled only while the file is checked out.
				saveAndCheckInToolStripMenuItem.Visible = RepositoryClientSupport.GetPathType(filename) == RepositoryClientSupport.PathType.Vault;
				saveAndCheckInToolStripMenuItem.Enabled = LibrarianSupport.Instance.IsCheckedOut(filename);
			}
		}

		private void InitializeHelpMenu()
		{
			bool canShowTechSupport = HelpUtility.CanShowTechSupport;
			bool isSystemInfoInstalled = SeagullAppManager.IsInstalled("SysInfo.exe");
			bool isSupportCollectorInstalled = SeagullAppManager.IsInstalled("SupportCollector.exe");
			techSupportToolStripMenuItem.Visible = canShowTechSupport;
			systemInfoToolStripMenuItem.Visible = isSystemInfoInstalled;
			sendInformationToSupportToolStripMenuItem.Visible = isSupportCollectorInstalled;
			// The separator is hidden when every item it would set apart is hidden.
			toolStripSeparator10.Visible = (canShowTechSupport || isSystemInfoInstalled || isSupportCollectorInstalled);
		}

		private bool IsHyphen(char ch)
		{
			switch (ch)
			{
				case '-': // HYPHEN-MINUS
				case (char)0xAD: //SOFT HYPHEN
				case (char)0x58A: //ARMENIAN HYPHEN
				case (char)0x1806: //MONGOLIAN TODO SOFT HYPHEN
				case (char)0x2010: //HYPHEN
				case (char)0x2011: //NON-BREAKING HYPHEN
				case (char)0x30A0: //KATAKANA-HIRAGANA DOUBLE HYPHEN
				case (char)0xFE63: //SMALL HYPHEN-MINUS
				case (char)0xFF0D: //FULLWIDTH HYPHEN-MINUS
					return true;
				default:
					return false;
			}
		}

		private bool IsDecimal(char ch)
		{
			switch (ch)
			{
				case '.': // sympol for the number .
				case (char)0x066B: // ARABIC DECIMAL SEPARATOR;  symbol for decimal number, according to Arabic orthography
				case (char)0x2396: // DECIMAL SEPARATOR KEY SYMBOL
					return true;
				default:
					return false;
			}
		}

		private bool IsComma(char ch)
		{
			switch (ch)
			{
				case ',': // sympol for the number ,
				case (char)0x0326: // COMBINING COMMA BELOW
				case (char)0x055D: // ARMENIAN COMMA
				case (char)0x060C: // ARABIC COMMA
				case (char)0x3001: // IDEOGRAPHIC COMMA
				case (char)0xFE50: // SMALL COMMA
				case (char)0xFE51: // SMALL IDEOGRAPHIC COMMA
				case (char)0xFF0C: // FULLWIDTH COMMA
				case (char)0xFF64: // HALFWIDTH IDEOGRAPHIC COMMA
					return true;
				default:
					return false;
			}
		}

		private bool IsParens(char ch)
		{
			return ch == '(' || ch == ')';
		}

		private void SaveLayout()
		{
			try
			{
				// CreateSubKey opens the key or creates it. Any registry failure is ignored, so
				// the layout is simply not saved.
				RegistryKey rkLayout = Registry.CurrentUser.CreateSubKey(LayoutPath);
				rkLayout.SetValue(LayoutWindowState, (int)WindowState);

				// If WindowState is not Normal, this.Top and this.Left are
				// always equal to zero.  This is not helpful.  So, we'll
				// use the RestoreBounds property if not Normal.
				if (this.WindowState == FormWindowState.Normal)
				{
					rkLayout.SetValue(LayoutLeft, this.Left);
					rkLayout.SetValue(LayoutTop, this.Top);
					rkLayout.SetValue(LayoutWidth, this.Width);
					rkLayout.SetValue(LayoutHeight, this.Height);
				}
				else
				{
					rkLayout.SetValue(LayoutLeft, this.RestoreBounds.Left);
					rkLayout.SetValue(LayoutTop, this.RestoreBounds.Top);
					rkLayout.SetValue(LayoutWidth, this.RestoreBounds.Width);
					rkLayout.SetValue(LayoutHeight, this.RestoreBounds.Height);
				}

				// Save Layout of Controls
				rkLayout.SetValue(LayoutSplitterDistance, splitContainer1.SplitterDistance);

				// Grid layouts are stored under their own keys, separate from the form values
				// above.
				subStringsGridView.SaveLayoutToRegistry(LayoutSubStrings);
				queryPromptsGridView.SaveLayoutToRegistry(LayoutQueryPrompts);
			}
			catch { }
		}

		private void LoadLayout()
		{
			// Restore Layout
			try
			{
				// Make sure Registry Information Exists
				//	If the Registry Information exists, get it.  Otherwise
				//	do nothing and leave the form in its current state
				RegistryKey rkLayout = Registry.CurrentUser.CreateSubKey(LayoutPath);

				// Any missing value makes the unboxing cast throw. The catch then leaves the form
				// as the designer set it, for example on first run.
				FormWindowState windowState = (FormWindowState)rkLayout.GetValue(LayoutWindowState);
				if (windowState == FormWindowState.Minimized)
				{
					// Always restore to normal...
					windowState = FormWindowState.Normal;
				}
				int left = (int)rkLayout.GetValue(LayoutLeft);
				int top = (int)rkLayout.GetValue(LayoutTop);
				int height = (int)rkLayout.GetValue(LayoutHeight);
				int width = (int)rkLayout.GetValue(LayoutWidth);
				int splitterDistance = (int)rkLayout.GetValue(LayoutSplitterDistance);

				// Must set WindowState to Normal first, since you
				//	cannot move a Maximized window
				this.WindowState = FormWindowState.Normal;

				// Set Size.  This will effectively move as well due to resizing.
				this.Left = left;
				this.Top = top;
				this.Height = height;
				this.Width = width;

				// Set WindowState
				this.WindowState = windowState;

				// When using _restoreBounds to restore the size,
				// the location of the parent
				//	window must be Manual so that the location of _restoreBounds
				//	and the parent window match.  This has to be done AFTER
				//	all resizing has completed, hence the code appearing after
				//	the WindowState change.
				this.StartPosition = FormStartPosition.Manual;

				// Restore Layout of Controls
				splitContainer1.SplitterDistance = splitterDistance;

				subStringsGridView.RestoreLayoutFromRegistry(LayoutSubStrings);
				queryPromptsGridView.RestoreLayoutFromRegistry(LayoutQueryPrompts);
			}
			catch { }
		}

		private void EnableMediaHandlingControls()
		{
			actionLabel.Enabled = mediaHandlingCheckBox.Checked;
			actionComboBox.Enabled = mediaHandlingCheckBox.Checked;
			occurrenceLabel.Enabled = mediaHandlingCheckBox.Checked;
			occurrenceComboBox.Enabled = mediaHandlingCheckBox.Checked;
			dataItemTypeLabel.Enabled = mediaHandlingCheckBox.Checked;
			dataItemTypeComboBox.Enabled = mediaHandlingCheckBox.Checked;
			dataItemLabel.Enabled = mediaHandlingCheckBox.Checked;
			dataItemComboBox.Enabled = mediaHandlingCheckBox.Checked;
			numberOfLabelsLabel.Enabled = mediaHandlingCheckBox.Checked;
			numberOfLabelsNumericUpDown.Enabled = mediaHandlingCheckBox.Checked;
			ignoreCaseCheckBox.Enabled = mediaHandlingCheckBox.Checked;
		}

		private void barTenderBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			TaskManagerSingleton.Initialize();
		}

		/// <summary>
		/// True only when the check-out path showed no dialog. The result of the check-out itself
		/// is ignored here, because callers only need to know whether the user was interrupted.
		/// </summary>
		public bool IsModifyInteractionAllowed()
		{
			bool uiDisplayed;
			IsModifyAllowed(out uiDisplayed);
			return !uiDisplayed;
		}

		public bool IsModifyAllowed()
		{
			bool uiDisplayed;
			return IsModifyAllowed(out uiDisplayed);
		}

		/// <summary>
		/// uiDisplayed is cleared first, so the no-file path reports that no UI was shown.
		/// </summary>
		private bool IsModifyAllowed(out bool uiDisplayed)
		{
			uiDisplayed = false;

			// If no file is open, allow modification
			if (m_currentFileName == null)
				return true;

			// m_currentFileName holds a file-system path. Librarian calls take the display name,
			// so it is converted first.
			string fileName = LibrarianSupport.Instance.GetFileName(m_currentFileName);
			return LibrarianSupport.Instance.CheckOutIfNeeded(fileName, out uiDisplayed);
		}

		//
		// When a script wase opened or saved via Vault,
		// it allows editing of exising items only (Date/Time, Integer, etc.)
		// Editing added items (Substring, Query Prompt) when connected to Vault
		// is not allowed. When the user tries to add an item, we flip the script
		// from "read only" to "editable" mode. 
		//
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			// Runs for every message in the application while the filter is installed, so each
			// early return lets the message through unchanged. Only mouse activity inside the
			// focused tab page can be swallowed.
			TabPage activeTab = tabControl.SelectedTab;
			if (!activeTab.ContainsFocus)
				return false;

			// Mouse button and wheel messages only
			if (m.Msg < 0x201 || m.Msg >= 0x20E)
				return false;

			Point screenPoint = Cursor.Position;

			// Bounds is relative to the parent, so converting it through the tab's own
			// RectangleToScreen can offset the rectangle. The hit test only has to roughly
			// separate clicks on the page from clicks elsewhere.
			Rectangle activeTabScreenRect = activeTab.RectangleToScreen(activeTab.Bounds);
			bool insideActiveTab = activeTabScreenRect.Contains(screenPoint);
			if (!insideActiveTab)
				return false;

			// Clicks on the label preview never change the script, so they must not trigger a
			// check-out prompt.
			if (activeTab == labelTabPage)
			{
				Rectangle previewScreenRect = previewControl.RectangleToScreen(previewControl.Bounds);
				bool insidePreviewScreenRect = previewScreenRect.Contains(screenPoint);
				if (insidePreviewScreenRect)
					return false;
			}

			{
				// Returning true swallows the click. That happens when the check-out attempt
				// showed UI, so the click that raised the prompt is not applied to a grid cell
				// afterwards.
				bool checkedOut = !IsModifyInteractionAllowed();
				if (checkedOut)
				{
					// Focus and Focusable property of DevExpress controls don't work.
					// This is a hack that allows to remove the focus rectangle in grid cell.
					tabControl.Focus();
				}
				return checkedOut;
			}
		}

		/// <summary>
		/// The recent-file list keeps five entries. A failure leaves m_mruMenu null, and the later
		/// add and remove calls then fail silently inside their own catches.
		/// </summary>
		void InitializeMru()
		{
			try
			{
				m_mruMenu = new MruStripMenuInline(
					fileToolStripMenuItem,
					recentFileToolStripMenuItem,
					new MruStripMenu.ClickedHandler(recentFileToolStripMenuItem_Click),
					MruRegistryPath,
					5);
			}
			catch { }
		}

		void AddFileToMru(string fileName)
		{
			try
			{
				m_mruMenu.AddFile(LibrarianSupport.Instance.GetDisplayPath(fileName));
				m_mruMenu.SaveToRegistry();
			}
			catch { }
		}

		void RemoveFileFromMru(string fileName)
		{
			try
			{
				m_mruMenu.RemoveFile(LibrarianSupport.Instance.GetDisplayPath(fileName));
				m_mruMenu.SaveToRegistry();
			}
			catch { }
		}

		private void SaveScriptTextToStream(Stream stream)
		{
			try
			{
				// Collects the current UI edits into the selected command before the print list is
				// built, so the last edits are written.
				SavePrintProperties(true);

				// Save Print Commands to list for serialization
				if (formatsList.Items.Count > 0)
				{
					// Prints is filled only for serialization and is nulled in finally even if
					// Serialize throws. With no formats it is left as it is, and so is not nulled
					// either.
					Commands[0].Prints = new XmlScriptCommandPrint[formatsList.Items.Count];
					for (int i = 0; i < formatsList.Items.Count; i++)
					{
						// The list order is the order of the print commands in the saved script.
						Commands[0].Prints[i] = ((CommandItem)formatsList.Items[i].Tag).PrintCommand;
					}
				}

				// Serialize
				XmlScript.Serialize(Script, stream);
			}
			finally
			{
				// Set Prints Collection back to null so other operations
				// depending upon it will work properly.
				if (formatsList.Items.Count > 0)
					Commands[0].Prints = null;
			}
		}

		private bool LoadScriptTextFromStream(Stream stream)
		{
			// Deserialize
			XmlScript xmlScript = XmlScript.Deserialize(stream, true);
			// Deserialize runs before Clear, so a file that fails to parse leaves the current
			// script intact.
			Clear();
			return LoadScript(xmlScript);
		}

		internal bool LoadFile()
		{
			try
			{
				// A missing vault file is turned into an exception so the catch below reports it
				// and removes the entry from the recent-file list.
				bool vaultedFile = RepositoryClientSupport.PathType.Vault == RepositoryClientSupport.GetPathType(OpenFileDialog.FileName);
				if (vaultedFile && !LibrarianSupport.Instance.Exists(OpenFileDialog.FileName))
				{
					string msg = string.Format(Properties.Resources.IdsFileNotFound, OpenFileDialog.FileName);
					throw new Exception(msg);
				}

				// Convert dispay path to the filesystem path.
				string fileSystemPath = LibrarianSupport.Instance.GetFileSystemPath(OpenFileDialog.FileName, true, true, true);
				// A null path means the user cancelled the conversion or check-out. No message is
				// shown and the current state stays as it is.
				if (fileSystemPath == null)
					return false;

				bool success = true;
				using (Stream stream = new FileStream(fileSystemPath, FileMode.Open, FileAccess.Read))
				{
					success = LoadScriptTextFromStream(stream);
				}

				// Read before m_currentFileName is overwritten. A previously held vault file is
				// released only when a different file is opened.
				string oldFileName = LibrarianSupport.Instance.GetFileName(m_currentFileName);

				//If the old file is from the vault, and we are not open the same file,
				//we must release the file from the vault.
				if (!string.IsNullOrEmpty(oldFileName) && !oldFileName.Equals(OpenFileDialog.FileName, StringComparison.InvariantCultureIgnoreCase))
					LibrarianSupport.Instance.Release(oldFileName); // Can't unckechout,  since user didn't really do a check

				// Unconditionally set this now that we're loaded...			
				m_currentFileName = fileSystemPath;

				if (formatsList.Items.Count > 0)
					formatsList.Items[0].Selected = true;

				// Cleared after the first item is selected, because selecting loads properties
				// that may set Modified.
				Modified = false;

				UpdateTitle();

				AddFileToMru(OpenFileDialog.FileName);

				SaveBatFileInitDirectory();

				// A partial load still counts as a successful open. The warning is shown only
				// after the title and recent-file list are updated.
				if (!success)
					SeagullMessage.Show(this, SeagullMessage.MsgNum.BtMlConvertingScriptFileWarning, OpenFileDialog.FileName);

				// Check if the file is opened from the Vault
				// Block any addition/deletion if the file is opened from the vault
				// When the user tries to modify the file inside Vault, the file will be checked out and
				// allowed to be edited normally.
				ValidateTabPageActivity = vaultedFile;
			}
			catch (Exception exc)
			{
				SeagullMessage.Show(this, SeagullMessage.MsgNum.BtMlLoadingFileException, OpenFileDialog.FileName, exc.Message);
				RemoveFileFromMru(OpenFileDialog.FileName);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Saves a Bat file's initial directory to the registry.
		/// </summary>
		private void SaveBatFileInitDirectory()
		{
			// Store in registry
			RegistryKey rkBatchFiles = Registry.CurrentUser.CreateSubKey(BatchFilesPath);

			// The initial directory needs to be a non-zero char followed by \ (or / presumably).
			string InitialDirectory = null;

			// valut direcroty should not be sorted when the file is saved
			if (RepositoryClientSupport.PathType.File == RepositoryClientSupport.GetPathType(OpenFileDialog.FileName))
				InitialDirectory = Path.GetDirectoryName(OpenFileDialog.FileName);
			else
			{
				string s = OpenFileDialog.FileName;
				// Vault paths use '/'. The directory is kept with its trailing slash, for example
				// "a/b/c.btb" gives "a/b/". When there is no '/', LastIndexOf returns -1 and the
				// result is an empty string.
				InitialDirectory = s.Substring(0, s.LastIndexOf('/') + 1);
			}

			rkBatchFiles.SetValue(BtBatInitialDirKey, InitialDirectory);
			rkBatchFiles.Close();
		}

		/// <summary>
		/// Gets a Bat file's initial directory from the registry.
		/// </summary>
		private string GetBatFileInitDirectory()
		{
			String returnvalue = string.Empty;

			// Get from registry
			try {
				RegistryKey rkBatchFiles = Registry.CurrentUser.CreateSubKey(BatchFilesPath);
				// A missing or non-string value gives null, which falls back to the default
				// location. If the registry cannot be read, the empty string is returned.
				returnvalue = rkBatchFiles.GetValue(BtBatInitialDirKey) as String;
				rkBatchFiles.Close();

				// If null use the default batch files location
				if (null == returnvalue)
					returnvalue = LocationManager.GetLocation("BarTender", "BarTender Batch Files");
			}
			catch { }

			return returnvalue;		
		}

		/// <summary>
		/// Saves the default Label Format (Bartender Format File) initial directory to the registry.
		/// </summary>
		private void SaveBtwFileInitDirectory()
		{
			// Store in registry
			RegistryKey rkBatchFiles = Registry.CurrentUser.CreateSubKey(BatchFilesPath);

			// The initial directory needs to be a non-zero char followed by \ (or / presumably).
			string InitialDirectory = null;

			// valut direcroty should not be sorted when the file is saved
			if (RepositoryClientSupport.PathType.File == RepositoryClientSupport.GetPathType(OpenBtFileDialog.FileName))
				InitialDirectory = Path.GetDirectoryName(OpenBtFileDialog.FileName);
			else
			{
				string s = OpenBtFileDialog.FileName;
				// Same rule as for batch files: keep everything up to and including the last '/',
				// or an empty string when there is none.
				InitialDirectory = s.Substring(0, s.LastIndexOf('/') + 1);
			}


			rkBatchFiles.SetValue(BtwInitialDirKey, InitialDirectory);
			rkBatchFiles.Close();
		}

		/// <summary>
		/// Gets the default Label Format (Bartender Format File) initial directory from the registry.
		/// </summary>
		private string GetBtwFileInitDirectory()
		{
			String returnvalue = string.Empty;
			// Get from registry
			try
			{
				RegistryKey rkBatchFiles = Registry.CurrentUser.CreateSubKey(BatchFilesPath);
				// Same fallback as the batch directory, but to the label formats location.
				returnvalue = rkBatchFiles.GetValue(BtwInitialDirKey) as String;
				rkBatchFiles.Close();

				// If null use the default label formats location
				if (null == returnvalue)
					returnvalue = LocationManager.GetLocation("BarTender", "Label Formats");
			}
			catch { }

			return returnvalue;
		}

		/// <remarks>
		/// Current implementation uses LibrarianSupport. If it is changed to use Librarian backend directly,
		/// make sure to not display any errors/messages being handled by Library backend (like Checkin Comments).
		/// The exceptions are handled by the implementation and display of the MessageBox is deferred.
		/// </remarks>
		void SaveFile(SubmitType submitType)
		{
			Cursor oldCursor = Cursor.Current;
			try
			{
				string fileName = SaveFileDialog.FileName;

				string fileSystemPath = LibrarianSupport.Instance.GetFileSystemPath(fileName);
				Cursor.Current = Cursors.WaitCursor;

				// The script is written to the local path first. For vault paths, the vault steps
				// below validate and submit that local copy.
				using (Stream stream = new FileStream(fileSystemPath, FileMode.Create, FileAccess.Write))
				{
					SaveScriptTextToStream(stream);
				}

				if (RepositoryClientSupport.PathType.Vault == RepositoryClientSupport.GetPathType(fileName))
				{
					// Validation may rewrite fileName. An empty result means the properties cannot
					// be used and the user must choose again in Save As.
					if (!LibrarianSupport.Instance.ValidateCurrentProperties(ref fileName, true))
						return;

					// Vault control might adjust properties such as file path and extension. 
					// In this case show Save dialog again with modified properties. There is no purpose to continue save since file properties were invalid. 
					if (!fileName.Equals(SaveFileDialog.FileName))
					{
						if (string.IsNullOrEmpty(fileName))
						{
							SaveAs();
							return;
						}
						else
						{
							SaveFileDialog.FileName = fileName;
						}
					}

					// If there are some exceptions, LibrarianSupport should handle them and not throw them back to the user. Errors should be deferred to the main UI rather than displayed by the lower tier presentation.
					bool readOnlyInTabPages = false;
					// On a failed submit, returns before Modified is cleared, so the script still
					// counts as unsaved.
					if (!LibrarianSupport.Instance.Submit(fileName, fileSystemPath, this.Handle, submitType, ref readOnlyInTabPages))
						return;

					// At this point the script is saved and either
					//  - checked out from the vault, or
					//  - checked in to the vault
					// If it is checked out -> allow modification: reset the flag so all controls are enabled
					// If it is checked in as read only -> block modification: subscirbe to MouseDown to check
					// in the script when the user starts editing it
					if (!readOnlyInTabPages)
						ValidateTabPageActivity = true;
				}
				
				string oldFileName = LibrarianSupport.Instance.GetFileName(m_currentFileName);
				// Compared by display name. The current file and the release step change only when
				// the target differs from the file already open.
				if (string.IsNullOrEmpty(oldFileName) || !fileName.Equals(oldFileName, StringComparison.InvariantCultureIgnoreCase))
				{
					m_currentFileName = fileSystemPath;
					//If the old file is from the vault, and we are not open the same file,
					//we must release the file from the vault.
					if (!string.IsNullOrEmpty(oldFileName))
						LibrarianSupport.Instance.Release(oldFileName); // Can't unckechout,  since user didn't really do a check
				}

				// Unconditionally set this now that we're saved...			
				Modified = false;

				UpdateTitle();

				AddFileToMru(SaveFileDialog.FileName);
			}
			catch (Exception exc)
			{
				SeagullMessage.Show(this, SeagullMessage.MsgNum.BtMlSavingFileException, SaveFileDialog.FileName, exc.Message);
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		/// <summary>
		/// Save the files.
		/// </summary>
		/// <returns>True if it was saved, false otherwise.</returns>
		bool Save()
		{
			if (m_currentFileName == null)
			{
				SaveAs();
			}
			else
			{
				SaveFileDialog.FileName = LibrarianSupport.Instance.GetDisplayPath(m_currentFileName);
				SaveFile(SubmitType.ToCheckOut);
			}

			// Success is read from Modified, because SaveFile reports errors itself and only
			// clears Modified when it finishes.
			return !Modified;
		}

		private void SaveAndCheckIn()
		{
			SaveFileDialog.FileName = LibrarianSupport.Instance.GetDisplayPath(m_currentFileName);
			SaveFile(SubmitType.ToCheckin);
		}

		void SaveAs()
		{
			if (string.IsNullOrEmpty(SaveFileDialog.InitialDirectory) || !SeagullDirectory.Exists(SaveFileDialog.InitialDirectory))
			{
				SaveFileDialog.InitialDirectory = GetBatFileInitDirectory();
			}
				
			SaveFileDialog.OverwritePrompt = true;
			SaveFileDialog.CreatePrompt = false;

			DialogResult result = SaveFileDialog.Save();
			if (result == DialogResult.OK)
			{
				SubmitType submitType = SubmitType.ToCheckOut;
				// Results not listed keep ToCheckOut.
				switch (SaveFileDialog.VaultOverwriteResult)
				{
					case VaultOverwritePrompt.VaultDialogResults.CheckoutToSave:
						submitType = SubmitType.ToCheckin;
						break;
				
					case VaultOverwritePrompt.VaultDialogResults.OverwriteAndCheckin:
						submitType = SubmitType.ToOverwriteAndCheckin;
						break;

					case VaultOverwritePrompt.VaultDialogResults.FileSystem://either filesystem or selecting file in the vault to save 
						submitType = SubmitType.ToCheckOut;
						break;
				}

				SaveFile(submitType);
			}
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			try
			{
				this.RefreshDefaultPrinter();
				LabelFormatThumbnail.Generated += new EventHandler<LabelFormatThumbnailEventArgs>(LabelFormatThumbnail_Generated);
				LabelFormatThumbnail.Error += new EventHandler<LabelFormatThumbnailEventArgs>(LabelFormatThumbnail_Error);

				// If a FileToOpen command line argument, try to open the file.  If failed, load a new file.
				if (this.FileToOpen != null)
				{
					this.OpenFileDialog.FileName = this.FileToOpen;

					if (!this.LoadFile())
					{
						this.NewScript();
					}
				}
				else
				{
					this.NewScript();
				}

				// Sorted with a natural comparer, so numbered printer names order by number rather
				// than character by character.
				string[] installedPrinters = new String[PrinterSettings.InstalledPrinters.Count];
				((System.Collections.ICollection)PrinterSettings.InstalledPrinters).CopyTo(installedPrinters, 0);
				Array.Sort(installedPrinters, new NaturalStringComparer());
				foreach (string printer in installedPrinters)
					specifyPrinterComboBox.Items.Add(printer);
			}
			finally
			{
				Splash.Instance.Close();
			
				// Activate the form because otherwise on Windows 8, the form is not active after startup. 
				// Activate does not work unless Start method has been called on the splash screen first. Otherwise, if splash screen is not activated the form will be hidden behind other windows.
				Activate();
			}
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A cancelled or failed save keeps the window open and skips saving the layout.
			if (!SaveAndContinue())
			{
				e.Cancel = true;
				return;
			}
			SaveLayout();

			// Deleted after the layout is saved, and only when the close goes ahead.
			TaskManagerSingleton.DeleteInstance();
		}

		private void MainForm_Activated(object sender, EventArgs e)
		{
			pasteToolStripButton.Enabled = CanPaste();
		}

		private void OnToolsMenuOpening(object sender, EventArgs e)
		{
			InitializeToolsMenu();
		}

		private void LabelFormatThumbnail_Generated(object sender, LabelFormatThumbnailEventArgs e)
		{
			// Thumbnail events arrive on a worker thread. BeginInvoke marshals them to the UI
			// thread before controls are touched, also while the window loads (InvokeRequired is
			// still false then under Mono).
			BeginInvoke(new OnPreviewUpdatedDelegate(OnPreviewGenerated), new object[] { e });
		}

		/// <summary>
		/// Errors take the same path as results. A null image makes OnPreviewGenerated show the
		/// error messages instead.
		/// </summary>
		private void LabelFormatThumbnail_Error(object sender, LabelFormatThumbnailEventArgs e)
		{
			BeginInvoke(new OnPreviewUpdatedDelegate(OnPreviewGenerated), new object[] { e });
		}

		private void OnPreviewGenerated(LabelFormatThumbnailEventArgs e)
		{
			CommandItem commandItem = SelectedCommandItem;
			// A thumbnail for a format that is no longer selected is dropped, so a slow result
			// cannot overwrite the current preview.
			if (e.CommandItem == commandItem) //no new format selected while generating thumbnail
			{
				commandItem.Thumbnail = e.Image;
				if (e.Image != null)
					previewControl.SetImage(e.Image);
				else
					previewControl.SetImageUnavailable(e.Messages);
			}
		}

		private void browseBtFormatButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// GetFullPath on a file path yields the file itself rather than its folder.
				// Invalid text throws and leaves the previous initial directory.
				OpenBtFileDialog.InitialDirectory = Path.GetFullPath(btFormatNameText.Text);
			}
			catch { }

			OpenBtFileDialog.FileName = Path.GetFileName(btFormatNameText.Text);

			DialogResult result = OpenBtFileDialog.Open();
			if (result == DialogResult.OK)
				btFormatNameText.Text = OpenBtFileDialog.FileName;
		}

		private void btFormatNameText_TextChanged(object sender, System.EventArgs e)
		{
			// Ignored while properties are being loaded into the controls, and ignored for empty
			// text, so the stored file name is never cleared.
			if (!LoadingProperties && !string.IsNullOrEmpty(btFormatNameText.Text))
			{
				CommandItem commandItem = SelectedCommandItem;
				if (commandItem != null)
				{
					commandItem.FileName = btFormatNameText.Text;

					ListViewItem formatItem = formatsList.SelectedItem;
					if (formatItem != null)
						formatItem.Text = commandItem.ToString();

					Modified = true;

					UpdatePreview(commandItem, true, false);
				}
			}
		}

		private void SelectComboBoxItem<ItemValueType>(ComboBox comboBox, ItemValueType itemValue)
		{
			// Every item must be a ComboBoxItem of the same value type, or the cast throws. If
			// nothing matches, the selection is left unchanged.
			foreach (object item in comboBox.Items)
				if (((ComboBoxItem<ItemValueType>)item).ItemValue.Equals(itemValue))
				{
					comboBox.SelectedItem = item;
					break;
				}
		}

		private void EnableOverrideControls()
		{
			CommandItem commandItem = SelectedCommandItem;
			// Options the format cannot use are disabled, and a checked one is cleared and the
			// script marked modified, because the saved value changes.
			if (commandItem != null && commandItem.LabelFormat != null)
			{
				if (commandItem.LabelFormat.DatabaseConnections.Count > 0)
					specifyRecordRangeCheck.Enabled = true;
				else
				{
					specifyRecordRangeCheck.Enabled = false;
					if (specifyRecordRangeCheck.Checked)
					{
						Modified = true;
						specifyRecordRangeCheck.Checked = false;
					}
				}
				if (commandItem.LabelFormat.PrintSetup.SupportsIdenticalCopies)
					identicalCopiesCheck.Enabled = true;
				else
				{
					identicalCopiesCheck.Enabled = false;
					if (identicalCopiesCheck.Checked)
					{
						Modified = true;
						identicalCopiesCheck.Checked = false;
					}
				}
				if (commandItem.LabelFormat.PrintSetup.SupportsSerializedLabels)
					serializedCopiesCheck.Enabled = true;
				else
				{
					serializedCopiesCheck.Enabled = false;
					if (serializedCopiesCheck.Checked)
					{
						Modified = true;
						serializedCopiesCheck.Checked = false;
					}
				}
			}
			else
				specifyRecordRangeCheck.Enabled = true;
		}
	}
}
