/*
 * Loads an XML batch script into the main window, lets the user edit each print command through
 * tab-page controls and two override grids, and writes the script back out. LoadScript moves every
 * print command into the format list, storing each one in its row's Tag. From then on the list
 * rows are the only holder of the print commands, until GetScriptText copies them into the first
 * command's Prints just long enough to serialize. LoadPrintProperties copies the current command
 * into the controls, SavePrintProperties copies the controls back, and UpdateUI then enables
 * actions from the list contents and selection. The lazy Current... properties create missing
 * sections on first read, so reading them changes the current command, and they need a current
 * command to exist.
 */
namespace BatchMaker {
    using Seagull.Framework.About;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.UI;
    using DevExpress.XtraEditors;
    using Seagull.Framework.Utility;
    using Seagull.BtSystem.Support;
    
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Base;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Seagull.Librarian;
    using Seagull.Librarian.LocationSetup;
    using Seagull.BarTender.Print;
    
    
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form, ILocalizable {
        
        #region Constructors and Destructor

        /// <summary>
        /// Builds the window in a fixed order. The splash screen is filled and shown before
        /// InitializeComponent, so it is visible while the rest of the constructor runs. Then come
        /// the designer controls, menus and saved layout, and last the grid data sources and event
        /// hooks.
        /// </summary>
        public MainForm() {
            // Set first, so Instance already returns this form while the constructor is still
            // running.
            _instance = this;

            System.Globalization.CultureInfo culture = GeneralPreferences.CurrentCulture;
            Seagull.Framework.About.Splash.Instance.Title = Properties.Resources.IdsApplicationName;
            Seagull.Framework.About.Splash.Instance.SubTitle = Properties.Resources.IdsAboutSubTitle;
            Seagull.Framework.About.Splash.Instance.Culture = culture;
            Seagull.Framework.About.Splash.Instance.CollectData();
            Seagull.Framework.About.Splash.Instance.Show();

            //
            // Required for Windows Form Designer support
            // 
            InitializeComponent();

            //
            // Put your own intializations below
            //            
            InitializeControls();

            // Removes the tab page at the last index after InitializeControls. Which page that is
            // depends on the designer's page order, so adding a page at the end changes what is
            // removed here.
            this.tabControl.TabPages.RemoveAt(tabControl.TabPages.Count - 1);


            InitializeMru();
            InitializeToolsMenu();
            InitializeHelpMenu();

            LoadLayout();

            barTenderBackgroundWorker.RunWorkerAsync();

            // Each grid gets its own view from CreateDataView and its own ListChanged handler, so
            // edits in the two grids are reported separately.
            AttachViewDataSource(this.subStringsGridControl, new ListChangedEventHandler(SubStrings_ListChanged));
            AttachViewDataSource(this.queryPromptsGridControl, new ListChangedEventHandler(QueryPrompts_ListChanged));
   
            GeneralPreferences.LanguageChanging += new DelegateCulture(this.Localize);
            GeneralPreferences.LanguageChanged += new DelegateCulture(this.GeneralPreferences_LanguageChanged);
            GeneralPreferences.BeforeLanguageChanging += new DelegateCulture(this.GeneralPreferences_BeforeLanguageChanging);
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);

            m_mouseFilter = new MouseEventsFilter(this);

            // Hides the view-source item and also clears its shortcut keys, so it is turned off
            // both as a menu entry and as a key combination.
            this.viewSourceToolStripMenuItem.Available = false;
            this.viewSourceToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.None;
        }

 
        #endregion

