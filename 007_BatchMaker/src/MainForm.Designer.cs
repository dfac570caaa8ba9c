using BatchMaker.Properties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BtSystem.UI;
using Seagull.Framework.Controls;

namespace BatchMaker
{
	partial class MainForm : ILocalizable
	{
		// **********************************************************************
		// Serializer Generated Method
		// **********************************************************************

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
			this.commandsLabel = new System.Windows.Forms.Label();
			this.formatsList = new ListViewEx();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.formatListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
			this.addContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.cutContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.moveUpContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveDownContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.repeatCountLabel = new System.Windows.Forms.Label();
			this.repeatCountUpDownEx = new NumericUpDownEx();
			this.formatListToolStrip = new System.Windows.Forms.ToolStrip();
			this.addToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.removeToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.moveUpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.moveDownToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.labelTabPage = new BatchMakerTabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.browseBtFormatButton = new System.Windows.Forms.Button();
			this.btFormatNameText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.saveAfterPrintingCheck = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.thumbnailPanel = new System.Windows.Forms.Panel();
			this.previewControl = new PreviewControl();
			this.overridesTabPage = new BatchMakerTabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.overridesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.ignoreCaseCheckBox = new System.Windows.Forms.CheckBox();
			this.numberOfLabelsNumericUpDown = new NumericUpDownEx();
			this.dataItemTypeLabel = new System.Windows.Forms.Label();
			this.numberOfLabelsLabel = new System.Windows.Forms.Label();
			this.dataItemLabel = new System.Windows.Forms.Label();
			this.occurrenceLabel = new System.Windows.Forms.Label();
			this.dataItemComboBox = new System.Windows.Forms.ComboBox();
			this.dataItemTypeComboBox = new System.Windows.Forms.ComboBox();
			this.actionLabel = new System.Windows.Forms.Label();
			this.specifyRecordRangeText = new System.Windows.Forms.TextBox();
			this.specifyRecordRangeCheck = new System.Windows.Forms.CheckBox();
			this.occurrenceComboBox = new System.Windows.Forms.ComboBox();
			this.enablePromptingCheck = new System.Windows.Forms.CheckBox();
			this.serializedCopiesNumeric = new NumericUpDownEx();
			this.actionComboBox = new System.Windows.Forms.ComboBox();
			this.specifyPrinterComboBox = new System.Windows.Forms.ComboBox();
			this.specifyPrinterCheck = new System.Windows.Forms.CheckBox();
			this.serializedCopiesCheck = new System.Windows.Forms.CheckBox();
			this.identicalCopiesCheck = new System.Windows.Forms.CheckBox();
			this.identicalCopiesNumeric = new NumericUpDownEx();
			this.specifyPaperTrayCheck = new System.Windows.Forms.CheckBox();
			this.promptingComboBox = new System.Windows.Forms.ComboBox();
			this.specifyPaperTrayComboBox = new System.Windows.Forms.ComboBox();
			this.mediaHandlingCheckBox = new System.Windows.Forms.CheckBox();
			this.queryPromptsTabPage = new BatchMakerTabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.queryPromptsErrorLabel = new System.Windows.Forms.Label();
			this.queryPromptsGridControl = new DevExpress.XtraGrid.GridControl();
			this.queryPromptsGridView = new GridView();
			this.queryPromptsNameColumn = new GridColumn();
			this.queryPromptsDefaultReplyColumn = new GridColumn();
			this.queryPromptsOverrideColumn = new GridColumn();
			this.queryPromptsValueColumn = new GridColumn();
			this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
			this.namedSubstringsTabPage = new BatchMakerTabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.subStringsErrorLabel = new System.Windows.Forms.Label();
			this.subStringsGridControl = new DevExpress.XtraGrid.GridControl();
			this.subStringsGridView = new GridView();
			this.subStringsNameColumn = new GridColumn();
			this.subStringsScreenDataColumn = new GridColumn();
			this.subStringsOverrideColumn = new GridColumn();
			this.subStringsValueColumn = new GridColumn();
			this.repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
			this.tabPage2 = new BatchMakerTabPage();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAndCheckInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.viewSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.runScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.recentFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.commandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.administerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.batchPrintingSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.folderAndFileLocationsSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.barTenderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.librarianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printerMaestroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.reprintConsoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.commanderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.historyExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.licenseServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.securityCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.systemDatabaseSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.generalOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpForScriptMakerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.techSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.systemInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendInformationToSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.webToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.runScriptToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new GridView();
			this.gridColumn1 = new GridColumn();
			this.gridColumn2 = new GridColumn();
			this.dragDropTimer = new System.Windows.Forms.Timer(this.components);
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.barTenderBackgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			this.tableLayoutPanel8.SuspendLayout();
			this.formatListContextMenuStrip.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.repeatCountUpDownEx)).BeginInit();
			this.formatListToolStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.labelTabPage.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.thumbnailPanel.SuspendLayout();
			this.overridesTabPage.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.overridesTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberOfLabelsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.serializedCopiesNumeric)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.identicalCopiesNumeric)).BeginInit();
			this.queryPromptsTabPage.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queryPromptsGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.queryPromptsGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			this.namedSubstringsTabPage.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.subStringsGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.subStringsGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.tableLayoutPanel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources( this.splitContainer1, "splitContainer1" );
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this.tableLayoutPanel7 );
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this.tabControl );
			resources.ApplyResources( this.splitContainer1.Panel2, "splitContainer1.Panel2" );
			// 
			// tableLayoutPanel7
			// 
			resources.ApplyResources( this.tableLayoutPanel7, "tableLayoutPanel7" );
			this.tableLayoutPanel7.Controls.Add( this.tableLayoutPanel8, 0, 0 );
			this.tableLayoutPanel7.Controls.Add( this.tableLayoutPanel6, 0, 1 );
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			// 
			// tableLayoutPanel8
			// 
			resources.ApplyResources( this.tableLayoutPanel8, "tableLayoutPanel8" );
			this.tableLayoutPanel8.Controls.Add( this.commandsLabel, 0, 0 );
			this.tableLayoutPanel8.Controls.Add( this.formatsList, 0, 1 );
			this.tableLayoutPanel8.Name = "tableLayoutPanel8";
			// 
			// commandsLabel
			// 
			resources.ApplyResources( this.commandsLabel, "commandsLabel" );
			this.commandsLabel.Name = "commandsLabel";
			// 
			// formatsList
			// 
			this.formatsList.AllowDrop = true;
			this.formatsList.AutoArrange = false;
			this.formatsList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
			this.nameColumnHeader} );
			this.formatsList.ContextMenuStrip = this.formatListContextMenuStrip;
			resources.ApplyResources( this.formatsList, "formatsList" );
			this.formatsList.FullRowSelect = true;
			this.formatsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.formatsList.HideSelection = false;
			this.formatsList.Name = "formatsList";
			this.formatsList.ShowGroups = false;
			this.formatsList.UseCompatibleStateImageBehavior = false;
			this.formatsList.View = System.Windows.Forms.View.Details;
			this.formatsList.Resize += new System.EventHandler( this.formatsList_Resize );
			this.formatsList.SelectedIndexChangedEx += new System.EventHandler( this.formatsList_SelectedIndexChangedEx );
			this.formatsList.DragDrop += new System.Windows.Forms.DragEventHandler( this.formatsList_DragDrop );
			this.formatsList.DragEnter += new System.Windows.Forms.DragEventHandler( this.formatsList_DragEnter );
			this.formatsList.OrderChanged += new System.EventHandler( this.formatsList_OrderChanged );
			// 
			// nameColumnHeader
			// 
			resources.ApplyResources( this.nameColumnHeader, "nameColumnHeader" );
			// 
			// formatListContextMenuStrip
			// 
			this.formatListContextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.addContextMenuItem,
			this.removeContextMenuItem,
			this.toolStripSeparator6,
			this.cutContextMenuItem,
			this.copyContextMenuItem,
			this.pasteContextMenuItem,
			this.toolStripSeparator9,
			this.moveUpContextMenuItem,
			this.moveDownContextMenuItem} );
			this.formatListContextMenuStrip.Name = "contextMenuStrip1";
			resources.ApplyResources( this.formatListContextMenuStrip, "formatListContextMenuStrip" );
			this.formatListContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler( this.formatListContextMenuStrip_Opening );
			// 
			// addContextMenuItem
			// 
			this.addContextMenuItem.Image = global::BatchMaker.Properties.Resources.AddFormat;
			this.addContextMenuItem.Name = "addContextMenuItem";
			resources.ApplyResources( this.addContextMenuItem, "addContextMenuItem" );
			this.addContextMenuItem.Click += new System.EventHandler( this.addToolStripMenuItem_Click );
			// 
			// removeContextMenuItem
			// 
			this.removeContextMenuItem.Image = global::BatchMaker.Properties.Resources.DeleteCommand;
			this.removeContextMenuItem.Name = "removeContextMenuItem";
			resources.ApplyResources( this.removeContextMenuItem, "removeContextMenuItem" );
			this.removeContextMenuItem.Click += new System.EventHandler( this.removeToolStripMenuItem_Click );
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources( this.toolStripSeparator6, "toolStripSeparator6" );
			// 
			// cutContextMenuItem
			// 
			this.cutContextMenuItem.Image = global::BatchMaker.Properties.Resources.Cut;
			this.cutContextMenuItem.Name = "cutContextMenuItem";
			resources.ApplyResources( this.cutContextMenuItem, "cutContextMenuItem" );
			this.cutContextMenuItem.Click += new System.EventHandler( this.cutToolStripMenuItem_Click );
			// 
			// copyContextMenuItem
			// 
			this.copyContextMenuItem.Image = global::BatchMaker.Properties.Resources.Copy;
			this.copyContextMenuItem.Name = "copyContextMenuItem";
			resources.ApplyResources( this.copyContextMenuItem, "copyContextMenuItem" );
			this.copyContextMenuItem.Click += new System.EventHandler( this.copyToolStripMenuItem_Click );
			// 
			// pasteContextMenuItem
			// 
			this.pasteContextMenuItem.Image = global::BatchMaker.Properties.Resources.Paste;
			this.pasteContextMenuItem.Name = "pasteContextMenuItem";
			resources.ApplyResources( this.pasteContextMenuItem, "pasteContextMenuItem" );
			this.pasteContextMenuItem.Click += new System.EventHandler( this.pasteToolStripMenuItem_Click );
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources( this.toolStripSeparator9, "toolStripSeparator9" );
			// 
			// moveUpContextMenuItem
			// 
			this.moveUpContextMenuItem.Image = global::BatchMaker.Properties.Resources.MoveUp;
			this.moveUpContextMenuItem.Name = "moveUpContextMenuItem";
			resources.ApplyResources( this.moveUpContextMenuItem, "moveUpContextMenuItem" );
			this.moveUpContextMenuItem.Click += new System.EventHandler( this.moveUpToolStripMenuItem_Click );
			// 
			// moveDownContextMenuItem
			// 
			this.moveDownContextMenuItem.Image = global::BatchMaker.Properties.Resources.MoveDown;
			this.moveDownContextMenuItem.Name = "moveDownContextMenuItem";
			resources.ApplyResources( this.moveDownContextMenuItem, "moveDownContextMenuItem" );
			this.moveDownContextMenuItem.Click += new System.EventHandler( this.moveDownToolStripMenuItem_Click );
			// 
			// tableLayoutPanel6
			// 
			resources.ApplyResources( this.tableLayoutPanel6, "tableLayoutPanel6" );
			this.tableLayoutPanel6.Controls.Add( this.repeatCountLabel, 0, 1 );
			this.tableLayoutPanel6.Controls.Add( this.repeatCountUpDownEx, 1, 1 );
			this.tableLayoutPanel6.Controls.Add( this.formatListToolStrip, 0, 0 );
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			// 
			// repeatCountLabel
			// 
			resources.ApplyResources( this.repeatCountLabel, "repeatCountLabel" );
			this.repeatCountLabel.Name = "repeatCountLabel";
			// 
			// repeatCountUpDownEx
			// 
			resources.ApplyResources( this.repeatCountUpDownEx, "repeatCountUpDownEx" );
			this.repeatCountUpDownEx.Maximum = new decimal( new int[] {
			9999,
			0,
			0,
			0} );
			this.repeatCountUpDownEx.Minimum = new decimal( new int[] {
			1,
			0,
			0,
			0} );
			this.repeatCountUpDownEx.Name = "repeatCountUpDownEx";
			this.repeatCountUpDownEx.Value = new decimal( new int[] {
			1,
			0,
			0,
			0} );
			this.repeatCountUpDownEx.ValueChanging += new System.ComponentModel.CancelEventHandler( this.repeatCountUpDownEx_ValueChanging );
			this.repeatCountUpDownEx.ValueChanged += new System.EventHandler( this.repeatCountUpDownEx_ValueChanged );
			// 
			// formatListToolStrip
			// 
			this.tableLayoutPanel6.SetColumnSpan( this.formatListToolStrip, 2 );
			resources.ApplyResources( this.formatListToolStrip, "formatListToolStrip" );
			this.formatListToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.formatListToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.addToolStripButton,
			this.removeToolStripButton,
			this.toolStripSeparator12,
			this.cutToolStripButton,
			this.copyToolStripButton,
			this.pasteToolStripButton,
			this.toolStripSeparator13,
			this.moveUpToolStripButton,
			this.moveDownToolStripButton} );
			this.formatListToolStrip.Name = "formatListToolStrip";
			// 
			// addToolStripButton
			// 
			this.addToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.addToolStripButton.Image = global::BatchMaker.Properties.Resources.AddFormat;
			resources.ApplyResources( this.addToolStripButton, "addToolStripButton" );
			this.addToolStripButton.Name = "addToolStripButton";
			this.addToolStripButton.Click += new System.EventHandler( this.addToolStripMenuItem_Click );
			// 
			// removeToolStripButton
			// 
			this.removeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.removeToolStripButton.Image = global::BatchMaker.Properties.Resources.DeleteCommand;
			resources.ApplyResources( this.removeToolStripButton, "removeToolStripButton" );
			this.removeToolStripButton.Name = "removeToolStripButton";
			this.removeToolStripButton.Click += new System.EventHandler( this.removeToolStripMenuItem_Click );
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			resources.ApplyResources( this.toolStripSeparator12, "toolStripSeparator12" );
			// 
			// cutToolStripButton
			// 
			this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cutToolStripButton.Image = global::BatchMaker.Properties.Resources.Cut;
			resources.ApplyResources( this.cutToolStripButton, "cutToolStripButton" );
			this.cutToolStripButton.Name = "cutToolStripButton";
			this.cutToolStripButton.Click += new System.EventHandler( this.cutToolStripMenuItem_Click );
			// 
			// copyToolStripButton
			// 
			this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.copyToolStripButton.Image = global::BatchMaker.Properties.Resources.Copy;
			resources.ApplyResources( this.copyToolStripButton, "copyToolStripButton" );
			this.copyToolStripButton.Name = "copyToolStripButton";
			this.copyToolStripButton.Click += new System.EventHandler( this.copyToolStripMenuItem_Click );
			// 
			// pasteToolStripButton
			// 
			this.pasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.pasteToolStripButton.Image = global::BatchMaker.Properties.Resources.Paste;
			resources.ApplyResources( this.pasteToolStripButton, "pasteToolStripButton" );
			this.pasteToolStripButton.Name = "pasteToolStripButton";
			this.pasteToolStripButton.Click += new System.EventHandler( this.pasteToolStripMenuItem_Click );
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			resources.ApplyResources( this.toolStripSeparator13, "toolStripSeparator13" );
			// 
			// moveUpToolStripButton
			// 
			this.moveUpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.moveUpToolStripButton.Image = global::BatchMaker.Properties.Resources.MoveUp;
			resources.ApplyResources( this.moveUpToolStripButton, "moveUpToolStripButton" );
			this.moveUpToolStripButton.Name = "moveUpToolStripButton";
			this.moveUpToolStripButton.Click += new System.EventHandler( this.moveUpToolStripMenuItem_Click );
			// 
			// moveDownToolStripButton
			// 
			this.moveDownToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.moveDownToolStripButton.Image = global::BatchMaker.Properties.Resources.MoveDown;
			resources.ApplyResources( this.moveDownToolStripButton, "moveDownToolStripButton" );
			this.moveDownToolStripButton.Name = "moveDownToolStripButton";
			this.moveDownToolStripButton.Click += new System.EventHandler( this.moveDownToolStripMenuItem_Click );
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add( this.labelTabPage );
			this.tabControl.Controls.Add( this.overridesTabPage );
			this.tabControl.Controls.Add( this.queryPromptsTabPage );
			this.tabControl.Controls.Add( this.namedSubstringsTabPage );
			this.tabControl.Controls.Add( this.tabPage2 );
			resources.ApplyResources( this.tabControl, "tabControl" );
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler( this.tabControl_SelectedIndexChanged );
			// 
			// labelTabPage
			// 
			this.labelTabPage.Controls.Add( this.tableLayoutPanel3 );
			resources.ApplyResources( this.labelTabPage, "labelTabPage" );
			this.labelTabPage.Name = "labelTabPage";
			this.labelTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources( this.tableLayoutPanel3, "tableLayoutPanel3" );
			this.tableLayoutPanel3.Controls.Add( this.groupBox1, 0, 0 );
			this.tableLayoutPanel3.Controls.Add( this.groupBox3, 0, 2 );
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// groupBox1
			// 
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.Controls.Add( this.tableLayoutPanel1 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources( this.tableLayoutPanel1, "tableLayoutPanel1" );
			this.tableLayoutPanel1.Controls.Add( this.browseBtFormatButton, 2, 0 );
			this.tableLayoutPanel1.Controls.Add( this.btFormatNameText, 1, 0 );
			this.tableLayoutPanel1.Controls.Add( this.label2, 0, 0 );
			this.tableLayoutPanel1.Controls.Add( this.saveAfterPrintingCheck, 0, 1 );
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// browseBtFormatButton
			// 
			resources.ApplyResources( this.browseBtFormatButton, "browseBtFormatButton" );
			this.browseBtFormatButton.Name = "browseBtFormatButton";
			this.browseBtFormatButton.UseVisualStyleBackColor = true;
			this.browseBtFormatButton.Click += new System.EventHandler( this.browseBtFormatButton_Click );
			// 
			// btFormatNameText
			// 
			this.btFormatNameText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.btFormatNameText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			resources.ApplyResources( this.btFormatNameText, "btFormatNameText" );
			this.btFormatNameText.Name = "btFormatNameText";
			this.btFormatNameText.TextChanged += new System.EventHandler( this.btFormatNameText_TextChanged );
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// saveAfterPrintingCheck
			// 
			resources.ApplyResources( this.saveAfterPrintingCheck, "saveAfterPrintingCheck" );
			this.tableLayoutPanel1.SetColumnSpan( this.saveAfterPrintingCheck, 3 );
			this.saveAfterPrintingCheck.Name = "saveAfterPrintingCheck";
			this.saveAfterPrintingCheck.UseVisualStyleBackColor = true;
			this.saveAfterPrintingCheck.CheckedChanged += new System.EventHandler( this.control_Modified );
			// 
			// groupBox3
			// 
			resources.ApplyResources( this.groupBox3, "groupBox3" );
			this.groupBox3.Controls.Add( this.thumbnailPanel );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// thumbnailPanel
			// 
			this.thumbnailPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.thumbnailPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.thumbnailPanel.Controls.Add( this.previewControl );
			resources.ApplyResources( this.thumbnailPanel, "thumbnailPanel" );
			this.thumbnailPanel.Name = "thumbnailPanel";
			// 
			// previewControl
			// 
			resources.ApplyResources( this.previewControl, "previewControl" );
			this.previewControl.Name = "previewControl";
			// 
			// overridesTabPage
			// 
			this.overridesTabPage.Controls.Add( this.tableLayoutPanel2 );
			resources.ApplyResources( this.overridesTabPage, "overridesTabPage" );
			this.overridesTabPage.Name = "overridesTabPage";
			this.overridesTabPage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources( this.tableLayoutPanel2, "tableLayoutPanel2" );
			this.tableLayoutPanel2.Controls.Add( this.groupBox2, 0, 0 );
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// groupBox2
			// 
			resources.ApplyResources( this.groupBox2, "groupBox2" );
			this.groupBox2.Controls.Add( this.overridesTableLayoutPanel );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// overridesTableLayoutPanel
			// 
			resources.ApplyResources( this.overridesTableLayoutPanel, "overridesTableLayoutPanel" );
			this.overridesTableLayoutPanel.Controls.Add( this.ignoreCaseCheckBox, 1, 12 );
			this.overridesTableLayoutPanel.Controls.Add( this.numberOfLabelsNumericUpDown, 1, 11 );
			this.overridesTableLayoutPanel.Controls.Add( this.dataItemTypeLabel, 0, 9 );
			this.overridesTableLayoutPanel.Controls.Add( this.numberOfLabelsLabel, 0, 11 );
			this.overridesTableLayoutPanel.Controls.Add( this.dataItemLabel, 0, 10 );
			this.overridesTableLayoutPanel.Controls.Add( this.occurrenceLabel, 0, 8 );
			this.overridesTableLayoutPanel.Controls.Add( this.dataItemComboBox, 1, 10 );
			this.overridesTableLayoutPanel.Controls.Add( this.dataItemTypeComboBox, 1, 9 );
			this.overridesTableLayoutPanel.Controls.Add( this.actionLabel, 0, 7 );
			this.overridesTableLayoutPanel.Controls.Add( this.specifyRecordRangeText, 1, 5 );
			this.overridesTableLayoutPanel.Controls.Add( this.specifyRecordRangeCheck, 0, 5 );
			this.overridesTableLayoutPanel.Controls.Add( this.occurrenceComboBox, 1, 8 );
			this.overridesTableLayoutPanel.Controls.Add( this.enablePromptingCheck, 0, 4 );
			this.overridesTableLayoutPanel.Controls.Add( this.serializedCopiesNumeric, 1, 3 );
			this.overridesTableLayoutPanel.Controls.Add( this.actionComboBox, 1, 7 );
			this.overridesTableLayoutPanel.Controls.Add( this.specifyPrinterComboBox, 1, 0 );
			this.overridesTableLayoutPanel.Controls.Add( this.specifyPrinterCheck, 0, 0 );
			this.overridesTableLayoutPanel.Controls.Add( this.serializedCopiesCheck, 0, 3 );
			this.overridesTableLayoutPanel.Controls.Add( this.identicalCopiesCheck, 0, 2 );
			this.overridesTableLayoutPanel.Controls.Add( this.identicalCopiesNumeric, 1, 2 );
			this.overridesTableLayoutPanel.Controls.Add( this.specifyPaperTrayCheck, 0, 1 );
			this.overridesTableLayoutPanel.Controls.Add( this.promptingComboBox, 1, 4 );
			this.overridesTableLayoutPanel.Controls.Add( this.specifyPaperTrayComboBox, 1, 1 );
			this.overridesTableLayoutPanel.Controls.Add( this.mediaHandlingCheckBox, 0, 6 );
			this.overridesTableLayoutPanel.Name = "overridesTableLayoutPanel";
			// 
			// ignoreCaseCheckBox
			// 
			resources.ApplyResources( this.ignoreCaseCheckBox, "ignoreCaseCheckBox" );
			this.ignoreCaseCheckBox.Name = "ignoreCaseCheckBox";
			this.ignoreCaseCheckBox.UseVisualStyleBackColor = true;
			this.ignoreCaseCheckBox.CheckedChanged += new System.EventHandler( this.control_Modified );
			// 
			// numberOfLabelsNumericUpDown
			// 
			resources.ApplyResources( this.numberOfLabelsNumericUpDown, "numberOfLabelsNumericUpDown" );
			this.numberOfLabelsNumericUpDown.Maximum = new decimal( new int[] {
			999999,
			0,
			0,
			0} );
			this.numberOfLabelsNumericUpDown.Minimum = new decimal( new int[] {
			1,
			0,
			0,
			0} );
			this.numberOfLabelsNumericUpDown.Name = "numberOfLabelsNumericUpDown";
			this.numberOfLabelsNumericUpDown.Value = new decimal( new int[] {
			99999,
			0,
			0,
			0} );
			this.numberOfLabelsNumericUpDown.ValueChanged += new System.EventHandler( this.control_Modified );
			// 
			// dataItemTypeLabel
			// 
			resources.ApplyResources( this.dataItemTypeLabel, "dataItemTypeLabel" );
			this.dataItemTypeLabel.Name = "dataItemTypeLabel";
			// 
			// numberOfLabelsLabel
			// 
			resources.ApplyResources( this.numberOfLabelsLabel, "numberOfLabelsLabel" );
			this.numberOfLabelsLabel.Name = "numberOfLabelsLabel";
			// 
			// dataItemLabel
			// 
			resources.ApplyResources( this.dataItemLabel, "dataItemLabel" );
			this.dataItemLabel.Name = "dataItemLabel";
			// 
			// occurrenceLabel
			// 
			resources.ApplyResources( this.occurrenceLabel, "occurrenceLabel" );
			this.occurrenceLabel.Name = "occurrenceLabel";
			// 
			// dataItemComboBox
			// 
			resources.ApplyResources( this.dataItemComboBox, "dataItemComboBox" );
			this.dataItemComboBox.FormattingEnabled = true;
			this.dataItemComboBox.Name = "dataItemComboBox";
			this.dataItemComboBox.SelectionChangeCommitted += new System.EventHandler( this.control_Modified );
			this.dataItemComboBox.Leave += new System.EventHandler( this.control_Modified );
			// 
			// dataItemTypeComboBox
			// 
			this.dataItemTypeComboBox.DisplayMember = "Description";
			resources.ApplyResources( this.dataItemTypeComboBox, "dataItemTypeComboBox" );
			this.dataItemTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dataItemTypeComboBox.FormattingEnabled = true;
			this.dataItemTypeComboBox.Name = "dataItemTypeComboBox";
			this.dataItemTypeComboBox.ValueMember = "MediaHandlingDataItemType";
			this.dataItemTypeComboBox.SelectedIndexChanged += new System.EventHandler( this.dataItemTypeComboBox_SelectedIndexChanged );
			// 
			// actionLabel
			// 
			resources.ApplyResources( this.actionLabel, "actionLabel" );
			this.actionLabel.Name = "actionLabel";
			// 
			// specifyRecordRangeText
			// 
			resources.ApplyResources( this.specifyRecordRangeText, "specifyRecordRangeText" );
			this.specifyRecordRangeText.Name = "specifyRecordRangeText";
			this.specifyRecordRangeText.TextChanged += new System.EventHandler( this.control_Modified );
			this.specifyRecordRangeText.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.specifyRecordRangeText_KeyPress );
			// 
			// specifyRecordRangeCheck
			// 
			resources.ApplyResources( this.specifyRecordRangeCheck, "specifyRecordRangeCheck" );
			this.specifyRecordRangeCheck.Name = "specifyRecordRangeCheck";
			this.specifyRecordRangeCheck.UseVisualStyleBackColor = true;
			this.specifyRecordRangeCheck.CheckedChanged += new System.EventHandler( this.specifyRecordRangeCheck_CheckedChanged );
			// 
			// occurrenceComboBox
			// 
			this.occurrenceComboBox.DisplayMember = "Description";
			resources.ApplyResources( this.occurrenceComboBox, "occurrenceComboBox" );
			this.occurrenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.occurrenceComboBox.FormattingEnabled = true;
			this.occurrenceComboBox.Name = "occurrenceComboBox";
			this.occurrenceComboBox.ValueMember = "MediaHandlingOccurrence";
			this.occurrenceComboBox.SelectedIndexChanged += new System.EventHandler( this.occurrenceComboBox_SelectedIndexChanged );
			// 
			// enablePromptingCheck
			// 
			resources.ApplyResources( this.enablePromptingCheck, "enablePromptingCheck" );
			this.enablePromptingCheck.Name = "enablePromptingCheck";
			this.enablePromptingCheck.UseVisualStyleBackColor = true;
			this.enablePromptingCheck.CheckedChanged += new System.EventHandler( this.enablePromptingCheck_CheckedChanged );
			// 
			// serializedCopiesNumeric
			// 
			resources.ApplyResources( this.serializedCopiesNumeric, "serializedCopiesNumeric" );
			this.serializedCopiesNumeric.Maximum = new decimal( new int[] {
			999999,
			0,
			0,
			0} );
			this.serializedCopiesNumeric.Minimum = new decimal( new int[] {
			1,
			0,
			0,
			0} );
			this.serializedCopiesNumeric.Name = "serializedCopiesNumeric";
			this.serializedCopiesNumeric.Value = new decimal( new int[] {
			99999,
			0,
			0,
			0} );
			this.serializedCopiesNumeric.ValueChanged += new System.EventHandler( this.control_Modified );
			// 
			// actionComboBox
			// 
			this.actionComboBox.DisplayMember = "Description";
			resources.ApplyResources( this.actionComboBox, "actionComboBox" );
			this.actionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.actionComboBox.FormattingEnabled = true;
			this.actionComboBox.Name = "actionComboBox";
			this.actionComboBox.ValueMember = "MediaHandlingAction";
			this.actionComboBox.SelectedIndexChanged += new System.EventHandler( this.actionComboBox_SelectedIndexChanged );
			// 
			// specifyPrinterComboBox
			// 
			resources.ApplyResources( this.specifyPrinterComboBox, "specifyPrinterComboBox" );
			this.specifyPrinterComboBox.FormattingEnabled = true;
			this.specifyPrinterComboBox.Name = "specifyPrinterComboBox";
			this.specifyPrinterComboBox.SelectionChangeCommitted += new System.EventHandler( this.specifyPrinterComboBox_SelectionChangeCommitted );
			this.specifyPrinterComboBox.Leave += new System.EventHandler( this.specifyPrinterComboBox_Leave );
			// 
			// specifyPrinterCheck
			// 
			resources.ApplyResources( this.specifyPrinterCheck, "specifyPrinterCheck" );
			this.specifyPrinterCheck.Name = "specifyPrinterCheck";
			this.specifyPrinterCheck.UseVisualStyleBackColor = true;
			this.specifyPrinterCheck.CheckedChanged += new System.EventHandler( this.specifyPrinterCheck_CheckedChanged );
			// 
			// serializedCopiesCheck
			// 
			resources.ApplyResources( this.serializedCopiesCheck, "serializedCopiesCheck" );
			this.serializedCopiesCheck.Name = "serializedCopiesCheck";
			this.serializedCopiesCheck.UseVisualStyleBackColor = true;
			this.serializedCopiesCheck.CheckedChanged += new System.EventHandler( this.serializedCopiesCheck_CheckedChanged );
			// 
			// identicalCopiesCheck
			// 
			resources.ApplyResources( this.identicalCopiesCheck, "identicalCopiesCheck" );
			this.identicalCopiesCheck.Name = "identicalCopiesCheck";
			this.identicalCopiesCheck.UseVisualStyleBackColor = true;
			this.identicalCopiesCheck.CheckedChanged += new System.EventHandler( this.identicalCopiesCheck_CheckedChanged );
			// 
			// identicalCopiesNumeric
			// 
			resources.ApplyResources( this.identicalCopiesNumeric, "identicalCopiesNumeric" );
			this.identicalCopiesNumeric.Maximum = new decimal( new int[] {
			999999,
			0,
			0,
			0} );
			this.identicalCopiesNumeric.Minimum = new decimal( new int[] {
			1,
			0,
			0,
			0} );
			this.identicalCopiesNumeric.Name = "identicalCopiesNumeric";
			this.identicalCopiesNumeric.Value = new decimal( new int[] {
			99999,
			0,
			0,
			0} );
			this.identicalCopiesNumeric.ValueChanged += new System.EventHandler( this.control_Modified );
			// 
			// specifyPaperTrayCheck
			// 
			resources.ApplyResources( this.specifyPaperTrayCheck, "specifyPaperTrayCheck" );
			this.specifyPaperTrayCheck.Name = "specifyPaperTrayCheck";
			this.specifyPaperTrayCheck.UseVisualStyleBackColor = true;
			this.specifyPaperTrayCheck.CheckedChanged += new System.EventHandler( this.specifyPaperTrayCheck_CheckedChanged );
			// 
			// promptingComboBox
			// 
			this.promptingComboBox.DisplayMember = "Description";
			this.promptingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources( this.promptingComboBox, "promptingComboBox" );
			this.promptingComboBox.FormattingEnabled = true;
			this.promptingComboBox.Name = "promptingComboBox";
			this.promptingComboBox.ValueMember = "Enabled";
			this.promptingComboBox.SelectedIndexChanged += new System.EventHandler( this.control_Modified );
			// 
			// specifyPaperTrayComboBox
			// 
			resources.ApplyResources( this.specifyPaperTrayComboBox, "specifyPaperTrayComboBox" );
			this.specifyPaperTrayComboBox.FormattingEnabled = true;
			this.specifyPaperTrayComboBox.Items.AddRange( new object[] {
			resources.GetString( "specifyPaperTrayComboBox.Items" )} );
			this.specifyPaperTrayComboBox.Name = "specifyPaperTrayComboBox";
			this.specifyPaperTrayComboBox.Sorted = true;
			this.specifyPaperTrayComboBox.SelectionChangeCommitted += new System.EventHandler( this.control_Modified );
			// 
			// mediaHandlingCheckBox
			// 
			resources.ApplyResources( this.mediaHandlingCheckBox, "mediaHandlingCheckBox" );
			this.mediaHandlingCheckBox.Name = "mediaHandlingCheckBox";
			this.mediaHandlingCheckBox.UseVisualStyleBackColor = true;
			this.mediaHandlingCheckBox.CheckedChanged += new System.EventHandler( this.mediaHandlingCheckBox_CheckedChanged );
			// 
			// queryPromptsTabPage
			// 
			this.queryPromptsTabPage.BackColor = System.Drawing.Color.Transparent;
			this.queryPromptsTabPage.Controls.Add( this.panel1 );
			resources.ApplyResources( this.queryPromptsTabPage, "queryPromptsTabPage" );
			this.queryPromptsTabPage.Name = "queryPromptsTabPage";
			this.queryPromptsTabPage.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.Controls.Add( this.queryPromptsErrorLabel );
			this.panel1.Controls.Add( this.queryPromptsGridControl );
			this.panel1.Name = "panel1";
			// 
			// queryPromptsErrorLabel
			// 
			resources.ApplyResources( this.queryPromptsErrorLabel, "queryPromptsErrorLabel" );
			this.queryPromptsErrorLabel.Name = "queryPromptsErrorLabel";
			// 
			// queryPromptsGridControl
			// 
			resources.ApplyResources( this.queryPromptsGridControl, "queryPromptsGridControl" );
			this.queryPromptsGridControl.MainView = this.queryPromptsGridView;
			this.queryPromptsGridControl.Name = "queryPromptsGridControl";
			this.queryPromptsGridControl.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit1} );
			this.queryPromptsGridControl.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.queryPromptsGridView} );
			this.queryPromptsGridControl.ProcessGridKey += new System.Windows.Forms.KeyEventHandler( this.queryPromptsGridControl_ProcessGridKey );
			// 
			// queryPromptsGridView
			// 
			this.queryPromptsGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.queryPromptsGridView.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.queryPromptsNameColumn,
			this.queryPromptsDefaultReplyColumn,
			this.queryPromptsOverrideColumn,
			this.queryPromptsValueColumn} );
			this.queryPromptsGridView.GridControl = this.queryPromptsGridControl;
			this.queryPromptsGridView.Name = "queryPromptsGridView";
			this.queryPromptsGridView.OptionsCustomization.AllowFilter = false;
			this.queryPromptsGridView.OptionsCustomization.AllowGroup = false;
			this.queryPromptsGridView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.queryPromptsGridView.OptionsFilter.AllowFilterEditor = false;
			this.queryPromptsGridView.OptionsFilter.AllowMRUFilterList = false;
			this.queryPromptsGridView.OptionsLayout.LayoutVersion = "1";
			this.queryPromptsGridView.OptionsLayout.StoreDataSettings = false;
			this.queryPromptsGridView.OptionsLayout.StoreVisualOptions = false;
			this.queryPromptsGridView.OptionsMenu.EnableColumnMenu = false;
			this.queryPromptsGridView.OptionsMenu.EnableFooterMenu = false;
			this.queryPromptsGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.queryPromptsGridView.OptionsView.ShowGroupPanel = false;
			this.queryPromptsGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler( this.queryPromptsGridView_CellValueChanged );
			this.queryPromptsGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler( this.queryPromptsGridView_CellValueChanging );
			this.queryPromptsGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler( this.queryPromptsGridView_RowUpdated );
			// 
			// queryPromptsNameColumn
			// 
			this.queryPromptsNameColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.queryPromptsNameColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources( this.queryPromptsNameColumn, "queryPromptsNameColumn" );
			this.queryPromptsNameColumn.FieldName = NameColumn;
			this.queryPromptsNameColumn.Name = "queryPromptsNameColumn";
			this.queryPromptsNameColumn.OptionsColumn.AllowEdit = false;
			this.queryPromptsNameColumn.OptionsColumn.AllowMove = false;
			this.queryPromptsNameColumn.OptionsColumn.ReadOnly = true;
			this.queryPromptsNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.queryPromptsNameColumn.OptionsFilter.AllowFilter = false;
			// 
			// queryPromptsDefaultReplyColumn
			// 
			resources.ApplyResources( this.queryPromptsDefaultReplyColumn, "queryPromptsDefaultReplyColumn" );
			this.queryPromptsDefaultReplyColumn.FieldName = DefaultValueColumn;
			this.queryPromptsDefaultReplyColumn.Name = "queryPromptsDefaultReplyColumn";
			this.queryPromptsDefaultReplyColumn.OptionsColumn.AllowEdit = false;
			this.queryPromptsDefaultReplyColumn.OptionsColumn.AllowMove = false;
			this.queryPromptsDefaultReplyColumn.OptionsColumn.ReadOnly = true;
			this.queryPromptsDefaultReplyColumn.OptionsFilter.AllowAutoFilter = false;
			this.queryPromptsDefaultReplyColumn.OptionsFilter.AllowFilter = false;
			// 
			// queryPromptsOverrideColumn
			// 
			this.queryPromptsOverrideColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.queryPromptsOverrideColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources( this.queryPromptsOverrideColumn, "queryPromptsOverrideColumn" );
			this.queryPromptsOverrideColumn.FieldName = OverrideColumn;
			this.queryPromptsOverrideColumn.Name = "queryPromptsOverrideColumn";
			this.queryPromptsOverrideColumn.OptionsColumn.AllowMove = false;
			this.queryPromptsOverrideColumn.OptionsFilter.AllowAutoFilter = false;
			this.queryPromptsOverrideColumn.OptionsFilter.AllowFilter = false;
			// 
			// queryPromptsValueColumn
			// 
			this.queryPromptsValueColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.queryPromptsValueColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources( this.queryPromptsValueColumn, "queryPromptsValueColumn" );
			this.queryPromptsValueColumn.FieldName = ValueColumn;
			this.queryPromptsValueColumn.Name = "queryPromptsValueColumn";
			this.queryPromptsValueColumn.OptionsColumn.AllowMove = false;
			this.queryPromptsValueColumn.OptionsFilter.AllowAutoFilter = false;
			this.queryPromptsValueColumn.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.repositoryItemCheckEdit1.LookAndFeel.UseWindowsXPTheme = true;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			this.repositoryItemCheckEdit1.CheckedChanged += new System.EventHandler( this.repositoryItemCheckEdit1_CheckedChanged );
			// 
			// namedSubstringsTabPage
			// 
			this.namedSubstringsTabPage.Controls.Add( this.panel2 );
			resources.ApplyResources( this.namedSubstringsTabPage, "namedSubstringsTabPage" );
			this.namedSubstringsTabPage.Name = "namedSubstringsTabPage";
			this.namedSubstringsTabPage.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			resources.ApplyResources( this.panel2, "panel2" );
			this.panel2.Controls.Add( this.subStringsErrorLabel );
			this.panel2.Controls.Add( this.subStringsGridControl );
			this.panel2.Name = "panel2";
			// 
			// subStringsErrorLabel
			// 
			resources.ApplyResources( this.subStringsErrorLabel, "subStringsErrorLabel" );
			this.subStringsErrorLabel.Name = "subStringsErrorLabel";
			// 
			// subStringsGridControl
			// 
			resources.ApplyResources( this.subStringsGridControl, "subStringsGridControl" );
			this.subStringsGridControl.MainView = this.subStringsGridView;
			this.subStringsGridControl.Name = "subStringsGridControl";
			this.subStringsGridControl.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit2} );
			this.subStringsGridControl.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.subStringsGridView} );
			this.subStringsGridControl.ProcessGridKey += new System.Windows.Forms.KeyEventHandler( this.subStringsGridControl_ProcessGridKey );
			// 
			// subStringsGridView
			// 
			this.subStringsGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.subStringsGridView.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.subStringsNameColumn,
			this.subStringsScreenDataColumn,
			this.subStringsOverrideColumn,
			this.subStringsValueColumn} );
			this.subStringsGridView.GridControl = this.subStringsGridControl;
			this.subStringsGridView.Name = "subStringsGridView";
			this.subStringsGridView.OptionsCustomization.AllowFilter = false;
			this.subStringsGridView.OptionsCustomization.AllowGroup = false;
			this.subStringsGridView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.subStringsGridView.OptionsFilter.AllowFilterEditor = false;
			this.subStringsGridView.OptionsFilter.AllowMRUFilterList = false;
			this.subStringsGridView.OptionsLayout.LayoutVersion = "1";
			this.subStringsGridView.OptionsLayout.StoreDataSettings = false;
			this.subStringsGridView.OptionsLayout.StoreVisualOptions = false;
			this.subStringsGridView.OptionsMenu.EnableColumnMenu = false;
			this.subStringsGridView.OptionsMenu.EnableFooterMenu = false;
			this.subStringsGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.subStringsGridView.OptionsView.ShowGroupPanel = false;
			this.subStringsGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler( this.subStringsGridView_CellValueChanged );
			this.subStringsGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler( this.subStringsGridView_CellValueChanging );
			this.subStringsGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler( this.subStringsGridView_RowUpdated );
			// 
			// subStringsNameColumn
			// 
			this.subStringsNameColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.subStringsNameColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources( this.subStringsNameColumn, "subStringsNameColumn" );
			this.subStringsNameColumn.FieldName = NameColumn;
			this.subStringsNameColumn.Name = "subStringsNameColumn";
			this.subStringsNameColumn.OptionsColumn.AllowEdit = false;
			this.subStringsNameColumn.OptionsColumn.AllowMove = false;
			this.subStringsNameColumn.OptionsColumn.ReadOnly = true;
			this.subStringsNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.subStringsNameColumn.OptionsFilter.AllowFilter = false;
			// 
			// subStringsScreenDataColumn
			// 
			resources.ApplyResources( this.subStringsScreenDataColumn, "subStringsScreenDataColumn" );
			this.subStringsScreenDataColumn.FieldName = DefaultValueColumn;
			this.subStringsScreenDataColumn.Name = "subStringsScreenDataColumn";
			this.subStringsScreenDataColumn.OptionsColumn.AllowEdit = false;
			this.subStringsScreenDataColumn.OptionsColumn.AllowMove = false;
			this.subStringsScreenDataColumn.OptionsColumn.ReadOnly = true;
			this.subStringsScreenDataColumn.OptionsFilter.AllowAutoFilter = false;
			this.subStringsScreenDataColumn.OptionsFilter.AllowFilter = false;
			// 
			// subStringsOverrideColumn
			// 
			this.subStringsOverrideColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.subStringsOverrideColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources( this.subStringsOverrideColumn, "subStringsOverrideColumn" );
			this.subStringsOverrideColumn.FieldName = OverrideColumn;
			this.subStringsOverrideColumn.Name = "subStringsOverrideColumn";
			this.subStringsOverrideColumn.OptionsColumn.AllowMove = false;
			this.subStringsOverrideColumn.OptionsFilter.AllowAutoFilter = false;
			this.subStringsOverrideColumn.OptionsFilter.AllowFilter = false;
			// 
			// subStringsValueColumn
			// 
			this.subStringsValueColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.subStringsValueColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources( this.subStringsValueColumn, "subStringsValueColumn" );
			this.subStringsValueColumn.FieldName = ValueColumn;
			this.subStringsValueColumn.Name = "subStringsValueColumn";
			this.subStringsValueColumn.OptionsColumn.AllowMove = false;
			this.subStringsValueColumn.OptionsFilter.AllowAutoFilter = false;
			this.subStringsValueColumn.OptionsFilter.AllowFilter = false;
			// 
			// repositoryItemCheckEdit2
			// 
			this.repositoryItemCheckEdit2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.repositoryItemCheckEdit2.LookAndFeel.UseWindowsXPTheme = true;
			this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
			this.repositoryItemCheckEdit2.CheckedChanged += new System.EventHandler( this.repositoryItemCheckEdit2_CheckedChanged );
			// 
			// tabPage2
			// 
			resources.ApplyResources( this.tabPage2, "tabPage2" );
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// menuStrip1
			// 
			resources.ApplyResources( this.menuStrip1, "menuStrip1" );
			this.menuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.commandToolStripMenuItem,
			this.administerToolStripMenuItem,
			this.toolsToolStripMenuItem,
			this.helpToolStripMenuItem} );
			this.menuStrip1.Name = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.newToolStripMenuItem,
			this.openToolStripMenuItem,
			this.toolStripSeparator2,
			this.saveToolStripMenuItem,
			this.saveAndCheckInToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.toolStripSeparator1,
			this.viewSourceToolStripMenuItem,
			this.runScriptToolStripMenuItem,
			this.toolStripSeparator3,
			this.recentFileToolStripMenuItem,
			this.toolStripSeparator7,
			this.closeToolStripMenuItem} );
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources( this.fileToolStripMenuItem, "fileToolStripMenuItem" );
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.New;
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			resources.ApplyResources( this.newToolStripMenuItem, "newToolStripMenuItem" );
			this.newToolStripMenuItem.Click += new System.EventHandler( this.newToolStripMenuItem_Click );
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Open;
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			resources.ApplyResources( this.openToolStripMenuItem, "openToolStripMenuItem" );
			this.openToolStripMenuItem.Click += new System.EventHandler( this.openToolStripMenuItem_Click );
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources( this.toolStripSeparator2, "toolStripSeparator2" );
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Save;
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			resources.ApplyResources( this.saveToolStripMenuItem, "saveToolStripMenuItem" );
			this.saveToolStripMenuItem.Click += new System.EventHandler( this.saveToolStripMenuItem_Click );
			// 
			// saveAndCheckInToolStripMenuItem
			// 
			resources.ApplyResources( this.saveAndCheckInToolStripMenuItem, "saveAndCheckInToolStripMenuItem" );
			this.saveAndCheckInToolStripMenuItem.Name = "saveAndCheckInToolStripMenuItem";
			this.saveAndCheckInToolStripMenuItem.Click += new System.EventHandler( this.saveAndCheckInToolStripMenuItem_Click );
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			resources.ApplyResources( this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem" );
			this.saveAsToolStripMenuItem.Click += new System.EventHandler( this.saveAsToolStripMenuItem_Click );
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources( this.toolStripSeparator1, "toolStripSeparator1" );
			// 
			// viewSourceToolStripMenuItem
			// 
			this.viewSourceToolStripMenuItem.Name = "viewSourceToolStripMenuItem";
			resources.ApplyResources( this.viewSourceToolStripMenuItem, "viewSourceToolStripMenuItem" );
			this.viewSourceToolStripMenuItem.Click += new System.EventHandler( this.viewSourceToolStripMenuItem_Click );
			// 
			// runScriptToolStripMenuItem
			// 
			this.runScriptToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Print;
			this.runScriptToolStripMenuItem.Name = "runScriptToolStripMenuItem";
			resources.ApplyResources( this.runScriptToolStripMenuItem, "runScriptToolStripMenuItem" );
			this.runScriptToolStripMenuItem.Click += new System.EventHandler( this.runScriptToolStripMenuItem_Click );
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources( this.toolStripSeparator3, "toolStripSeparator3" );
			// 
			// recentFileToolStripMenuItem
			// 
			this.recentFileToolStripMenuItem.Name = "recentFileToolStripMenuItem";
			resources.ApplyResources( this.recentFileToolStripMenuItem, "recentFileToolStripMenuItem" );
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources( this.toolStripSeparator7, "toolStripSeparator7" );
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			resources.ApplyResources( this.closeToolStripMenuItem, "closeToolStripMenuItem" );
			this.closeToolStripMenuItem.Click += new System.EventHandler( this.closeToolStripMenuItem_Click );
			// 
			// commandToolStripMenuItem
			// 
			this.commandToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.addToolStripMenuItem,
			this.removeToolStripMenuItem,
			this.toolStripSeparator4,
			this.cutToolStripMenuItem,
			this.copyToolStripMenuItem,
			this.pasteToolStripMenuItem,
			this.toolStripSeparator8,
			this.moveUpToolStripMenuItem,
			this.moveDownToolStripMenuItem} );
			this.commandToolStripMenuItem.Name = "commandToolStripMenuItem";
			resources.ApplyResources( this.commandToolStripMenuItem, "commandToolStripMenuItem" );
			this.commandToolStripMenuItem.DropDownOpening += new System.EventHandler( this.commandToolStripMenuItem_DropDownOpening );
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.AddFormat;
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			resources.ApplyResources( this.addToolStripMenuItem, "addToolStripMenuItem" );
			this.addToolStripMenuItem.Click += new System.EventHandler( this.addToolStripMenuItem_Click );
			// 
			// removeToolStripMenuItem
			// 
			this.removeToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.DeleteCommand;
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			resources.ApplyResources( this.removeToolStripMenuItem, "removeToolStripMenuItem" );
			this.removeToolStripMenuItem.Click += new System.EventHandler( this.removeToolStripMenuItem_Click );
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources( this.toolStripSeparator4, "toolStripSeparator4" );
			// 
			// cutToolStripMenuItem
			// 
			this.cutToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Cut;
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			resources.ApplyResources( this.cutToolStripMenuItem, "cutToolStripMenuItem" );
			this.cutToolStripMenuItem.Click += new System.EventHandler( this.cutToolStripMenuItem_Click );
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Copy;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			resources.ApplyResources( this.copyToolStripMenuItem, "copyToolStripMenuItem" );
			this.copyToolStripMenuItem.Click += new System.EventHandler( this.copyToolStripMenuItem_Click );
			// 
			// pasteToolStripMenuItem
			// 
			this.pasteToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Paste;
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			resources.ApplyResources( this.pasteToolStripMenuItem, "pasteToolStripMenuItem" );
			this.pasteToolStripMenuItem.Click += new System.EventHandler( this.pasteToolStripMenuItem_Click );
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources( this.toolStripSeparator8, "toolStripSeparator8" );
			// 
			// moveUpToolStripMenuItem
			// 
			this.moveUpToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.MoveUp;
			this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
			resources.ApplyResources( this.moveUpToolStripMenuItem, "moveUpToolStripMenuItem" );
			this.moveUpToolStripMenuItem.Click += new System.EventHandler( this.moveUpToolStripMenuItem_Click );
			// 
			// moveDownToolStripMenuItem
			// 
			this.moveDownToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.MoveDown;
			this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
			resources.ApplyResources( this.moveDownToolStripMenuItem, "moveDownToolStripMenuItem" );
			this.moveDownToolStripMenuItem.Click += new System.EventHandler( this.moveDownToolStripMenuItem_Click );
			// 
			// administerToolStripMenuItem
			// 
			this.administerToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.batchPrintingSetupToolStripMenuItem,
			this.folderAndFileLocationsSetupToolStripMenuItem} );
			this.administerToolStripMenuItem.Name = "administerToolStripMenuItem";
			resources.ApplyResources( this.administerToolStripMenuItem, "administerToolStripMenuItem" );
			// 
			// batchPrintingSetupToolStripMenuItem
			// 
			this.batchPrintingSetupToolStripMenuItem.Name = "batchPrintingSetupToolStripMenuItem";
			resources.ApplyResources( this.batchPrintingSetupToolStripMenuItem, "batchPrintingSetupToolStripMenuItem" );
			this.batchPrintingSetupToolStripMenuItem.Click += new System.EventHandler( this.batchPrintingSetupToolStripMenuItem_Click );
			// 
			// folderAndFileLocationsSetupToolStripMenuItem
			// 
			this.folderAndFileLocationsSetupToolStripMenuItem.Name = "folderAndFileLocationsSetupToolStripMenuItem";
			resources.ApplyResources( this.folderAndFileLocationsSetupToolStripMenuItem, "folderAndFileLocationsSetupToolStripMenuItem" );
			this.folderAndFileLocationsSetupToolStripMenuItem.Click += new System.EventHandler( this.folderAndFileLocationsSetupToolStripMenuItem_Click );
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.barTenderToolStripMenuItem,
			this.librarianToolStripMenuItem,
			this.printerMaestroToolStripMenuItem,
			this.reprintConsoleToolStripMenuItem,
			this.toolStripMenuItem1,
			this.commanderToolStripMenuItem,
			this.historyExplorerToolStripMenuItem,
			this.licenseServerToolStripMenuItem,
			this.printStationToolStripMenuItem,
			this.securityCenterToolStripMenuItem,
			this.systemDatabaseSetupToolStripMenuItem,
			this.toolStripMenuItem3,
			this.generalOptionsToolStripMenuItem} );
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			resources.ApplyResources( this.toolsToolStripMenuItem, "toolsToolStripMenuItem" );
			this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler( this.OnToolsMenuOpening );
			// 
			// barTenderToolStripMenuItem
			// 
			this.barTenderToolStripMenuItem.Name = "barTenderToolStripMenuItem";
			resources.ApplyResources( this.barTenderToolStripMenuItem, "barTenderToolStripMenuItem" );
			this.barTenderToolStripMenuItem.Click += new System.EventHandler( this.barTenderToolStripMenuItem_Click );
			// 
			// librarianToolStripMenuItem
			// 
			this.librarianToolStripMenuItem.Name = "librarianToolStripMenuItem";
			resources.ApplyResources( this.librarianToolStripMenuItem, "librarianToolStripMenuItem" );
			this.librarianToolStripMenuItem.Click += new System.EventHandler( this.librarianToolStripMenuItem_Click );
			// 
			// printerMaestroToolStripMenuItem
			// 
			this.printerMaestroToolStripMenuItem.Name = "printerMaestroToolStripMenuItem";
			resources.ApplyResources( this.printerMaestroToolStripMenuItem, "printerMaestroToolStripMenuItem" );
			this.printerMaestroToolStripMenuItem.Click += new System.EventHandler( this.printerMaestroToolStripMenuItem_Click );
			// 
			// reprintConsoleToolStripMenuItem
			// 
			this.reprintConsoleToolStripMenuItem.Name = "reprintConsoleToolStripMenuItem";
			resources.ApplyResources( this.reprintConsoleToolStripMenuItem, "reprintConsoleToolStripMenuItem" );
			this.reprintConsoleToolStripMenuItem.Click += new System.EventHandler( this.reprintConsoleToolStripMenuItem_Click );
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources( this.toolStripMenuItem1, "toolStripMenuItem1" );
			// 
			// commanderToolStripMenuItem
			// 
			this.commanderToolStripMenuItem.Name = "commanderToolStripMenuItem";
			resources.ApplyResources( this.commanderToolStripMenuItem, "commanderToolStripMenuItem" );
			this.commanderToolStripMenuItem.Click += new System.EventHandler( this.commanderToolStripMenuItem_Click );
			// 
			// historyExplorerToolStripMenuItem
			// 
			this.historyExplorerToolStripMenuItem.Name = "historyExplorerToolStripMenuItem";
			resources.ApplyResources( this.historyExplorerToolStripMenuItem, "historyExplorerToolStripMenuItem" );
			this.historyExplorerToolStripMenuItem.Click += new System.EventHandler( this.historyExplorerToolStripMenuItem_Click );
			// 
			// licenseServerToolStripMenuItem
			// 
			this.licenseServerToolStripMenuItem.Name = "licenseServerToolStripMenuItem";
			resources.ApplyResources( this.licenseServerToolStripMenuItem, "licenseServerToolStripMenuItem" );
			this.licenseServerToolStripMenuItem.Click += new System.EventHandler( this.licenseServerToolStripMenuItem_Click );
			// 
			// printStationToolStripMenuItem
			// 
			this.printStationToolStripMenuItem.Name = "printStationToolStripMenuItem";
			resources.ApplyResources( this.printStationToolStripMenuItem, "printStationToolStripMenuItem" );
			this.printStationToolStripMenuItem.Click += new System.EventHandler( this.printStationToolStripMenuItem_Click );
			// 
			// securityCenterToolStripMenuItem
			// 
			this.securityCenterToolStripMenuItem.Name = "securityCenterToolStripMenuItem";
			resources.ApplyResources( this.securityCenterToolStripMenuItem, "securityCenterToolStripMenuItem" );
			this.securityCenterToolStripMenuItem.Click += new System.EventHandler( this.securityCenterToolStripMenuItem_Click );
			// 
			// systemDatabaseSetupToolStripMenuItem
			// 
			this.systemDatabaseSetupToolStripMenuItem.Name = "systemDatabaseSetupToolStripMenuItem";
			resources.ApplyResources( this.systemDatabaseSetupToolStripMenuItem, "systemDatabaseSetupToolStripMenuItem" );
			this.systemDatabaseSetupToolStripMenuItem.Click += new System.EventHandler( this.systemDatabaseSetupToolStripMenuItem_Click );
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources( this.toolStripMenuItem3, "toolStripMenuItem3" );
			// 
			// generalOptionsToolStripMenuItem
			// 
			this.generalOptionsToolStripMenuItem.Name = "generalOptionsToolStripMenuItem";
			resources.ApplyResources( this.generalOptionsToolStripMenuItem, "generalOptionsToolStripMenuItem" );
			this.generalOptionsToolStripMenuItem.Click += new System.EventHandler( this.generalOptionsToolStripMenuItem_Click );
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.helpForScriptMakerToolStripMenuItem,
			this.toolStripSeparator10,
			this.techSupportToolStripMenuItem,
			this.systemInfoToolStripMenuItem,
			this.sendInformationToSupportToolStripMenuItem,
			this.toolStripMenuItem4,
			this.registerToolStripMenuItem,
			this.webToolStripMenuItem,
			this.toolStripSeparator11,
			this.aboutToolStripMenuItem} );
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources( this.helpToolStripMenuItem, "helpToolStripMenuItem" );
			// 
			// helpForScriptMakerToolStripMenuItem
			// 
			this.helpForScriptMakerToolStripMenuItem.Image = global::BatchMaker.Properties.Resources.Help;
			this.helpForScriptMakerToolStripMenuItem.Name = "helpForScriptMakerToolStripMenuItem";
			resources.ApplyResources( this.helpForScriptMakerToolStripMenuItem, "helpForScriptMakerToolStripMenuItem" );
			this.helpForScriptMakerToolStripMenuItem.Click += new System.EventHandler( this.helpForScriptMakerToolStripMenuItem_Click );
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			resources.ApplyResources( this.toolStripSeparator10, "toolStripSeparator10" );
			// 
			// techSupportToolStripMenuItem
			// 
			this.techSupportToolStripMenuItem.Name = "techSupportToolStripMenuItem";
			resources.ApplyResources( this.techSupportToolStripMenuItem, "techSupportToolStripMenuItem" );
			this.techSupportToolStripMenuItem.Click += new System.EventHandler( this.techSupportToolStripMenuItem_Click );
			// 
			// systemInfoToolStripMenuItem
			// 
			this.systemInfoToolStripMenuItem.Name = "systemInfoToolStripMenuItem";
			resources.ApplyResources( this.systemInfoToolStripMenuItem, "systemInfoToolStripMenuItem" );
			this.systemInfoToolStripMenuItem.Click += new System.EventHandler( this.systemInfoToolStripMenuItem_Click );
			// 
			// sendInformationToSupportToolStripMenuItem
			// 
			this.sendInformationToSupportToolStripMenuItem.Name = "sendInformationToSupportToolStripMenuItem";
			resources.ApplyResources( this.sendInformationToSupportToolStripMenuItem, "sendInformationToSupportToolStripMenuItem" );
			this.sendInformationToSupportToolStripMenuItem.Click += new System.EventHandler( this.sendInformationToSupportToolStripMenuItem_Click );
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources( this.toolStripMenuItem4, "toolStripMenuItem4" );
			// 
			// registerToolStripMenuItem
			// 
			this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
			resources.ApplyResources( this.registerToolStripMenuItem, "registerToolStripMenuItem" );
			this.registerToolStripMenuItem.Click += new System.EventHandler( this.registerToolStripMenuItem_Click );
			// 
			// webToolStripMenuItem
			// 
			this.webToolStripMenuItem.Name = "webToolStripMenuItem";
			resources.ApplyResources( this.webToolStripMenuItem, "webToolStripMenuItem" );
			this.webToolStripMenuItem.Click += new System.EventHandler( this.webToolStripMenuItem_Click );
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			resources.ApplyResources( this.toolStripSeparator11, "toolStripSeparator11" );
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources( this.aboutToolStripMenuItem, "aboutToolStripMenuItem" );
			this.aboutToolStripMenuItem.Click += new System.EventHandler( this.aboutToolStripMenuItem_Click );
			// 
			// toolStrip1
			// 
			resources.ApplyResources( this.toolStrip1, "toolStrip1" );
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
			this.newToolStripButton,
			this.openToolStripButton,
			this.saveToolStripButton,
			this.toolStripSeparator5,
			this.runScriptToolStripButton} );
			this.toolStrip1.Name = "toolStrip1";
			// 
			// newToolStripButton
			// 
			this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.newToolStripButton.Image = global::BatchMaker.Properties.Resources.New;
			resources.ApplyResources( this.newToolStripButton, "newToolStripButton" );
			this.newToolStripButton.Name = "newToolStripButton";
			this.newToolStripButton.Click += new System.EventHandler( this.newToolStripMenuItem_Click );
			// 
			// openToolStripButton
			// 
			this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openToolStripButton.Image = global::BatchMaker.Properties.Resources.Open;
			resources.ApplyResources( this.openToolStripButton, "openToolStripButton" );
			this.openToolStripButton.Name = "openToolStripButton";
			this.openToolStripButton.Click += new System.EventHandler( this.openToolStripMenuItem_Click );
			// 
			// saveToolStripButton
			// 
			this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveToolStripButton.Image = global::BatchMaker.Properties.Resources.Save;
			resources.ApplyResources( this.saveToolStripButton, "saveToolStripButton" );
			this.saveToolStripButton.Name = "saveToolStripButton";
			this.saveToolStripButton.Click += new System.EventHandler( this.saveToolStripMenuItem_Click );
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources( this.toolStripSeparator5, "toolStripSeparator5" );
			// 
			// runScriptToolStripButton
			// 
			this.runScriptToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.runScriptToolStripButton.Image = global::BatchMaker.Properties.Resources.Print;
			resources.ApplyResources( this.runScriptToolStripButton, "runScriptToolStripButton" );
			this.runScriptToolStripButton.Name = "runScriptToolStripButton";
			this.runScriptToolStripButton.Click += new System.EventHandler( this.runScriptToolStripMenuItem_Click );
			// 
			// printToolStripMenuItem1
			// 
			this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
			resources.ApplyResources( this.printToolStripMenuItem1, "printToolStripMenuItem1" );
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources( this.toolStripMenuItem5, "toolStripMenuItem5" );
			// 
			// gridControl1
			// 
			resources.ApplyResources( this.gridControl1, "gridControl1" );
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1} );
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2} );
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// gridColumn1
			// 
			resources.ApplyResources( this.gridColumn1, "gridColumn1" );
			this.gridColumn1.FieldName = NameColumn;
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn2
			// 
			resources.ApplyResources( this.gridColumn2, "gridColumn2" );
			this.gridColumn2.FieldName = ValueColumn;
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn2.OptionsColumn.AllowMove = false;
			this.gridColumn2.OptionsColumn.ReadOnly = true;
			// 
			// tableLayoutPanel5
			// 
			resources.ApplyResources( this.tableLayoutPanel5, "tableLayoutPanel5" );
			this.tableLayoutPanel5.Controls.Add( this.splitContainer1, 0, 2 );
			this.tableLayoutPanel5.Controls.Add( this.menuStrip1, 0, 0 );
			this.tableLayoutPanel5.Controls.Add( this.toolStrip1, 0, 1 );
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			// 
			// barTenderBackgroundWorker
			// 
			this.barTenderBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler( this.barTenderBackgroundWorker_DoWork );
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.tableLayoutPanel5 );
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Load += new System.EventHandler( this.MainForm_Load );
			this.Activated += new System.EventHandler( this.MainForm_Activated );
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.MainForm_FormClosing );
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel2.ResumeLayout( false );
			this.splitContainer1.ResumeLayout( false );
			this.tableLayoutPanel7.ResumeLayout( false );
			this.tableLayoutPanel8.ResumeLayout( false );
			this.tableLayoutPanel8.PerformLayout();
			this.formatListContextMenuStrip.ResumeLayout( false );
			this.tableLayoutPanel6.ResumeLayout( false );
			this.tableLayoutPanel6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.repeatCountUpDownEx)).EndInit();
			this.formatListToolStrip.ResumeLayout( false );
			this.formatListToolStrip.PerformLayout();
			this.tabControl.ResumeLayout( false );
			this.labelTabPage.ResumeLayout( false );
			this.tableLayoutPanel3.ResumeLayout( false );
			this.tableLayoutPanel3.PerformLayout();
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout( false );
			this.tableLayoutPanel1.PerformLayout();
			this.groupBox3.ResumeLayout( false );
			this.thumbnailPanel.ResumeLayout( false );
			this.overridesTabPage.ResumeLayout( false );
			this.tableLayoutPanel2.ResumeLayout( false );
			this.tableLayoutPanel2.PerformLayout();
			this.groupBox2.ResumeLayout( false );
			this.groupBox2.PerformLayout();
			this.overridesTableLayoutPanel.ResumeLayout( false );
			this.overridesTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberOfLabelsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.serializedCopiesNumeric)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.identicalCopiesNumeric)).EndInit();
			this.queryPromptsTabPage.ResumeLayout( false );
			this.panel1.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.queryPromptsGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queryPromptsGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			this.namedSubstringsTabPage.ResumeLayout( false );
			this.panel2.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.subStringsGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.subStringsGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
			this.menuStrip1.ResumeLayout( false );
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout( false );
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.tableLayoutPanel5.ResumeLayout( false );
			this.tableLayoutPanel5.PerformLayout();
			this.ResumeLayout( false );
		}
	}
}
