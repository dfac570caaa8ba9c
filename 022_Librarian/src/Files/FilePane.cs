/*
 * Lists the files of one vault directory in a report grid and runs the file commands offered from
 * its context menu. SetCurrentDirectory points the shared DataManager at a directory and asks for
 * a refresh. ApplyChanges then adds, updates or deletes one record per vault path, repopulates the
 * grid, and reselects the rows that the last selection change remembered. A selection change
 * reaches the history pane through a 200 ms delay on a pool thread, so only the last path chosen
 * is loaded. Menu handlers read CurrentSelection, check permissions and trial mode, and hand the
 * work to VaultActions, whose completion callback re-reads and redraws the affected records; cut,
 * copy and paste share state through CopyPasteTracker, and drag and drop through DragTracker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Framework.Utility;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Core.Drawing;
using Seagull.Librarian.Core.UI;
using Seagull.Librarian.Core.UI.Modeless;
using Seagull.Librarian.Core.UI.Selection;
using Seagull.Librarian.Refresh;
using Seagull.Security;
using XtremeReportControl;
using FileDialog = Seagull.Librarian.FileDialog;

namespace Librarian.Files
{
    /// <summary>
    /// Every record is keyed by its vault path string through ReportControlHelper&lt;string&gt;,
    /// and the same path is kept in the record's Tag. Lookups, deletes, renames and selection
    /// restore all go through that path.
    /// </summary>
    public class FilePane : UserControl
    {
        /// <summary>
        /// Section name given to both LoadView and SaveView, so a saved layout is read back only
        /// under the same name.
        /// </summary>
        public const string ViewSectionName = "FilePane";

        /// <summary>
        /// The three state flags are single bits, 2^16, 2^20 and 2^24, ORed onto a base icon index.
        /// The flagged variants stay distinct from one another and from the plain indexes only
        /// while base indexes stay below 65536.
        /// </summary>
        private const int dimmedIconBitFlag = 65536;
        private const int checkedIconBitFlag = 1048576;
        private const int lockedIconBitFlag = 16777216;

        /// <summary>
        /// Wraps fileReportControl. Records are added, found, reassigned and deleted by vault path,
        /// and Selection returns the selected records' paths.
        /// </summary>
        private readonly Controls.ReportControlHelper<string> _reportHelper;
        /// <summary>
        /// Paths captured at the last handled selection change. ApplyChanges reselects them after
        /// each repopulate, and SetCurrentDirectory empties them so rows from a previous directory
        /// are not looked for.
        /// </summary>
        private List<string> _previousSelectedFileNames = new List<string>();
        /// <summary>
        /// One dialog instance shared by the get, check-out and check-in commands. Each caller sets
        /// only the properties it needs, so any property it leaves alone keeps the value from the
        /// previous use.
        /// </summary>
        private FileDialog _fileDialog;
        /// <summary>
        /// Created on the first AddMenuItems call and reused afterwards. It stands in for
        /// fileMenu_Open on the main menu and runs the same click handler.
        /// </summary>
        private ToolStripMenuItem _mainMenuBarOpen;
        /// <summary>
        /// True while RestorePreviousSelection selects rows from code, so
        /// fileReportControl_SelectionChanged ignores the events this raises.
        /// </summary>
        private bool _suppressSelectionChangedHandling;
        /// <summary>
        /// Vault directory now shown. It is compared case-insensitively against incoming changes
        /// and directory requests.
        /// </summary>
        private string _currentDirectory;
        /// <summary>
        /// Path of the focused row, recorded only when exactly one row was selected.
        /// RestorePreviousSelection focuses this row again when it is among the restored rows.
        /// </summary>
        private string _previousFocusedFileName;
        /// <summary>
        /// Written on the UI thread by the selection handler and read on a pool thread by
        /// DoRefreshDelay, so every access is made under _selectionLock.
        /// </summary>
        private string _firstSelectedPath;
        private object _selectionLock = new object();

        private ReportColumn _columnName;
        private ReportColumn _columnRevision;
        private ReportColumn _columnSize;
        private ReportColumn _columnModified;
        private ReportColumn _columnModifiedBy;
        private ReportColumn _columnComputer;
        private ReportColumn _columnComment;
        private ReportColumn _columnState;

        /// <summary>
        /// Item whose name cell is being edited. RenameFile sets it, and
        /// fileReportControl_ValueChanged reads its old name to build the rename paths.
        /// </summary>
        private VaultItem _renamedItem;
        private Random _random = new Random();

        /// <summary>
        /// Snapshot of fileMenu's items taken in the constructor. AddMenuItems moves these items
        /// into another menu and toolStripMenuItem_DropDownClosed puts them back, so the list has
        /// to outlive either menu's collection.
        /// </summary>
        private ToolStripItem[] _menuItems;

        private ToolStripItem[] _editMenuItems;

        private IContainer components;
        private AxXtremeReportControl.AxReportControl fileReportControl;
        private ContextMenuStrip fileMenu;
        private ToolStripMenuItem fileMenu_GetFile;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem fileMenu_Rename;
        private ToolStripMenuItem fileMenu_Delete;
        private ToolStripMenuItem fileMenu_CheckOut;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem fileMenu_UndoCheckOut;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem fileMenu_Fields;
        private ToolStripMenuItem fileMenu_CheckIn;
        private ToolStripMenuItem fileMenu_Undelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem fileMenu_ChangeState;
        private ToolStripMenuItem fileMenu_Properties;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem fileMenu_AddComment;
        private ToolStripMenuItem fileMenu_Add;
        private ToolStripMenuItem fileMenu_Open;
        private ToolStripMenuItem fileMenu_Purge;
        private ToolStripMenuItem editMenu_Cut;
        private ToolStripMenuItem editMenu_Copy;
        private ToolStripMenuItem editMenu_Paste;
        private ToolStripSeparator editMenu_SelectAll_Seperator;
        private ToolStripMenuItem editMenu_SelectAll;
        private ToolStripMenuItem fileMenu_EmbeddedRevisionLog;

        /// <summary>
        /// Position of each value inside a record. UpdateFile adds items in exactly this order, and
        /// InitializeView creates the columns with the same ids, so record[ColumnIndex.X] and the
        /// column X refer to the same cell.
        /// </summary>
        private static class ColumnIndex
        {
            public const int Name = 0;
            public const int Revision = 1;
            public const int Size = 2;
            public const int State = 3;
            public const int Modified = 4;
            public const int ModifiedBy = 5;
            public const int Computer = 6;
            public const int Comment = 7;
        }

        /// <summary>
        /// Builds a new list on every read by resolving each selected path through DataManager, in
        /// the order the helper reports the selection. Callers that need the list twice keep their
        /// own copy.
        /// </summary>
        public List<VaultItem> CurrentSelection
        {
            get
            {
                List<VaultItem> selection = new List<VaultItem>();

                foreach (string path in _reportHelper.Selection)
                {
                    VaultItem item = DataManager.GetVaultItem(path);
                    selection.Add(item);
                }

                return selection;
            }
        }

        /// <summary>
        /// Forwards to the main form's singleton, so VaultManagerForm.Instance must already exist
        /// whenever this pane touches its data.
        /// </summary>
        private Seagull.Librarian.Refresh.DataManager DataManager
        {
            get
            {
                return VaultManagerForm.Instance.DataManager;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the menu snapshot, the helper and
        /// InitializeView all use controls it creates. The helper must exist before InitializeView
        /// attaches menus and icons through it.
        /// </summary>
        public FilePane()
        {
            InitializeComponent();

            // Items are copied into an array so the list survives after they are moved out of
            // fileMenu.Items by AddMenuItems.
            _menuItems = new ToolStripItem[fileMenu.Items.Count];

            for (int i = 0; i < _menuItems.Length; i++)
            {
                _menuItems[i] = fileMenu.Items[i];
            }

            _editMenuItems = new ToolStripItem[] { editMenu_Cut, editMenu_Copy, editMenu_Paste, editMenu_SelectAll_Seperator, editMenu_SelectAll };

            // The helper wraps the report control, and InitializeView below relies on it already
            // being in place.
            _reportHelper = new Controls.ReportControlHelper<string>(fileReportControl);
            _fileDialog = new FileDialog();

            InitializeView();
        }

        public void InitializeView()
        {
            // Eight columns are added with ids from ColumnIndex and their header text from
            // resources. The numbers are the starting widths, and true is passed as the last
            // argument of every Columns.Add.
            _columnName = fileReportControl.Columns.Add(ColumnIndex.Name, Properties.Resources._Name, 30, true);
            _columnRevision = fileReportControl.Columns.Add(ColumnIndex.Revision, Properties.Resources._Revsion, 15, true);
            _columnSize = fileReportControl.Columns.Add(ColumnIndex.Size, Properties.Resources._Size, 15, true);
            _columnState = fileReportControl.Columns.Add(ColumnIndex.State, Properties.Resources._State, 30, true);
            _columnModified = fileReportControl.Columns.Add(ColumnIndex.Modified, Properties.Resources._LastModified, 25, true);
            _columnModifiedBy = fileReportControl.Columns.Add(ColumnIndex.ModifiedBy, Properties.Resources._LastModifiedBy, 25, true);
            _columnComputer = fileReportControl.Columns.Add(ColumnIndex.Computer, Properties.Resources._Computer, 10, true);
            _columnComment = fileReportControl.Columns.Add(ColumnIndex.Comment, Properties.Resources._Comment, 100, true);

            // Name, Size, Revision, State and Modified start visible; the others stay hidden until
            // the user picks them from the fields menu. UpdateFile writes placeholder values into
            // the cells of hidden columns.
            _columnName.Visible = true;
            _columnSize.Visible = true;
            _columnRevision.Visible = true;
            _columnState.Visible = true;
            _columnModified.Visible = true;
            _columnModifiedBy.Visible = false;
            _columnComputer.Visible = false;
            _columnComment.Visible = false;

            // The name column carries the file icon and the rename editor, and this setting keeps
            // the user from removing it.
            _columnName.AllowRemove = false;

            // Rows are sorted by name unless a loaded view changes the sort order.
            fileReportControl.SortOrder.Add(_columnName);

            // Wired here rather than in InitializeComponent. The handler keeps the properties
            // requested from the vault in step with the visible columns.
            fileReportControl.ColumnOrderChangedEx += new AxXtremeReportControl._DReportControlEvents_ColumnOrderChangedExEventHandler(fileReportControl_ColumnOrderChangedEx);

            // The helper shows fileMenu as the grid's context menu and fills fileMenu_Fields with
            // entries for showing or hiding columns.
            _reportHelper.AttachContextMenu(fileMenu);
            _reportHelper.InitializeFieldsMenu(fileMenu_Fields, Properties.Resources._FileFields);

            // Document and folder images are registered with the helper before any record picks an
            // icon index.
            _reportHelper.AddIcon(ImageManager.Document);
            _reportHelper.AddIcon(ImageManager.Folder);

            // Drops are handled by hand in fileReportControl_OLEDragDrop rather than by the
            // control itself.
            fileReportControl.OLEDropMode = OLEDropConstants.xtpReportOLEDropManual;

            // The drag-and-drop format name is built from the product name, and copy, move and
            // drop are all allowed on the grid.
            fileReportControl.EnableDragDrop(Identity.Product.Name + ":DragDrop",
                XtremeReportControl.XTPReportDragDrop.xtpReportAllowDragCopy
                | XtremeReportControl.XTPReportDragDrop.xtpReportAllowDragMove
                | XtremeReportControl.XTPReportDragDrop.xtpReportAllowDrop);

            // Shows nothing, instead of a message, when the directory has no files.
            fileReportControl.PaintManager.NoItemsText = "";
        }

        /// <summary>
        /// Opens an XML property exchange in load mode (true) for this pane's section. The saved
        /// layout is applied only when ViewSettings finds the view, so an unknown view name leaves
        /// the current columns as they are.
        /// </summary>
        public void LoadView(string viewName)
        {
            ReportControlGlobalSettingsClass globalSettings = new XtremeReportControl.ReportControlGlobalSettingsClass();

            XtremeReportControl.PropExchange propExchange = globalSettings.CreatePropExchange();
            propExchange.CreateAsXML(true, ViewSectionName);

            if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, propExchange))
            {
                _reportHelper.DoPropExchange(propExchange);
            }
        }

        /// <summary>
        /// Opens the exchange in write mode (false), lets the helper write column layout and sort
        /// order into it, and stores the result under the view name.
        /// </summary>
        public void SaveView(string viewName)
        {
            ReportControlGlobalSettingsClass globalSettings = new XtremeReportControl.ReportControlGlobalSettingsClass();

            XtremeReportControl.PropExchange propExchange = globalSettings.CreatePropExchange();
            propExchange.CreateAsXML(false, ViewSectionName);

            _reportHelper.DoPropExchange(propExchange);

            ViewSettings.SaveViewProperties(viewName, ViewSectionName, propExchange);
        }

        /// <summary>
        /// A request for the directory already shown, compared without case, does nothing.
        /// Otherwise the remembered selection is dropped before the grid is cleared, then
        /// DataManager is pointed at the new path and a file refresh is requested. The history pane
        /// is reset because no file is selected yet.
        /// </summary>
        public void SetCurrentDirectory(string directory)
        {
            if (!directory.EqualInvariantCultureIgnoreCase(_currentDirectory))
            {
                _currentDirectory = directory;
                _previousSelectedFileNames.Clear();
                _previousFocusedFileName = null;
                ClearFiles(true);
                DataManager.SetFilesPath(_currentDirectory);
                RefreshView();

                VaultManagerForm.Instance.HistoryPane.SetCurrentFile(null);
            }
        }

        /// <summary>
        /// Refreshes the current directory in place, or switches first when the path differs. The
        /// switch itself also requests a refresh.
        /// </summary>
        public void RefreshView(string directory)
        {
            if (!directory.EqualInvariantCultureIgnoreCase(_currentDirectory))
            {
                SetCurrentDirectory(directory);
            }
            else
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Entry point for refresh results. A null change, or a change for a directory other than
        /// the one shown, is ignored.
        /// </summary>
        public void ApplyChanges(RefreshChange<VaultItem> change)
        {
            if (change == null)
            {
                return;
            }

            // Example: with "/Labels" shown, a change whose path is "/labels" is applied, because
            // the paths are compared without case.
            if (!change.Path.EqualInvariantCultureIgnoreCase(_currentDirectory))
            {
                return;
            }

            // When the directory itself was deleted, simply clear files and history.
            if (change.ChangeType == ChangeType.Deleted)
            {
                ClearFiles(false);
                VaultManagerForm.Instance.HistoryPane.ClearHistory(false);
                return;
            }

            // If no items are listed in the change, but the UI is not updating (which happens prior to the
            // initial population, during which items build up in the data manager), then there are no files
            // to deal with and we might as well not do anything.
            if (change.Items.Count == 0 && !_reportHelper.IsUpdating)
            {
                return;
            }

            // Determine the change type and add, update, or delete the corresponding file accordingly.
            foreach (RefreshItem<VaultItem> refreshItem in change.Items)
            {
                VaultItem item = refreshItem.Data;

                // Added and Modified both go through UpdateFile, which updates an existing record
                // or creates a missing one. Any other item change type is skipped.
                switch (refreshItem.ChangeType)
                {
                    case ChangeType.Added:
                    case ChangeType.Modified:
                        UpdateFile(item);
                        break;

                    case ChangeType.Deleted:
                        _reportHelper.DeleteRecord(item.Path);
                        break;
                }
            }

            // Repopulate the report control.
            _reportHelper.Populate();

            // Select report records
            RestorePreviousSelection();
        }

        /// <summary>
        /// Matches remembered paths against row Tags with exact, case-sensitive equality, while the
        /// focused name is compared without case. The inner loop stops at the first matching row,
        /// so each remembered path selects at most one row.
        /// </summary>
        private void RestorePreviousSelection()
        {
            if (_previousSelectedFileNames.Count == 0)
            {
                return;
            }

            // Select the rows that were previously selected.
            List<ReportRow> rows = new List<ReportRow>();
            // Stays null unless a restored row matches _previousFocusedFileName. In that case the
            // first row restored becomes the focused one.
            ReportRow focusedRow = null;

            foreach (string selectedFilename in _previousSelectedFileNames)
            {
                foreach (ReportRow row in fileReportControl.Rows)
                {
                    if (row.Record != null)
                    {
                        string filename = row.Record.Tag as string;
                        if (selectedFilename == filename)
                        {
                            rows.Add(row);

                            // Only the first row that matches the remembered focused name is used.
                            if (null == focusedRow
                                    && !String.IsNullOrEmpty(_previousFocusedFileName)
                                    && filename.EqualInvariantCultureIgnoreCase(_previousFocusedFileName))
                            {
                                focusedRow = row;
                            }

                            break;
                        }
                    }
                }
            }

            // If focused row is not found, default to the first row.
            if (rows.Count > 0)
            {
                // Example: if paths A and B are restored but the focused file was C, which is no
                // longer listed, row A is focused.
                if (focusedRow == null)
                {
                    focusedRow = rows[0];
                }

                /* Suppress until 0.1 sec after restoring selections.
                 * This prevents the HistoryPane loading the same data each time
                 * the user updates the vault, which slows down the GUI updating.
                 */
                _suppressSelectionChangedHandling = true;

                // The helper selects every restored row and focuses focusedRow.
                _reportHelper.SelectRows(rows, focusedRow);

                // Blocks the calling thread for 100 ms while the flag is still set, then clears
                // the flag.
                Thread.Sleep(100);

                _suppressSelectionChangedHandling = false;
            }
        }

        /// <summary>
        /// Records created here hold eight items in ColumnIndex order, even for hidden columns, so
        /// later index lookups land on the right cell. Hidden columns get placeholders: 0, an empty
        /// string, or DateTime.MinValue.
        /// </summary>
        public void UpdateFile(VaultItem item)
        {
            ReportRecord record = _reportHelper.FindRecord(item.Path);

            if (record != null)
            {
                UpdateRecord(record, item);
                return;
            }

            record = _reportHelper.AddRecord(item.Path);

            string value = item.Name;

            ReportRecordItem recordItem = record.AddItem(value);

            // Icon rule: a file on the cut list is dimmed either way. Otherwise a Locked item gets
            // the checked variant plus a tooltip naming its user, a deleted unlocked item is
            // dimmed, and any other unlocked item gets the variant built from lockedIconBitFlag.
            if (item.Locked)
            {
                if (IsCutFile(item))
                {
                    recordItem.Icon = GetDimmedIconIndexForItem(item.Name);
                }
                else
                {
                    recordItem.Icon = GetCheckedIconIndexForItem(item.Name);
                }
                recordItem.Tooltip = string.Format(Properties.Resources.filePaneItemToolTip, item.DomainUserName);
            }
            else
            {
                if (IsCutFile(item))
                {
                    recordItem.Icon = GetDimmedIconIndexForItem(item.Name);
                }
                else
                {
                    recordItem.Icon = item.IsDeleted ? GetDimmedIconIndexForItem(item.Name) : GetLockedIconIndexForItem(item.Name);
                }
            }

            // Revision is filled only when its column is visible, and is 0 otherwise.
            record.AddItem(_columnRevision.Visible ? item.Revision : 0);

            if (_columnSize.Visible)
            {
                // The cell shows readable text, but SortPriority holds the raw byte count, so
                // sorting by size follows the number rather than the text.
                ReportRecordItem sizeItem = record.AddItem(Utility.ToHumanReadableBytes(item.Size));
                sizeItem.SortPriority = item.Size;
            }
            else
            {
                record.AddItem(0);
            }
            record.AddItem(_columnState.Visible ? item.State : string.Empty);
            record.AddItem(_columnModified.Visible ? item.ModifiedTime : DateTime.MinValue);
            record.AddItem(_columnModifiedBy.Visible ? VaultManagerForm.GetUserNameFormat(item) : string.Empty);
            record.AddItem(_columnComputer.Visible ? item.Computer : string.Empty);
            record.AddItem(_columnComment.Visible ? item.Comment : string.Empty);

            // Marks the new record as changed so the next populate or redraw shows it.
            _reportHelper.RecordChanged(record);
        }

        /// <summary>
        /// Looks up the record by path and updates it in place. A null item is ignored.
        /// </summary>
        private void UpdateRecord(VaultItem item)
        {
            if (item == null)
            {
                return;
            }

            ReportRecord record = _reportHelper.FindRecord(item.Path);
            UpdateRecord(record, item);
        }

        /// <summary>
        /// Writes only values that differ from what is shown, and only for visible columns, with
        /// the name always compared. The icon is recomputed with the same rules as UpdateFile.
        /// RedrawChanges runs at the end whether or not anything changed.
        /// </summary>
        private void UpdateRecord(ReportRecord record, VaultItem item)
        {
            UpdateItemValue(record[ColumnIndex.Name], item.Name);

            if (_columnState.Visible)
            {
                UpdateItemValue(record[ColumnIndex.State], item.State);
            }
            if (_columnComment.Visible)
            {
                UpdateItemValue(record[ColumnIndex.Comment], item.Comment);
            }
            if (_columnRevision.Visible)
            {
                UpdateItemValue(record[ColumnIndex.Revision], item.Revision);
            }
            if (_columnModified.Visible)
            {
                UpdateItemValue(record[ColumnIndex.Modified], item.ModifiedTime);
            }
            if (_columnModifiedBy.Visible)
            {
                UpdateItemValue(record[ColumnIndex.ModifiedBy], VaultManagerForm.GetUserNameFormat(item));
            }
            if (_columnComputer.Visible)
            {
                UpdateItemValue(record[ColumnIndex.Computer], item.Computer);
            }
            if (_columnSize.Visible)
            {
                ReportRecordItem sizeItem = record[ColumnIndex.Size];
                // SortPriority is reset only when the displayed size text changed. Two byte counts
                // that format to the same text keep the earlier priority.
                if (UpdateItemValue(sizeItem, Utility.ToHumanReadableBytes(item.Size)))
                {
                    sizeItem.SortPriority = item.Size;
                }
            }

            ReportRecordItem recordItem = record[ColumnIndex.Name];

            // Worked out once, because both the locked and the unlocked branches need it.
            bool dimmedIcon = IsCutFile(item);

            if (item.Locked)
            {
                int checkedIconIndex;
                if (dimmedIcon)
                {
                    checkedIconIndex = GetDimmedIconIndexForItem(item.Name);
                }
                else
                {
                    checkedIconIndex = GetCheckedIconIndexForItem(item.Name);
                }

                // The icon is replaced only when it differs. The tooltip naming the user is set in
                // the same step, and the record is marked changed only then.
                if (recordItem.Icon != checkedIconIndex)
                {
                    recordItem.Icon = checkedIconIndex;
                    recordItem.Tooltip = string.Format(Properties.Resources.filePaneItemToolTip, item.DomainUserName);
                    _reportHelper.RecordChanged(record);
                }
            }
            else
            {
                int lockedIconIndex;
                if (dimmedIcon)
                {
                    lockedIconIndex = GetDimmedIconIndexForItem(item.Name);
                }
                else
                {
                    lockedIconIndex = item.IsDeleted ? GetDimmedIconIndexForItem(item.Name) : GetLockedIconIndexForItem(item.Name);
                }

                // An unlocked item loses its tooltip when its icon changes, for example after a
                // check-in clears Locked.
                if (recordItem.Icon != lockedIconIndex)
                {
                    recordItem.Icon = lockedIconIndex;
                    recordItem.Tooltip = "";
                    _reportHelper.RecordChanged(record);
                }
            }

            _reportHelper.RedrawChanges();
        }

        /// <summary>
        /// True when CopyPasteTracker.Object is a List&lt;VaultItem&gt; holding an item with the
        /// same path, compared case-sensitively. The tracker's operation is not checked, so items
        /// recorded by editMenu_Copy_Click also match while that list is held.
        /// </summary>
        private bool IsCutFile(VaultItem item)
        {
            bool isCut = false;
            if (CopyPasteTracker.Object != null)
            {
                List<VaultItem> selection = CopyPasteTracker.Object as List<VaultItem>;
                if (selection != null)
                {
                    foreach (VaultItem vi in selection)
                    {
                        if (item.Path == vi.Path)
                        {
                            isCut = true;
                            break;
                        }
                    }
                }
            }

            return isCut;
        }

        /// <summary>
        /// Returns true only when a value was written, and marks the owning record changed at the
        /// same time. A null cell returns false without writing anything.
        /// </summary>
        private bool UpdateItemValue(ReportRecordItem recordItem, object value)
        {
            if (recordItem == null)
            {
                return false;
            }

            bool dirty = false;

            // Null on both sides is not a change. A null cell only becomes dirty when a value
            // arrives.
            if (recordItem.Value == null)
            {
                // Record item value is null.
                if (value != null)
                {
                    dirty = true;
                }
            }
            else if (!recordItem.Value.Equals(value))
            {
                // Record item value is not null.
                dirty = true;
            }

            // Example: a cell holding "Draft" given "Draft" stays clean; given "Released" it is
            // written and its record is marked.
            if (dirty)
            {
                recordItem.Value = value;
                _reportHelper.RecordChanged(recordItem.Record);
            }

            return dirty;
        }

        /// <summary>
        /// Clears three stores in turn: the grid records (optionally with a progress message), the
        /// DataManager file cache, and the history pane.
        /// </summary>
        public void ClearFiles(bool showProgressMessage)
        {
            _reportHelper.DeleteAllRecords(showProgressMessage);
            DataManager.Clear(ItemType.File);
            VaultManagerForm.Instance.HistoryPane.ClearHistory(false);
        }

        /// <summary>
        /// The checked, dimmed and locked helpers differ only in the state flag they pass on.
        /// </summary>
        private int GetCheckedIconIndexForItem(string itemName)
        {
            return GetIconIndexForItemState(itemName, checkedIconBitFlag);
        }

        private int GetDimmedIconIndexForItem(string itemName)
        {
            return GetIconIndexForItemState(itemName, dimmedIconBitFlag);
        }

        private int GetLockedIconIndexForItem(string itemName)
        {
            return GetIconIndexForItemState(itemName, lockedIconBitFlag);
        }

        /// <summary>
        /// Returns the icon index for the file's extension with one state bit ORed on, so every
        /// extension has a plain icon and three flagged variants in one index space. For an
        /// extension whose base index is 7, the checked flag gives 7 | 1048576 = 1048583 and the
        /// dimmed flag gives 7 | 65536 = 65543. Each of the three flags yields the base index ORed
        /// with that same flag; any other state value yields 0.
        /// </summary>
        private int GetIconIndexForItemState(string itemName, int state)
        {
            // Stays 0 when state is none of the three flags.
            int iconIndex = 0;

            bool wasAdded;
            // Gets the base index for the file's extension, with ImageManager.Document passed as
            // the default image, and learns through wasAdded whether the index had already been
            // added.
            int originalIconIndex = ImageManager.GetIconIndex(Path.GetExtension(itemName), ImageManager.Document, out wasAdded);

            int dimmedIconIndex = originalIconIndex | dimmedIconBitFlag;
            int checkedIconIndex = originalIconIndex | checkedIconBitFlag;
            int lockedIconIndex = originalIconIndex | lockedIconBitFlag;

            // When wasAdded is false, the base index and its three flagged variants are registered
            // with the helper in one call. When it is true, nothing is registered here.
            if (!wasAdded)
            {
                _reportHelper.AddSmallIcon(originalIconIndex, lockedIconIndex, dimmedIconIndex, checkedIconIndex);
            }

            // State is matched against the exact flag values, so a combination of flags falls
            // through to 0.
            switch (state)
            {
                case dimmedIconBitFlag:
                    iconIndex = dimmedIconIndex;
                    break;

                case checkedIconBitFlag:
                    iconIndex = checkedIconIndex;
                    break;

                case lockedIconBitFlag:
                    iconIndex = lockedIconIndex;
                    break;
            }

            return iconIndex;
        }

        /// <summary>
        /// Ignored while a restore is running. Otherwise the first selected path is stored under
        /// the lock and a delayed history load is queued; an empty selection clears the history
        /// right away. In both cases the full selection is remembered for the next restore.
        /// </summary>
        private void fileReportControl_SelectionChanged(object sender, EventArgs e)
        {
            if (!_suppressSelectionChangedHandling)
            {
                List<string> selection = _reportHelper.Selection;
                if (selection != null && selection.Count > 0)
                {
                    lock (_selectionLock)
                    {
                        _firstSelectedPath = selection[0];
                    }
                    // The path is passed as the work item's state, so DoRefreshDelay can later
                    // compare it with whatever the field holds by then.
                    ThreadPool.QueueUserWorkItem(DoRefreshDelay, _firstSelectedPath);
                }
                else
                {
                    VaultManagerForm.Instance.HistoryPane.ClearHistory(false);
                }

                // The remembered list is replaced as a whole on each handled change.
                _previousSelectedFileNames.Clear();
                foreach (string fileName in selection)
                {
                    _previousSelectedFileNames.Add(fileName);
                }

                // The focused name is updated only for a single selection. With several rows
                // selected, the earlier value is kept.
                if (selection.Count == 1)
                {
                    ReportRecord record = this.fileReportControl.FocusedRow.Record;
                    if (record != null)
                    {
                        _previousFocusedFileName = record.Tag as string;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Example: the user clicks A and then B within 200 ms. A's
        /// work item wakes, finds the field set to B and does nothing, and B's work item loads B.
        /// </summary>
        private void DoRefreshDelay(object state)
        {
            /* Delay the query briefly so that quick selection changes
             * only load the history of the file that ends up selected.
             */
            Thread.Sleep(200);

            // The check and the BeginInvoke happen under the same lock, so the field cannot change
            // between them.
            lock (_selectionLock)
            {
                /* Only requery if the user hasn't chosen a new path to view. */
                if (_firstSelectedPath.EqualInvariantCultureIgnoreCase(state as string))
                {
                    // BeginInvoke sends SetCurrentFile to this control's UI thread, because the
                    // history pane must not be touched from the pool thread.
                    this.BeginInvoke(new DelegateString(VaultManagerForm.Instance.HistoryPane.SetCurrentFile), _firstSelectedPath);
                }
            }
        }

        /// <summary>
        /// The menu opens only once EnforcePopulated reports that the main form has its data. The
        /// items are then updated in context mode, which hides disabled ones.
        /// </summary>
        private void fileMenu_Opening(object sender, CancelEventArgs e)
        {
            if (!VaultManagerForm.Instance.EnforcePopulated())
            {
                e.Cancel = true;
                return;
            }

            UpdateMenuItems(true);
        }

        /// <summary>
        /// A ToolStripItem belongs to one ToolStrip at a time, so adding a snapshot item to
        /// menuItem moves it out of fileMenu. Open is not moved; a separate item copies its
        /// availability and enabled state. Edit items and unavailable items stay behind in
        /// fileMenu.
        /// </summary>
        public void AddMenuItems(ToolStripMenuItem menuItem)
        {
            UpdateMenuItems(false);
            // fileListMenu tool strip items need to be added to another tool strip menu item
            foreach (ToolStripItem menuItemClone in _menuItems)
            {
                if (menuItemClone as ToolStripMenuItem == fileMenu_Open)
                {
                    if (_mainMenuBarOpen == null)
                    {
                        // Text, image and name are taken from fileMenu_Open, and the click runs
                        // fileMenu_Open_Click.
                        _mainMenuBarOpen = new ToolStripMenuItem(menuItemClone.Text, menuItemClone.Image, fileMenu_Open_Click, menuItemClone.Name);
                    }
                    _mainMenuBarOpen.Available = menuItemClone.Available;
                    _mainMenuBarOpen.Enabled = menuItemClone.Enabled;
                    menuItem.DropDownItems.Add(_mainMenuBarOpen);
                }
                else if (menuItemClone != editMenu_Cut
                    && menuItemClone != editMenu_Copy
                    && menuItemClone != editMenu_Paste
                    && menuItemClone != editMenu_SelectAll_Seperator
                    && menuItemClone != editMenu_SelectAll
                    && menuItemClone.Available)
                {
                    menuItem.DropDownItems.Add(menuItemClone);
                }
            }
            // Added on every call. The handler removes itself when it runs, so it runs once per
            // time the drop-down is opened through AddMenuItems.
            menuItem.DropDownClosed += toolStripMenuItem_DropDownClosed;
        }

        /// <summary>
        /// Adds every snapshot item back to fileMenu after the main-menu drop-down closes, so the
        /// context menu holds its items again before its next Opening.
        /// </summary>
        void toolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            // then add it back to the files context menu so form context menu enabling can work properly
            foreach (ToolStripItem menuItemClone in _menuItems)
            {
                fileMenu.Items.Add(menuItemClone);
            }
            ToolStripMenuItem strip = sender as ToolStripMenuItem;
            // Unhooks itself from the menu that raised the event; AddMenuItems adds it again the
            // next time.
            strip.DropDownClosed -= toolStripMenuItem_DropDownClosed;
        }

        /// <summary>
        /// Works in three steps: enabled state from the selection count, the trial-mode override,
        /// then visibility. In context mode an item is visible only when it is enabled; in
        /// main-menu mode every item is visible but may be greyed out.
        /// </summary>
        private void UpdateMenuItems(bool contextMenu)
        {
            // update edit menu items
            UpdateEditMenu(contextMenu);

            // update the file context menu items
            List<VaultItem> selected = CurrentSelection;
            // With nothing selected, only Add is enabled.
            if (selected == null || selected.Count == 0)
            {
                // No selection.
                fileMenu_Add.Enabled = true;
                fileMenu_GetFile.Enabled = false;
                fileMenu_CheckOut.Enabled = false;
                fileMenu_CheckIn.Enabled = false;
                toolStripSeparator1.Enabled = false;
                fileMenu_UndoCheckOut.Enabled = false;
                toolStripSeparator3.Enabled = false;
                fileMenu_EmbeddedRevisionLog.Enabled = false;
                fileMenu_ChangeState.Enabled = false;
                fileMenu_Open.Enabled = false;
                fileMenu_Rename.Enabled = false;
                fileMenu_Delete.Enabled = false;
                toolStripSeparator2.Enabled = false;
                fileMenu_Undelete.Enabled = false;
                fileMenu_Purge.Enabled = false;
                fileMenu_AddComment.Enabled = false;
                toolStripSeparator4.Enabled = false;
                fileMenu_Properties.Enabled = false;
            }
            else if (selected.Count == 1)
            {
                // Fetches the item again through the record's Tag, which holds the same path as
                // selected[0].Path.
                ReportRecord record = _reportHelper.FindRecord(selected[0].Path);

                VaultItem selectedItem = DataManager.GetVaultItem(record.Tag as string);


                // Whether state changes are offered is left to Actions for the whole selection.
                bool state_Enable = Actions.ShowChangeFileStateMenuItem(selected);

                // The embedded revision log is offered only for files with a .btw extension,
                // compared without case.
                bool hasEmbeddedLog = StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(selectedItem.Path), ".btw");

                fileMenu_GetFile.Enabled = !selectedItem.IsDeleted;
                fileMenu_Add.Enabled = true;
                fileMenu_CheckOut.Enabled = !selectedItem.IsDeleted && !selectedItem.Locked;
                fileMenu_CheckIn.Enabled = selectedItem.Locked && !selectedItem.IsDeleted;
                toolStripSeparator1.Enabled = !selectedItem.IsDeleted;
                fileMenu_UndoCheckOut.Enabled = selectedItem.Locked && !selectedItem.IsDeleted;
                toolStripSeparator2.Enabled = selectedItem.Locked && !selectedItem.IsDeleted;
                fileMenu_Open.Enabled = !selectedItem.IsDeleted;
                fileMenu_Rename.Enabled = !selectedItem.IsDeleted;
                fileMenu_Delete.Enabled = !selectedItem.IsDeleted;
                fileMenu_Undelete.Enabled = selectedItem.IsDeleted;
                fileMenu_Purge.Enabled = selectedItem.IsDeleted;
                fileMenu_AddComment.Enabled = !selectedItem.IsDeleted;
                toolStripSeparator4.Enabled = true;
                fileMenu_Properties.Enabled = true;

                toolStripSeparator3.Enabled = state_Enable;
                fileMenu_EmbeddedRevisionLog.Enabled = hasEmbeddedLog;
                fileMenu_ChangeState.Enabled = state_Enable;
            }
            else
            {
                // Count > 1
                bool allDeleted = true;
                // Example: one locked and one unlocked file, neither deleted. allLocked and
                // allUnlocked are both false and allUnDeleted is true, so Check Out and Check In
                // are enabled while Undo Check Out is not.
                bool allLocked = true;
                bool allUnDeleted = true;
                bool allUnlocked = true;

                foreach (VaultItem selectedItem in selected)
                {
                    if (selectedItem.Locked)
                    {
                        allUnlocked = false;
                    }
                    else
                    {
                        allLocked = false;
                    }

                    if (selectedItem.IsDeleted)
                    {
                        allUnDeleted = false;
                    }
                    else
                    {
                        allDeleted = false;
                    }
                }

                bool state_Enable = Actions.ShowChangeFileStateMenuItem(selected);

                // A mix of deleted and non-deleted files makes allDeleted and allUnDeleted both
                // false, which disables Get, Delete, Undelete and Purge together.
                fileMenu_GetFile.Enabled = allUnDeleted;
                fileMenu_Add.Enabled = true;
                fileMenu_CheckOut.Enabled = allLocked ? false : allUnDeleted;
                fileMenu_CheckIn.Enabled = allUnlocked ? false : allUnDeleted;
                // Both terms in parentheses already require allUnDeleted, so this evaluates the
                // same as allUnDeleted alone.
                toolStripSeparator1.Enabled = allUnDeleted || (allUnlocked && allUnDeleted) || allLocked && allUnDeleted;
                fileMenu_UndoCheckOut.Enabled = allLocked;
                toolStripSeparator2.Enabled = allLocked;
                fileMenu_Rename.Enabled = false;
                fileMenu_Open.Enabled = allUnDeleted;
                fileMenu_Delete.Enabled = allUnDeleted;
                fileMenu_Undelete.Enabled = allDeleted;
                fileMenu_Purge.Enabled = allDeleted;
                fileMenu_AddComment.Enabled = allUnDeleted;
                toolStripSeparator4.Enabled = false;
                fileMenu_Properties.Enabled = false;

                toolStripSeparator3.Enabled = state_Enable;
                fileMenu_EmbeddedRevisionLog.Enabled = false;
                fileMenu_ChangeState.Enabled = state_Enable;
            }

            // in limited mode only getting files stays enabled
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                // In trial mode every fileMenu item is disabled, and Get File then gets back the
                // state worked out above.
                bool originalEnabledStatus = fileMenu_GetFile.Enabled;
                foreach (ToolStripItem item in fileMenu.Items)
                {
                    item.Enabled = false;
                }
                fileMenu_GetFile.Enabled = originalEnabledStatus;
            }

            // The loop runs over the snapshot, so it reaches items even while they are moved into
            // another menu.
            foreach (ToolStripItem item in _menuItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    // Shortcut keys are shown only outside the context menu.
                    menuItem.ShowShortcutKeys = !contextMenu;
                }

                if (item != editMenu_Copy
                    && item != editMenu_Cut
                    && item != editMenu_Paste
                    && item != editMenu_SelectAll
                    && item != editMenu_SelectAll_Seperator)
                {
                    // Edit items are skipped because UpdateEditMenu already set their
                    // availability.
                    item.Available = contextMenu ? item.Enabled : true;
                }
            }
            // The fields submenu is always hidden from both menus; it is set here, after the loop
            // above.
            fileMenu_Fields.Available = false;
        }

        /// <summary>
        /// Locks the given items; when the task finishes, FilePane_OperationCompleted updates their
        /// records.
        /// </summary>
        private void LockFiles(List<VaultItem> selected)
        {
            VaultActions.Lock(selected, new TaskCompletedEventHandler(FilePane_OperationCompleted));
        }

        private void fileMenu_UndoCheckOut_Click(object sender, EventArgs e)
        {
            VaultActions.Unlock(CurrentSelection, new TaskCompletedEventHandler(FilePane_OperationCompleted));
        }

        /// <summary>
        /// Runs the same download as Get, only with check-out titles; the caller locks the files
        /// after a successful download.
        /// </summary>
        private bool CheckOutFiles(List<VaultItem> selected)
        {
            return GetFiles(true, selected);
        }

        private bool GetFiles()
        {
            return GetFiles(false, CurrentSelection);
        }

        /// <summary>
        /// Requires ReadFile. Locked items are left out. An unlocked item is kept when its current
        /// state is published, or when the user has ReadWorkingFile. Example: with one locked file,
        /// one published file and one working file, and no ReadWorkingFile permission, only the
        /// published file is offered.
        /// </summary>
        private bool GetFiles(bool checkOutMode, List<VaultItem> currentSelection)
        {
            if (!VaultManagerForm.HasPermission(SecurityPermission.ReadFile))
            {
                return false;
            }

            List<VaultItem> items = new List<VaultItem>();
            RepositoryClientSupport support = new RepositoryClientSupport();
            foreach (VaultItem item in currentSelection)
            {
                if (!item.Locked)
                {
                    // Reads the current workflow state from the repository once per candidate
                    // item.
                    FileState currentState = support.GetCurrentState(item.Path);
                    if (Support.IsStatePublished(currentState) || VaultManagerForm.HasPermission(SecurityPermission.ReadWorkingFile))
                    {
                        items.Add(item);
                    }
                }
            }

            // Names shown in the directory dialog, in the order the items were selected.
            string[] fileNames = new string[items.Count];
            {
                int j = 0;
                foreach (VaultItem item in items)
                {
                    fileNames.SetValue(item.Name, j++);
                }
            }

            // The dialog asks only for a target folder, and lists the names that will be written
            // into it.
            _fileDialog.Multiselect = false;
            _fileDialog.OverwritePrompt = true;
            _fileDialog.CreatePrompt = false;
            _fileDialog.FileNames = fileNames;
            _fileDialog.SelectOnlyDirectories = true;
            _fileDialog.CheckFileExists = false;
            _fileDialog.ShowBasicView = true;
            _fileDialog.ShowPreview = false;
            _fileDialog.ShowDetails = false;
            _fileDialog.FileView = FileDialog.ViewType.List;

            // View and folder settings are shared under "Librarian Files" with GetFile and
            // check-in, so the last folder used carries over between commands.
            _fileDialog.LoadViewSettings("Librarian Files");
            _fileDialog.LoadPathSettings("Librarian Files");

            if (checkOutMode)
            {
                _fileDialog.Title = Properties.Resources.checkOutFileDialogTitle;
                _fileDialog.AcceptButtonText = Properties.Resources.checkOutButtonText;
            }
            else
            {
                _fileDialog.Title = Properties.Resources.getFiles;
                _fileDialog.AcceptButtonText = Properties.Resources.getButtonText;
            }

            // commit get file operation
            {
                // Settings are saved only after the user accepts the dialog.
                if (_fileDialog.Save(this) == DialogResult.OK)
                {
                    _fileDialog.SaveViewSettings("Librarian Files");
                    _fileDialog.SavePathSettings("Librarian Files");

                    string directory = _fileDialog.SelectedDirectory;

                    // Once the user picks yes-to-all, no further existing files are asked about.
                    // Cancel on any prompt returns false before any file is fetched.
                    bool yesToAll = false;
                    foreach (VaultItem item in items)
                    {
                        string file = Path.Combine(directory, item.Name);

                        if (File.Exists(file) && !yesToAll)
                        {
                            string title = Properties.Resources.fileAlreadyExistsTitle;
                            string message = string.Format(Properties.Resources.overwritePromptMessage, item.Name);
                            MultiplyFileConfirmationForm confirm = new MultiplyFileConfirmationForm(message, title);

                            if (confirm.ShowDialog() == DialogResult.Cancel)
                            {
                                return false;
                            }
                            else
                            {
                                yesToAll = confirm.YesToAll;
                            }
                        }
                    }

                    try
                    {
                        // Each file is written as directory plus its vault name. True is returned
                        // only after every Get call returns; an exception goes to HandleException
                        // and the method returns false.
                        foreach (VaultItem item in items)
                        {
                            VaultManagerForm.Instance.Interface.Get(item.Path, Path.Combine(directory, item.Name));
                        }

                        return true;
                    }
                    catch (Exception x)
                    {
                        Support.HandleException(x);
                    }
                }
            }

            return false;
        }

        private bool GetFile(VaultItem vaultItem)
        {
            return GetFile(vaultItem, false);
        }

        private bool CheckOutFile(VaultItem vaultItem)
        {
            return GetFile(vaultItem, true);
        }

        /// <summary>
        /// Single-file version. Unlike GetFiles it does not leave out locked items, and it offers a
        /// save-as dialog seeded with the vault name, so the user may pick a different local name.
        /// </summary>
        private bool GetFile(VaultItem vaultItem, bool checkOutMode)
        {
            if (!VaultManagerForm.HasPermission(SecurityPermission.ReadFile))
            {
                return false;
            }

            RepositoryClientSupport support = new RepositoryClientSupport();
            FileState currentState = support.GetCurrentState(vaultItem.Path);
            // Same permission rule as GetFiles: an unpublished file needs ReadWorkingFile.
            if (!Support.IsStatePublished(currentState) && !VaultManagerForm.HasPermission(SecurityPermission.ReadWorkingFile))
            {
                return false;
            }

            // DefaultExt takes the extension without its dot: "label.btw" gives "btw", a name
            // without an extension gives "".
            string defaultExtension = System.IO.Path.GetExtension(vaultItem.Name);
            if (!string.IsNullOrEmpty(defaultExtension))
            {
                if (defaultExtension.StartsWith("."))
                {
                    defaultExtension = defaultExtension.Remove(0, 1);
                }
            }
            _fileDialog.DefaultExt = defaultExtension;

            // FileNames is cleared and FileName set, so the dialog works on one file even after a
            // multi-file use.
            _fileDialog.Filter = string.Empty;
            _fileDialog.Multiselect = false;
            _fileDialog.OverwritePrompt = true;
            _fileDialog.CreatePrompt = false;
            _fileDialog.FileName = vaultItem.Name;
            _fileDialog.FileNames = null;
            _fileDialog.SelectOnlyDirectories = false;
            _fileDialog.CheckFileExists = false;
            _fileDialog.ShowBasicView = true;
            _fileDialog.ShowPreview = false;
            _fileDialog.ShowDetails = false;
            _fileDialog.FileView = FileDialog.ViewType.List;

            _fileDialog.LoadViewSettings("Librarian Files");
            _fileDialog.LoadPathSettings("Librarian Files");

            if (checkOutMode)
            {
                _fileDialog.Title = Properties.Resources.checkOutFileDialogTitle;
                _fileDialog.AcceptButtonText = Properties.Resources.checkOutButtonText;
            }
            else
            {
                _fileDialog.Title = Properties.Resources.getFiles;
                _fileDialog.AcceptButtonText = Properties.Resources.getButtonText;
            }


            try
            {
                // Exceptions thrown by the dialog or by the download are both handled here and
                // give false.
                DialogResult result = _fileDialog.Save(this);
                if (result == DialogResult.OK)
                {
                    _fileDialog.SaveViewSettings("Librarian Files");
                    _fileDialog.SavePathSettings("Librarian Files");

                    // The chosen path may differ from the vault name, and it is passed to Get
                    // unchanged.
                    string path = _fileDialog.FileName;

                    VaultManagerForm.Instance.Interface.Get(vaultItem.Path, path);

                    return true;
                }
            }
            catch (Exception x)
            {
                Support.HandleException(x);
            }

            return false;
        }

        /// <summary>
        /// More than one selected file takes the multi-file path. With nothing selected,
        /// UpdateMenuItems keeps this item disabled.
        /// </summary>
        private void fileMenu_GetFile_Click(object sender, EventArgs e)
        {
            if (CurrentSelection.Count > 1)
            {
                GetFiles();
            }
            else
            {
                GetFile(CurrentSelection[0]);
            }
        }

        /// <summary>
        /// A null value in the map means the path has gone away and its record is deleted; any
        /// other value updates or adds the record.
        /// </summary>
        private void UpdateFiles(Dictionary<string, VaultItem> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (string path in items.Keys)
            {
                VaultItem item;
                // The key comes from the map's own Keys, so this lookup finds the entry; only its
                // value can be null.
                items.TryGetValue(path, out item);

                if (item == null)
                {
                    _reportHelper.DeleteRecord(path);
                }
                else
                {
                    UpdateFile(item);
                }
            }
        }

        /// <summary>
        /// Requires ReadWorkingFile. The file or files are downloaded first, and locking follows
        /// only if the download returned true.
        /// </summary>
        private void fileMenu_CheckOut_Click(object sender, EventArgs e)
        {
            bool refresh = false;
            bool openDoubleClickFile = false;

            if (!VaultManagerForm.HasPermission(SecurityPermission.ReadWorkingFile))
            {
                return;
            }

            List<VaultItem> selected = CurrentSelection;
            // A multi-file check-out opens the folder dialog; a single file opens the save-as
            // dialog.
            if (selected.Count > 1)
            {
                refresh = CheckOutFiles(selected);
            }
            else
            {
                refresh = CheckOutFile(selected[0]);
                openDoubleClickFile = refresh;
            }

            // LockFiles receives the whole selection list, not just the files written to disk.
            if (refresh)
            {
                LockFiles(selected);
            }

            // The history pane is refreshed only after a successful single-file check-out.
            if (openDoubleClickFile)
            {
                VaultManagerForm.Instance.HistoryPane.RefreshView();
            }
        }

        private void fileMenu_Delete_Click(object sender, EventArgs e)
        {
            DeleteFile();
        }

        /// <summary>
        /// Does nothing in trial mode or without DeleteFile permission. It is also callable from
        /// outside the class.
        /// </summary>
        internal void DeleteFile()
        {
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            if (!VaultManagerForm.HasPermission(SecurityPermission.DeleteFile))
            {
                return;
            }

            VaultActions.Delete(CurrentSelection, new TaskCompletedEventHandler(FilePane_OperationCompleted));
        }

        private void fileMenu_Rename_Click(object sender, EventArgs e)
        {
            RenameFile();
        }

        /// <summary>
        /// Renaming is gated on DeleteFile permission and uses only the first selected row. A file
        /// reported as locked shows an error instead of starting the edit.
        /// </summary>
        internal void RenameFile()
        {
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            if (!VaultManagerForm.HasPermission(SecurityPermission.DeleteFile))
            {
                return;
            }

            if (fileReportControl.SelectedRows.Count == 0)
            {
                return;
            }

            // Index 0 is the name cell, matching ColumnIndex.Name.
            ReportRecordItem item = fileReportControl.SelectedRows[0].Record[0];
            VaultItem vItem = DataManager.GetVaultItem(item.Record.Tag as string);
            if (SupportApp.IsFileLocked(vItem))
            {
                string message = string.Format(Properties.Resources.fileLockedMessage, vItem.Name);
                Support.ShowMessage(message, MessageBoxIcon.Error);
                return;
            }

            // The name cell is editable only during this rename. ValueChanged and EditCanceled
            // both turn editing off again.
            item.Editable = true;
            item.Focusable = true;
            item.CreateEditOptions();
            item.EditOptions.SelectTextOnEdit = true;

            // Must be set before editing starts, because the ValueChanged handler reads the old
            // name from it.
            _renamedItem = vItem;

            fileReportControl.EditItem(fileReportControl.SelectedRows[0], _columnName);
            // Main-form updates stay suspended until the edit ends. Both end handlers resume them,
            // so every path out of an edit has to call SuppressUpdate(false).
            VaultManagerForm.Instance.SuppressUpdate(true);
        }

        /// <summary>
        /// Key code 46 goes to the delete handler and 113 to the rename handler. Both handlers
        /// ignore the null sender and args passed to them.
        /// </summary>
        private void fileReportControl_KeyDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_KeyDownEvent e)
        {
            if (e.keyCode == 46)
            {
                fileMenu_Delete_Click(null, null);
            }
            else if (e.keyCode == 113)
            {
                fileMenu_Rename_Click(null, null);
            }
        }

        /// <summary>
        /// Undoes what RenameFile set up: the cell is locked again, redrawn, and main-form updates
        /// resume.
        /// </summary>
        private void fileReportControl_EditCanceled(object sender, AxXtremeReportControl._DReportControlEvents_EditCanceledEvent e)
        {
            e.item.Editable = false;
            e.item.Focusable = false;
            _reportHelper.RedrawChanges();
            VaultManagerForm.Instance.SuppressUpdate(false);
        }

        /// <summary>
        /// Reacts only to edits in the name column, which are renames started by RenameFile.
        /// </summary>
        private void fileReportControl_ValueChanged(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangedEvent e)
        {
            if (e.column == _columnName)
            {
                try
                {
                    string fileName = e.item.Value as string;

                    string oldFileName = _renamedItem.Name;

                    // Comparison is case-sensitive, so "label.btw" to "Label.btw" counts as a
                    // rename, while an unchanged name does nothing on the server.
                    if (!fileName.Equals(oldFileName, StringComparison.InvariantCulture))
                    {
                        string comment = string.Format(Properties.Resources.defaultCommentRenameFile, oldFileName, fileName);
                        // Paths are built from the directory pane's selected directory, and the
                        // vault name from _renamedItem.
                        string currentDirectory = VaultManagerForm.Instance.DirectoryPane.SelectedDirectory;
                        string renamedPath = VaultDirectory.Combine(currentDirectory, fileName);
                        string currentPath = VaultDirectory.Combine(currentDirectory, oldFileName);

                        VaultManagerForm.Instance.Interface.Rename(currentPath, renamedPath, comment);
                        // The helper's record moves to the new key and the history pane follows
                        // the new path before the view refreshes.
                        _reportHelper.ReassignRecord(currentPath, renamedPath);
                        DataManager.SetHistoryPath(renamedPath);
                        VaultManagerForm.Instance.RefreshView(false);
                    }
                }
                catch (Exception x)
                {
                    Support.HandleException(x);
                    // On failure the cell goes back to the old name and the view refreshes.
                    e.item.Value = _renamedItem.Name;
                    VaultManagerForm.Instance.RefreshView(false);
                }

                // Reached after both success and failure, so the cell is locked again and updates
                // resume either way.
                e.item.Editable = false;
                e.item.Focusable = false;
                _reportHelper.RedrawChanges();
                VaultManagerForm.Instance.SuppressUpdate(false);
            }
        }

        /// <summary>
        /// The selection is captured before the check-in gate runs.
        /// </summary>
        private void fileMenu_CheckIn_Click(object sender, EventArgs e)
        {
            List<VaultItem> items = CurrentSelection;

            // Returns quietly when Actions reports that no check-in is possible.
            if (!Actions.CanPotentiallyCheckInFiles())
            {
                return;
            }

            _fileDialog.Title = Properties.Resources.checkInFiles;

            _fileDialog.Multiselect = false;
            _fileDialog.Filter = string.Empty;
            _fileDialog.AcceptButtonText = Properties.Resources.checkInButtonText;
            _fileDialog.DefaultExt = string.Empty;
            _fileDialog.ShowBasicView = true;
            _fileDialog.ShowPreview = false;
            _fileDialog.ShowDetails = false;
            _fileDialog.FileView = FileDialog.ViewType.List;

            _fileDialog.LoadViewSettings("Librarian Files");
            _fileDialog.LoadPathSettings("Librarian Files");

            // Several files: the user picks only a folder, and the dialog lists the names of the
            // locked files. One file: the user picks the file itself, which must exist.
            if (items.Count > 1)
            {
                _fileDialog.SelectOnlyDirectories = true;

                List<string> fileNames = new List<string>();
                foreach (VaultItem item in items)
                {
                    if (item.Locked)
                    {
                        fileNames.Add(item.Name);
                    }
                }
                _fileDialog.FileNames = fileNames.ToArray();
            }
            else
            {
                _fileDialog.SelectOnlyDirectories = false;
                _fileDialog.FileName = items[0].Name;
                _fileDialog.FileNames = null;
                // CheckFileExists is set only on the single-file path.
                _fileDialog.CheckFileExists = true;
            }

            // commit check in operation
            {
                // Open is used rather than Save, because check-in reads local files.
                if (_fileDialog.Open(this) == DialogResult.OK)
                {
                    _fileDialog.SaveViewSettings("Librarian Files");
                    _fileDialog.SavePathSettings("Librarian Files");

                    try
                    {
                        string directory = VaultManagerForm.Instance.DirectoryPane.SelectedDirectory;
                        string[] fileNames = null;

                        // A multi-file result is preferred over FileName, and with neither there
                        // is nothing to check in.
                        if (_fileDialog.FileNames != null)
                        {
                            fileNames = _fileDialog.FileNames;
                        }
                        else if (_fileDialog.FileName != null)
                        {
                            fileNames = new string[] { _fileDialog.FileName };
                        }
                        else
                        {
                            // Nothing was selected to check in... just get out.
                            return;
                        }

                        Dictionary<string, string> fileMap = new Dictionary<string, string>();

                        if (items.Count == 1)
                        {
                            // Only one file selected. Just add that.
                            if (!File.Exists(fileNames[0]))
                            {
                                Support.ShowMessage(Properties.Resources.selectedFilesDoNotExist, MessageBoxIcon.Asterisk);
                                return;
                            }
                            else
                            {
                                // The vault path maps to whatever file the user chose, even if its
                                // local name differs from the vault name.
                                fileMap[items[0].Path] = fileNames[0];

                            }
                        }
                        else if (items.Count == 0)
                        {
                            // no files selected. Grab all the possible files from the user's selection
                            Dictionary<string, object> vaultFiles = new Dictionary<string, object>();
                            // Builds a set of lower-cased vault paths for listed files that are
                            // not checked out; any chosen file matching one of them is skipped.
                            foreach (ReportRecord record in this.fileReportControl.Records)
                            {
                                VaultItem checkedOutItem = DataManager.GetVaultItem(record.Tag as string);
                                if (!SupportApp.IsFileCheckedOut(checkedOutItem))
                                {
                                    // Add this entry to the dictionary so we can skip it later: "/vaultPath/"
                                    vaultFiles[checkedOutItem.Path.ToLowerInvariant()] = null;
                                }
                            }

                            foreach (string filePath in fileNames)
                            {
                                if (File.Exists(filePath))
                                {
                                    // Example: with directory "/labels" and chosen file
                                    // "C:\work\A.btw", the key is "/labels/A.btw". It is left out
                                    // if "/labels/a.btw" is listed and not checked out, and kept
                                    // when no such file is listed.
                                    string vaultPath = directory + "/" + Path.GetFileName(filePath);
                                    if (!vaultFiles.ContainsKey(vaultPath.ToLowerInvariant()))
                                    {
                                        fileMap[vaultPath] = filePath;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Multiple selections were required. Run through the required checkin VaultItems, find matching local paths, and add that to the list
                            foreach (VaultItem item in items)
                            {
                                // Only locked items are matched to local files; unlocked items in
                                // the selection are ignored.
                                if (item.Locked)
                                {
                                    string vaultItemPath = item.Path;
                                    string vaultItemFileName = Path.GetFileName(vaultItemPath).ToLowerInvariant();

                                    foreach (string localPath in fileNames)
                                    {
                                        // The first chosen file whose name matches and which
                                        // exists wins. Example: vault "/labels/A.btw" matches
                                        // "D:\out\a.BTW".
                                        if ((Path.GetFileName(localPath).EqualInvariantCultureIgnoreCase(vaultItemFileName)) && File.Exists(localPath))
                                        {
                                            fileMap[vaultItemPath] = localPath;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (fileMap.Count == 0)
                        {
                            Support.ShowMessage(Properties.Resources.selectedFilesDoNotExist, MessageBoxIcon.Asterisk);
                        }

                        // The map goes from vault path to local path, and completion re-reads the
                        // affected records.
                        VaultActions.PutFiles(fileMap, new TaskCompletedEventHandler(FilePane_OperationCompleted));
                    }
                    catch (Exception x)
                    {
                        Support.HandleException(x);
                    }
                }
            }
        }

        private void fileMenu_Undelete_Click(object sender, EventArgs e)
        {
            List<VaultItem> selection = CurrentSelection;
            UndeleteFiles(selection);
        }

        /// <summary>
        /// A comment is added for one selected file only; the history pane is refreshed afterwards.
        /// </summary>
        private void fileMenu_AddComment_Click(object sender, EventArgs e)
        {
            List<VaultItem> selection = CurrentSelection;

            if (selection.Count == 1)
            {
                VaultItem item = selection[0];
                VaultActions.AddComment(item);
                VaultManagerForm.Instance.HistoryPane.RefreshView();
            }
        }

        /// <summary>
        /// Asks the main form to refresh file items. Nothing happens while the form instance is
        /// null.
        /// </summary>
        public void RefreshView()
        {
            VaultManagerForm main = VaultManagerForm.Instance;
            if (main != null)
            {
                main.RefreshView(ItemType.File);
            }
        }

        /// <summary>
        /// Undelete is gated on DeleteFile permission, the same one that gates delete and rename.
        /// </summary>
        private void UndeleteFiles(List<VaultItem> selection)
        {
            if (!VaultManagerForm.HasPermission(SecurityPermission.DeleteFile))
            {
                return;
            }

            VaultActions.Undelete(selection, new TaskCompletedEventHandler(FilePane_OperationCompleted));
        }

        /// <summary>
        /// Does nothing in trial mode or with an empty selection. The branch is chosen by potential
        /// permission: working copies, otherwise published files only, otherwise a denial message.
        /// </summary>
        private void OpenSelectedFile()
        {
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            List<VaultItem> selection = CurrentSelection;
            if (selection.Count == 0)
            {
                return;
            }

            // Potential permissions choose the branch; the actual HasPermission checks are made
            // later, item by item.
            bool ableToOpenCheckedOutFiles = VaultManagerForm.HasPotentialPermission(SecurityPermission.ReadWorkingFile);
            bool ableToOpenPublishedFiles = VaultManagerForm.HasPotentialPermission(SecurityPermission.ReadFile);

            List<string> filesToOpen = new List<string>();
            List<VaultItem> itemsToOpen = new List<VaultItem>();

            if (ableToOpenCheckedOutFiles)
            {
                // Permission answers cached for this call: -1 not asked yet, 1 allowed, 0 denied,
                // so each permission is asked at most once however many files are selected.
                int iGetLatestDialogResult = -1;
                int iOpenPublishedDialogResult = -1;

                foreach (VaultItem singleItem in selection)
                {
                    if (!singleItem.IsDeleted)
                    {
                        VaultItem itemToOpen = singleItem; //defaults to open the item the user selected

                        //finds out if the item is published by looking at the item, or by requesting it from the vault
                        bool isPublished;
                        // The published flag is taken from the item when it has one, otherwise
                        // fetched from the vault.
                        if (singleItem.ContainsKey(VaultItem.Property.Published))
                        {
                            isPublished = singleItem.IsPublished;
                        }
                        else
                        {
                            VaultItem downloadedItem = VaultManagerForm.Instance.Interface.Get(singleItem.Path, VaultItem.Property.Published);
                            isPublished = downloadedItem.IsPublished;
                        }

                        if (!isPublished)
                        {
                            try
                            {
                                // A preferences item with IsPublished set asks Get for the
                                // published revision, with the same property keys as the selected
                                // item.
                                VaultItem preferences = new VaultItem();
                                preferences.IsPublished = true;
                                VaultItem publishedItem = VaultManagerForm.Instance.Interface.Get(singleItem.Path, singleItem.Keys, preferences);

                                if (publishedItem != null && !publishedItem.IsDeleted) //this would happen if only one revision of the published file exists, and it is deleted
                                {
                                    // Example: working revision 5 with published revision 3 asks
                                    // the user which one to open; a published revision 5 or later
                                    // opens the selected item without asking.
                                    if (publishedItem.Revision >= singleItem.Revision)
                                    {
                                        //user selected the published item, or the working item is the same
                                        //itemToOpen already set with initializer, so no work needed.
                                    }
                                    else//user selected the working copy, while there's a published version
                                    {
                                        OpenRevisionForm dialog = new OpenRevisionForm();
                                        dialog.Message = string.Format(Properties.Resources.openRevisionMessage, singleItem.Path);

                                        if (dialog.ShowDialog() == DialogResult.OK)
                                        {
                                            switch (dialog.Result)
                                            {
                                                case OpenRevisionForm.OpenRevisionResult.OpenPublished:
                                                    if (iOpenPublishedDialogResult == -1)
                                                    {
                                                        // The answer is cached, so a second file choosing
                                                        // the published copy does not ask again.
                                                        iOpenPublishedDialogResult = (VaultManagerForm.HasPermission(SecurityPermission.ReadFile) ? 1 : 0);
                                                    }

                                                    if (iOpenPublishedDialogResult == 1)
                                                    {
                                                        itemToOpen = publishedItem;
                                                    }
                                                    else
                                                    {
                                                        //don't open file
                                                        continue;
                                                    }
                                                    break;

                                                case OpenRevisionForm.OpenRevisionResult.OpenLatestRevision:
                                                    if (iGetLatestDialogResult == -1)
                                                    {
                                                        iGetLatestDialogResult = (VaultManagerForm.HasPermission(SecurityPermission.ReadWorkingFile) ? 1 : 0);
                                                    }

                                                    if (iGetLatestDialogResult == 1)
                                                    {
                                                        //itemToOpen already set with initializer, so no work needed.
                                                    }
                                                    else
                                                    {
                                                        //No Permission to get working copy, don't open file
                                                        continue;
                                                    }
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            //don't open file - dialog canceled by user
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    //no published file, only a deleted file, use the working copy.
                                    if (iGetLatestDialogResult == -1)
                                    {
                                        iGetLatestDialogResult = (VaultManagerForm.HasPermission(SecurityPermission.ReadWorkingFile) ? 1 : 0);
                                    }

                                    if (iGetLatestDialogResult == 1)
                                    {
                                        //itemToOpen already set with initializer, so no work needed.
                                    }
                                    else
                                    {
                                        //don't open file
                                        continue;
                                    }
                                }
                            }
                            catch
                            {
                                //the published revision could not be retrieved, open the selected item.
                            }
                        }
                        else
                        {
                            //the selected item is published.
                            if (iOpenPublishedDialogResult == -1)
                            {
                                iOpenPublishedDialogResult = (VaultManagerForm.HasPermission(SecurityPermission.ReadFile) ? 1 : 0);
                            }

                            if (iOpenPublishedDialogResult == 1)
                            {
                                //itemToOpen already set with initializer, so no work needed.
                            }
                            else
                            {
                                //don't open file
                                continue;
                            }
                        }

                        //ready to open file if not cancelled already
                        if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(itemToOpen.Path), ".btw"))
                        {
                            // Example: "/labels/A.btw" at revision 4 becomes
                            // /AF="/labels/A.btw?4". All .btw files are collected and opened by
                            // one launch call at the end.
                            filesToOpen.Add(string.Format("/AF=\"{0}\"", string.Format("{0}?{1}", itemToOpen.Path, itemToOpen.Revision)));
                        }
                        else
                        {
                            itemsToOpen.Add(itemToOpen);
                        }
                    }
                }
            }
            else if (ableToOpenPublishedFiles)
            {
                // This branch needs the actual ReadFile permission, not just the potential one.
                if (VaultManagerForm.HasPermission(SecurityPermission.ReadFile))
                {
                    foreach (VaultItem item in selection)
                    {
                        try
                        {
                            VaultItem preferences = new VaultItem();
                            preferences.IsPublished = true;
                            // Published revisions are fetched for every item. Null or deleted
                            // results are skipped without a message.
                            VaultItem publishedItem = VaultManagerForm.Instance.Interface.Get(item.Path, item.Keys, preferences);

                            if (publishedItem != null && !publishedItem.IsDeleted)
                            {
                                if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(publishedItem.Path), ".btw"))
                                {
                                    filesToOpen.Add(string.Format("/AF=\"{0}\"", string.Format("{0}?{1}", publishedItem.Path, publishedItem.Revision)));
                                }
                                else
                                {
                                    itemsToOpen.Add(publishedItem);
                                }
                            }
                        }
                        catch (VaultException vx)
                        {
                            //the published file is probably deleted
                            if (vx.ExceptionCode == VaultException.Code.WorkingFileNotFound)
                            {
                                // Only the WorkingFileNotFound code shows the denial message;
                                // other vault exceptions are caught without one.
                                Support.ShowMessage(Properties.Resources.denyOpenFileMessage, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                }
            }
            else
            {
                //no permissions to open either working copies or publishes
                Support.ShowMessage(Properties.Resources.denyOpenFileMessage, MessageBoxIcon.Exclamation);
                return;
            }

            // .btw files go in one launch call; every other file opens afterwards through
            // OpenNonBartenderFiles.
            if (filesToOpen.Count > 0)
            {
                SeagullAppManager.LaunchBarTender(filesToOpen.ToArray());
            }

            if (itemsToOpen.Count > 0)
            {
                OpenNonBartenderFiles(itemsToOpen);
            }
        }

        /// <summary>
        /// Opens each item by extension. .btbat and .tl files go to their launchers with a quoted
        /// "path?revision" argument; any other file is written to a temporary file and opened with
        /// its default program.
        /// </summary>
        internal void OpenNonBartenderFiles(List<VaultItem> itemsToOpen)
        {
            foreach (VaultItem item in itemsToOpen)
            {
                // Example: "/jobs/run.btbat" at revision 2 gives "\"/jobs/run.btbat?2\"".
                string fileArgument = "\"{0}?{1}\"";

                if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".btbat"))
                {
                    SeagullAppManager.LaunchBatchMaker(string.Format(fileArgument, item.Path, item.Revision));
                }
                else if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".tl"))
                {
                    SeagullAppManager.LaunchCommander(string.Format(fileArgument, item.Path, item.Revision));
                }
                else
                {
                    // The temporary name is made from the vault path, and its folder is created
                    // when missing.
                    string tempFileName = Utility.CreateTempOpenFileName(item.Path);

                    try
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(tempFileName)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(tempFileName));
                        }

                        byte[] fileData = null;

                        // File contents already on the item are used; otherwise exactly that
                        // revision's data is fetched with "path?revision".
                        if (item.ContainsKey(VaultItem.Property.FileData))
                        {
                            fileData = item.FileData;
                        }
                        else
                        {
                            VaultItem requestedItem = VaultManagerForm.Instance.Interface.Get(item.Path + "?" + item.Revision, VaultItem.Property.FileData);
                            fileData = requestedItem.FileData;
                        }

                        File.WriteAllBytes(tempFileName, fileData);

                        // Any failure for one file is swallowed, so the remaining files are still
                        // tried.
                        Utility.OpenFile(tempFileName, string.Empty);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// With no workflow states defined, the user is offered the workflow setup instead, and no
        /// state change is attempted.
        /// </summary>
        private void fileMenu_ChangeState_Click(object sender, EventArgs e)
        {
            ReadOnlyCollection<FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();
            if (states.Count == 0)
            {
                // No states created. Offer to open the workflow setup.
                CustomMessageForm message = new CustomMessageForm();
                message.Message = Properties.Resources.noStatesDefined;
                message.MessageIcon = MessageBoxIcon.Exclamation;
                message.AcceptButtonText = Properties.Resources.openWorkflowSetup;

                if (message.ShowDialog() == DialogResult.OK)
                {
                    VaultManagerForm.Instance.ShowWorkflowSetup();
                }
                return;
            }

            List<VaultItem> selection = CurrentSelection;

            // Returns quietly when Actions reports that the selection cannot change state.
            if (!Actions.CanPotentiallyChangeState(selection))
            {
                return;
            }

            VaultActions.ChangeState(selection, new TaskCompletedEventHandler(FilePane_OperationCompleted));
        }

        private void fileMenu_Properties_Click(object sender, EventArgs e)
        {
            List<VaultItem> selection = CurrentSelection;

            if (selection.Count == 1)
            {
                // Shown modally, owned by the main form, and disposed when it closes.
                using (PropertyForm propertiesForm = new PropertyForm(selection[0]))
                {
                    propertiesForm.ShowDialog(VaultManagerForm.Instance);
                }
            }
        }

        /// <summary>
        /// Records the selection as the dragged object and FilesPane as its source.
        /// fileReportControl_OLEDragOver reads that source to refuse drops back onto this grid.
        /// </summary>
        private void fileReportControl_BeginDrag(object sender, AxXtremeReportControl._DReportControlEvents_BeginDragEvent e)
        {
            DragTracker.Object = null;

            List<VaultItem> selection = CurrentSelection;
            DragTracker.Source = DragTracker.SourceType.FilesPane;
            DragTracker.Object = selection;
        }

        private void fileReportControl_OLEDragDrop(object sender, AxXtremeReportControl._DReportControlEvents_OLEDragDropEvent e)
        {
            // Drops are handled only when DragTracker.Source equals 0, and only after Actions
            // allows adding files.
            if (DragTracker.Source == 0)
            {
                if (!Actions.CanPotentiallyAddFiles())
                {
                    return;
                }

                // We are only going to get file drops into the file list.
                List<VaultItem> dropped = new List<VaultItem>();

                // Get the directory.
                string directory = _currentDirectory;

                // Get the file names.
                string[] paths = new string[e.data.Files.Count];
                // The dropped-files collection is indexed from 1, so paths[i] reads Files[i + 1].
                // Example: two files give paths[0] = Files[1] and paths[1] = Files[2].
                for (int i = 0; i < e.data.Files.Count; i++)
                {
                    paths[i] = e.data.Files[i + 1] as string;
                }

                foreach (ReportRecord rec in fileReportControl.Records)
                {
                    foreach (string pathplus in paths)
                    {
                        string path = System.IO.Path.GetFileName(pathplus);
                        VaultItem item = DataManager.GetVaultItem(rec.Tag as string);

                        if (StringUtility.EqualInvariantCultureIgnoreCase(item.Name, path))
                        {
                            dropped.Add(item);
                        }
                    }
                }

                {
                    Dictionary<string, string> fileMap = new Dictionary<string, string>();

                    // Dropped local paths are mapped into the directory shown here,
                    // _currentDirectory, and then sent in one PutFiles call.
                    VaultActions.AddToFileMap(fileMap, directory, paths);

                    VaultActions.PutFiles(fileMap, new TaskCompletedEventHandler(FilePane_OperationCompleted));
                }
            }
        }

        private void fileMenu_Add_Click(object sender, EventArgs e)
        {
            VaultManagerForm.Instance.DirectoryPane.AddFiles();
        }

        /// <summary>
        /// Sets effect to 0, refusing the drop, in trial mode or when the drag started in this
        /// grid. Otherwise the effect is left as it is.
        /// </summary>
        private void fileReportControl_OLEDragOver(object sender, AxXtremeReportControl._DReportControlEvents_OLEDragOverEvent e)
        {
            if (VaultManagerForm.Instance.IsExpiredTrial) //disallows drag into Librarian when under limited mode
            {
                e.effect = 0;
            }
            else
            {
                if (DragTracker.Source == DragTracker.SourceType.FilesPane)
                {
                    //don't allow drag from file list onto file list
                    e.effect = 0;
                    return;
                }
            }
        }

        private void fileReportControl_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
        {
            OpenSelectedFile();
        }

        /// <summary>
        /// The context-menu Open and a row double-click share OpenSelectedFile.
        /// </summary>
        private void fileMenu_Open_Click(object sender, EventArgs e)
        {
            OpenSelectedFile();
        }

        /// <summary>
        /// Purges the selection; completion re-reads its records.
        /// </summary>
        private void fileMenu_Purge_Click(object sender, EventArgs e)
        {
            VaultActions.Purge(CurrentSelection, new TaskCompletedEventHandler(FilePane_OperationCompleted));
        }

        /// <summary>
        /// Shared completion for vault tasks. On an error the whole view refreshes. When args[0] is
        /// not a List&lt;VaultItem&gt;, only the files refresh. Otherwise each returned item is
        /// re-read from the vault and its record updated.
        /// </summary>
        private void FilePane_OperationCompleted(object sender, object[] args, Exception ex)
        {
            if (ex != null)
            {
                VaultManagerForm.Instance.RefreshView(false);
                return;
            }

            List<VaultItem> checkedInItems = args[0] as List<VaultItem>;
            if (checkedInItems == null)
            {
                RefreshView();
                return;
            }

            // Dictionary.Add throws if the returned list holds the same path twice.
            Dictionary<string, VaultItem> items = new Dictionary<string, VaultItem>();
            foreach (VaultItem item in checkedInItems)
            {
                string itemPath = item.Path;

                // A null from UpdateVaultItem makes UpdateFiles delete that record.
                items.Add(itemPath, DataManager.UpdateVaultItem(itemPath));
            }

            UpdateFiles(items);
            VaultManagerForm.Instance.HistoryPane.RefreshView();
        }


        /// <summary>
        /// Copy and Cut follow the selection: off for none, off for a single deleted file, and on
        /// for several files whatever their state. Paste follows CopyPasteTracker.CanPaste. Select
        /// All is hidden in the context menu.
        /// </summary>
        private void UpdateEditMenu(bool contextMenu)
        {
            List<VaultItem> selected = CurrentSelection;

            if (selected == null || selected.Count == 0)
            {
                editMenu_Copy.Enabled = false;
                editMenu_Cut.Enabled = false;
            }
            else if (selected.Count == 1)
            {
                ReportRecord record = _reportHelper.FindRecord(selected[0].Path);
                VaultItem selectedItem = DataManager.GetVaultItem(record.Tag as string);

                editMenu_Copy.Enabled = !selectedItem.IsDeleted;
                editMenu_Cut.Enabled = !selectedItem.IsDeleted;

            }
            else
            {
                editMenu_Copy.Enabled = true;
                editMenu_Cut.Enabled = true;
            }

            editMenu_Copy.Available = contextMenu ? editMenu_Copy.Enabled : true;
            editMenu_Cut.Available = contextMenu ? editMenu_Cut.Enabled : true;

            editMenu_Paste.Enabled = CopyPasteTracker.CanPaste;
            // In the context menu, Paste is hidden when there is nothing to paste; in the main
            // menu it stays visible.
            editMenu_Paste.Available = contextMenu && !CopyPasteTracker.CanPaste ?
                false : true;

            editMenu_SelectAll_Seperator.Available = contextMenu ? false : true;
            editMenu_SelectAll.Available = contextMenu ? false : true;

        }
        /// <summary>
        /// Dims the cut files at once and records a Move. Because IsCutFile sees the tracker list,
        /// later updates keep those icons dimmed until the list is cleared.
        /// </summary>
        internal void editMenu_Cut_Click(object sender, EventArgs e)
        {

            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            List<VaultItem> selected = CurrentSelection;
            foreach (VaultItem item in selected)
            {
                ReportRecord record = _reportHelper.FindRecord(item.Path);
                if (record != null)
                {
                    ReportRecordItem recordItem = record[ColumnIndex.Name];
                    recordItem.Icon = GetDimmedIconIndexForItem(item.Name);

                    // Redraws just this record, so the dimmed icon shows before any refresh.
                    fileReportControl.UpdateRecord(record, false);
                }
            }

            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.Move;
            CopyPasteTracker.Object = selected;
        }

        /// <summary>
        /// Records a Copy without changing any icon.
        /// </summary>
        internal void editMenu_Copy_Click(object sender, EventArgs e)
        {
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            List<VaultItem> selected = CurrentSelection;

            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.Copy;
            CopyPasteTracker.Object = selected;
        }

        /// <summary>
        /// Selects every row, which raises the usual selection handling.
        /// </summary>
        internal void editMenu_SelectAll_Click(object sender, EventArgs e)
        {
            foreach (ReportRow row in fileReportControl.Rows)
            {
                row.Selected = true;
            }
        }

        internal void editMenu_Paste_Click(object sender, EventArgs e)
        {
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            // The target is the directory pane's selected directory, not necessarily the one shown
            // here.
            List<VaultItem> selection = CopyPasteTracker.Object as List<VaultItem>;

            string selectedDirectory = VaultManagerForm.Instance.DirectoryPane.SelectedDirectory;
            PasteVaultItems(selection, selectedDirectory);
        }

        /// <summary>
        /// A Move needs DeleteFile permission and a Copy needs ReadWorkingFile. Without the
        /// permission, with an empty selection, or with any other operation, nothing happens.
        /// </summary>
        internal void PasteVaultItems(List<VaultItem> selection, string selectedDirectory)
        {
            if (selection != null && selection.Count > 0)
            {
                switch (CopyPasteTracker.Operation)
                {
                    case CopyPasteTracker.OperationType.Move:
                        if (VaultManagerForm.HasPermission(SecurityPermission.DeleteFile))
                        {
                            VaultActions.Move(selection, selectedDirectory, new TaskCompletedEventHandler(paste_OperationCompleted));
                        }
                        break;
                    case CopyPasteTracker.OperationType.Copy:
                        if (VaultManagerForm.HasPermission(SecurityPermission.ReadWorkingFile))
                        {
                            VaultActions.Copy(selection, selectedDirectory, new TaskCompletedEventHandler(paste_OperationCompleted));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the normal completion first, then clears the tracker, then updates the returned
        /// items again. With the tracker cleared, IsCutFile is false and the dimmed icons go back
        /// to normal.
        /// </summary>
        private void paste_OperationCompleted(object sender, object[] args, Exception ex)
        {
            FilePane_OperationCompleted(sender, args, ex);
            CopyPasteTracker.Object = null;
            CopyPasteTracker.Operation = CopyPasteTracker.OperationType.None;

            // Update the affected items in the current view.
            if (args[0] != null)
            {
                // Each returned item is updated or added in this grid, even if it now lives in
                // another directory.
                List<VaultItem> items = args[0] as List<VaultItem>;
                foreach (VaultItem item in items)
                {
                    UpdateFile(item);
                }
            }
        }

        /// <summary>
        /// Checks a proposed new name before it is stored; e.cancel = true rejects it. The checks
        /// run in order: blank, nothing before the extension, forbidden characters, then a changed
        /// extension.
        /// </summary>
        private void fileReportControl_ValueChanging(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangingEvent e)
        {
            // A name containing any of these characters is rejected.
            string[] invalidCharacters = new string[]{
                "\\",
                "/",
                "*",
                ":",
                "'",
                "?"};

            string newValue = e.newValue.ToString().Trim();

            if (string.IsNullOrEmpty(newValue))
            {
                MessageBox.Show(this, Properties.Resources.blankFileNameWarning, Seagull.Librarian.Core.Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.cancel = true;
                return;
            }

            // Example: ".btw" trims to ".btw", its name part is empty, and it is rejected.
            if (string.IsNullOrEmpty(System.IO.Path.GetFileNameWithoutExtension(newValue).Trim()))
            {
                MessageBox.Show(this, Properties.Resources.blankFileNameWarning, Seagull.Librarian.Core.Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.cancel = true;
                return;
            }

            foreach (string character in invalidCharacters)
            {
                if (newValue.Contains(character))
                {
                    MessageBox.Show(this, Properties.Resources.invalidCharacterWarning, Seagull.Librarian.Core.Identity.Product.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.cancel = true;
                    return;
                }
            }

            // The old value is the name the cell held before this edit.
            string oldValue = e.item.Value as string;


            string newExtension = System.IO.Path.GetExtension(newValue);
            string oldExtension = System.IO.Path.GetExtension(oldValue);

            // Compared without case, so "a.BTW" renamed to "b.btw" does not ask. A real change of
            // extension asks, and answering No cancels the edit.
            if (!newExtension.Equals(oldExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                if (MessageBox.Show(Properties.Resources.renameWarning, Seagull.Librarian.Core.Identity.Product.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    e.cancel = true;
                }
            }
        }

        /// <summary>
        /// Opens the revision log of each selected .btw file in turn, waiting for each launch to
        /// finish before the next one starts.
        /// </summary>
        private void fileMenu_EmbeddedRevisionLog_Click(object sender, EventArgs e)
        {
            if (VaultManagerForm.Instance.IsExpiredTrial)
            {
                return;
            }

            List<VaultItem> selection = CurrentSelection;
            if (selection.Count == 0)
            {
                return;
            }

            // Grab all *.btw files and open them.
            foreach (VaultItem singleItem in selection)
            {
                if (StringUtility.EqualInvariantCultureIgnoreCase(Path.GetExtension(singleItem.Path), ".btw"))
                {
                    try
                    {
                        // The message filter is on only while waiting for the launched program;
                        // finally pumps pending messages and then turns it off, even if the launch
                        // throws.
                        AppMessageFilter.Enabled = true;

                        string[] appLaunchSwitches = new string[] { "/ShowRevisionLog", "/F=\"" + singleItem.Path + "\"" };
                        SeagullAppManager.LaunchBarTenderAndWait(appLaunchSwitches);
                    }
                    finally
                    {
                        Application.DoEvents();
                        AppMessageFilter.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list of properties DataManager fetches for files. Path, name, type, deleted
        /// flag and lock state are requested every time; each other property only while its column
        /// is visible.
        /// </summary>
        private void UpdateRequestedProperties()
        {
            if (VaultManagerForm.Instance == null)
            {
                return;
            }

            // Each entry's value is null, so the item carries just the set of property keys.
            VaultItem requestItem = new VaultItem();

            requestItem[VaultItem.Property.Path] = null;
            requestItem[VaultItem.Property.Name] = null;
            requestItem[VaultItem.Property.ItemType] = null;
            requestItem[VaultItem.Property.DeletedFlag] = null;
            requestItem[VaultItem.Property.Locked] = null;

            if (_columnSize.Visible)
            {
                requestItem[VaultItem.Property.Size] = null;
            }
            if (_columnRevision.Visible)
            {
                requestItem[VaultItem.Property.Revision] = null;
            }
            if (_columnState.Visible)
            {
                requestItem[VaultItem.Property.State] = null;
            }
            if (_columnModified.Visible)
            {
                requestItem[VaultItem.Property.ModifiedTime] = null;
            }
            // The last-modified-by column needs the domain user name, domain and user name, plus
            // the lock state.
            if (_columnModifiedBy.Visible)
            {
                requestItem[VaultItem.Property.DomainUserName] = null;
                requestItem[VaultItem.Property.DomainName] = null;
                requestItem[VaultItem.Property.UserName] = null;
                requestItem[VaultItem.Property.Locked] = null;
            }
            if (_columnComputer.Visible)
            {
                requestItem[VaultItem.Property.Computer] = null;
            }
            if (_columnComment.Visible)
            {
                requestItem[VaultItem.Property.Comment] = null;
            }

            DataManager.SetRequestedProperties(ItemType.File, requestItem);
        }

        /// <summary>
        /// Showing, hiding, re-sorting or moving a column through the field chooser updates the
        /// requested properties. Only adding or showing a column also refreshes, because a newly
        /// visible column has no data yet.
        /// </summary>
        private void fileReportControl_ColumnOrderChangedEx(object sender, AxXtremeReportControl._DReportControlEvents_ColumnOrderChangedExEvent e)
        {
            XTPReportColumnOrderChangedReason colChangedReason =
                XTPReportColumnOrderChangedReason.xtpReportColumnAddedToFieldChooser
                | XTPReportColumnOrderChangedReason.xtpReportColumnRemovedFromFieldChooser
                | XTPReportColumnOrderChangedReason.xtpReportColumnChangeSortOrder
                | XTPReportColumnOrderChangedReason.xtpReportColumnShown
                | XTPReportColumnOrderChangedReason.xtpReportColumnHidden;
            // Any one of the five reasons is enough, since the reason is tested as a bit mask.
            if ((e.reason & colChangedReason) != 0)
            {
                UpdateRequestedProperties();
            }

            colChangedReason =
                XTPReportColumnOrderChangedReason.xtpReportColumnAddedToFieldChooser
                | XTPReportColumnOrderChangedReason.xtpReportColumnShown;
            // Hiding a column skips the refresh; its cells keep whatever they last held.
            if ((e.reason & colChangedReason) != 0)
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Disposes the component container, which owns fileMenu, before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menu items and the report control and wires their events. The order of
        /// fileMenu.Items set here is the order the constructor copies into _menuItems.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePane));
            this.fileMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fileMenu_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_GetFile = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_CheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_CheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_UndoCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_EmbeddedRevisionLog = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_ChangeState = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu_SelectAll_Seperator = new System.Windows.Forms.ToolStripSeparator();
            this.editMenu_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Undelete = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_Purge = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenu_AddComment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenu_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.fileReportControl = new AxXtremeReportControl.AxReportControl();
            this.fileMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileReportControl)).BeginInit();
            this.SuspendLayout();
            // 
            // fileMenu
            // 
            this.fileMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu_Open,
            this.fileMenu_GetFile,
            this.fileMenu_Add,
            this.fileMenu_CheckOut,
            this.fileMenu_CheckIn,
            this.toolStripSeparator1,
            this.fileMenu_UndoCheckOut,
            this.toolStripSeparator2,
            this.fileMenu_ChangeState,
            this.toolStripSeparator3,
            this.fileMenu_Fields,
            this.editMenu_Cut,
            this.editMenu_Copy,
            this.editMenu_Paste,
            this.editMenu_SelectAll_Seperator,
            this.editMenu_SelectAll,
            this.fileMenu_Delete,
            this.fileMenu_Rename,
            this.fileMenu_Undelete,
            this.fileMenu_Purge,
            this.fileMenu_AddComment,
            this.toolStripSeparator4,
            this.fileMenu_EmbeddedRevisionLog,
            this.fileMenu_Properties});
            this.fileMenu.Name = "fileMenu";
            resources.ApplyResources(this.fileMenu, "fileMenu");
            this.fileMenu.Opening += new System.ComponentModel.CancelEventHandler(this.fileMenu_Opening);
            // 
            // fileMenu_Open
            // 
            resources.ApplyResources(this.fileMenu_Open, "fileMenu_Open");
            this.fileMenu_Open.Name = "fileMenu_Open";
            this.fileMenu_Open.Click += new System.EventHandler(this.fileMenu_Open_Click);
            // 
            // fileMenu_GetFile
            // 
            this.fileMenu_GetFile.Name = "fileMenu_GetFile";
            resources.ApplyResources(this.fileMenu_GetFile, "fileMenu_GetFile");
            this.fileMenu_GetFile.Click += new System.EventHandler(this.fileMenu_GetFile_Click);
            // 
            // fileMenu_Add
            // 
            this.fileMenu_Add.Image = Properties.Resources.Plus;
            this.fileMenu_Add.Name = "fileMenu_Add";
            resources.ApplyResources(this.fileMenu_Add, "fileMenu_Add");
            this.fileMenu_Add.Click += new System.EventHandler(this.fileMenu_Add_Click);
            // 
            // fileMenu_CheckOut
            // 
            this.fileMenu_CheckOut.Image = Properties.Resources.CheckOut;
            this.fileMenu_CheckOut.Name = "fileMenu_CheckOut";
            resources.ApplyResources(this.fileMenu_CheckOut, "fileMenu_CheckOut");
            this.fileMenu_CheckOut.Click += new System.EventHandler(this.fileMenu_CheckOut_Click);
            // 
            // fileMenu_CheckIn
            // 
            this.fileMenu_CheckIn.Image = Properties.Resources.CheckIn;
            this.fileMenu_CheckIn.Name = "fileMenu_CheckIn";
            resources.ApplyResources(this.fileMenu_CheckIn, "fileMenu_CheckIn");
            this.fileMenu_CheckIn.Click += new System.EventHandler(this.fileMenu_CheckIn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // fileMenu_UndoCheckOut
            // 
            this.fileMenu_UndoCheckOut.Image = Properties.Resources.Cancel;
            resources.ApplyResources(this.fileMenu_UndoCheckOut, "fileMenu_UndoCheckOut");
            this.fileMenu_UndoCheckOut.Name = "fileMenu_UndoCheckOut";
            this.fileMenu_UndoCheckOut.Click += new System.EventHandler(this.fileMenu_UndoCheckOut_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // fileMenu_EmbeddedRevisionLog
            // 
            this.fileMenu_EmbeddedRevisionLog.Name = "fileMenu_EmbeddedRevisionLog";
            resources.ApplyResources(this.fileMenu_EmbeddedRevisionLog, "fileMenu_EmbeddedRevisionLog");
            this.fileMenu_EmbeddedRevisionLog.Click += new System.EventHandler(this.fileMenu_EmbeddedRevisionLog_Click);
            // 
            // fileMenu_ChangeState
            // 
            this.fileMenu_ChangeState.Image = Properties.Resources.ChangeState;
            this.fileMenu_ChangeState.Name = "fileMenu_ChangeState";
            resources.ApplyResources(this.fileMenu_ChangeState, "fileMenu_ChangeState");
            this.fileMenu_ChangeState.Click += new System.EventHandler(this.fileMenu_ChangeState_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // fileMenu_Fields
            // 
            this.fileMenu_Fields.Name = "fileMenu_Fields";
            resources.ApplyResources(this.fileMenu_Fields, "fileMenu_Fields");
            // 
            // editMenu_Cut
            // 
            this.editMenu_Cut.Image = Properties.Resources.Cut;
            this.editMenu_Cut.Name = "editMenu_Cut";
            resources.ApplyResources(this.editMenu_Cut, "editMenu_Cut");
            this.editMenu_Cut.Click += new System.EventHandler(this.editMenu_Cut_Click);
            // 
            // editMenu_Copy
            // 
            this.editMenu_Copy.Image = Properties.Resources.Copy;
            this.editMenu_Copy.Name = "editMenu_Copy";
            resources.ApplyResources(this.editMenu_Copy, "editMenu_Copy");
            this.editMenu_Copy.Click += new System.EventHandler(this.editMenu_Copy_Click);
            // 
            // editMenu_Paste
            // 
            this.editMenu_Paste.Image = Properties.Resources.Paste;
            this.editMenu_Paste.Name = "editMenu_Paste";
            resources.ApplyResources(this.editMenu_Paste, "editMenu_Paste");
            this.editMenu_Paste.Click += new System.EventHandler(this.editMenu_Paste_Click);
            // 
            // editMenu_SelectAll_Seperator
            // 
            this.editMenu_SelectAll_Seperator.Name = "editMenu_SelectAll_Seperator";
            resources.ApplyResources(this.editMenu_SelectAll_Seperator, "editMenu_SelectAll_Seperator");
            // 
            // editMenu_SelectAll
            // 
            this.editMenu_SelectAll.Name = "editMenu_SelectAll";
            resources.ApplyResources(this.editMenu_SelectAll, "editMenu_SelectAll");
            this.editMenu_SelectAll.Click += new System.EventHandler(this.editMenu_SelectAll_Click);
            // 
            // fileMenu_Delete
            // 
            this.fileMenu_Delete.Image = Properties.Resources.Delete;
            this.fileMenu_Delete.Name = "fileMenu_Delete";
            resources.ApplyResources(this.fileMenu_Delete, "fileMenu_Delete");
            this.fileMenu_Delete.Click += new System.EventHandler(this.fileMenu_Delete_Click);
            // 
            // fileMenu_Rename
            // 
            this.fileMenu_Rename.Image = Properties.Resources.Rename;
            this.fileMenu_Rename.Name = "fileMenu_Rename";
            resources.ApplyResources(this.fileMenu_Rename, "fileMenu_Rename");
            this.fileMenu_Rename.Click += new System.EventHandler(this.fileMenu_Rename_Click);
            // 
            // fileMenu_Undelete
            // 
            this.fileMenu_Undelete.Name = "fileMenu_Undelete";
            resources.ApplyResources(this.fileMenu_Undelete, "fileMenu_Undelete");
            this.fileMenu_Undelete.Click += new System.EventHandler(this.fileMenu_Undelete_Click);
            // 
            // fileMenu_Purge
            // 
            this.fileMenu_Purge.Name = "fileMenu_Purge";
            resources.ApplyResources(this.fileMenu_Purge, "fileMenu_Purge");
            this.fileMenu_Purge.Click += new System.EventHandler(this.fileMenu_Purge_Click);
            // 
            // fileMenu_AddComment
            // 
            this.fileMenu_AddComment.Name = "fileMenu_AddComment";
            resources.ApplyResources(this.fileMenu_AddComment, "fileMenu_AddComment");
            this.fileMenu_AddComment.Click += new System.EventHandler(this.fileMenu_AddComment_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // fileMenu_Properties
            // 
            this.fileMenu_Properties.Image = Properties.Resources.PropertiesImage;
            this.fileMenu_Properties.Name = "fileMenu_Properties";
            resources.ApplyResources(this.fileMenu_Properties, "fileMenu_Properties");
            this.fileMenu_Properties.Click += new System.EventHandler(this.fileMenu_Properties_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // fileReportControl
            // 
            resources.ApplyResources(this.fileReportControl, "fileReportControl");
            this.fileReportControl.Name = "fileReportControl";
            this.fileReportControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("fileReportControl.OcxState")));
            this.fileReportControl.EditCanceled += new AxXtremeReportControl._DReportControlEvents_EditCanceledEventHandler(this.fileReportControl_EditCanceled);
            this.fileReportControl.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.fileReportControl_RowDblClick);
            this.fileReportControl.OLEDragDrop += new AxXtremeReportControl._DReportControlEvents_OLEDragDropEventHandler(this.fileReportControl_OLEDragDrop);
            this.fileReportControl.SelectionChanged += new System.EventHandler(this.fileReportControl_SelectionChanged);
            this.fileReportControl.BeginDrag += new AxXtremeReportControl._DReportControlEvents_BeginDragEventHandler(this.fileReportControl_BeginDrag);
            this.fileReportControl.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.fileReportControl_KeyDownEvent);
            this.fileReportControl.OLEDragOver += new AxXtremeReportControl._DReportControlEvents_OLEDragOverEventHandler(this.fileReportControl_OLEDragOver);
            this.fileReportControl.ValueChanged += new AxXtremeReportControl._DReportControlEvents_ValueChangedEventHandler(this.fileReportControl_ValueChanged);
            this.fileReportControl.ValueChanging += new AxXtremeReportControl._DReportControlEvents_ValueChangingEventHandler(this.fileReportControl_ValueChanging);
            // 
            // FilePane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fileReportControl);
            this.Name = "FilePane";
            this.fileMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileReportControl)).EndInit();
            this.ResumeLayout(false);
        }
    }//class
}
