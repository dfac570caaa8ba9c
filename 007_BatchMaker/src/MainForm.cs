/*
 * Holds the disposal logic, constants and fields for the main form; the class is partial and its
 * logic lives in its other parts. Dispose releases the component container before the base form
 * runs its own cleanup. The constants name registry keys and value names for window and grid
 * layout, recent files and dialog folders, plus grid column names, a file extension and a
 * clipboard format name. The m_ fields hold the form's editing state; apart from the paper tray
 * cache, each starts at its default, null or false, until other code in the class assigns it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Seagull.Framework.Controls;
using Seagull.Librarian;
using Seagull.Librarian.LocationSetup;
using Seagull.BtSystem.UI;
using Seagull.BarTender.Print;

namespace BatchMaker
{
	/// <summary>
	///  Defines a form that makes XML BarTender scripts.
	/// </summary>
	public partial class MainForm : Form, ILocalizable
	{
		#region Constructors and Destructors

		/// <summary>
		///  Dispose unmanaged resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed objects are touched only when disposing is true. A finalizer call passes
			// false, and then the container may already be collected, so it is skipped. The null
			// check covers a form that has no designer components.
			if (disposing && components != null)
				components.Dispose();
			// Runs whether disposing is true or false, and only after the container, so the
			// components are released before the form's own handle and child controls.
			base.Dispose(disposing);
		}
		#endregion Constructors and Destructors

		#region Private constants

		//
		//  Contstants.
		//
		private const string BtwFileExtension = ".btw";
		/// <summary>
		/// Column names, held as constants so every lookup by name in the class uses the same
		/// spelling.
		/// </summary>
		private const string NameColumn = "Name";
		private const string DefaultValueColumn = "DefaultValue";
		private const string OverrideColumn = "Override";
		private const string ValueColumn = "Value";
		/// <summary>
		/// Key paths with no hive in them. The recent-file, batch-file and layout keys are all
		/// nested under RegistryPath, so moving that root means editing each of them too.
		/// </summary>
		private const string RegistryPath = @"Software\Example Labelworks\BatchMaker";
		private const string MruRegistryPath = @"Software\Example Labelworks\BatchMaker\Recent File List";
		/// <summary>
		/// Internal, unlike its private neighbours, so other types in the assembly can open the
		/// same key.
		/// </summary>
		internal const string BatchFilesPath = @"Software\Example Labelworks\BatchMaker\Dialogs\Batch Files";
		private const string LayoutPath = @"Software\Example Labelworks\BatchMaker\Layout";
		/// <summary>
		/// Value names read and written under LayoutPath for window state, size, position and
		/// splitter distance.
		/// </summary>
		private const string LayoutWindowState = "WindowState";
		private const string LayoutHeight = "Height";
		private const string LayoutWidth = "Width";
		private const string LayoutLeft = "Left";
		private const string LayoutTop = "Top";
		private const string LayoutSplitterDistance = "SplitterDistance";
		/// <summary>
		/// Separate subkeys under LayoutPath, one per grid, so the two grids' saved layouts do not
		/// overwrite each other.
		/// </summary>
		private const string LayoutSubStrings = @"Software\Example Labelworks\BatchMaker\Layout\SubStrings";
		private const string LayoutQueryPrompts = @"Software\Example Labelworks\BatchMaker\Layout\QueryPrompts";
		/// <summary>
		/// Internal like BatchFilesPath, so code elsewhere in the assembly can use these value
		/// names under that key.
		/// </summary>
		internal const string BtBatInitialDirKey = "Initial Dir";
		internal const string BtwInitialDirKey = "Initial BTW Dir";
		private const string UsePrinterSettings = "Use Printer Settings";
		private const string FormatFileId = "Bar Tender Format File";
		/// <summary>
		/// A fixed format name, so every copy and paste that uses this constant names the same
		/// clipboard format.
		/// </summary>
		private const string ClipboardFormatName = "BatchMaker Xml Script";
		#endregion Private constants

		#region Private fields

		/// <summary>
		/// Container for the designer's non-control components. It is released in Dispose and may
		/// be null.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Control fields. A rename must be matched in every place the class refers to the field.
		/// </summary>
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem runScriptToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private SplitContainer splitContainer1;
		private ToolStripMenuItem viewSourceToolStripMenuItem;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem barTenderToolStripMenuItem;
		private ToolStripMenuItem commanderToolStripMenuItem;
		private ToolStripMenuItem printerMaestroToolStripMenuItem;
		private ToolStripMenuItem reprintConsoleToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem historyExplorerToolStripMenuItem;
		private ToolStripMenuItem securityCenterToolStripMenuItem;
		private ToolStripMenuItem systemDatabaseSetupToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem3;
		private ToolStripMenuItem generalOptionsToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem helpForScriptMakerToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem4;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ContextMenuStrip formatListContextMenuStrip;
		private ToolStripMenuItem printToolStripMenuItem1;
		private TableLayoutPanel tableLayoutPanel3;
		private GroupBox groupBox1;
		private TableLayoutPanel tableLayoutPanel1;
		private Button browseBtFormatButton;
		private TextBox btFormatNameText;
		private Label label2;
		private CheckBox saveAfterPrintingCheck;
		private ToolStrip formatListToolStrip;
		/// <summary>
		/// The add, remove and move commands are declared three times: as context menu items, as
		/// toolbar buttons below, and again as main menu items under the command menu.
		/// </summary>
		private ToolStripMenuItem addContextMenuItem;
		private ToolStripMenuItem removeContextMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem moveUpContextMenuItem;
		private ToolStripMenuItem moveDownContextMenuItem;
		private ToolStripButton addToolStripButton;
		private ToolStripButton removeToolStripButton;
		private ToolStripButton moveUpToolStripButton;
		private ToolStripButton moveDownToolStripButton;
		private ToolStripMenuItem toolStripMenuItem5;
		private Label commandsLabel;
		private TableLayoutPanel tableLayoutPanel2;
		private GroupBox groupBox2;
		private TableLayoutPanel overridesTableLayoutPanel;
		private TextBox specifyRecordRangeText;
		private CheckBox specifyRecordRangeCheck;
		private CheckBox enablePromptingCheck;
		private NumericUpDownEx serializedCopiesNumeric;
		private ComboBox specifyPrinterComboBox;
		private CheckBox specifyPrinterCheck;
		private CheckBox serializedCopiesCheck;
		private CheckBox identicalCopiesCheck;
		private NumericUpDownEx identicalCopiesNumeric;
		private CheckBox specifyPaperTrayCheck;
		private ComboBox promptingComboBox;
		private GroupBox groupBox3;
		private ToolStripMenuItem commandToolStripMenuItem;
		private ToolStripMenuItem addToolStripMenuItem;
		private ToolStripMenuItem removeToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem moveUpToolStripMenuItem;
		private ToolStripMenuItem moveDownToolStripMenuItem;
		private ToolStrip toolStrip1;
		private ToolStripButton newToolStripButton;
		private ToolStripButton openToolStripButton;
		private ToolStripButton saveToolStripButton;
		/// <summary>
		/// Fully qualified, because no using directive imports the grid namespaces.
		/// </summary>
		private DevExpress.XtraGrid.GridControl subStringsGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView subStringsGridView;
		private DevExpress.XtraGrid.Columns.GridColumn subStringsNameColumn;
		private DevExpress.XtraGrid.Columns.GridColumn subStringsValueColumn;
		private DevExpress.XtraGrid.GridControl queryPromptsGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView queryPromptsGridView;
		private DevExpress.XtraGrid.Columns.GridColumn queryPromptsNameColumn;
		private DevExpress.XtraGrid.Columns.GridColumn queryPromptsValueColumn;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private ComboBox specifyPaperTrayComboBox;
		private System.Windows.Forms.Timer dragDropTimer;
		private ToolStripButton runScriptToolStripButton;
		private ToolStripSeparator toolStripSeparator5;
		/// <summary>
		/// ListViewEx and NumericUpDownEx come from the imported control namespaces, not from the
		/// standard Windows Forms types.
		/// </summary>
		private ListViewEx formatsList;
		private ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ToolStripMenuItem recentFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private Panel thumbnailPanel;
		private DevExpress.XtraGrid.Columns.GridColumn queryPromptsOverrideColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn subStringsOverrideColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private System.Windows.Forms.Label subStringsErrorLabel;
		private System.Windows.Forms.Label queryPromptsErrorLabel;
		private Panel panel1;
		private Panel panel2;
		private ToolStripMenuItem administerToolStripMenuItem;
		private ToolStripMenuItem batchPrintingSetupToolStripMenuItem;
		private ToolStripMenuItem licenseServerToolStripMenuItem;
		private TableLayoutPanel tableLayoutPanel5;
		private DevExpress.XtraGrid.Columns.GridColumn queryPromptsDefaultReplyColumn;
		private DevExpress.XtraGrid.Columns.GridColumn subStringsScreenDataColumn;
		private ToolStripMenuItem librarianToolStripMenuItem;
		private PreviewControl previewControl;
		private TableLayoutPanel tableLayoutPanel6;
		private Label repeatCountLabel;
		private NumericUpDownEx repeatCountUpDownEx;
		private TableLayoutPanel tableLayoutPanel7;
		private TableLayoutPanel tableLayoutPanel8;
		private ToolStripMenuItem printStationToolStripMenuItem;
		private ToolStripMenuItem cutToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem pasteToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem cutContextMenuItem;
		private ToolStripMenuItem copyContextMenuItem;
		private ToolStripMenuItem pasteContextMenuItem;
		private ToolStripSeparator toolStripSeparator9;
		private Label actionLabel;
		private Label occurrenceLabel;
		private Label dataItemTypeLabel;
		private Label dataItemLabel;
		private Label numberOfLabelsLabel;
		private CheckBox ignoreCaseCheckBox;
		private NumericUpDownEx numberOfLabelsNumericUpDown;
		private ComboBox actionComboBox;
		private ComboBox occurrenceComboBox;
		private ComboBox dataItemTypeComboBox;
		private ComboBox dataItemComboBox;
		private CheckBox mediaHandlingCheckBox;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem techSupportToolStripMenuItem;
		private ToolStripMenuItem systemInfoToolStripMenuItem;
		private ToolStripMenuItem registerToolStripMenuItem;
		private ToolStripMenuItem webToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripButton cutToolStripButton;
		private ToolStripButton copyToolStripButton;
		private ToolStripButton pasteToolStripButton;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem sendInformationToSupportToolStripMenuItem;
		private TabControl tabControl;
		/// <summary>
		/// All five tab pages share the BatchMakerTabPage type rather than the plain TabPage.
		/// </summary>
		private BatchMakerTabPage tabPage2;
		private BatchMakerTabPage labelTabPage;
		private BatchMakerTabPage queryPromptsTabPage;
		private BatchMakerTabPage namedSubstringsTabPage;
		private BatchMakerTabPage overridesTabPage;
		private ToolStripMenuItem saveAndCheckInToolStripMenuItem;
		private ToolStripMenuItem folderAndFileLocationsSetupToolStripMenuItem;
		/// <summary>
		/// A BackgroundWorker runs its DoWork handler on a thread-pool thread. Its completion and
		/// progress events are raised back on the thread that started it when that thread is the UI
		/// thread.
		/// </summary>
		private BackgroundWorker barTenderBackgroundWorker;

		/// <summary>
		/// Editing state. None of these is initialised here except the paper tray cache, so each
		/// reference starts null and each bool starts false.
		/// </summary>
		private XmlScript m_xmlScript;
		private List<XmlScriptCommandPrint> m_printCommands;
		private CommandItem m_currentCommandItem;
		private string m_fileToOpen;
		private string m_currentFileName;
		private bool m_loadingProperties;
		private bool m_modified;
		private MruStripMenuInline m_mruMenu;
		private string m_defaultPaperSource;
		private string m_defaultPrinter;
		/// <summary>
		/// Created with the form, so it is never null. Dictionary keys are unique and compared
		/// case-sensitively by default, so "Tray" and "tray" would be two separate entries.
		/// </summary>
		private Dictionary<string, PaperSources> m_paperTrayCache = new Dictionary<string, PaperSources>();
		private bool m_modifyingPrinter;
		private bool m_modifyingGridCell;
		/// <summary>
		/// Nullable, so null is a third state besides true and false, and the field starts at null.
		/// </summary>
		private bool? m_overrideCellState;
		private bool m_loadingScript;
		private bool m_validatingTabPageActivity;
		private MouseEventsFilter m_mouseFilter;
		/// <summary>
		/// Static, so this one reference is shared across all MainForm instances. It starts null.
		/// </summary>
		private static MainForm _instance;

		/// <summary>
		/// These use the _ prefix, like _instance, rather than the m_ prefix of the other state
		/// fields.
		/// </summary>
		private DotNetLocationManager _locationManager;
		/// <summary>
		/// Fully qualified because System.Windows.Forms, imported above, also declares a FileDialog
		/// type, so the bare name would be ambiguous.
		/// </summary>
		private Seagull.Librarian.FileDialog m_openFileDialog;
		private Seagull.Librarian.FileDialog m_saveFileDialog;
		private Seagull.Librarian.FileDialog m_openBtFileDialog;
		#endregion Private fields
	}
}