        /// <summary>
        /// Creates a fresh view and subscribes the listener before binding it to the grid. It then
        /// sets every column to custom ascending sort, so MainForm_CustomColumnSort decides the row
        /// order. This assumes the grid's main view is a GridView with at least as many columns as
        /// the table has (four); otherwise the cast or the column index throws.
        /// </summary>
        private void AttachViewDataSource(GridControl gridControl, ListChangedEventHandler listener)
        {
            DataView dataView = CreateDataView();

            dataView.ListChanged += listener;

            gridControl.DataSource = dataView;

            for (int i = 0; i < dataView.Table.Columns.Count; ++i)
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView).Columns[i].SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                ((DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView).Columns[i].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView).CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.MainForm_CustomColumnSort);
        }

        /// <summary>
        /// Orders two cells by comparing their text with NaturalStringComparer. When the event args
        /// or either value is null, Handled stays false and the grid falls back to its own ordering
        /// for that pair.
        /// </summary>
        private void MainForm_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            if (e != null && e.Value1 != null && e.Value2 != null)
            {
                NaturalStringComparer comparer = new NaturalStringComparer();
                e.Result = comparer.Compare(e.Value1.ToString(), e.Value2.ToString());
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Static access to the most recently constructed MainForm; it is null until a constructor
        /// has run.
        /// </summary>
        public static MainForm Instance {
            get { 
                return _instance;
            }
        }

        /// <summary>
        /// Created on first use and then reused; the three file dialog properties below ask it for
        /// their shortcut folder paths.
        /// </summary>
        private Seagull.Librarian.LocationSetup.DotNetLocationManager LocationManager {
            get
            {
                if (_locationManager == null)
                {
                    _locationManager = new Seagull.Librarian.LocationSetup.DotNetLocationManager();
                }
                return _locationManager;
            }
        }

        /// <summary>
        /// Built once on first access and reused after that. The filter, default extension and
        /// shortcut folder button are therefore set only on that first call, and a later change in
        /// what GetLocation returns is not picked up.
        /// </summary>
        private Seagull.Librarian.FileDialog OpenFileDialog {
            get {
                if (m_openFileDialog == null) {
                    m_openFileDialog = new Seagull.Librarian.FileDialog();
                    m_openFileDialog.DefaultExt = "btbat";
                    m_openFileDialog.Filter = Properties.Resources.IdsFilterBtBat;
                    m_openFileDialog.ShowVault = true;
                    string customDocName = Properties.Resources.IdsBatchFiles;
                    string path = LocationManager.GetLocation("BarTender", "BarTender Batch Files");
                    System.Drawing.Image thumbnail = Properties.Resources.BatchMakerDoc.ToBitmap();
                    m_openFileDialog.CustomDocShortcutButton = new ShortcutFolderButton(customDocName, path, thumbnail);
                }
                return m_openFileDialog;
            }
        }

        /// <summary>
        /// Same lazy construction as OpenFileDialog, but as a separate instance held in its own
        /// field.
        /// </summary>
        private Seagull.Librarian.FileDialog SaveFileDialog
        {
            get {
                if (m_saveFileDialog == null) {
                    m_saveFileDialog = new Seagull.Librarian.FileDialog();
                    m_saveFileDialog.DefaultExt = "btbat";
                    m_saveFileDialog.Filter = Properties.Resources.IdsFilterBtBat;
                    m_saveFileDialog.ShowVault = true;
                    string customDocName = Properties.Resources.IdsBatchFiles;
                    string path = LocationManager.GetLocation("BarTender", "BarTender Batch Files");
                    System.Drawing.Image thumbnail = Properties.Resources.BatchMakerDoc.ToBitmap();
                    m_saveFileDialog.CustomDocShortcutButton = new ShortcutFolderButton(customDocName, path, thumbnail);
                }
                return m_saveFileDialog;
            }
        }

        /// <summary>
        /// Lazy dialog for picking label format files, with "btw" as the default extension instead
        /// of batch scripts. Its shortcut button points at the label formats location.
        /// </summary>
        private Seagull.Librarian.FileDialog OpenBtFileDialog
        {
            get {
                if (m_openBtFileDialog == null) {
                    m_openBtFileDialog = new Seagull.Librarian.FileDialog();
                    m_openBtFileDialog.DefaultExt = "btw";
                    m_openBtFileDialog.Filter = Properties.Resources.IdsFilterBtw;
                    m_openBtFileDialog.ShowVault = true;
                    string customDocName = Properties.Resources.IdsLabelFormats;
                    string path = LocationManager.GetLocation("BarTender", "Label Formats");
                    System.Drawing.Image thumbnail = Properties.Resources.FormatDoc.ToBitmap();
                    m_openBtFileDialog.CustomDocShortcutButton = new ShortcutFolderButton(customDocName, path, thumbnail);
                }
                return m_openBtFileDialog;
            }
        }
        
        public string FileToOpen {
            get {
                return m_fileToOpen;
            }
            set {
                m_fileToOpen = value;
            }
        }

        public XmlScript Script {
            get {
                return m_xmlScript;
            }
            set {
                m_xmlScript = value;
            }
        }

        /// <summary>
        /// Guarantees that Commands[0] can be indexed. When the script has no commands, a
        /// one-element array holding a new empty command is installed on Script. Reading this
        /// property can therefore change Script, and it throws if Script is null.
        /// </summary>
        private XmlScriptCommand[] Commands {
            get {
                if (Script.Commands == null) {
                    Script.Commands = new XmlScriptCommand[1];
                    Script.Commands[0] = new XmlScriptCommand();
                }
                return Script.Commands;
            }
        }

        /// <summary>
        /// Reading this creates an empty Format on the current print command when one is missing
        /// and stores it there, so even a read leaves the section in place. It needs a current
        /// command: when CurrentCommandItem is null, CurrentPrintCommand is null and this getter
        /// throws NullReferenceException. The same holds for the three properties that follow.
        /// </summary>
        private FormatType CurrentFormat{
            get {
                if (CurrentPrintCommand.Format == null) {
                    CurrentPrintCommand.Format = new FormatType();
                }
                return CurrentPrintCommand.Format;
            }
        }

        /// <summary>
        /// Created on first read like CurrentFormat. SavePrintProperties and LoadPrintProperties go
        /// through it for the printer, tray, copy counts, prompting and record range.
        /// </summary>
        private PrintSetupFullType CurrentPrintSetup {
            get {
                if (CurrentPrintCommand.PrintSetup == null) {
                    CurrentPrintCommand.PrintSetup = new PrintSetupFullType();
                }
                return CurrentPrintCommand.PrintSetup;
            }
        }

        /// <summary>
        /// SavePrintProperties clears this list and refills it from the substring grid;
        /// LoadPrintProperties copies it into that grid.
        /// </summary>
        private List<NamedSubStringType> CurrentNamedSubStrings {
            get {
                if (CurrentPrintCommand.NamedSubStrings == null) {
                    CurrentPrintCommand.NamedSubStrings = new List<NamedSubStringType>();
                }
                return CurrentPrintCommand.NamedSubStrings;
            }
        }

        private List<QueryPromptType> CurrentQueryPrompts {
            get {
                if (CurrentPrintCommand.QueryPrompts == null) {
                    CurrentPrintCommand.QueryPrompts = new List<QueryPromptType>();
                }
                return CurrentPrintCommand.QueryPrompts;
            }
        }

        private CommandItem CurrentCommandItem {
            get {
                return m_currentCommandItem;
            }
            set {
                m_currentCommandItem = value;
            }
        }


        /// <summary>
        /// Null when no command item is current. Callers check this before touching the lazy
        /// Current... properties.
        /// </summary>
        private XmlScriptCommandPrint CurrentPrintCommand{
            get {
                if (CurrentCommandItem != null) {
                    return CurrentCommandItem.PrintCommand;
                }
                return null;
            }
        }

        
        /// <summary>
        /// True while LoadPrintProperties is assigning values to the controls. It is lowered again
        /// just before that method calls UpdateUI.
        /// </summary>
        private bool LoadingProperties {
            get {
                return m_loadingProperties;
            }
            set {
                m_loadingProperties = value;
            }
        }

        /// <summary>
        /// Set by AddLabelFormat and cleared by NewScript. SaveAndContinue reads it to decide
        /// whether to ask about saving.
        /// </summary>
        private bool Modified {
            get {
                return m_modified;
            }
            set {
                m_modified = value;
            }
        }
    
        /// <summary>
        /// Returns a command only when exactly one row is selected; with no row or several rows
        /// selected it returns null.
        /// </summary>
        private CommandItem SelectedCommandItem {
            get {
                ListView.SelectedListViewItemCollection o = this.formatsList.SelectedItems;
                if (o.Count == 1) {
                    return (CommandItem)o[0].Tag;
                }
                return null;
            }
    
        }

        /// <summary>
        /// Tray text shown, with its check box cleared, when the current command stores no paper
        /// tray.
        /// </summary>
        private string DefaultPaperSource {
            get {
                return m_defaultPaperSource;
            }
            set {
                m_defaultPaperSource = value;
            }
        }
    
        /// <summary>
        /// Printer name shown, with its check box cleared, when the current command stores no
        /// printer.
        /// </summary>
        private string DefaultPrinter {
            get {
                return m_defaultPrinter;
            }
            set {
                m_defaultPrinter = value;
            }
        }
    
        private bool ModifyingPrinter {
            get {
                return m_modifyingPrinter;
            }
            set {
                m_modifyingPrinter = value;
            }
        }
    
        private bool ModifyingGridCell {
            get {
                return m_modifyingGridCell;
            }
            set {
                m_modifyingGridCell = value;
            }
        }


      

        

        /// <summary>
        /// Reads a parsed script into the editor. Every command drops its non-print sections, each
        /// print becomes a list row, and then the command's Prints is set to null. The list is
        /// appended to, not cleared; NewScript calls Clear before loading. Returns false when the
        /// script reported unsupported elements, and true otherwise.
        /// </summary>
        private bool LoadScript(XmlScript script) {
            try {
                // Raised for the whole load and lowered in the finally block, so it is reset even
                // when loading throws.
                m_loadingScript = true;
                Script = script;
                if (Script.Commands != null && Script.Commands.Length > 0) {
                    // The repeat count control shows only the first command's RepeatCount.
                    this.repeatCountUpDownEx.Value = Script.Commands[0].RepeatCount;
                    // Prints from every command go into the one list, and GetScriptText later
                    // writes all of them back under Commands[0].
                    foreach (XmlScriptCommand command in Script.Commands) {
                        command.FormatSetup = null;
                        command.ExportLabelToImage = null;
                        command.DataServices = null;
                        command.ExportPageToImage = null;
                        command.ExportPrintPreviewToImage = null;
                        command.Reprints = null;
                        if (command.Prints != null) {
                            foreach (XmlScriptCommandPrint print in command.Prints) {
                                string fileName = string.Empty;
                                // A format whose value has no file-name part (null, empty, or
                                // ending in a directory separator) is listed with an empty file
                                // name; the print command itself is kept as it is.
                                if (print.Format != null && !string.IsNullOrEmpty(System.IO.Path.GetFileName(print.Format.Value))) {
                                    fileName = print.Format.Value;
                                }
                                this.formatsList.Items.Add(this.CreateListViewItem(fileName, print));
                                
                            }
                            command.Prints = null;

                        }
                    }
                }
            }
            catch {
                // On any failure the editor is reset through NewScript, and the bare throw then
                // passes the original exception on unchanged.
                NewScript();
                throw;
            }
            finally {
                m_loadingScript = false;
            }
            // A script with unsupported elements still has all its prints listed; the false result
            // only informs the caller.
            return !script.HasUnsupportedElements;
        }

        /// <summary>
        /// Wraps a print command in a CommandItem and keeps it in the row's Tag.
        /// SelectedCommandItem, GetScriptText and the other members read the command back from
        /// there. Only the displayed text, item.ToString(), is cut to its first 0x103 characters;
        /// the CommandItem itself is not changed.
        /// </summary>
        private ListViewItem CreateListViewItem(string fileName, XmlScriptCommandPrint printCommand) {
            
            CommandItem item = new CommandItem(fileName, printCommand);
            string label = item.ToString();
            if (label.Length > 0x103)
            {
                label = label.Substring(0, 0x103);
            }
            ListViewItem list = new ListViewItem(label);
            list.Tag = item;
            return list;
        }


        /// <summary>
        /// Copies the tab-page controls back into the current print command, and does nothing when
        /// no command is current. Each optional setting follows one rule: a checked box writes the
        /// control's value, and an unchecked box writes null or clears the matching Specified flag.
        /// </summary>
        private void SavePrintProperties(bool validateControls) {
            if (this.CurrentPrintCommand != null) {
                if (validateControls) {
                    // Moving focus to the list makes the control that held focus lose it. That
                    // runs its validation and commits a value still being typed before the values
                    // are read below.
                    this.formatsList.Focus();
                }
                this.CurrentFormat.SaveAtEndOfJob = this.saveAfterPrintingCheck.Checked;
                this.CurrentFormat.SaveAtEndOfJobSpecified = true;
                this.CurrentFormat.Value = this.btFormatNameText.Text;
                if (this.specifyPrinterCheck.Checked) {
                    this.CurrentPrintSetup.Printer = this.specifyPrinterComboBox.Text;
                }
                else {
                    this.CurrentPrintSetup.Printer = null;
                }
                if (this.specifyPaperTrayCheck.Checked) {
                    this.CurrentPrintSetup.PaperTray = this.specifyPaperTrayComboBox.Text;
                }
                else {
                    this.CurrentPrintSetup.PaperTray = null;
                }
                if (this.identicalCopiesCheck.Checked) {
                    // Stored as text: a numeric value of 5 becomes "5", and LoadPrintProperties
                    // parses it back with int.Parse.
                    this.CurrentPrintSetup.IdenticalCopiesOfLabel = this.identicalCopiesNumeric.Value.ToString();
                }
                else {
                    this.CurrentPrintSetup.IdenticalCopiesOfLabel = null;
                }
                if (this.serializedCopiesCheck.Checked) {
                    this.CurrentPrintSetup.NumberSerializedLabels = this.serializedCopiesNumeric.Value.ToString();
                }
                else {
                    this.CurrentPrintSetup.NumberSerializedLabels = null;
                }
                // EnablePrompting always takes the combo box value, while whether it counts as
                // specified follows the check box. The combo box needs a selected item; a null
                // SelectedItem makes this line throw.
                this.CurrentPrintSetup.EnablePrompting = ((ComboBoxItem<bool>)this.promptingComboBox.SelectedItem).ItemValue;
                this.CurrentPrintSetup.EnablePromptingSpecified = this.enablePromptingCheck.Checked;
                // Unchecking the range clears RecordRange and UseDatabaseSpecified but leaves the
                // UseDatabase value alone. The query-prompt step at the end of this method can set
                // both again.
                if (this.specifyRecordRangeCheck.Checked) {
                    this.CurrentPrintSetup.UseDatabase = true;
                    this.CurrentPrintSetup.UseDatabaseSpecified = true;
                    this.CurrentPrintSetup.RecordRange = this.specifyRecordRangeText.Text;
                }
                else {
                    this.CurrentPrintSetup.UseDatabaseSpecified = false;
                    this.CurrentPrintSetup.RecordRange = null;
                }
                // For an existing media-handling section, the optional Specified flags and the
                // data item name are cleared first. Only the fields that apply to the newly chosen
                // action and occurrence then end up marked. Example: switching from
                // after-data-change to after-number-of-labels leaves DataItemTypeSpecified and
                // IgnoreCaseSpecified false and sets NumberLabelsSpecified true.
                if (this.mediaHandlingCheckBox.Checked) {
                    if (this.CurrentPrintCommand.MediaHandling == null) {
                        this.CurrentPrintCommand.MediaHandling = new MediaHandlingType();
                    }
                    else {
                        this.CurrentPrintCommand.MediaHandling.OccurrenceSpecified = false;
                        this.CurrentPrintCommand.MediaHandling.DataItemTypeSpecified = false;
                        this.CurrentPrintCommand.MediaHandling.DataItemName = null;
                        this.CurrentPrintCommand.MediaHandling.NumberLabelsSpecified = false;
                        this.CurrentPrintCommand.MediaHandling.IgnoreCaseSpecified = false;
                    }
                    this.CurrentPrintCommand.MediaHandling.Action = ((ComboBoxItem<MediaHandlingAction>)this.actionComboBox.SelectedItem).ItemValue;
                    this.CurrentPrintCommand.MediaHandling.ActionSpecified = true;
                    // With the driver-settings action no occurrence is stored; only the other
                    // actions carry an occurrence and its detail fields.
                    if (this.CurrentPrintCommand.MediaHandling.Action != MediaHandlingAction.btMHDriverSettings) {
                        this.CurrentPrintCommand.MediaHandling.Occurrence = ((ComboBoxItem<MediaHandlingOccurrence>)this.occurrenceComboBox.SelectedItem).ItemValue;
                        this.CurrentPrintCommand.MediaHandling.OccurrenceSpecified = true;
                        if (this.CurrentPrintCommand.MediaHandling.Occurrence == MediaHandlingOccurrence.btMHAfterDataChange) {
                            this.CurrentPrintCommand.MediaHandling.DataItemType = ((ComboBoxItem<MediaHandlingDataItemType>)this.dataItemTypeComboBox.SelectedItem).ItemValue;
                            this.CurrentPrintCommand.MediaHandling.DataItemTypeSpecified = true;
                            this.CurrentPrintCommand.MediaHandling.DataItemName = dataItemComboBox.Text;
                            this.CurrentPrintCommand.MediaHandling.IgnoreCase = this.ignoreCaseCheckBox.Checked;
                            this.CurrentPrintCommand.MediaHandling.IgnoreCaseSpecified = true;
                        }
                        else if (this.CurrentPrintCommand.MediaHandling.Occurrence == MediaHandlingOccurrence.btMHAfterNumberOfLabels) {
                            this.CurrentPrintCommand.MediaHandling.NumberLabels = (int)this.numberOfLabelsNumericUpDown.Value;
                            this.CurrentPrintCommand.MediaHandling.NumberLabelsSpecified = true;
                        }
                    }
                }
                else {
                    this.CurrentPrintCommand.MediaHandling = null;
                }
                // CloseEditor and UpdateCurrentRow push a cell edit that is still in progress into
                // the DataTable before its rows are read; without them the last typed value would
                // be missed.
                this.subStringsGridView.CloseEditor();
                this.subStringsGridView.UpdateCurrentRow();
                // Rebuilt from scratch: only rows whose Override column is true are kept, in table
                // row order. Rows A (override true) and B (false) leave a list holding only A. The
                // NamedSubStringType constructor takes name, value, default value, which is a
                // different order from the table's columns.
                this.CurrentNamedSubStrings.Clear();
                DataView dataView = (DataView)this.subStringsGridControl.DataSource;
                if (dataView != null) {
                    foreach (DataRow row in dataView.Table.Rows) {
                        if ((bool)row[MainForm.OverrideColumn]) {
                            this.CurrentNamedSubStrings.Add(new NamedSubStringType(row[MainForm.NameColumn].ToString(), row[MainForm.ValueColumn].ToString(), row[MainForm.DefaultValueColumn].ToString()));
                            continue;
                        }
                    }
                }
                this.queryPromptsGridView.CloseEditor();
                this.queryPromptsGridView.UpdateCurrentRow();
                this.CurrentQueryPrompts.Clear();
                dataView = (DataView)this.queryPromptsGridControl.DataSource;
                if (dataView != null) {
                    foreach (DataRow row in dataView.Table.Rows) {
                        if ((bool)row[MainForm.OverrideColumn]) {
                            this.CurrentQueryPrompts.Add(new QueryPromptType(row[MainForm.NameColumn].ToString(), row[MainForm.ValueColumn].ToString(), row[MainForm.DefaultValueColumn].ToString()));
                        }
                    }
                    // Any row in the query-prompt table, whether overridden or not, turns
                    // UseDatabase on and marks it specified, even when the record-range box was
                    // unchecked above.
                    if (dataView.Table.Rows.Count > 0) {
                        this.CurrentPrintSetup.UseDatabase = true;
                        this.CurrentPrintSetup.UseDatabaseSpecified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Does the reverse of SavePrintProperties. It fills the controls from the current command,
        /// using defaults where a setting is absent, then fills both grids and then the preview.
        /// Layout is suspended on both containers for the whole fill and resumed in reverse order
        /// at the end.
        /// </summary>
        private void LoadPrintProperties() {
            this.overridesTableLayoutPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.LoadingProperties = true;
            if (this.CurrentPrintCommand != null) {
                if (this.CurrentFormat.SaveAtEndOfJobSpecified) {
                    this.saveAfterPrintingCheck.Checked = this.CurrentFormat.SaveAtEndOfJob;
                }
                else {
                    this.saveAfterPrintingCheck.Checked = false;
                }
                this.btFormatNameText.Text = this.CurrentFormat.Value;
                if (this.CurrentPrintSetup.Printer != null) {
                    this.specifyPrinterCheck.Checked = true;
                    this.specifyPrinterComboBox.Text = this.CurrentPrintSetup.Printer;
                }
                else {
                    this.specifyPrinterCheck.Checked = false;
                    // With no stored printer, the box shows DefaultPrinter with its check cleared.
                    // SavePrintProperties will then write null again unless the user checks the
                    // box.
                    this.specifyPrinterComboBox.Text = this.DefaultPrinter;
                }
                // Runs after the printer text is set and before the tray text is assigned below.
                this.PopulatePaperTrayComboBox();
                if (this.CurrentPrintSetup.PaperTray != null) {
                    this.specifyPaperTrayCheck.Checked = true;
                    this.specifyPaperTrayComboBox.Text = this.CurrentPrintSetup.PaperTray;
                }
                else {
                    this.specifyPaperTrayCheck.Checked = false;
                    this.specifyPaperTrayComboBox.Text = this.DefaultPaperSource;
                }
                if (this.CurrentPrintSetup.IdenticalCopiesOfLabel != null) {
                    this.identicalCopiesCheck.Checked = true;
                    // A stored count that int.Parse rejects (such as an empty string) leaves the
                    // box checked but at its Minimum. So does a number outside the control's
                    // range, because the Value setter then throws.
                    try {
                        this.identicalCopiesNumeric.Value = int.Parse(this.CurrentPrintSetup.IdenticalCopiesOfLabel);
                    }
                    catch {
                        this.identicalCopiesNumeric.Value = this.identicalCopiesNumeric.Minimum;
                    }
                }
                else {
                    this.identicalCopiesNumeric.Value = this.identicalCopiesNumeric.Minimum;
                    this.identicalCopiesCheck.Checked = false;
                }
                if (this.CurrentPrintSetup.NumberSerializedLabels != null) {
                    this.serializedCopiesCheck.Checked = true;
                    try {
                        this.serializedCopiesNumeric.Value = int.Parse(this.CurrentPrintSetup.NumberSerializedLabels);
                    }
                    catch {
                        this.serializedCopiesNumeric.Value = this.serializedCopiesNumeric.Minimum;
                    }
                }
                else {
                    this.serializedCopiesNumeric.Value = this.serializedCopiesNumeric.Minimum;
                    this.serializedCopiesCheck.Checked = false;
                }
                // Without a stored prompting setting, the combo box shows true and the check box
                // is cleared.
                if (this.CurrentPrintSetup.EnablePromptingSpecified) {
                    this.enablePromptingCheck.Checked = true;
                    this.SelectComboBoxItem<bool>(this.promptingComboBox, this.CurrentPrintSetup.EnablePrompting);
                }
                else {
                    this.SelectComboBoxItem<bool>(this.promptingComboBox, true);
                    this.enablePromptingCheck.Checked = false;
                }
                if (this.CurrentPrintSetup.RecordRange != null) {
                    this.specifyRecordRangeCheck.Checked = true;
                    this.specifyRecordRangeText.Text = this.CurrentPrintSetup.RecordRange;
                }
                else {
                    this.specifyRecordRangeText.Text = Properties.Resources.IdsDefaultRecordRange;
                    this.specifyRecordRangeCheck.Checked = false;
                }
                // Every media-handling field is loaded whether or not it was marked specified. The
                // data item list is populated after the data item type is selected and before its
                // text is set.
                if (this.CurrentPrintCommand.MediaHandling != null) {
                    this.mediaHandlingCheckBox.Checked = true;
                    this.SelectComboBoxItem<MediaHandlingAction>(this.actionComboBox, this.CurrentPrintCommand.MediaHandling.Action);
                    this.SelectComboBoxItem<MediaHandlingOccurrence>(this.occurrenceComboBox, this.CurrentPrintCommand.MediaHandling.Occurrence);
                    this.SelectComboBoxItem<MediaHandlingDataItemType>(this.dataItemTypeComboBox, this.CurrentPrintCommand.MediaHandling.DataItemType);
                    this.PopulateDataItemComboBox();
                    this.dataItemComboBox.Text = this.CurrentPrintCommand.MediaHandling.DataItemName;
                    this.numberOfLabelsNumericUpDown.Value = this.CurrentPrintCommand.MediaHandling.NumberLabels;
                    this.ignoreCaseCheckBox.Checked = this.CurrentPrintCommand.MediaHandling.IgnoreCase;
                }
                else {
                    this.SelectComboBoxItem<MediaHandlingAction>(this.actionComboBox, MediaHandlingAction.btMHDriverSettings);
                    this.SelectComboBoxItem<MediaHandlingOccurrence>(this.occurrenceComboBox, MediaHandlingOccurrence.btMHAtEndOfPrintJob);
                    this.SelectComboBoxItem<MediaHandlingDataItemType>(this.dataItemTypeComboBox, MediaHandlingDataItemType.btMHDatabaseField);
                    this.PopulateDataItemComboBox();
                    this.dataItemComboBox.Text = string.Empty;
                    this.numberOfLabelsNumericUpDown.Value = 1;
                    this.mediaHandlingCheckBox.Checked = false;
                }
                // Rows are added by position in the table's column order: name, default value,
                // override, value. Override is always true because SavePrintProperties keeps only
                // overridden rows. A repeated name throws here, because Name is the table's
                // primary key.
                DataView dataView = (DataView)this.subStringsGridControl.DataSource;
                if (dataView != null) {
                    dataView.Table.Rows.Clear();
                    foreach (NamedSubStringType namedSubStringType in this.CurrentNamedSubStrings) {
                        dataView.Table.Rows.Add(new object[] {
                            namedSubStringType.Name,
                            namedSubStringType.DefaultValue,
                            true,
                            namedSubStringType.Value});
                        
                    }
                }
                dataView = (DataView)this.queryPromptsGridControl.DataSource;
                if (dataView != null) {
                    dataView.Table.Rows.Clear();
                    foreach (QueryPromptType queryPromptType in this.CurrentQueryPrompts) {
                        dataView.Table.Rows.Add(new object[] {
                            queryPromptType.Name,
                            queryPromptType.DefaultReply,
                            true,
                            queryPromptType.Value});
                        
                    }
                }
            }
            // A cached thumbnail is shown directly. Otherwise a new one is generated without
            // saving the controls first, since they were just loaded from the command.
            if (this.CurrentCommandItem != null && this.CurrentCommandItem.Thumbnail != null) {
                this.previewControl.SetImage(this.CurrentCommandItem.Thumbnail);
            }
            else {
                this.UpdatePreview(this.CurrentCommandItem, false, false);
            }
            this.LoadingProperties = false;
            this.UpdateUI();
            this.tabControl.ResumeLayout();
            this.overridesTableLayoutPanel.ResumeLayout();
        }


        private bool IsCurrentFormatExist()
        {
            return !string.IsNullOrEmpty(this.btFormatNameText.Text) && System.IO.File.Exists(this.btFormatNameText.Text);
        }

        /// <summary>
        /// Recomputes control state from two facts: whether the list has rows and whether a print
        /// command is current. With no current command, the property controls are reset to blank
        /// values. Example: with three rows and the selection at index 2, move down is off because
        /// 2 is not below 3 - 1, and move up is on because 2 is above 0.
        /// </summary>
        private void UpdateUI() {
            bool listEmpty = this.formatsList.Items.Count == 0;
            bool hasPrintCommand = this.CurrentPrintCommand != null;
            if (!hasPrintCommand) {
                this.btFormatNameText.Text = null;
                this.saveAfterPrintingCheck.Checked = false;
                this.specifyPrinterComboBox.Text = null;
                this.specifyPrinterCheck.Checked = false;
                this.specifyPaperTrayComboBox.Text = null;
                this.specifyPaperTrayCheck.Checked = false;
                this.identicalCopiesNumeric.Value = this.identicalCopiesNumeric.Minimum;
                this.identicalCopiesCheck.Checked = false;
                this.serializedCopiesNumeric.Value = this.serializedCopiesNumeric.Minimum;
                this.serializedCopiesCheck.Checked = false;
                this.SelectComboBoxItem<bool>(this.promptingComboBox, true);
                this.enablePromptingCheck.Checked = false;
                this.specifyRecordRangeText.Text = null;
                this.specifyRecordRangeCheck.Checked = false;
            }
            int minSelectedIndex;
            int maxSelectedIndex;
            this.formatsList.GetMinAndMaxSelectedIndices(out minSelectedIndex, out maxSelectedIndex);
            if (listEmpty) {
                this.tabControl.SelectedTab = this.labelTabPage;
            }
            this.repeatCountLabel.Enabled = !listEmpty;
            this.repeatCountUpDownEx.Enabled = !listEmpty;
            this.tabControl.Enabled = hasPrintCommand;
            // Each action's toolbar button, main menu item and context menu item get one shared
            // value through chained assignment, so the three stay in step.
            this.removeToolStripButton.Enabled = (this.removeToolStripMenuItem.Enabled = (this.removeContextMenuItem.Enabled = hasPrintCommand));
            this.moveUpToolStripButton.Enabled = (this.moveUpToolStripMenuItem.Enabled = (this.moveUpContextMenuItem.Enabled = (hasPrintCommand && minSelectedIndex > 0)));
            this.moveDownToolStripButton.Enabled = (this.moveDownToolStripMenuItem.Enabled = (this.moveDownContextMenuItem.Enabled = (hasPrintCommand && maxSelectedIndex < this.formatsList.Items.Count - 1)));
            this.cutToolStripButton.Enabled = (this.cutToolStripMenuItem.Enabled = (this.cutContextMenuItem.Enabled = hasPrintCommand));
            this.copyToolStripButton.Enabled = (this.copyToolStripMenuItem.Enabled = (this.copyContextMenuItem.Enabled = hasPrintCommand));
            // Running the script depends only on the list having rows, not on any selection.
            this.runScriptToolStripButton.Enabled = (this.runScriptToolStripMenuItem.Enabled = (this.formatsList.Items.Count > 0));
        }

        /// <summary>
        /// Produces the XML for the whole script. It first saves the controls, then copies every
        /// row's command, in list order, into Commands[0].Prints. After serializing it sets Prints
        /// back to null, so the list stays the only holder of the commands. Example: rows a.btw and
        /// b.btw serialize as two prints under the first command. With an empty list, Prints is
        /// left untouched.
        /// </summary>
        private string GetScriptText() {
            this.SavePrintProperties(true);
            if (this.formatsList.Items.Count > 0) {
                this.Commands[0].Prints = new XmlScriptCommandPrint[this.formatsList.Items.Count];
                for (int i = 0; i < this.formatsList.Items.Count; i++) {
                    this.Commands[0].Prints[i] = ((CommandItem)this.formatsList.Items[i].Tag).PrintCommand;
                }
            }
            string str = XmlScript.Serialize(this.Script);
            if (this.formatsList.Items.Count > 0) {
                this.Commands[0].Prints = null;
            }
            return str;
        }

        /// <summary>
        /// Drops the current command, the list rows and the preview. The Script object and the
        /// current file name are left unchanged.
        /// </summary>
        private void Clear() {
            this.CurrentCommandItem = null;
            this.formatsList.Items.Clear();
            this.UpdatePreview(null, false, false);
        }


        /// <summary>
        /// Resets the editor to the built-in default script. It clears the list, forgets the file
        /// name, selects the first tab, loads the default resource and marks the script unmodified.
        /// Any exception raised along the way is caught and dropped here.
        /// </summary>
        private void NewScript() {
            try {
                this.Clear();
                this.m_currentFileName = null;
                this.tabControl.SelectedIndex = 0;
                this.LoadScript(XmlScript.Deserialize(Properties.Resources.DefaultScript));
                this.UpdateUI();
                this.Modified = false;
                this.UpdateTitle();
            }
            catch {
            }
        }

        /// <summary>
        /// Uses only the file-name part of the display path for the current file, or the untitled
        /// resource string when no file is set.
        /// </summary>
        private string GetTitleFilename()
        {
            if (m_currentFileName != null)
            {
                return Path.GetFileName(LibrarianSupport.Instance.GetDisplayPath(m_currentFileName));
            }
            return Properties.Resources.IdsUntitled;
        }
    
        /// <summary>
        /// With an item, it shows the generating state and can first save the controls, so the
        /// command passed on carries the latest values. It then drops the cached thumbnail and asks
        /// LabelFormatThumbnail for a new one from the format's absolute path. Without an item, the
        /// preview is only cleared.
        /// </summary>
        private void UpdatePreview(CommandItem item, bool saveProperties, bool validateControls) {
            if (item != null) {
                this.previewControl.SetGeneratingPreview();

                if (saveProperties) {
                    this.SavePrintProperties(validateControls);
                }
                item.Thumbnail = null;
                LabelFormatThumbnail.Generate(GetAbsoluteFileName(item.FileName), item);
            }
            else {
                this.previewControl.Clear();
            }
        }

        private void UpdateTitle() {
            // The title is the file name, a spaced dash, then the application name string.
            this.Text = GetTitleFilename() + " - " + BtStrings.IDS_BATCH_MAKER_NAME;
        }

        /// <summary>
        /// Returns true when the current script may be replaced: it is unmodified, the user
        /// answered No, or Save succeeded. Returns false on Cancel or when Save fails.
        /// </summary>
        private bool SaveAndContinue()
        {
            if (Modified)
            {
                DialogResult result = Seagull.BtSystem.UI.SeagullMessage.Show(this, Seagull.BtSystem.UI.SeagullMessage.MsgNum.n1109, new string[] { GetTitleFilename() });
                if (result == DialogResult.Yes)
                {
                    if (!Save())
                    {
                        return false;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the table behind both override grids, with the columns Name, DefaultValue,
        /// Override (bool) and Value in that order. LoadPrintProperties relies on this order when
        /// it adds rows by position. Name is the primary key, so two rows with the same name cannot
        /// exist together. The view comes from a DataViewManager over the table's own DataSet.
        /// </summary>
        private DataView CreateDataView()
        {
            DataTable table = new DataTable();
            table.Columns.Add(MainForm.NameColumn, Type.GetType("System.String"));
            table.Columns.Add(MainForm.DefaultValueColumn, Type.GetType("System.String"));
            table.Columns.Add(MainForm.OverrideColumn, Type.GetType("System.Boolean"));
            table.Columns.Add(MainForm.ValueColumn, Type.GetType("System.String"));
            table.PrimaryKey = new DataColumn[] { table.Columns[0] };

            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            DataViewManager dataViewManager = new DataViewManager(dataSet);
            DataView dataView = dataViewManager.CreateDataView(dataSet.Tables[0]);

            return dataView;
        }

        /// <summary>
        /// Resolves a format path against the saved script's folder. An unsaved script leaves the
        /// name as it is, and so does a name the repository helper classifies as a file path.
        /// Otherwise the name is joined to the script's directory: a script at C:\Jobs\run.btbat
        /// with label.btw gives C:\Jobs\label.btw.
        /// </summary>
        private string GetAbsoluteFileName(string fileName)
        {
            if (m_currentFileName == null)
            {
                return fileName;
            }
            if (Seagull.Librarian.RepositoryClientSupport.GetPathType(fileName) == Seagull.Librarian.RepositoryClientSupport.PathType.File)
            {
                return fileName;
            }
            return Path.Combine(Path.GetDirectoryName(m_currentFileName), fileName);
        }

        /// <summary>
        /// Adds one print command for a label format file, makes it the only selected row and marks
        /// the script modified. Empty names and files that the format check rejects are ignored
        /// without any message. The new command gets only a Format value; the other sections are
        /// created on demand by the lazy Current... properties.
        /// </summary>
        private void AddLabelFormat(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName) && IsBartenderLabelFormat(fileName))
            {
                XmlScriptCommandPrint printCommand = new XmlScriptCommandPrint();
                printCommand.Format = new FormatType();
                printCommand.Format.Value = fileName;
                ListViewItem listItem = this.CreateListViewItem(fileName, printCommand);
                this.formatsList.Items.Add(listItem);
                this.Modified = true;
                this.formatsList.SelectedItems.Clear();
                listItem.Selected = true;
            }
        }
    }
}
