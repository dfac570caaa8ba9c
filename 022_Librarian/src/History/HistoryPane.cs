/*
 * Shows the revision history of one vault file in a report grid and lets the user act on a chosen
 * revision. SetCurrentFile and RefreshView(string) switch the tracked file, clear the grid and the
 * DataManager's transaction cache, and ask the main form to refresh transactions. ApplyChanges
 * takes a change set for the tracked path and builds one grid record per transaction, keyed by the
 * string from GetTransactionPath. Menu and toolbar handlers read CurrentSelection, resolve keys
 * through DataManager, and call the main form's Interface to get, comment, roll back or change
 * state, then refresh this pane and often the files pane. _lastModified and _latestRevision are
 * raised by ApplyChanges and reset by ClearHistory; they pick the current path and decide which
 * menu items appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Refresh;
using Seagull.Security;
using Seagull.BtSystem.Support;
using XtremeReportControl;
using Librarian.Controls;
using Seagull.Framework.Utility;
using System.IO;

namespace Librarian.History
{
    public partial class HistoryPane : UserControl
    {
        /// <summary>
        /// Highest revision seen since the last ClearHistory, or 0 after a clear; used to tell
        /// whether the selected row is the newest revision.
        /// </summary>
        private int _latestRevision;
        /// <summary>
        /// Wraps the grid; each record is tagged with its transaction key string, and Selection
        /// returns those keys.
        /// </summary>
        private readonly ReportControlHelper<string> _reportHelper;
        /// <summary>
        /// Path whose history is shown; always compared ignoring case with the invariant culture,
        /// and null or empty means no file.
        /// </summary>
        private string _currentFile;
        /// <summary>
        /// Transaction ID of the last row the user selected, kept so RestorePreviousSelection can
        /// reselect it after the grid is repopulated.
        /// </summary>
        private int? _previousSelectedTransactionID;
        /// <summary>
        /// File that _previousSelectedTransactionID belongs to; a restore only happens while this
        /// still equals _currentFile.
        /// </summary>
        private string _previousSelectedFile;
        /// <summary>
        /// Set only while RestorePreviousSelection moves the focus, so the selection handler does
        /// not overwrite the remembered transaction ID.
        /// </summary>
        private bool _suppressSelectionChangedHandling;
        /// <summary>
        /// Column visibility decides both which values ApplyChanges fills in and which properties
        /// UpdateRequestedProperties asks the server for.
        /// </summary>
        private ReportColumn _columnRevision;
        private ReportColumn _columnTime;
        private ReportColumn _columnUser;
        private ReportColumn _columnComputer;
        private ReportColumn _columnAction;
        private ReportColumn _columnState;
        private RepositoryClientSupport _support;
        /// <summary>
        /// Newest ModifiedTime seen since the last clear; GetCurrentPath looks for the record
        /// carrying exactly this time.
        /// </summary>
        private DateTime _lastModified = DateTime.MinValue;

        /// <summary>
        /// Shared item cache owned by the main form; it resolves the key strings stored in record
        /// tags into VaultItem objects.
        /// </summary>
        private DataManager DataManager
        {
            get
            {
                return VaultManagerForm.Instance.DataManager;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because the helper wraps historyReportControl, and
        /// InitializeView in turn needs the helper.
        /// </summary>
        public HistoryPane()
        {
            InitializeComponent();
            _reportHelper = new ReportControlHelper<string>(historyReportControl);
            InitializeView();
        }

        /// <summary>
        /// Columns are added in ColumnIndex order (Time 0, Action 1, User 2, Revision 3, State 4,
        /// Computer 5), with relative widths 40, 25, 25, 15, 20 and 10.
        /// </summary>
        private void InitializeView()
        {
            _columnTime = historyReportControl.Columns.Add(ColumnIndex.Modified, Librarian.Properties.Resources._Time, 40, true);
            _columnAction = historyReportControl.Columns.Add(ColumnIndex.Action, Librarian.Properties.Resources._Action, 25, true);
            _columnUser = historyReportControl.Columns.Add(ColumnIndex.ModifiedBy, Librarian.Properties.Resources._User, 25, true);
            _columnRevision = historyReportControl.Columns.Add(ColumnIndex.Revision, Librarian.Properties.Resources._Revsion, 15, true);
            _columnState = historyReportControl.Columns.Add(ColumnIndex.State, Librarian.Properties.Resources._State, 20, true);
            _columnComputer = historyReportControl.Columns.Add(ColumnIndex.Computer, Librarian.Properties.Resources._Computer, 10, true);

            // Revision stays hidden yet still drives grouping and the secondary sort; both Time
            // and Revision sort descending, so the newest entries come first.
            _columnRevision.Visible = false;
            _columnTime.AllowRemove = false;
            _columnTime.SortAscending = false;
            _columnRevision.SortAscending = false;
            historyReportControl.GroupsOrder.Add(_columnRevision);
            historyReportControl.MultipleSelection = false;
            historyReportControl.SortOrder.Add(_columnTime);
            historyReportControl.SortOrder.Add(_columnRevision);
            historyReportControl.ColumnOrderChangedEx += new AxXtremeReportControl._DReportControlEvents_ColumnOrderChangedExEventHandler(historyReportControl_ColumnOrderChangedEx);
            _reportHelper.SecondarySortOrder = ColumnIndex.Revision;
            _reportHelper.SecondarySortAscending = false;
            _reportHelper.GroupBy(ColumnIndex.Revision);

            _reportHelper.AttachContextMenu(historyMenu);
            _reportHelper.InitializeFieldsMenu(this.historyMenu_Fields, Librarian.Properties.Resources._HistoryFields);

            // An empty no-items text leaves a cleared pane blank instead of showing a placeholder
            // message.
            historyReportControl.PaintManager.NoItemsText = "";
            // Preview mode shows each record's PreviewText, the comment, under its row; the toggle
            // button starts checked, so comments are shown by default.
            historyReportControl.PreviewMode = historyPaneToolStrip_ViewComments.Checked;

            historyPaneToolStrip_FileText.Text = "";
        }

        /// <summary>
        /// Gets the current file revision selected in the History Pane
        /// </summary>
        public VaultItem CurrentSelection
        {
            get
            {
                // Returns the item for the first selected key, or null when nothing is selected;
                // each read looks the item up again in DataManager.
                List<string> selection = _reportHelper.Selection;
                return selection.Count >= 1 ? DataManager.GetVaultItem(selection[0]) : null;
            }
        }

        /// <summary>
        /// Layout and the comment toggle are applied only when saved properties exist for this
        /// view; otherwise the defaults set in InitializeView stay, and a missing comment flag
        /// reads as true.
        /// </summary>
        public void LoadView(string viewName)
        {
            ReportControlGlobalSettingsClass reportGlobalSettings = new ReportControlGlobalSettingsClass();
            PropExchange pxPropExchange = reportGlobalSettings.CreatePropExchange();
            pxPropExchange.CreateAsXML(true, ViewSectionName);
            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, pxPropExchange)) {
                _reportHelper.DoPropExchange(pxPropExchange);
                historyReportControl.PreviewMode = ViewSettings.LoadBoolean(viewName, "HistoryPane.ViewComments", true);
                historyPaneToolStrip_ViewComments.Checked = historyReportControl.PreviewMode;
            }
        }

        /// <summary>
        /// Writes the same section name and boolean key that LoadView reads, so a save followed by
        /// a load restores the column layout and the comment toggle.
        /// </summary>
        public void SaveView(string viewName)
        {
            ReportControlGlobalSettingsClass reportGlobalSettings = new ReportControlGlobalSettingsClass();
            PropExchange pxPropExchange = reportGlobalSettings.CreatePropExchange();
            pxPropExchange.CreateAsXML(false, ViewSectionName);
            _reportHelper.DoPropExchange(pxPropExchange);
            ViewSettings.SaveViewProperties(viewName, ViewSectionName, pxPropExchange);
            ViewSettings.SaveBoolean(viewName, "HistoryPane.ViewComments", historyReportControl.PreviewMode);
        }

        public RepositoryClientSupport RepositoryClientSupport
        {
            get
            {
                // Created on first use and then reused for every later call.
                if (_support == null) _support = new RepositoryClientSupport();
                return _support;
            }
        }

        public void SetCurrentFile(string file)
        {
            // Acts only on a real change: "C:\A.btw" after "c:\a.btw" does nothing. A progress
            // message is shown only when switching to a non-empty path, and the refresh is
            // requested only for a non-empty path, while DataManager is repointed even to null or
            // empty.
            if (!StringUtility.EqualInvariantCultureIgnoreCase(file, _currentFile))
            {
                _currentFile = file;
                bool success = !string.IsNullOrEmpty(file);
                ClearHistory(success);
                DataManager.SetHistoryPath(file);
                if (success)
                    RefreshView();
            }
        }

        public void RefreshView(string file)
        {
            // The same file gets a plain refresh that keeps the current records; a different file
            // goes through the full clear-and-switch.
            if (!StringUtility.EqualInvariantCultureIgnoreCase(file, _currentFile))
            {
                SetCurrentFile(file);
            }
            else
            {
                RefreshView();
            }
        }

        public void ApplyChanges(RefreshChange<VaultItem> change)
        {
            // Changes for any other path are ignored.
            if (change == null) return;
            if (!StringUtility.EqualInvariantCultureIgnoreCase(change.Path, _currentFile)) return;

            // When the file itself is deleted, its whole history is cleared.
            if (change.ChangeType == ChangeType.Deleted)
            {
                ClearHistory(false);
                return;
            }

            // An empty change normally does nothing, but while the helper is updating the loop is
            // skipped and Populate and the selection restore still run.
            if (change.Items.Count == 0 && !_reportHelper.IsUpdating)
                return;

            foreach (RefreshItem<VaultItem> refreshItem in change.Items)
            {
                // Deleted transactions are skipped here; their records are not removed.
                if (refreshItem.ChangeType == ChangeType.Deleted) continue;
                VaultItem item = refreshItem.Data;
                // Key format: an item with path P and Transaction 12 gives "P?t12".
                string path = GetTransactionPath(item);

                // Look up the report record.
                ReportRecord record = _reportHelper.FindRecord(path);

                if (record != null)
                {
                    // An existing record is emptied and refilled, so a repeated change updates it
                    // in place rather than adding a duplicate row.
                    record.DeleteAll();
                }
                else
                {
                    record = _reportHelper.AddRecord(path);
                }

                // Keeps the maxima as records arrive, so GetCurrentPath and the rollback check see
                // the newest transaction.
                if (item.ModifiedTime > _lastModified) _lastModified = item.ModifiedTime;
                if (item.Revision > _latestRevision) _latestRevision = item.Revision;

                // Items must be added in ColumnIndex order so item n lines up with column n.
                // Hidden columns get empty strings, except Time and Revision, which are always
                // filled because sorting and grouping use them.
                record.AddItem(item.ModifiedTime);
                record.AddItem(_columnAction.Visible ? item.Action : string.Empty);
                record.AddItem(_columnUser.Visible ? VaultManagerForm.GetUserNameFormat(item) : string.Empty);
                record.AddItem(item.Revision);
                record.AddItem(_columnState.Visible ? item.State : string.Empty);
                record.AddItem(_columnComputer.Visible ? item.Computer : string.Empty);

                record.PreviewText = item.Comment;
            }
            // Populate runs once after all records are built, before the selection restore, so the
            // restore searches the refreshed rows.
            _reportHelper.Populate();
            RestorePreviousSelection();
            historyPaneToolStrip_FileText.Text = _currentFile;
        }

        private void RestorePreviousSelection()
        {
            // A restore happens only for the same file with nothing selected; any other case just
            // records the current file as the previous one.
            if (!string.IsNullOrEmpty(_previousSelectedFile) && _reportHelper.Selection.Count == 0
                && _previousSelectedFile == _currentFile)
            {
                ReportRow foundRow = null;
                if (_previousSelectedTransactionID.HasValue)
                {
                    foreach (ReportRow row in historyReportControl.Rows)
                    {
                        if (row.Record != null)
                        {
                            // Record tags hold the transaction key, so the item is found through
                            // DataManager and matched by TransactionID.
                            VaultItem item = DataManager.GetVaultItem(row.Record.Tag as string);
                            if (item.TransactionID == _previousSelectedTransactionID.Value)
                            {
                                foundRow = row;
                                break;
                            }
                        }
                    }

                    // The report component generates a selection event when setting FocusedRow.
                    // That event handler would then clear the _previousSelectedTransactionID member variable.
                    // The workaround is to disable the selection changed event handler during this operation,
                    // and then sleep for a while right after the operation to make sure that all events are processed.
                    if (historyReportControl.FocusedRow != foundRow)
                    {
                        _suppressSelectionChangedHandling = true;
                        // If no row matches, foundRow stays null and the focus is cleared.
                        historyReportControl.FocusedRow = foundRow;
                        Thread.Sleep(100);
                        _suppressSelectionChangedHandling = false;
                    }
                }
            }
            else _previousSelectedFile = _currentFile;
        }

        /// <summary>
        /// Resets every piece of per-file state together: grid records, the cached transactions,
        /// the file label and both maxima.
        /// </summary>
        public void ClearHistory(bool showProgressMessage)
        {
            _reportHelper.DeleteAllRecords(showProgressMessage);
            DataManager.Clear(ItemType.Transaction);
            historyPaneToolStrip_FileText.Text = "";
            _lastModified = DateTime.MinValue;
            _latestRevision = 0;
        }

        private void UpdateFilePane()
        {
            // The files pane is refreshed only when the edited revision is the newest; edits to
            // older revisions leave it alone.
            if (CurrentSelection.Revision == _latestRevision) //if we have the latest revision selected
                VaultManagerForm.Instance.FilesPane.RefreshView();
        }

        /// <summary>
        /// Does nothing while the main form instance is null; otherwise asks it to refresh
        /// transaction data for this pane.
        /// </summary>
        public void RefreshView()
        {
            VaultManagerForm mgrForm = VaultManagerForm.Instance;
            if (mgrForm != null)
                mgrForm.RefreshView(ItemType.Transaction);
        }

        /// <summary>
        /// Returns the Path of the record whose time equals _lastModified, the newest transaction,
        /// or an empty string when no record matches, as after ClearHistory. Get, Put and Rollback
        /// requests are built on this path rather than on the selected item's own path.
        /// </summary>
        public string GetCurrentPath()
        {
            foreach (ReportRecord record in historyReportControl.Records)
            {
                VaultItem item = DataManager.GetVaultItem(record.Tag as string);
                if (item.ModifiedTime == _lastModified)
                {
                    return item.Path;
                }
            }

            return string.Empty;
        }

        private void historyMenu_GetRevision_Click(object sender, EventArgs e)
        {
            // Getting a revision always needs GetLatestVaultItem; a current state that is not
            // published also needs ScratchPathAccess.
            if (!VaultManagerForm.HasPermission(VaultPermissions.GetLatestVaultItem))
            {
                return;
            }

            if (CurrentSelection == null)
                return;

            RepositoryClientSupport repositorySupport = new RepositoryClientSupport();
            FileState iCurrentState = repositorySupport.GetCurrentState((CurrentSelection.Path));
            if (!Support.IsStatePublished(iCurrentState))
            {
                if (!VaultManagerForm.HasPermission(VaultPermissions.ScratchPathAccess))
                    return;
            }

            VaultItem item = CurrentSelection;
            if (item != null)
            {
                Seagull.Librarian.FileDialog saveDialog = new Seagull.Librarian.FileDialog
                {
                    Multiselect = false,
                    OverwritePrompt = true,
                    CreatePrompt = false,
                    Title = Librarian.Properties.Resources.getFiles,
                    FileName = item.Name,
                    ShowBasicView = true,
                    ShowPreview = false,
                    ShowDetails = false,
                    FileView = Seagull.Librarian.FileDialog.ViewType.List
                };
                // View and path settings are loaded under "Librarian Files" and written back only
                // when the user confirms with OK.
                saveDialog.LoadViewSettings("Librarian Files");
                saveDialog.LoadPathSettings("Librarian Files");

                try
                {
                    if (saveDialog.Save() == DialogResult.OK)
                    {
                        saveDialog.SaveViewSettings("Librarian Files");
                        saveDialog.SavePathSettings("Librarian Files");

                        string localName = saveDialog.FileName;
                        string name = GetCurrentPath();
                        // The request is the newest path plus the selected revision: path P and
                        // revision 3 give "P?3", saved to the chosen local file.
                        VaultManagerForm.Instance.Interface.Get(name + "?" + item.Revision, localName);
                    }
                }
                catch (Exception ex)
                {
                    Support.HandleException(ex);
                }
            }
        }

        private void historyMenu_Opening(object sender, CancelEventArgs e)
        {
            // Right-clicks in the Popup zone of the grid open no menu.
            if (ReportControlZone.Popup == _reportHelper.ContextMenuZone) e.Cancel = true;

            // Rollback is offered only when there are at least two records and the selected
            // revision is not the newest one.
            bool showRollback = (historyReportControl.Records.Count > 1)
                &&  (CurrentSelection.Revision != _latestRevision);
            historyMenu_Rollback.Visible = showRollback;
            toolStripSeparatorRollback.Visible = showRollback;

            // Available, unlike Visible, also takes the item out of layout, so the separator
            // disappears along with it.
            bool hasStateChange = Actions.ShowChangeFileStateMenuItem(CurrentSelection);
            historyMenu_ChangeState.Available = hasStateChange;
            toolStripSeparatorChangeState.Available = hasStateChange;

            // Expired trial.
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                // For an expired trial the whole menu is disabled.
                historyMenu.Enabled = false;
            }
        }

        private void historyMenu_AddComment_Click(object sender, EventArgs e)
        {
            VaultItem item = CurrentSelection;
            if (item == null)
                return;
            string[] files = { item.Path };
            // The add-comment dialog starts empty; cancelling it leaves everything unchanged.
            SubmitForm mycomment = new SubmitForm(files, SubmitForm.SubmitMode.AddComment)
            {
                Comments = string.Empty,
            };
            if (mycomment.ShowDialog(this.Parent) == DialogResult.Cancel)
            {
                return;
            }
            
            try
            {
                item.Comment = mycomment.Comments;

                string path = GetCurrentPath();
                // A fresh VaultItem with only Comment set is sent, addressed by revision: path P
                // and revision 5 give "P?r5".
                VaultItem updateItem = new VaultItem();
                updateItem.Comment = mycomment.Comments;
                VaultManagerForm.Instance.Interface.Put(path + "?r" + item.Revision, updateItem);

                RefreshView();
                UpdateFilePane();
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }
        }
        
        private void historyMenu_EditComment_Click(object sender, EventArgs e)
        {
            // Editing a comment requires UpdateVaultItem permission.
            if (!VaultManagerForm.HasPermission(VaultPermissions.UpdateVaultItem)) return;

            VaultItem item = CurrentSelection;
            if (item == null)
                return;
            string[] files = { item.Path };
            // The dialog is prefilled with the existing comment.
            SubmitForm mycomment = new SubmitForm(files, SubmitForm.SubmitMode.EditComment)
            {
                Comments = item.Comment,
            };
            if (mycomment.ShowDialog(this.Parent) == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                string path = GetCurrentPath();
                VaultItem updateItem = new VaultItem();
                updateItem.Comment = mycomment.Comments;
                // Unlike the add-comment path, this Put targets the transaction: path P and
                // transaction 12 give "P?t12".
                VaultManagerForm.Instance.Interface.Put(path + "?t" + item.Transaction, updateItem);

                RefreshView();
                UpdateFilePane();
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }
        }

        private void historyMenu_ChangeState_Click(object sender, EventArgs e)
        {
            // Show dialog and change state.
            System.Collections.ObjectModel.ReadOnlyCollection<Seagull.Librarian.Core.FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();

            // With no workflow states defined, the user gets a warning and can open workflow setup
            // by accepting it; no state change happens either way.
            if (states.Count == 0)
            {
                CustomMessageForm msgForm = new CustomMessageForm
                {
                    Message = Librarian.Properties.Resources.noStatesDefined,
                    MessageIcon = MessageBoxIcon.Warning,
                    AcceptButtonText = Librarian.Properties.Resources.openWorkflowSetup
                };

                if (msgForm.ShowDialog() == DialogResult.OK)
                {
                    VaultManagerForm.Instance.ShowWorkflowSetup();
                }
                return;
            }

            List<VaultItem> items = new List<VaultItem>();
            // Every selected key is resolved to an item, and the list goes to
            // VaultActions.ChangeState only if Actions.CanPotentiallyChangeState accepts it.
            foreach (string path in _reportHelper.Selection)
            {
                VaultItem item = DataManager.GetVaultItem(path);
                items.Add(item);
            }

            if (!Actions.CanPotentiallyChangeState(items))
                return;

            VaultActions.ChangeState(items, HistoryPane_ChangeStateCompleted);
        }

        /// <summary>
        /// Runs when the state change finishes and refreshes both panes whether or not ex is set.
        /// </summary>
        private void HistoryPane_ChangeStateCompleted(object sender, object[] args, Exception ex)
        {
            RefreshView();
            UpdateFilePane();
        }

        private void historyMenu_Rollback_Click(object sender, EventArgs e)
        {
            if (!Actions.CanPotentiallyRollbackFiles())
                return;

            VaultItem item = CurrentSelection;
            if (item != null)
            {
                int revision = item.Revision;
                string path = GetCurrentPath();

                string[] files = { path };
                // The default comment is the rollback resource text formatted with the revision
                // number; the user may edit it and may pick a state in the dialog.
                string defaultComment = string.Format(Librarian.Properties.Resources.commentRollback, revision);
                SubmitForm mycomment = new SubmitForm(files, SubmitForm.SubmitMode.Rollback)
                {
                    Comments = defaultComment
                };
                if (mycomment.ShowDialog(this.Parent) == DialogResult.Cancel)
                {
                    return;
                }

                int? stateId = null;
                if (mycomment.SelectedFileState != null)
                    stateId = mycomment.SelectedFileState.Id;

                try
                {
                    // Rolls back the newest path to the chosen revision, for example "P?3", with
                    // the comment and the optional state ID.
                    VaultManagerForm.Instance.Interface.Rollback(path + "?" + revision, mycomment.Comments, stateId);
                }
                catch (Exception ex)
                {
                    Support.HandleException(ex);
                }
                // These refreshes sit outside the try, so both panes are refreshed after a failed
                // rollback too.
                RefreshView();

                VaultManagerForm.Instance.FilesPane.RefreshView();
            }
        }

        private void historyPaneToolStrip_Preview_Click(object sender, EventArgs e)
        {
            // Flips preview mode, keeps the button check mark in step with it, and repopulates so
            // the grid redraws.
            historyReportControl.PreviewMode = !historyReportControl.PreviewMode;
            historyPaneToolStrip_ViewComments.Checked = historyReportControl.PreviewMode;
            historyReportControl.Populate();
        }

        private void historyMenu_Properties_Click(object sender, EventArgs e)
        {
            try
            {
                VaultItem item = CurrentSelection;
                if (item == null)
                    return;
                // Every VaultItem.Property value is requested for "Path?Revision" and shown in a
                // property dialog; only VaultException is handled here.
                string file = string.Format("{0}?{1}", item.Path, item.Revision);

                IEnumerable<VaultItem.Property> range = Enum.GetValues(typeof(VaultItem.Property)) as IEnumerable<VaultItem.Property>;
                VaultItem propertyList = VaultManagerForm.Instance.Interface.Get(file, range);

                PropertyForm dialog = new PropertyForm(propertyList);
                dialog.ShowDialog();
            }
            catch (VaultException ex)
            {
                Support.HandleException(ex);
            }
        }

        private void historyReportControl_SelectionChanged(object sender, EventArgs e)
        {
            // Remembers the selected transaction ID, or null when the selection is cleared, unless
            // RestorePreviousSelection is moving the focus.
            if (!_suppressSelectionChangedHandling)
            {
                VaultItem item = CurrentSelection;
                if (item == null)
                    _previousSelectedTransactionID = null;
                else
                    _previousSelectedTransactionID = item.TransactionID;
            }
        }

        private void OpenSelectedFileRevision()
        {
            // Expired trials cannot open revisions.
            if (VaultManagerForm.Instance.IsExpiredTrial) return;

            VaultItem item = CurrentSelection;
            if (item == null)
                return;
            string file = string.Format("{0}?{1}", item.Path, item.Revision);
            
            try
            {
                // The needed permission depends on the revision's state: published needs
                // GetLatestVaultItem, anything else needs ScratchPathAccess; without it nothing
                // opens.
                FileState iCurrentState = RepositoryClientSupport.GetCurrentState(file);
                if (Support.IsStatePublished(iCurrentState))
                {
                    if (VaultManagerForm.HasPermission(VaultPermissions.GetLatestVaultItem))
                    {
                        OpenVaultItem(item);
                    }
                }
                else
                {
                    if (VaultManagerForm.HasPermission(VaultPermissions.ScratchPathAccess))
                    {
                        OpenVaultItem(item);
                    }
                }
            }
            catch { };
        }

        private void OpenVaultItem(VaultItem item)
        {
            List<string> batchFiles = new List<string>();
            List<VaultItem> nonbartenderFiles = new List<VaultItem>();
            // Extensions are compared ignoring case. ".btw" becomes a launch argument such as
            // /AF="P?4" for path P and revision 4, ".btbat" goes to LaunchBatchMaker as a quoted
            // "P?4", and any other file is fetched for that revision and handed to the files pane.
            if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".btw"))
            {
                batchFiles.Add(string.Format("/AF=\"{0}?{1}\"", item.Path, item.Revision));
            }
            else if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".btbat"))
            {
                string[] launchInfo = new string[] { string.Format("\"{0}?{1}\"", item.Path, item.Revision) };
                SeagullAppManager.LaunchBatchMaker(launchInfo);
            }
            else
            {
                VaultItem file;
                if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".btw") ||
                    StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".tl"))
                {
                    file = item; //No need to perform a request for the template file, use the selected item.
                }
                else
                {
                    string name = string.Format("{0}?{1}", item.Path, item.Revision);
                    VaultItem.Property[] properties = { VaultItem.Property.RepositoryPath, VaultItem.Property.Path };
                    // Only RepositoryPath and Path are requested for the revision, which is what
                    // the files pane receives to open it.
                    file = VaultManagerForm.Instance.Interface.Get(name, properties);
                }
                nonbartenderFiles.Add(file);
            }

            // The collected arguments are launched in one call after the dispatch.
            if (batchFiles.Count > 0)
            {
                SeagullAppManager.LaunchBarTender(batchFiles.ToArray());
            }

            if (nonbartenderFiles.Count > 0)
            {
                VaultManagerForm.Instance.FilesPane.OpenNonBartenderFiles(nonbartenderFiles);
            }
        }

        private void historyReportControl_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
        {
            // Double-clicking a row behaves exactly like the Open menu item.
            OpenSelectedFileRevision();
        }

        private void historyMenu_Open_Click(object sender, EventArgs e)
        {
            OpenSelectedFileRevision();
        }

        #region Private support methods
        /// <summary>
        /// builds the path string necessary to find the transaction entry
        /// </summary>
        private string GetTransactionPath(VaultItem properties)
        {
            // Builds the key used for record tags and DataManager lookups: path P with Transaction
            // 12 gives "P?t12".
            return properties.Path + "?t" + properties.Transaction.ToString();
        }

        private void UpdateRequestedProperties()
        {
            // Does nothing before the main form exists.
            if (VaultManagerForm.Instance == null) return;
            // Setting a property key, even to null, marks it as requested; the base set is always
            // asked for, and column-dependent properties are added only while their column is
            // visible, matching what ApplyChanges fills in.
            VaultItem refreshProperties = new VaultItem();

            refreshProperties[VaultItem.Property.Comment] = null;
            refreshProperties[VaultItem.Property.Path] = null;
            refreshProperties[VaultItem.Property.Transaction] = null;
            refreshProperties[VaultItem.Property.TransactionID] = null;
            refreshProperties[VaultItem.Property.Revision] = null;
            refreshProperties[VaultItem.Property.State] = null;
            refreshProperties[VaultItem.Property.ModifiedTime] = null;

            if (_columnAction.Visible)
            {
                refreshProperties[VaultItem.Property.Action] = null;
                refreshProperties[VaultItem.Property.ActionCode] = null;
            }

            if (_columnUser.Visible)
            {
                refreshProperties[VaultItem.Property.User] = null;
                refreshProperties[VaultItem.Property.UserFullName] = null;
                refreshProperties[VaultItem.Property.UserDomainName] = null;
                refreshProperties[VaultItem.Property.UserDomain] = null;
            }

            if (_columnState.Visible)
            {
                refreshProperties[VaultItem.Property.StateId] = null;
            }

            if (_columnComputer.Visible)
            {
                refreshProperties[VaultItem.Property.Computer] = null;
            }

            DataManager.SetRequestedProperties(ItemType.Transaction, refreshProperties);
        }
        #endregion  // Private support methods

        private void historyReportControl_ColumnOrderChangedEx(object sender, AxXtremeReportControl._DReportControlEvents_ColumnOrderChangedExEvent e)
        {
            // Each mask is a bit test: a reason sharing any bit with it triggers the action.
            const XTPReportColumnOrderChangedReason updateReasons = (XTPReportColumnOrderChangedReason)0x670;
            if ((e.reason & updateReasons) != 0)
            {
                UpdateRequestedProperties();
            }

            // Every bit of this mask is also in the update mask, so a reason that triggers a
            // refresh has already updated the requested properties first.
            const XTPReportColumnOrderChangedReason refreshReasons = (XTPReportColumnOrderChangedReason)0x210;
            if ((e.reason & refreshReasons) != 0)
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Column positions in the grid; ApplyChanges must add record items in exactly this order.
        /// </summary>
        private static class ColumnIndex
        {
            public const int Modified = 0;
            public const int Action = 1;
            public const int ModifiedBy = 2;
            public const int Revision = 3;
            public const int State = 4;
            public const int Computer = 5;
        }
    }
}
