/*
 * A wizard that gathers diagnostic files for a support request, packs them into a zip archive in
 * the temp folder, uploads it to Amazon S3 and, if the upload fails, lets the user save the
 * archive locally instead. Dump and configuration file scans start on background workers in the
 * constructor, and their results set the labels and defaults of the file-choice check boxes. The
 * SelectedPageChanging handler routes between pages and fills each one on entry. The per-page
 * commit handlers copy user input into the shared support case record. Entering the compress page
 * builds the archive on the UI thread and queues the upload on the thread pool, whose result
 * decides whether the wizard goes to the completion page or the save page.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;

using DevExpress.XtraWizard;

using Seagull.Librarian;
using Seagull.Framework.Utility;

using Microsoft.Win32;

namespace SupportCollector
{
  public partial class SupportCollectorWizardForm : Form
  {
    #region Member Variables

    /// <summary>
    /// Scans for dump files off the UI thread; its completion handler fills the dump check box from
    /// the collector's total size.
    /// </summary>
    private BackgroundWorker _dumpFileCollectorWorker;
    private BackgroundWorker _configFileCollectorWorker;
    /// <summary>
    /// Written by the worker and read by its completion handler and by CompressCollectedFiles when
    /// the archive is built.
    /// </summary>
    private DumpFileCollector _dumpFiles;
    private ConfigurationFilesCollector _configFiles;
    /// <summary>
    /// A bare name until the selected files page replaces it with a full path, if SysInfo.exe is
    /// found.
    /// </summary>
    private String sysInfoExecutablePath = "SysInfo.exe";
    /// <summary>
    /// Every archive is built at this path first, then uploaded from here, and moved to the user's
    /// chosen path only if the upload fails.
    /// </summary>
    private String zipTempFile = Path.GetTempPath() + "supportCollector.zip";
    /// <summary>
    /// Disposed in Dispose, in the designer part of this class.
    /// </summary>
    private AmazonS3Client _amazonS3;
    /// <summary>
    /// Created the first time the contact page is entered; all later page commits, the archive's
    /// Contact.txt entry and the upload use this single instance.
    /// </summary>
    private SupportCaseInfo _supportCaseInfo;
    /// <summary>
    /// Index into the region combo box, later cast to Regions.LicensedRegions for the upload; 0
    /// when nothing is selected.
    /// </summary>
    private int _regionSelected = 0;
    /// <summary>
    /// Set on a thread-pool thread by the upload, then read on the UI thread when the completion
    /// page is entered.
    /// </summary>
    private bool _uploadWasSuccessful;
    /// <summary>
    /// True only when the path came from the save dialog, so the typed-path checks in page
    /// validation are skipped.
    /// </summary>
    private bool saveFileDialogUsed = false;

    #endregion

    #region Constructor

    public SupportCollectorWizardForm ()
    {
      // Runs before InitializeComponent because ApplyResources reads the current UI culture, so
      // the controls load text for the updated culture.
      CultureSupport.UpdateCurrentUICulture();

      InitializeComponent();

      // Start a thread to collect dump files
      _dumpFileCollectorWorker = new BackgroundWorker();
      _dumpFileCollectorWorker.WorkerReportsProgress = false;
      _dumpFileCollectorWorker.WorkerSupportsCancellation = false;
      _dumpFileCollectorWorker.DoWork += _dumpFileCollectorWorker_DoWork;
      _dumpFileCollectorWorker.RunWorkerCompleted += _dumpFileCollectorWorker_RunWorkerCompleted;
      // Started after InitializeComponent, so its RunWorkerCompleted handler, which changes check
      // boxes, runs on the UI thread.
      _dumpFileCollectorWorker.RunWorkerAsync();

      // Start thread to collect config files
      _configFileCollectorWorker = new BackgroundWorker();
      _configFileCollectorWorker.WorkerSupportsCancellation = false;
      _configFileCollectorWorker.WorkerReportsProgress = false;
      _configFileCollectorWorker.DoWork += _configFileCollectorWorker_DoWork;
      _configFileCollectorWorker.RunWorkerCompleted += _configFileCollectorWorker_RunWorkerCompleted;
      _configFileCollectorWorker.RunWorkerAsync();

      // Kept for the form's lifetime and used from a thread-pool thread by
      // UploadSupportPackageToAmazonS3.
      _amazonS3 = new AmazonS3Client();
      
      // These values replace any button text set from the designer resources.
      this.wizardControl1.FinishText = Properties.Resources.finish;
      this.wizardControl1.CancelText = Properties.Resources.cancel;
      this.wizardControl1.NextText = Properties.Resources.next;
      this.wizardControl1.PreviousText = Properties.Resources.back;

      this.welcomeHyperLinkTextControl.CustomText = Properties.Resources.welcomeText;
      this.welcomeHyperLinkTextControl.FooterText = Properties.Resources.continueHitNext;
      this.completionHyperLinkTextControl.FooterText = Properties.Resources.closeWizard;
    }

    #endregion

    #region Background Work

    /// <summary>
    /// A total of 0 means nothing was found, so the option is unchecked and disabled, which also
    /// removes it from the AdditionalFilesPageUpdate and CompressCollectedFiles checks.
    /// </summary>
    private void _configFileCollectorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      long totalSize = _configFiles.TotalSize;
      if (totalSize != 0)
      {
        // Sizes up to 1024 bytes show as "1 KB" rather than in bytes; for example 3,500,000 bytes
        // goes through GetMemorySizeString as 3417.97, then 3.34, giving "3.3 MB".
        String totalSizeStr = totalSize <= 1024 ? "1 KB" : GetMemorySizeString(totalSize);
        this.configFilesCheckBox.Text = String.Format(Properties.Resources.configeFileComboBoxText, totalSizeStr);
      }
      else
      {
        this.configFilesCheckBox.Text = String.Format(Properties.Resources.configeFileComboBoxText, Properties.Resources.none_found);
        this.configFilesCheckBox.Enabled = false;
        this.configFilesCheckBox.Checked = false;
        this.configurationFilesDescriptionLabel.Enabled = false;
      }
    }

    /// <summary>
    /// Runs on a worker thread; the collector is created here, so _configFiles is null until this
    /// starts.
    /// </summary>
    private void _configFileCollectorWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      _configFiles = new ConfigurationFilesCollector();
      _configFiles.GatherConfigurationFiles();
    }

    private void _dumpFileCollectorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      long totalSize = _dumpFiles.TotalSize;
      if (totalSize != 0)
      {
        String totalSizeStr = totalSize <= 1024 ? "1 KB" : GetMemorySizeString(totalSize);
        this.dumpFilesCheckBox.Text = String.Format(Properties.Resources.dumpFileComboBoxText, totalSizeStr);
      }
      else
      {
        this.dumpFilesCheckBox.Text = String.Format(Properties.Resources.dumpFileComboBoxText, Properties.Resources.none_found);
        this.dumpFilesCheckBox.Enabled = false;
        this.dumpFilesCheckBox.Checked = false;
        this.dumpFilesDescriptionLabel.Enabled = false;
      }
    }

    /// <summary>
    /// Runs on a worker thread; the collector is created here, so _dumpFiles is null until this
    /// starts.
    /// </summary>
    private void _dumpFileCollectorWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      _dumpFiles = new DumpFileCollector();
      _dumpFiles.GatherDumpFiles();
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Divides by 1024 while the value is over 1024 and counts the divisions to choose the unit,
    /// formatting with one decimal place in the current culture.
    /// </summary>
    private String GetMemorySizeString(long bytes)
    {
      // Determine the scale factor between the raw value and a friendly number
      int scaleFactor = 0;
      float friendlyValue = bytes;
      // The test is strictly greater, so 1024 bytes stays at scale 0 and returns "1024 Bytes",
      // while 1536 bytes becomes 1.5 at scale 1, giving "1.5 KB".
      while (friendlyValue > 1024)
      {
        friendlyValue /= 1024;
        scaleFactor++;
      }

      String units;
      switch (scaleFactor)
      {
        case 1:
          units = " KB";
          break;
        case 2:
          units = " MB";
          break;
        case 3:
          units = " GB";
          break;
        // Scale 0, and any scale above 3, return the raw byte count; for example 5 x 1024^4 bytes
        // reaches scale 4 and is shown as its full number of bytes.
        default:
          units = " Bytes";
          return bytes.ToString() + units;
      }

      return friendlyValue.ToString("0.0") + units;
    }

    /// <summary>
    /// Shows the multi-select open dialog with the vault view enabled and returns the chosen file
    /// names.
    /// </summary>
    private String[] GetAdditionalUserFileLocations()
    {
      Seagull.Librarian.FileDialog fileOpenDialog = new Seagull.Librarian.FileDialog();
      fileOpenDialog.CheckFileExists = true;
      fileOpenDialog.Multiselect = true;
      fileOpenDialog.Title = Properties.Resources.addFilesDialogTitle;
      fileOpenDialog.ShowVault = true;
      fileOpenDialog.AcceptButtonText = Properties.Resources.add;
      if (fileOpenDialog.Open() == DialogResult.OK)
      {
        return fileOpenDialog.FileNames;
      }
      // Null on any result other than OK; the caller treats that as nothing to add.
      return null;
    }

    #endregion

    #region Page Events

    /// <summary>
    /// Adds each chosen file unless the list already holds the exact same string, then recomputes
    /// whether Next is allowed even when the dialog was cancelled.
    /// </summary>
    private void addFileButton_Click(object sender, EventArgs e)
    {
      String[] filesNames = GetAdditionalUserFileLocations();
      if (filesNames != null)
      {
        foreach (String fileName in filesNames)
        {
          // Contains compares strings exactly, so the same path with different letter case is
          // added as a second entry.
          if (!(additionFileListBox.Items.Contains(fileName)))
          {
            additionFileListBox.Items.Add(fileName);
          }
        }
      }
      AdditionalFilesPageUpdate();
    }

    /// <summary>
    /// The list allows extended multi-selection, so Remove stays enabled while any item at all is
    /// selected.
    /// </summary>
    private void additionFileListBox_SelectedValueChanged(object sender, EventArgs e)
    {
      removeFileButton.Enabled = additionFileListBox.SelectedItems.Count > 0;
    }

    private void removeFileButton_Click(object sender, EventArgs e)
    {
      // Removes the first selected item until none remain, because removing items changes the
      // SelectedItems collection and would break a foreach over it.
      while (additionFileListBox.SelectedItems.Count > 0 )
      {
        additionFileListBox.Items.Remove(additionFileListBox.SelectedItems[0]);
      }

      AdditionalFilesPageUpdate();
    }

    #region Additional Page
    /// <summary>
    /// Next is allowed when at least one enabled, checked source is chosen or one extra file is
    /// listed; a disabled check box does not count even if it is checked.
    /// </summary>
    private void AdditionalFilesPageUpdate()
    {
      WizardPage page = this.additionalFilesPage;
      page.AllowNext = (sysInfoCheckBox.Enabled && sysInfoCheckBox.Checked) ||
          (configFilesCheckBox.Enabled && configFilesCheckBox.Checked) ||
          (dumpFilesCheckBox.Enabled && dumpFilesCheckBox.Checked) ||
          (applicationEventLogCheckBox.Enabled && applicationEventLogCheckBox.Checked) ||
          (additionFileListBox.Items.Count > 0);
    }
    #endregion

    #region Name and Location Page

    /// <summary>
    /// The dialog itself checks the folder and prompts before overwriting, which is why a
    /// dialog-picked path skips those checks in nameAndLocationPage_PageValidating.
    /// </summary>
    private void browseFileLocationButton_Click (object sender, EventArgs e)
    {
      using (SaveFileDialog saveDialog = new SaveFileDialog())
      {
        saveDialog.CheckFileExists = false;
        saveDialog.OverwritePrompt = true;
        saveDialog.DefaultExt = "zip";
        saveDialog.AddExtension = true;
        saveDialog.CheckPathExists = true;
        saveDialog.CreatePrompt = true;
        saveDialog.Filter = Properties.Resources.zipFileFilter;

        // Default to the current or previos directories
        if (!string.IsNullOrEmpty(zipPathTextBox.Text))
        {
          // Splits the current text so the dialog reopens in that folder, when it exists, with the
          // same file name filled in.
          var directory = Path.GetDirectoryName(zipPathTextBox.Text);
          var filename = Path.GetFileName(zipPathTextBox.Text);

          if (Directory.Exists(directory))
            saveDialog.InitialDirectory = directory;

          saveDialog.FileName = filename;
        }

        if (saveDialog.ShowDialog() == DialogResult.OK)
        {
          if (!string.IsNullOrEmpty(saveDialog.FileName))
          {
            // Setting Text raises TextChanged, which clears saveFileDialogUsed, so the flag must
            // be set after this line to survive.
            zipPathTextBox.Text = saveDialog.FileName;
            saveFileDialogUsed = true;
          }
        }
      }

    }

    /// <summary>
    /// Next is allowed only when the path box is non-empty.
    /// </summary>
    private void UpdateNameAndLogationPage()
    {
      nameAndLocationPage.AllowNext = !string.IsNullOrEmpty(zipPathTextBox.Text);
    }

    /// <summary>
    /// Any edit, typed or from the dialog, first counts as a typed path.
    /// </summary>
    private void zipPathTextBox_TextChanged(object sender, EventArgs e)
    {
      saveFileDialogUsed = false;
      UpdateNameAndLogationPage();
    }

    /// <summary>
    /// This page is reached from the upload callback when the upload fails; a valid forward move
    /// ends with the temp archive moved to the chosen path.
    /// </summary>
    private void nameAndLocationPage_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
    {
      // Going back from this page is not allowed
      if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
      {
        e.Valid = false;
        return;
      }
      // GetFiles on the folder serves as the access test: no access shows a warning, and a missing
      // folder offers to create it.
      var zipDirectory = System.IO.Path.GetDirectoryName(zipPathTextBox.Text);

      // Validate the path and file extension
      try
      {
        // Throws UnauthorizedAccessException is the user does not have write access
        Directory.GetFiles(zipDirectory);
      }
      catch (UnauthorizedAccessException unauthorizedEx)
      {
        MessageBox.Show(this, String.Format(Properties.Resources.unAuthorizedAccess, zipPathTextBox.Text), Properties.Resources.unAuthorizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        e.Valid = false;
      }
      catch (DirectoryNotFoundException)
      {
        // If the user answers No here, e.Valid is left unchanged; the later typed-path check may
        // still ask again about the missing folder.
        if (MessageBox.Show(this, Properties.Resources.zipDirectoryDoesNotExist, Properties.Resources.directoryDoesntExist, MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          try
          {
            Directory.CreateDirectory(zipDirectory);
          }
          catch (UnauthorizedAccessException unauthorizedEx)
          {
            MessageBox.Show(this, String.Format(Properties.Resources.unAuthorizedAccess, zipPathTextBox.Text), Properties.Resources.unAuthorizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            e.Valid = false;
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message);
            e.Valid = false;
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        e.Valid = false;
      }

      // Only do these checks if the user typed the path; The SaveFileDialog already checks this.
      if (!saveFileDialogUsed)
      {
        // Ask for confirmation if the directory does not exist
        if (!System.IO.Directory.Exists(zipDirectory))
        {
          // For typed paths, No to the missing-folder or overwrite question stops the move.
          if (MessageBox.Show(this, Properties.Resources.zipDirectoryDoesNotExist, Properties.Resources.directoryDoesntExist, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          {
            e.Valid = false;
          }
        }

        if (System.IO.File.Exists(zipPathTextBox.Text))
        {
          if (MessageBox.Show(this, Properties.Resources.zipFileAlreadyExists, Properties.Resources.fileExists, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          {
            e.Valid = false;
          }
        }
      }


      // An existing target is deleted first because File.Move throws when the destination already
      // exists.
      if (e.Valid)
      {
        // Move the temp file to the SaveFileDialog's file path
        try
        {
          if (File.Exists(zipPathTextBox.Text))
            File.Delete(zipPathTextBox.Text);

          // On a failure the temp archive stays where it is and the user picks another path.
          File.Move(zipTempFile, zipPathTextBox.Text);
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
          e.Valid = false;
        }
      }
    }

    /// <summary>
    /// Finds the folder of the program registered to open .btw files, returning an empty string
    /// when any registry step is missing.
    /// </summary>
    private String GetBarTenderInstallDirectory ()
    {
      // The default value of the extension key names the file type, whose shell\open\command
      // default value holds the command line.
      using (RegistryKey btwRegKey = Registry.ClassesRoot.OpenSubKey(".btw"))
      {
        if (btwRegKey != null)
        {
          object btwCommand = btwRegKey.GetValue("");
          String btwCommandStr = btwCommand as String;
          if (btwCommandStr != null)
          {
            using (RegistryKey btw = Registry.ClassesRoot.OpenSubKey(btwCommandStr + "\\shell\\open\\command"))
            {
              if (btw != null)
              {
                object btwDirectoryValue = btw.GetValue("");
                String btwDirectory = btwDirectoryValue as String;
                if (btwDirectory != null)
                {
                  // The program is the quoted text, or the text before the first space. For example,
                  // "C:\Program Files\App\app.exe" /AF="%1" gives C:\Program Files\App.
                  btwDirectory = btwDirectory.StartsWith("\"") ? btwDirectory.Split('"')[1] : btwDirectory.Split(" ".ToCharArray())[0];
                  // An unquoted command such as C:\App\app.exe /p splits at the first space to
                  // C:\App\app.exe and returns C:\App, so a path with spaces works only when
                  // quoted.
                  return System.IO.Path.GetDirectoryName(btwDirectory);
                }
              }
            }
          }
        }
      }
      return String.Empty;
    }

    #endregion

    #region Compress Status Page

    /// <summary>
    /// Runs on the UI thread from SelectedPageChanged; it keeps the window responsive with DoEvents
    /// while the helper processes run, then hands the upload to the thread pool.
    /// </summary>
    private void CompressCollectedFiles ()
    {
      UseWaitCursor = true;
      
      // Define Process and temporary files;
      Process[] processes = new Process[3] { null, null, null };
      // Slot 0 holds the SysInfo process, slot 1 the Application log export and slot 2 the System
      // log export; null means not started or already handled.
      String sysInfoFile, applicationLog, systemLog;

      try
      {
        currentStatusLabel.Text = Properties.Resources.startingCompress;

        // Define file names
        sysInfoFile = Path.GetTempPath() + "sysinfo.nfo";
        // Empty unless the matching export starts, and the File.Exists checks keep an unused slot
        // from adding anything.
        applicationLog = string.Empty;
        systemLog = string.Empty;

        // Create processes, if required
        if ((sysInfoCheckBox.Enabled && sysInfoCheckBox.Checked))
        {
          Process sysInfoProcess = null;
          try
          {
            sysInfoProcess = new Process();
            sysInfoProcess.StartInfo.FileName = sysInfoExecutablePath;
            sysInfoProcess.StartInfo.Arguments = "/save \"" + sysInfoFile + "\"";
            sysInfoProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            sysInfoProcess.Start();
            processes[0] = sysInfoProcess;
          }
          catch
          {
            // If SysInfo cannot start, its slot stays null and the report is left out of the
            // archive with no message.
            if (sysInfoProcess != null)
            {
              sysInfoProcess.Dispose();
              sysInfoProcess = null;
            }
          }
        }
        if ((applicationEventLogCheckBox.Enabled && applicationEventLogCheckBox.Checked))
        {
          applicationLog = Path.Combine(Path.GetTempPath(), string.Format("{0}.evtx", "Application"));
          processes[1] = EventLogCollector.StartExportEventLogProcess("Application", applicationLog);
        }
        if ((systemEventLogCheckBox.Enabled && systemEventLogCheckBox.Checked))
        {
          systemLog = Path.Combine(Path.GetTempPath(), string.Format("{0}.evtx", "System"));
          processes[2] = EventLogCollector.StartExportEventLogProcess("System", systemLog);
        }

        // The archive is written to the temp path, not the user's chosen path; disposal at the end
        // of the using block follows the explicit Save.
        using (ZipPackage zipPackage = new ZipPackage(zipTempFile))
        {
          // Contact.txt holds the case details committed on the earlier pages, so _supportCaseInfo
          // must already exist.
          zipPackage.AddEntry("Contact.txt", _supportCaseInfo.ToUTF8());

          if (configFilesCheckBox.Enabled && configFilesCheckBox.Checked)
          {
            this.currentStatusLabel.Text = Properties.Resources.gatheringConfigFiles;
            zipPackage.AddConfigurationFiles(ref _configFiles);
          }

          // Three steps of 25 bring the bar to 75 before the wait for the helper processes.
          this.completedProgressBar.Value += 25;

          if (dumpFilesCheckBox.Enabled && dumpFilesCheckBox.Checked && _dumpFiles.Count > 0)
          {
            this.currentStatusLabel.Text = Properties.Resources.gatheringDumpFiles;
            zipPackage.AddDumpFiles(ref _dumpFiles);
          }

          this.completedProgressBar.Value += 25;

          if (this.additionFileListBox.Items.Count > 0)
          {
            this.currentStatusLabel.Text = Properties.Resources.gatheringDumpFiles;
            foreach (string additionalFile in this.additionFileListBox.Items)
            {
              // Entries starting with lib: are passed on without a file check, while other files
              // that no longer exist are skipped.
              if (additionalFile.StartsWith("lib:") || File.Exists(additionalFile))
                zipPackage.AddUserFile(additionalFile);
            }
          }

          this.completedProgressBar.Value += 25;

          currentStatusLabel.Text = Properties.Resources.gatheringSystemInformation;
          // Lets the label change paint before the blocking wait below.
          System.Windows.Forms.Application.DoEvents();

          // Wait for processes to exit to zip their generated files
          for (bool allFinished = processes[0] == null && processes[1] == null && processes[2] == null;
               !allFinished;
               allFinished = processes[0] == null && processes[1] == null && processes[2] == null)
          {
            // Polls every 500 ms, pumping messages between sleeps so the window still repaints
            // while the helper programs run.
            System.Windows.Forms.Application.DoEvents();
            Thread.Sleep(500);

            for (int i = 0; i < 3; i++)
            {
              if (processes[i] != null && processes[i].HasExited)
              {
                // The slot index decides which output file to add: the SysInfo report goes to the
                // archive root, and the event logs go under Logs.
                switch (i)
                {
                  case 0:
                    if (File.Exists(sysInfoFile))
                      zipPackage.AddFile(sysInfoFile, string.Empty);
                    break;
                  case 1:
                    if (File.Exists(applicationLog))
                      zipPackage.AddFile(applicationLog, "Logs");
                    break;
                  case 2:
                    if (File.Exists(systemLog))
                      zipPackage.AddFile(systemLog, "Logs");
                    break;
                }

                // Clearing the slot marks it handled, and the loop ends once all three slots are
                // null.
                processes[i].Dispose();
                processes[i] = null;
              }
            }
          }

          // Save it and be done with it!
          zipPackage.Save();
        }

        // The bar is reset to 0..100 so UploadProgressArgs.PercentDone can be shown directly.
        currentStatusLabel.Text = Properties.Resources.uploadingFile;
        completedProgressBar.Minimum = 0;
        completedProgressBar.Maximum = 100;
        completedProgressBar.Value = 0;

        // start the uploading of the file

        ThreadPool.QueueUserWorkItem(UploadSupportPackageToAmazonS3, zipTempFile);
        // Runs right after queuing, so it can overlap with the upload, which reads the same
        // _supportCaseInfo.
        _supportCaseInfo.SaveContactInfoToRegistry();
      }
      finally
      {
        // Cleanup processes.
        for (int i = 0; i < 3; i++)
        {
          // Only processes still running when an exception skipped the wait loop remain here; they
          // are disposed, not stopped.
          if (processes[i] != null )
          {
            processes[i].Dispose();
            processes[i] = null;
          }
        }
      }

    }
    #endregion

    private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Skips the case page that does not match the chosen radio button and prepares each page as it
    /// is entered.
    /// </summary>
    private void wizardControl1_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
    {
      // Moving forward to the new-case page without "new" chosen is redirected to the
      // existing-case page, which runs this handler again and may in turn skip ahead to the file
      // selection page.
      if (e.Page == newSupportCasePage)
      {
        if (!newTicketRadioButton.Checked)
        {
          e.Cancel = true;
          if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
          {
            this.wizardControl1.SelectedPage = existingSupportCasePage;
          }
          else
          {
            this.wizardControl1.SelectedPage = supportContactPage;
          }
        }
      }
      else if (e.Page == existingSupportCasePage)
      {
        // With the page order this gives: new case goes contact, new case, files; existing case
        // goes contact, existing case, files; going back follows the same path in reverse.
        if (!this.existingCaseRadioButton.Checked)
        {
          e.Cancel = true;
          if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
          {
            this.wizardControl1.SelectedPage = selectedFilesPage;
          }
          else
          {
            this.wizardControl1.SelectedPage = newSupportCasePage;
          }
        }
      }
      else if (e.Page == supportContactPage)
      {
        // The record is created only once, so coming back to this page reloads the values that
        // were already entered.
        if (_supportCaseInfo == null)
        {
          _supportCaseInfo = new SupportCaseInfo();
        }

        supportNumberTextBox.Text = _supportCaseInfo.SupportNumber;
        contactCompanyNameTextBox.Text = _supportCaseInfo.CompanyName;
        contactFullNameTextBox.Text = _supportCaseInfo.ContactName;
        contactPhoneTextBox.Text = _supportCaseInfo.ContactPhone;
        contactEmailTextBox.Text = _supportCaseInfo.ContactEmail;
        this.UpdateContactPage();
        
      }
      else if (e.Page == selectedFilesPage)
      {
        if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
        {
          return;
        }

        // SysInfo.exe is looked for first in the folder of the registered .btw program, then in
        // this application's folder; if neither has it, the option is turned off.
        String barTenderInstallLoc = GetBarTenderInstallDirectory();
        if (File.Exists(barTenderInstallLoc + "\\SysInfo.exe"))
        {
          sysInfoExecutablePath = barTenderInstallLoc + "\\SysInfo.exe";
        }
        else if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\SysInfo.exe"))
        {
          sysInfoExecutablePath = System.Windows.Forms.Application.StartupPath + "\\SysInfo.exe";
        }
        else
        {
          sysInfoCheckBox.Enabled = false;
          sysInfoCheckBox.Checked = false;
        }

        // Event log export is offered only when the OS major version is 6 or higher.
        if (Environment.OSVersion.Version.Major >= 6)
        {
          long applicationLogSize = EventLogCollector.GetEventLogSize("Application");
          if (applicationLogSize > 0)
          {
            // The check box's current text, loaded from resources, is used as the format string
            // for the size.
            applicationEventLogCheckBox.Text = String.Format(applicationEventLogCheckBox.Text, GetMemorySizeString(applicationLogSize));
          }
          else
          {
            applicationEventLogCheckBox.Text = String.Format(applicationEventLogCheckBox.Text, Properties.Resources.none_found);
            applicationEventLogCheckBox.Checked = false;
            applicationEventLogCheckBox.Enabled = false;
            applicationEventLogDescriptionLabel.Enabled = false;
          }

          long systemLogSize = EventLogCollector.GetEventLogSize("System");
          if (systemLogSize > 0)
          {
            systemEventLogCheckBox.Text = String.Format(systemEventLogCheckBox.Text, GetMemorySizeString(systemLogSize));
          }
          else
          {
            systemEventLogCheckBox.Text = String.Format(systemEventLogCheckBox.Text, Properties.Resources.none_found);
            systemEventLogCheckBox.Checked = false;
            systemEventLogCheckBox.Enabled = false;
            systemEventLogDescriptionLabel.Enabled = false;
          }
        }
        else
        {
          applicationEventLogCheckBox.Text = String.Format(applicationEventLogCheckBox.Text, Properties.Resources.notAvailable);
          applicationEventLogCheckBox.Checked = false;
          applicationEventLogDescriptionLabel.Enabled = false;
          applicationEventLogCheckBox.Enabled = false;

          systemEventLogCheckBox.Text = String.Format(systemEventLogCheckBox.Text, Properties.Resources.notAvailable);
          systemEventLogCheckBox.Checked = false;
          systemEventLogCheckBox.Enabled = false;
          systemEventLogDescriptionLabel.Enabled = false;
        }
      }
      else if (e.Page == additionalFilesPage)
      {
        this.AdditionalFilesPageUpdate();
      }
      else if (e.Page == this.regionWizardPage)
      {
        // Reads the stored LicensedRegion value from a licensing key under HKLM and selects that
        // combo box index, which also updates _regionSelected through SelectedIndexChanged.
        if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
        {
          try
          {
            using (RegistryKey serialKey = Registry.LocalMachine.OpenSubKey(@"software\Seagull Scientific\BarTender\Licensing"))
            {
              if (serialKey != null)
              {
                object region = serialKey.GetValue("LicensedRegion");
                if (region != null)
                {
                  // Any exception, such as an index outside the four combo box items, is swallowed
                  // and leaves the current selection.
                  this._regionSelected = Convert.ToInt32(region);
                  this.regionComboBox.SelectedIndex = _regionSelected;
                }
                else
                {
                  this.regionComboBox.SelectedIndex = Regions.GetSystemsLicensedRegion();
                }
              }
            }
          }
          catch (Exception)
          { }
        }
      }
      else if (e.Page == nameAndLocationPage)
      {
        // Defaults to SupportFiles.zip on the desktop only when no path was entered before.
        if (string.IsNullOrEmpty(zipPathTextBox.Text))
        {
          // Default to the user's desktop
          var desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
          zipPathTextBox.Text = desktopDir + "\\SupportFiles.zip";
        }

        // Going back from here would lead to the compress page, which would rebuild and upload the
        // archive, so Back is turned off.
        nameAndLocationPage.AllowBack = false;

        UpdateNameAndLogationPage();
      }
      else if (e.Page == compressStatusPage)
      {
        // Every button is turned off so the user cannot leave while the archive is built and
        // uploaded; only the upload callback moves on from here.
        compressStatusPage.AllowNext = false;
        compressStatusPage.AllowCancel = false;
        compressStatusPage.AllowBack = false;
      }
      else if (e.Page == this.completionWizardPage1)
      {
        // On failure the text includes the path the archive was moved to on the save page.
        if (_uploadWasSuccessful)
        {
          completionHyperLinkTextControl.CustomText = Properties.Resources.completedWizardStringUploadSuccessfull;
        }
        else
        {
          completionHyperLinkTextControl.CustomText = String.Format(Properties.Resources.completedWizardStringUploadFailed, zipPathTextBox.Text);
        }
      }
    }

    /// <summary>
    /// The compression starts after the page change has finished, so the status page is already
    /// shown while work runs.
    /// </summary>
    private void wizardControl1_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
    {
      if (e.Page == compressStatusPage)
      {
        CompressCollectedFiles();
      }
    }

    private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
    {
      Close();
    }

    #endregion

    #region Support Page Events

    /// <summary>
    /// Copies the contact fields into the shared record; the case type follows the radio button
    /// that routing used in SelectedPageChanging.
    /// </summary>
    private void supportContactPage_PageCommit(object sender, EventArgs e)
    {
      _supportCaseInfo.CompanyName = contactCompanyNameTextBox.Text;
      _supportCaseInfo.ContactName = contactFullNameTextBox.Text;
      _supportCaseInfo.ContactPhone = contactPhoneTextBox.Text;
      _supportCaseInfo.ContactEmail = contactEmailTextBox.Text;

      if (newTicketRadioButton.Checked)
      {
        _supportCaseInfo.CaseType = SupportCaseInfo.Type.NewCase;
      }
      else
      {
        _supportCaseInfo.CaseType = SupportCaseInfo.Type.Existing;
      }
    }

    /// <summary>
    /// Runs on a thread-pool thread; the upload is a blocking call here, and all control changes go
    /// through Invoke.
    /// </summary>
    void UploadSupportPackageToAmazonS3 (object state)
    {
      String filePath = state as string;
      if (string.IsNullOrEmpty(filePath))
      {
        return;
      }

      // _regionSelected is turned into a Regions.LicensedRegions value by number, so index 0 maps
      // to the enum member with value 0.
      this._uploadWasSuccessful = this._amazonS3.UploadSupportFile(
        (Regions.LicensedRegions)Enum.ToObject(typeof(Regions.LicensedRegions), _regionSelected), 
        _supportCaseInfo, 
        filePath, 
        new EventHandler<Amazon.S3.Transfer.UploadProgressArgs>(UploadFileProgressCallback));

      // On success the wizard jumps to the completion page; on failure it goes to the save page so
      // the archive can be kept locally.
      SupportcollectorDelegate finishUploadCallback = delegate()
      {
        this.UseWaitCursor = false;

        completedProgressBar.Value = 100;
        currentStatusLabel.Text = Properties.Resources.done;
        if (this._uploadWasSuccessful)
        {
          wizardControl1.SelectedPage = completionWizardPage1;
        }
        else
        {
          this.wizardControl1.SelectedPage = nameAndLocationPage;
        }
      };

      // Invoke blocks this worker thread until the UI thread has run the callback.
      this.Invoke(finishUploadCallback);

    }

    /// <summary>
    /// Raised on the upload's thread, so the work is passed to UpdateProgressBar, which marshals
    /// it.
    /// </summary>
    void UploadFileProgressCallback(object sender, Amazon.S3.Transfer.UploadProgressArgs e)
    {
      UpdateProgressBar(e.PercentDone);
    }

    delegate void SupportcollectorDelegate();

    /// <summary>
    /// Sets the range before the value so percentDone from 0 to 100 is always within the bar's
    /// limits.
    /// </summary>
    private void UpdateProgressBar(int percentDone)
    {
      this.completedProgressBar.Invoke((SupportcollectorDelegate)delegate()
      {
        completedProgressBar.Minimum = 0;
        completedProgressBar.Maximum = 100;
        completedProgressBar.Value = percentDone;
      });
    }

    /// <summary>
    /// Low is checked by default, so one of the three branches always sets Urgency unless the user
    /// changed the default in a way that leaves none checked.
    /// </summary>
    private void newSupportCasePage_PageCommit(object sender, EventArgs e)
    {
      _supportCaseInfo.Description = newSupportCaseDescriptionTextBox.Text;
      if (highUrgencyRadioButton.Checked)
      {
        _supportCaseInfo.Urgency = SupportCaseInfo.UrgencyLevel.High;
      }
      else if (mediumUrgencyRadioButton.Checked)
      {
        _supportCaseInfo.Urgency = SupportCaseInfo.UrgencyLevel.Medium;
      }
      else if (lowUrgencyRadioButton.Checked)
      {
        _supportCaseInfo.Urgency = SupportCaseInfo.UrgencyLevel.Low;
      }
    }

    /// <summary>
    /// Both case pages write Description, and the page committed last sets it.
    /// </summary>
    private void existingSupportCasePage_PageCommit(object sender, EventArgs e)
    {
      _supportCaseInfo.TicketNumber = existingTicketNumberTextBox.Text;
      _supportCaseInfo.TechnicianContact = techNameTextBox.Text;
      _supportCaseInfo.Description = existingSupportCaseTextBox.Text;
    }

    /// <summary>
    /// Going forward requires a phone number or an email address; one of the two is enough.
    /// </summary>
    private void supportContactPage_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
    {
      if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
      {
        //Check for values
        if (String.IsNullOrEmpty(contactPhoneTextBox.Text)
          && String.IsNullOrEmpty(contactEmailTextBox.Text))
        {
          MessageBox.Show(Properties.Resources.mustHaveContactPhoneOrEmail,
            Properties.Resources.requiredFields, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          e.Valid = false;
        }
      }
    }

    /// <summary>
    /// Neither radio button starts checked, so Next stays disabled until a case type is chosen.
    /// </summary>
    private void UpdateContactPage()
    {
      this.supportContactPage.AllowNext = newTicketRadioButton.Checked || existingCaseRadioButton.Checked;
    }

    private void radioButton_CheckedChanged(object sender, EventArgs e)
    {
      UpdateContactPage();
    }

    /// <summary>
    /// A cleared selection, index -1, falls back to region index 0.
    /// </summary>
    private void regionComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      _regionSelected = regionComboBox.SelectedIndex != -1 ? regionComboBox.SelectedIndex : 0;
    }
    #endregion

  }
}
