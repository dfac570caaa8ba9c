using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Xpo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data.Filtering;
using Seagull.Framework;
using Seagull.DataViewer.BarTender;


namespace Seagull.DataViewer.BarTender
{
    partial class Main
    {
        #region Private Member Variables

        private DevExpress.XtraGrid.GridLevelNode gridLevelNodeStatus;
        private DevExpress.XtraGrid.GridLevelNode gridLevelNodePrintMessage;
        private Seagull.BtSystem.DevExpressUtil.SGridView gridJobStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatusDateTime;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_jobStatusTimeEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatusENU;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_jobStateComboEdit;
        private DevExpress.Utils.ImageCollection m_statusIcons;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatusUTC;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit m_jobStatusDescription;
        private Seagull.BtSystem.DevExpressUtil.SGridView gridPrintMessages;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSeverity;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_printMessageSeverityComboEdit;
        private DevExpress.Utils.ImageCollection m_severityIcons;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnText;
        private Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit m_memoEditPrintMessages;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMessageDateTime;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMessageType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMessageResponse;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAppName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAppVersion;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnServerName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMessageUTC;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;

        private ReprintGridView printJobsView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnComputer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIdenticalCopies;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_currentStatusComboEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLabelFormat;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLabelFormatPath;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPrinter;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSerializedCopies;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCreatedTime;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_printJobTimeEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumberOfLabels;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn gripColumnTotalPages;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCreatedUTC;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit m_spooledUtcTimeEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnID;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnJobName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnErrorOccurred;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUser;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRevision;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnboundServerId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnboundFormatId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnboundPrinterId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnboundBlobUsed;

        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_printMessageTypeComboEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_printMessagesResponseComboEdit;

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridJobStatus = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumnStatusDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_jobStatusTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnStatusENU = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_jobStateComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.gridColumnStatusUTC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_jobStatusDescription = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.m_grid = new Seagull.BtSystem.DevExpressUtil.SGridControl();
            this.gridPrintMessages = new Seagull.BtSystem.DevExpressUtil.SGridView();
            this.gridColumnSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_printMessageSeverityComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.gridColumnText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_memoEditPrintMessages = new Seagull.BtSystem.DevExpressUtil.SRepositoryItemMemoExEdit();
            this.gridColumnMessageDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnMessageType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMessageResponse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAppName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAppVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnServerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnMessageUTC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.printJobsView = new ReprintGridView();
            this.gridColumnComputer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIdenticalCopies = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnLastStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_currentStatusComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnLabelFormat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLabelFormatPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPrinter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSerializedCopies = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnCreatedTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_printJobTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnNumberOfLabels = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gripColumnTotalPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnCreatedUTC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_spooledUtcTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.gridColumnID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnJobName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnErrorOccurred = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRevision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUnboundServerId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUnboundFormatId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUnboundPrinterId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUnboundBlobUsed = new DevExpress.XtraGrid.Columns.GridColumn();

            this.m_printMessageTypeComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_printMessagesResponseComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_layout = new DevExpress.XtraLayout.LayoutControl();
            this.m_printer = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_filter = new Seagull.BtSystem.DevExpressUtil.SFilterControl();
            this.m_timeTo = new DevExpress.XtraEditors.TimeEdit();
            this.m_timeFrom = new DevExpress.XtraEditors.TimeEdit();
            this.m_submit = new DevExpress.XtraEditors.SimpleButton();
            this.m_dateTo = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_dateFrom = new Seagull.BtSystem.DevExpressUtil.SDateEdit();
            this.m_timeSpan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_view = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_filterGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeSpanLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_printerLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_dateFromLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeToLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_filterLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_dateToLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_timeFromLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.m_titleItem = new DevExpress.XtraBars.BarStaticItem();
            this.m_searchCombo = new DevExpress.XtraBars.BarEditItem();
            this.m_searchComboEdit = new Seagull.DataViewer.DevExpressUtil.SRepositoryItemSearchBox();
            this.m_searchButton = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.m_timeSpanItem = new DevExpress.XtraBars.BarEditItem();
            this.m_timeSpanEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_searchButtonImages = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridJobStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusTimeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStateComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrintMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printMessageSeverityComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoEditPrintMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printJobsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_currentStatusComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printJobTimeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spooledUtcTimeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printMessageTypeComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printMessagesResponseComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_printer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printerLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_searchComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_searchButtonImages)).BeginInit();
            this.SuspendLayout();
            // 
            // gridJobStatus
            // 
            this.gridJobStatus.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridJobStatus.Appearance.Empty.BackColor")));
            this.gridJobStatus.Appearance.Empty.Options.UseBackColor = true;
            this.gridJobStatus.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridJobStatus.Appearance.FocusedRow.BackColor")));
            this.gridJobStatus.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridJobStatus.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridJobStatus.Appearance.HideSelectionRow.BackColor")));
            this.gridJobStatus.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridJobStatus.Appearance.HideSelectionRow.ForeColor")));
            this.gridJobStatus.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridJobStatus.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridJobStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridJobStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnStatusDateTime,
            this.gridColumnStatusENU,
            this.gridColumnStatusUTC,
            this.gridColumnDescription});
            this.gridJobStatus.EmptyMessage = "There is no data available for this view.";
            this.gridJobStatus.GridControl = this.m_grid;
            this.gridJobStatus.GroupEnabled = true;
            this.gridJobStatus.KeyFieldName = "";
            this.gridJobStatus.Name = "gridJobStatus";
            this.gridJobStatus.OptionsCustomization.AllowGroup = false;
            this.gridJobStatus.OptionsFilter.AllowFilterEditor = false;
            this.gridJobStatus.OptionsPrint.PrintDetails = true;
            this.gridJobStatus.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridJobStatus.OptionsSelection.MultiSelect = true;
            this.gridJobStatus.OptionsView.ShowGroupPanel = false;
            this.gridJobStatus.RetrievingMessage = "Retrieving Information...";
            this.gridJobStatus.SearchMode = false;
            this.gridJobStatus.ShowRetrievingMessage = false;
            this.gridJobStatus.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnStatusDateTime, DevExpress.Data.ColumnSortOrder.Ascending)});
            resources.ApplyResources(this.gridJobStatus, "gridJobStatus");
            // 
            // gridColumnStatusDateTime
            // 
            this.gridColumnStatusDateTime.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnStatusDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnStatusDateTime, "gridColumnStatusDateTime");
            this.gridColumnStatusDateTime.ColumnEdit = this.m_jobStatusTimeEdit;
            this.gridColumnStatusDateTime.FieldName = "ChangeDateTime";
            this.gridColumnStatusDateTime.Name = "gridColumnStatusDateTime";
            this.gridColumnStatusDateTime.OptionsColumn.AllowEdit = false;
            this.gridColumnStatusDateTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusDateTime.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusDateTime.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusDateTime.OptionsColumn.ReadOnly = true;
            this.gridColumnStatusDateTime.OptionsFilter.AllowFilter = false;
            // 
            // m_jobStatusTimeEdit
            // 
            resources.ApplyResources(this.m_jobStatusTimeEdit, "m_jobStatusTimeEdit");
            this.m_jobStatusTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_jobStatusTimeEdit.DisplayFormat.FormatString = "g";
            this.m_jobStatusTimeEdit.EditFormat.FormatString = "g";
            this.m_jobStatusTimeEdit.Mask.EditMask = resources.GetString("m_jobStatusTimeEdit.Mask.EditMask");
            this.m_jobStatusTimeEdit.Name = "m_jobStatusTimeEdit";
            // 
            // gridColumnStatusENU
            // 
            this.gridColumnStatusENU.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnStatusENU.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnStatusENU, "gridColumnStatusENU");
            this.gridColumnStatusENU.ColumnEdit = this.m_jobStateComboEdit;
            this.gridColumnStatusENU.FieldName = "JobStateID";
            this.gridColumnStatusENU.Name = "gridColumnStatusENU";
            this.gridColumnStatusENU.OptionsColumn.AllowEdit = false;
            this.gridColumnStatusENU.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusENU.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusENU.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusENU.OptionsColumn.ReadOnly = true;
            this.gridColumnStatusENU.OptionsFilter.AllowFilter = false;
            // 
            // m_jobStateComboEdit
            // 
            resources.ApplyResources(this.m_jobStateComboEdit, "m_jobStateComboEdit");
            this.m_jobStateComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_jobStateComboEdit.Buttons"))))});
            this.m_jobStateComboEdit.LargeImages = this.m_statusIcons;
            this.m_jobStateComboEdit.Name = "m_jobStateComboEdit";
            this.m_jobStateComboEdit.SmallImages = this.m_statusIcons;
            // 
            // m_statusIcons
            // 
            this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
            // 
            // gridColumnStatusUTC
            // 
            this.gridColumnStatusUTC.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnStatusUTC.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnStatusUTC, "gridColumnStatusUTC");
            this.gridColumnStatusUTC.ColumnEdit = this.repositoryItemTimeEdit1;
            this.gridColumnStatusUTC.FieldName = "UTC";
            this.gridColumnStatusUTC.Name = "gridColumnStatusUTC";
            this.gridColumnStatusUTC.OptionsColumn.AllowEdit = false;
            this.gridColumnStatusUTC.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusUTC.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusUTC.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusUTC.OptionsColumn.ReadOnly = true;
            this.gridColumnStatusUTC.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeEdit1
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit1, "repositoryItemTimeEdit1");
            this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            this.repositoryItemTimeEdit1.ReadOnly = true;
            // 
            // gridColumnDescription
            // 
            resources.ApplyResources(this.gridColumnDescription, "gridColumnDescription");
            this.gridColumnDescription.ColumnEdit = this.m_jobStatusDescription;
            this.gridColumnDescription.FieldName = "Description";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnDescription.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnDescription.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnDescription.OptionsColumn.ReadOnly = true;
            this.gridColumnDescription.OptionsFilter.AllowFilter = false;
            this.gridColumnDescription.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_jobStatusDescription
            // 
            resources.ApplyResources(this.m_jobStatusDescription, "m_jobStatusDescription");
            this.m_jobStatusDescription.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_jobStatusDescription.Appearance.BackColor")));
            this.m_jobStatusDescription.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_jobStatusDescription.Appearance.ForeColor")));
            this.m_jobStatusDescription.Appearance.Options.UseBackColor = true;
            this.m_jobStatusDescription.Appearance.Options.UseForeColor = true;
            this.m_jobStatusDescription.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_jobStatusDescription.Buttons"))))});
            this.m_jobStatusDescription.Name = "m_jobStatusDescription";
            this.m_jobStatusDescription.Parent = null;
            this.m_jobStatusDescription.PopupFormSize = new System.Drawing.Size(400, 300);
            this.m_jobStatusDescription.ReadOnly = true;
            this.m_jobStatusDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_jobStatusDescription.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_jobStatusDescription.ShowIcon = false;
            // 
            // m_grid
            // 
            resources.ApplyResources(this.m_grid, "m_grid");
            this.m_grid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.m_grid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.m_grid.EmbeddedNavigator.TextStringFormat = resources.GetString("m_grid.EmbeddedNavigator.TextStringFormat");
            gridLevelNode1.LevelTemplate = this.gridJobStatus;
            gridLevelNode1.RelationName = "Level2";
            gridLevelNode2.LevelTemplate = this.gridPrintMessages;
            gridLevelNode2.RelationName = "Level3";
            this.m_grid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            this.m_grid.MainView = this.printJobsView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_printJobTimeEdit,
            this.m_jobStatusTimeEdit,
            this.m_memoEditPrintMessages,
            this.repositoryItemTimeEdit3,
            this.m_currentStatusComboEdit,
            this.m_spooledUtcTimeEdit,
            this.m_printMessageTypeComboEdit,
            this.m_printMessageSeverityComboEdit,
            this.m_printMessagesResponseComboEdit,
            this.m_jobStateComboEdit,
            this.repositoryItemTimeEdit1,
            this.repositoryItemTimeEdit2,
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4,
            this.repositoryItemSpinEdit5,
            this.repositoryItemSpinEdit6,
            this.m_jobStatusDescription});
            this.m_grid.UseEmbeddedNavigator = true;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridPrintMessages,
            this.printJobsView,
            this.gridJobStatus});
            // 
            // gridPrintMessages
            // 
            this.gridPrintMessages.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridPrintMessages.Appearance.Empty.BackColor")));
            this.gridPrintMessages.Appearance.Empty.Options.UseBackColor = true;
            this.gridPrintMessages.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridPrintMessages.Appearance.FocusedRow.BackColor")));
            this.gridPrintMessages.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridPrintMessages.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridPrintMessages.Appearance.HideSelectionRow.BackColor")));
            this.gridPrintMessages.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridPrintMessages.Appearance.HideSelectionRow.ForeColor")));
            this.gridPrintMessages.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridPrintMessages.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridPrintMessages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridPrintMessages.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSeverity,
            this.gridColumnText,
            this.gridColumnMessageDateTime,
            this.gridColumnMessageType,
            this.gridColumnMessageResponse,
            this.gridColumnAppName,
            this.gridColumnAppVersion,
            this.gridColumnServerName,
            this.gridColumnNumber,
            this.gridColumnMessageUTC});
            this.gridPrintMessages.EmptyMessage = "There is no data available for this view.";
            this.gridPrintMessages.GridControl = this.m_grid;
            this.gridPrintMessages.GroupEnabled = true;
            this.gridPrintMessages.KeyFieldName = "";
            this.gridPrintMessages.Name = "gridPrintMessages";
            this.gridPrintMessages.OptionsDetail.EnableMasterViewMode = false;
            this.gridPrintMessages.OptionsDetail.ShowDetailTabs = false;
            this.gridPrintMessages.OptionsFilter.AllowFilterEditor = false;
            this.gridPrintMessages.OptionsPrint.PrintDetails = true;
            this.gridPrintMessages.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridPrintMessages.OptionsSelection.MultiSelect = true;
            this.gridPrintMessages.OptionsView.ShowGroupPanel = false;
            this.gridPrintMessages.RetrievingMessage = "Retrieving Information...";
            this.gridPrintMessages.SearchMode = false;
            this.gridPrintMessages.ShowRetrievingMessage = false;
            resources.ApplyResources(this.gridPrintMessages, "gridPrintMessages");
            // 
            // gridColumnSeverity
            // 
            this.gridColumnSeverity.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnSeverity.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnSeverity, "gridColumnSeverity");
            this.gridColumnSeverity.ColumnEdit = this.m_printMessageSeverityComboEdit;
            this.gridColumnSeverity.FieldName = "SeverityID";
            this.gridColumnSeverity.Name = "gridColumnSeverity";
            this.gridColumnSeverity.OptionsColumn.AllowEdit = false;
            this.gridColumnSeverity.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnSeverity.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnSeverity.OptionsColumn.ReadOnly = true;
            // 
            // m_printMessageSeverityComboEdit
            // 
            resources.ApplyResources(this.m_printMessageSeverityComboEdit, "m_printMessageSeverityComboEdit");
            this.m_printMessageSeverityComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_printMessageSeverityComboEdit.Buttons"))))});
            this.m_printMessageSeverityComboEdit.LargeImages = this.m_severityIcons;
            this.m_printMessageSeverityComboEdit.Name = "m_printMessageSeverityComboEdit";
            this.m_printMessageSeverityComboEdit.SmallImages = this.m_severityIcons;
            // 
            // m_severityIcons
            // 
            this.m_severityIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_severityIcons.ImageStream")));
            // 
            // gridColumnText
            // 
            this.gridColumnText.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnText.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnText, "gridColumnText");
            this.gridColumnText.ColumnEdit = this.m_memoEditPrintMessages;
            this.gridColumnText.FieldName = "Text";
            this.gridColumnText.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gridColumnText.Name = "gridColumnText";
            this.gridColumnText.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnText.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnText.OptionsColumn.ReadOnly = true;
            this.gridColumnText.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnText.OptionsFilter.AllowFilter = false;
            this.gridColumnText.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_memoEditPrintMessages
            // 
            this.m_memoEditPrintMessages.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("m_memoEditPrintMessages.Appearance.BackColor")));
            this.m_memoEditPrintMessages.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_memoEditPrintMessages.Appearance.ForeColor")));
            this.m_memoEditPrintMessages.Appearance.Options.UseBackColor = true;
            this.m_memoEditPrintMessages.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_memoEditPrintMessages, "m_memoEditPrintMessages");
            this.m_memoEditPrintMessages.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_memoEditPrintMessages.Buttons"))))});
            this.m_memoEditPrintMessages.Name = "m_memoEditPrintMessages";
            this.m_memoEditPrintMessages.Parent = null;
            this.m_memoEditPrintMessages.PopupFormSize = new System.Drawing.Size(300, 300);
            this.m_memoEditPrintMessages.ReadOnly = true;
            this.m_memoEditPrintMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_memoEditPrintMessages.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.m_memoEditPrintMessages.ShowIcon = false;
            // 
            // gridColumnMessageDateTime
            // 
            this.gridColumnMessageDateTime.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnMessageDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnMessageDateTime, "gridColumnMessageDateTime");
            this.gridColumnMessageDateTime.ColumnEdit = this.repositoryItemTimeEdit3;
            this.gridColumnMessageDateTime.FieldName = "EventDateTime";
            this.gridColumnMessageDateTime.Name = "gridColumnMessageDateTime";
            this.gridColumnMessageDateTime.OptionsColumn.AllowEdit = false;
            this.gridColumnMessageDateTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnMessageDateTime.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMessageDateTime.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemTimeEdit3
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit3, "repositoryItemTimeEdit3");
            this.repositoryItemTimeEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit3.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit3.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit3.Name = "repositoryItemTimeEdit3";
            // 
            // gridColumnMessageType
            // 
            this.gridColumnMessageType.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnMessageType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnMessageType, "gridColumnMessageType");
            this.gridColumnMessageType.FieldName = "unboundMessageTypeId";
            this.gridColumnMessageType.Name = "gridColumnMessageType";
            this.gridColumnMessageType.OptionsColumn.AllowEdit = false;
            this.gridColumnMessageType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnMessageType.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMessageType.OptionsColumn.ReadOnly = true;
            this.gridColumnMessageType.UnboundExpression = "[MessageTypeID].[MessageDescription]";
            this.gridColumnMessageType.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnMessageResponse
            // 
            this.gridColumnMessageResponse.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnMessageResponse.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnMessageResponse, "gridColumnMessageResponse");
            this.gridColumnMessageResponse.FieldName = "unboundResponseId";
            this.gridColumnMessageResponse.Name = "gridColumnMessageResponse";
            this.gridColumnMessageResponse.OptionsColumn.AllowEdit = false;
            this.gridColumnMessageResponse.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnMessageResponse.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMessageResponse.OptionsColumn.ReadOnly = true;
            this.gridColumnMessageResponse.UnboundExpression = "[ResponseID].[ResponseDescription]";
            this.gridColumnMessageResponse.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnAppName
            // 
            this.gridColumnAppName.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnAppName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnAppName, "gridColumnAppName");
            this.gridColumnAppName.FieldName = "unboundApplicationId";
            this.gridColumnAppName.Name = "gridColumnAppName";
            this.gridColumnAppName.OptionsColumn.AllowEdit = false;
            this.gridColumnAppName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnAppName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnAppName.OptionsColumn.ReadOnly = true;
            this.gridColumnAppName.UnboundExpression = "[ApplicationID].[Name]";
            this.gridColumnAppName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnAppVersion
            // 
            this.gridColumnAppVersion.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnAppVersion.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnAppVersion, "gridColumnAppVersion");
            this.gridColumnAppVersion.FieldName = "unboundApplicationVersion";
            this.gridColumnAppVersion.Name = "gridColumnAppVersion";
            this.gridColumnAppVersion.OptionsColumn.AllowEdit = false;
            this.gridColumnAppVersion.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnAppVersion.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnAppVersion.OptionsColumn.ReadOnly = true;
            this.gridColumnAppVersion.UnboundExpression = "[ApplicationID].[Version]";
            this.gridColumnAppVersion.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnServerName
            // 
            this.gridColumnServerName.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnServerName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnServerName, "gridColumnServerName");
            this.gridColumnServerName.FieldName = "gridColumnServerName";
            this.gridColumnServerName.Name = "gridColumnServerName";
            this.gridColumnServerName.OptionsColumn.AllowEdit = false;
            this.gridColumnServerName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnServerName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnServerName.OptionsColumn.ReadOnly = true;
            this.gridColumnServerName.UnboundExpression = "[ServerID].[ServerDescription]";
            this.gridColumnServerName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnNumber
            // 
            this.gridColumnNumber.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnNumber, "gridColumnNumber");
            this.gridColumnNumber.ColumnEdit = this.repositoryItemSpinEdit6;
            this.gridColumnNumber.FieldName = "Number";
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnNumber.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnNumber.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnNumber.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit6
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit6, "repositoryItemSpinEdit6");
            this.repositoryItemSpinEdit6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit6.MaxValue = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.repositoryItemSpinEdit6.Name = "repositoryItemSpinEdit6";
            // 
            // gridColumnMessageUTC
            // 
            this.gridColumnMessageUTC.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnMessageUTC.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnMessageUTC, "gridColumnMessageUTC");
            this.gridColumnMessageUTC.ColumnEdit = this.repositoryItemTimeEdit2;
            this.gridColumnMessageUTC.FieldName = "UTC";
            this.gridColumnMessageUTC.Name = "gridColumnMessageUTC";
            this.gridColumnMessageUTC.OptionsColumn.AllowEdit = false;
            this.gridColumnMessageUTC.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemTimeEdit2
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit2, "repositoryItemTimeEdit2");
            this.repositoryItemTimeEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit2.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit2.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
            this.repositoryItemTimeEdit2.ReadOnly = true;
            // 
            // printJobsView
            // 
            this.printJobsView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("printJobsView.Appearance.Empty.BackColor")));
            this.printJobsView.Appearance.Empty.BackColor2 = ((System.Drawing.Color)(resources.GetObject("printJobsView.Appearance.Empty.BackColor2")));
            this.printJobsView.Appearance.Empty.BorderColor = ((System.Drawing.Color)(resources.GetObject("printJobsView.Appearance.Empty.BorderColor")));
            this.printJobsView.Appearance.Empty.Options.UseBackColor = true;
            this.printJobsView.Appearance.Empty.Options.UseBorderColor = true;
            this.printJobsView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("printJobsView.Appearance.FocusedRow.BackColor")));
            this.printJobsView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.printJobsView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("printJobsView.Appearance.HideSelectionRow.BackColor")));
            this.printJobsView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("printJobsView.Appearance.HideSelectionRow.ForeColor")));
            this.printJobsView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.printJobsView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.printJobsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.printJobsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnComputer,
            this.gridColumnIdenticalCopies,
            this.gridColumnLastStatus,
            this.gridColumnLabelFormat,
            this.gridColumnLabelFormatPath,
            this.gridColumnPrinter,
            this.gridColumnSerializedCopies,
            this.gridColumnCreatedTime,
            this.gridColumnNumberOfLabels,
            this.gripColumnTotalPages,
            this.gridColumnCreatedUTC,
            this.gridColumnID,
            this.gridColumnJobName,
            this.gridColumnErrorOccurred,
            this.gridColumnUser,
            this.gridColumnRevision,
            this.gridColumnUnboundServerId,
            this.gridColumnUnboundFormatId,
            this.gridColumnUnboundPrinterId,
            this.gridColumnUnboundBlobUsed});
            this.printJobsView.EmptyMessage = "There is no data available for this view.";
            this.printJobsView.GridControl = this.m_grid;
            this.printJobsView.GroupEnabled = true;
            this.printJobsView.KeyFieldName = "";
            this.printJobsView.Name = "printJobsView";
            this.printJobsView.OptionsFilter.AllowFilterEditor = false;
            this.printJobsView.OptionsPrint.PrintDetails = true;
            this.printJobsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.printJobsView.OptionsSelection.MultiSelect = true;
            this.printJobsView.RetrievingMessage = "Retrieving Information...";
            this.printJobsView.SearchMode = false;
            this.printJobsView.ShowRetrievingMessage = false;
            this.printJobsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnCreatedTime, DevExpress.Data.ColumnSortOrder.Descending)});
            resources.ApplyResources(this.printJobsView, "printJobsView");
            this.printJobsView.FocusedRowLoaded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.OnGridFocusedRowLoaded);
            // 
            // gridColumnComputer
            // 
            this.gridColumnComputer.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnComputer.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnComputer, "gridColumnComputer");
            this.gridColumnComputer.FieldName = "ServerID.ServerDescription";
            this.gridColumnComputer.Name = "gridColumnComputer";
            this.gridColumnComputer.OptionsColumn.AllowEdit = false;
            this.gridColumnComputer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnComputer.OptionsColumn.ReadOnly = true;
            this.gridColumnComputer.UnboundExpression = "[ServerID].[ServerDescription]";
            this.gridColumnComputer.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnIdenticalCopies
            // 
            this.gridColumnIdenticalCopies.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnIdenticalCopies.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnIdenticalCopies, "gridColumnIdenticalCopies");
            this.gridColumnIdenticalCopies.ColumnEdit = this.repositoryItemSpinEdit1;
            this.gridColumnIdenticalCopies.FieldName = "IdenticalCopies";
            this.gridColumnIdenticalCopies.Name = "gridColumnIdenticalCopies";
            this.gridColumnIdenticalCopies.OptionsColumn.AllowEdit = false;
            this.gridColumnIdenticalCopies.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnIdenticalCopies.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // gridColumnLastStatus
            // 
            this.gridColumnLastStatus.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnLastStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnLastStatus, "gridColumnLastStatus");
            this.gridColumnLastStatus.ColumnEdit = this.m_currentStatusComboEdit;
            this.gridColumnLastStatus.FieldName = "CurrentJobState";
            this.gridColumnLastStatus.Name = "gridColumnLastStatus";
            this.gridColumnLastStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnLastStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnLastStatus.OptionsColumn.ReadOnly = true;
            // 
            // m_currentStatusComboEdit
            // 
            resources.ApplyResources(this.m_currentStatusComboEdit, "m_currentStatusComboEdit");
            this.m_currentStatusComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_currentStatusComboEdit.Buttons"))))});
            this.m_currentStatusComboEdit.LargeImages = this.m_statusIcons;
            this.m_currentStatusComboEdit.Name = "m_currentStatusComboEdit";
            this.m_currentStatusComboEdit.ReadOnly = true;
            // 
            // gridColumnLabelFormat
            // 
            this.gridColumnLabelFormat.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnLabelFormat.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnLabelFormat, "gridColumnLabelFormat");
            this.gridColumnLabelFormat.FieldName = "FormatNameID.Name";
            this.gridColumnLabelFormat.Name = "gridColumnLabelFormat";
            this.gridColumnLabelFormat.OptionsColumn.AllowEdit = false;
            this.gridColumnLabelFormat.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnLabelFormat.OptionsColumn.ReadOnly = true;
            this.gridColumnLabelFormat.UnboundExpression = "[FormatNameID].[Name]";
            this.gridColumnLabelFormat.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnLabelFormatPath
            // 
            this.gridColumnLabelFormatPath.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnLabelFormatPath.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnLabelFormatPath, "gridColumnLabelFormatPath");
            this.gridColumnLabelFormatPath.FieldName = "FormatPathString";
            this.gridColumnLabelFormatPath.Name = "gridColumnLabelFormatPath";
            this.gridColumnLabelFormatPath.OptionsColumn.AllowEdit = false;
            this.gridColumnLabelFormatPath.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnLabelFormatPath.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnLabelFormatPath.OptionsColumn.ReadOnly = true;
            this.gridColumnLabelFormatPath.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnLabelFormatPath.OptionsFilter.AllowFilter = false;
            this.gridColumnLabelFormatPath.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            // 
            // gridColumnPrinter
            // 
            this.gridColumnPrinter.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnPrinter.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnPrinter, "gridColumnPrinter");
            this.gridColumnPrinter.FieldName = "PrinterID.PrinterDescription";
            this.gridColumnPrinter.Name = "gridColumnPrinter";
            this.gridColumnPrinter.OptionsColumn.AllowEdit = false;
            this.gridColumnPrinter.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnPrinter.OptionsColumn.ReadOnly = true;
            this.gridColumnPrinter.UnboundExpression = "[PrinterID].[PrinterDescription]";
            this.gridColumnPrinter.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnSerializedCopies
            // 
            this.gridColumnSerializedCopies.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnSerializedCopies.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnSerializedCopies, "gridColumnSerializedCopies");
            this.gridColumnSerializedCopies.ColumnEdit = this.repositoryItemSpinEdit2;
            this.gridColumnSerializedCopies.FieldName = "SerializedCopies";
            this.gridColumnSerializedCopies.Name = "gridColumnSerializedCopies";
            this.gridColumnSerializedCopies.OptionsColumn.AllowEdit = false;
            this.gridColumnSerializedCopies.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnSerializedCopies.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // gridColumnCreatedTime
            // 
            this.gridColumnCreatedTime.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnCreatedTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnCreatedTime, "gridColumnCreatedTime");
            this.gridColumnCreatedTime.ColumnEdit = this.m_printJobTimeEdit;
            this.gridColumnCreatedTime.FieldName = "SpooledTime";
            this.gridColumnCreatedTime.Name = "gridColumnCreatedTime";
            this.gridColumnCreatedTime.OptionsColumn.AllowEdit = false;
            this.gridColumnCreatedTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCreatedTime.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnCreatedTime.OptionsColumn.ReadOnly = true;
            this.gridColumnCreatedTime.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnCreatedTime.OptionsFilter.AllowFilter = false;
            // 
            // m_printJobTimeEdit
            // 
            resources.ApplyResources(this.m_printJobTimeEdit, "m_printJobTimeEdit");
            this.m_printJobTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_printJobTimeEdit.DisplayFormat.FormatString = "g";
            this.m_printJobTimeEdit.EditFormat.FormatString = "g";
            this.m_printJobTimeEdit.Mask.EditMask = resources.GetString("m_printJobTimeEdit.Mask.EditMask");
            this.m_printJobTimeEdit.Name = "m_printJobTimeEdit";
            this.m_printJobTimeEdit.ReadOnly = true;
            // 
            // gridColumnNumberOfLabels
            // 
            this.gridColumnNumberOfLabels.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnNumberOfLabels.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnNumberOfLabels, "gridColumnNumberOfLabels");
            this.gridColumnNumberOfLabels.ColumnEdit = this.repositoryItemSpinEdit3;
            this.gridColumnNumberOfLabels.FieldName = "TotalLabels";
            this.gridColumnNumberOfLabels.Name = "gridColumnNumberOfLabels";
            this.gridColumnNumberOfLabels.OptionsColumn.AllowEdit = false;
            this.gridColumnNumberOfLabels.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnNumberOfLabels.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.IsFloatValue = false;
            this.repositoryItemSpinEdit3.Mask.EditMask = resources.GetString("repositoryItemSpinEdit3.Mask.EditMask");
            this.repositoryItemSpinEdit3.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // gripColumnTotalPages
            // 
            this.gripColumnTotalPages.AppearanceCell.Options.UseTextOptions = true;
            this.gripColumnTotalPages.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gripColumnTotalPages, "gripColumnTotalPages");
            this.gripColumnTotalPages.ColumnEdit = this.repositoryItemSpinEdit4;
            this.gripColumnTotalPages.FieldName = "TotalPages";
            this.gripColumnTotalPages.Name = "gripColumnTotalPages";
            this.gripColumnTotalPages.OptionsColumn.AllowEdit = false;
            this.gripColumnTotalPages.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gripColumnTotalPages.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemSpinEdit4
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.IsFloatValue = false;
            this.repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
            this.repositoryItemSpinEdit4.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            // 
            // gridColumnCreatedUTC
            // 
            this.gridColumnCreatedUTC.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnCreatedUTC.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridColumnCreatedUTC, "gridColumnCreatedUTC");
            this.gridColumnCreatedUTC.ColumnEdit = this.m_spooledUtcTimeEdit;
            this.gridColumnCreatedUTC.FieldName = "SpooledTimeUTC";
            this.gridColumnCreatedUTC.Name = "gridColumnCreatedUTC";
            this.gridColumnCreatedUTC.OptionsColumn.AllowEdit = false;
            this.gridColumnCreatedUTC.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCreatedUTC.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCreatedUTC.OptionsColumn.ReadOnly = true;
            this.gridColumnCreatedUTC.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnCreatedUTC.OptionsFilter.AllowFilter = false;
            // 
            // m_spooledUtcTimeEdit
            // 
            resources.ApplyResources(this.m_spooledUtcTimeEdit, "m_spooledUtcTimeEdit");
            this.m_spooledUtcTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_spooledUtcTimeEdit.DisplayFormat.FormatString = "g";
            this.m_spooledUtcTimeEdit.EditFormat.FormatString = "g";
            this.m_spooledUtcTimeEdit.Name = "m_spooledUtcTimeEdit";
            // 
            // gridColumnID
            // 
            resources.ApplyResources(this.gridColumnID, "gridColumnID");
            this.gridColumnID.ColumnEdit = this.repositoryItemSpinEdit5;
            this.gridColumnID.FieldName = "PrintJobID";
            this.gridColumnID.Name = "gridColumnID";
            this.gridColumnID.OptionsColumn.AllowEdit = false;
            this.gridColumnID.OptionsColumn.ReadOnly = true;
            this.gridColumnID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.IsFloatValue = false;
            this.repositoryItemSpinEdit5.Mask.EditMask = resources.GetString("repositoryItemSpinEdit5.Mask.EditMask");
            this.repositoryItemSpinEdit5.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            // 
            // gridColumnJobName
            // 
            resources.ApplyResources(this.gridColumnJobName, "gridColumnJobName");
            this.gridColumnJobName.FieldName = "NameID.Name";
            this.gridColumnJobName.Name = "gridColumnJobName";
            this.gridColumnJobName.OptionsColumn.AllowEdit = false;
            this.gridColumnJobName.OptionsColumn.ReadOnly = true;
            this.gridColumnJobName.UnboundExpression = "[NameID].[Name]";
            this.gridColumnJobName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnErrorOccurred
            // 
            resources.ApplyResources(this.gridColumnErrorOccurred, "gridColumnErrorOccurred");
            this.gridColumnErrorOccurred.FieldName = "ErrorOccurred";
            this.gridColumnErrorOccurred.Name = "gridColumnErrorOccurred";
            this.gridColumnErrorOccurred.OptionsColumn.AllowEdit = false;
            this.gridColumnErrorOccurred.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnErrorOccurred.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnUser
            // 
            resources.ApplyResources(this.gridColumnUser, "gridColumnUser");
            this.gridColumnUser.FieldName = "UserID.Name";
            this.gridColumnUser.Name = "gridColumnUser";
            this.gridColumnUser.OptionsColumn.AllowEdit = false;
            this.gridColumnUser.OptionsColumn.ReadOnly = true;
            this.gridColumnUser.UnboundExpression = "[UserID].[Name]";
            this.gridColumnUser.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnRevision
            // 
            resources.ApplyResources(this.gridColumnRevision, "gridColumnRevision");
            this.gridColumnRevision.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumnRevision.FieldName = "FormatID.RevisionString";
            this.gridColumnRevision.Name = "gridColumnRevision";
            this.gridColumnRevision.OptionsColumn.AllowEdit = false;
            this.gridColumnRevision.OptionsColumn.ReadOnly = true;
            this.gridColumnRevision.UnboundExpression = "[FormatID].[RevisionString]";
            this.gridColumnRevision.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnUnboundServerId
            // 
            this.gridColumnUnboundServerId.FieldName = "ServerID.ServerID";
            this.gridColumnUnboundServerId.Name = "gridColumnUnboundServerId";
            this.gridColumnUnboundServerId.OptionsColumn.AllowEdit = false;
            this.gridColumnUnboundServerId.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnboundServerId.OptionsColumn.ReadOnly = true;
            this.gridColumnUnboundServerId.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnUnboundServerId.OptionsColumn.ShowInExpressionEditor = false;
            this.gridColumnUnboundServerId.UnboundExpression = "[ServerID].[ServerID]";
            this.gridColumnUnboundServerId.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // gridColumnUnboundFormatId
            // 
            this.gridColumnUnboundFormatId.FieldName = "FormatID.FormatID";
            this.gridColumnUnboundFormatId.Name = "gridColumnUnboundFormatId";
            this.gridColumnUnboundFormatId.OptionsColumn.AllowEdit = false;
            this.gridColumnUnboundFormatId.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnboundFormatId.OptionsColumn.ReadOnly = true;
            this.gridColumnUnboundFormatId.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnUnboundFormatId.OptionsColumn.ShowInExpressionEditor = false;
            this.gridColumnUnboundFormatId.UnboundExpression = "[FormatID].[FormatID]";
            this.gridColumnUnboundFormatId.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // gridColumnUnboundPrinterId
            // 
            this.gridColumnUnboundPrinterId.FieldName = "PrinterID.PrinterID";
            this.gridColumnUnboundPrinterId.Name = "gridColumnUnboundPrinterId";
            this.gridColumnUnboundPrinterId.OptionsColumn.AllowEdit = false;
            this.gridColumnUnboundPrinterId.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnboundPrinterId.OptionsColumn.ReadOnly = true;
            this.gridColumnUnboundPrinterId.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnUnboundPrinterId.OptionsColumn.ShowInExpressionEditor = false;
            this.gridColumnUnboundPrinterId.UnboundExpression = "[PrinterID].[PrinterID]";
            this.gridColumnUnboundPrinterId.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            // 
            // gridColumnUnboundBlobUsed
            // 
            resources.ApplyResources(this.gridColumnUnboundBlobUsed, "gridColumnUnboundBlobUsed");
            this.gridColumnUnboundBlobUsed.FieldName = "FormatBlobUsed";
            this.gridColumnUnboundBlobUsed.Name = "gridColumnUnboundBlobUsed";
            this.gridColumnUnboundBlobUsed.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnboundBlobUsed.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnUnboundBlobUsed.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // m_printMessageTypeComboEdit
            // 
            resources.ApplyResources(this.m_printMessageTypeComboEdit, "m_printMessageTypeComboEdit");
            this.m_printMessageTypeComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_printMessageTypeComboEdit.Buttons"))))});
            this.m_printMessageTypeComboEdit.Name = "m_printMessageTypeComboEdit";
            // 
            // m_printMessagesResponseComboEdit
            // 
            resources.ApplyResources(this.m_printMessagesResponseComboEdit, "m_printMessagesResponseComboEdit");
            this.m_printMessagesResponseComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_printMessagesResponseComboEdit.Buttons"))))});
            this.m_printMessagesResponseComboEdit.Name = "m_printMessagesResponseComboEdit";
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomizationMenu = false;
            resources.ApplyResources(this.m_layout, "m_layout");
            this.m_layout.Controls.Add(this.m_printer);
            this.m_layout.Controls.Add(this.m_filter);
            this.m_layout.Controls.Add(this.m_timeTo);
            this.m_layout.Controls.Add(this.m_timeFrom);
            this.m_layout.Controls.Add(this.m_submit);
            this.m_layout.Controls.Add(this.m_dateTo);
            this.m_layout.Controls.Add(this.m_dateFrom);
            this.m_layout.Controls.Add(this.m_timeSpan);
            this.m_layout.Controls.Add(this.m_view);
            this.m_layout.LookAndFeel.SkinName = "Blue";
            this.m_layout.Name = "m_layout";
            this.m_layout.Root = this.layoutControlGroup1;
            // 
            // m_printer
            // 
            resources.ApplyResources(this.m_printer, "m_printer");
            this.m_printer.Name = "m_printer";
            this.m_printer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_printer.Properties.Buttons"))))});
            this.m_printer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_printer.StyleController = this.m_layout;
            this.m_printer.SelectedIndexChanged += new System.EventHandler(this.OnPrinterSelectedIndexChanged);
            // 
            // m_filter
            // 
            this.m_filter.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.m_filter, "m_filter");
            this.m_filter.LookAndFeel.SkinName = "Blue";
            this.m_filter.Name = "m_filter";
            this.m_filter.ShowGroupCommandsIcon = true;
            this.m_filter.ShowOperandTypeIcon = true;
            this.m_filter.SourceControl = this.m_grid;
            // 
            // m_timeTo
            // 
            resources.ApplyResources(this.m_timeTo, "m_timeTo");
            this.m_timeTo.Name = "m_timeTo";
            this.m_timeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeTo.StyleController = this.m_layout;
            // 
            // m_timeFrom
            // 
            resources.ApplyResources(this.m_timeFrom, "m_timeFrom");
            this.m_timeFrom.Name = "m_timeFrom";
            this.m_timeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeFrom.StyleController = this.m_layout;
            // 
            // m_submit
            // 
            resources.ApplyResources(this.m_submit, "m_submit");
            this.m_submit.Name = "m_submit";
            this.m_submit.StyleController = this.m_layout;
            this.m_submit.Click += new System.EventHandler(this.OnApplyFilterClick);
            // 
            // m_dateTo
            // 
            this.m_dateTo.EditValue = null;
            resources.ApplyResources(this.m_dateTo, "m_dateTo");
            this.m_dateTo.Name = "m_dateTo";
            this.m_dateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTo.Properties.Buttons"))))});
            this.m_dateTo.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dateTo.StyleController = this.m_layout;
            // 
            // m_dateFrom
            // 
            this.m_dateFrom.EditValue = null;
            resources.ApplyResources(this.m_dateFrom, "m_dateFrom");
            this.m_dateFrom.Name = "m_dateFrom";
            this.m_dateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateFrom.Properties.Buttons"))))});
            this.m_dateFrom.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_dateFrom.StyleController = this.m_layout;
            // 
            // m_timeSpan
            // 
            resources.ApplyResources(this.m_timeSpan, "m_timeSpan");
            this.m_timeSpan.Name = "m_timeSpan";
            this.m_timeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_timeSpan.Properties.Buttons"))))});
            this.m_timeSpan.Properties.Items.AddRange(new object[] {
            resources.GetString("m_timeSpan.Properties.Items"),
            resources.GetString("m_timeSpan.Properties.Items1"),
            resources.GetString("m_timeSpan.Properties.Items2"),
            resources.GetString("m_timeSpan.Properties.Items3"),
            resources.GetString("m_timeSpan.Properties.Items4")});
            this.m_timeSpan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_timeSpan.StyleController = this.m_layout;
            // 
            // m_view
            // 
            resources.ApplyResources(this.m_view, "m_view");
            this.m_view.MaximumSize = new System.Drawing.Size(151, 20);
            this.m_view.MinimumSize = new System.Drawing.Size(151, 20);
            this.m_view.Name = "m_view";
            this.m_view.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_view.Properties.Buttons"))))});
            this.m_view.Properties.Items.AddRange(new object[] {
            resources.GetString("m_view.Properties.Items"),
            resources.GetString("m_view.Properties.Items1"),
            resources.GetString("m_view.Properties.Items2"),
            resources.GetString("m_view.Properties.Items3"),
            resources.GetString("m_view.Properties.Items4")});
            this.m_view.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_view.StyleController = this.m_layout;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_filterGroup});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1028, 211);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_filterGroup
            // 
            resources.ApplyResources(this.m_filterGroup, "m_filterGroup");
            this.m_filterGroup.ExpandButtonVisible = true;
            this.m_filterGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.m_timeSpanLayout,
            this.m_printerLayout,
            this.emptySpaceItem4,
            this.m_dateFromLayout,
            this.m_timeToLayout,
            this.m_filterLayout,
            this.emptySpaceItem2,
            this.layoutControlItem7,
            this.emptySpaceItem1,
            this.m_dateToLayout,
            this.m_timeFromLayout});
            this.m_filterGroup.Location = new System.Drawing.Point(0, 0);
            this.m_filterGroup.Name = "m_filterGroup";
            this.m_filterGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
            this.m_filterGroup.Size = new System.Drawing.Size(1026, 209);
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Control = this.m_view;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 5, 5);
            this.layoutControlItem1.Size = new System.Drawing.Size(216, 30);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(53, 13);
            // 
            // m_timeSpanLayout
            // 
            resources.ApplyResources(this.m_timeSpanLayout, "m_timeSpanLayout");
            this.m_timeSpanLayout.Control = this.m_timeSpan;
            this.m_timeSpanLayout.Location = new System.Drawing.Point(0, 30);
            this.m_timeSpanLayout.Name = "m_timeSpanLayout";
            this.m_timeSpanLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_timeSpanLayout.Size = new System.Drawing.Size(216, 25);
            this.m_timeSpanLayout.TextSize = new System.Drawing.Size(53, 13);
            // 
            // m_printerLayout
            // 
            resources.ApplyResources(this.m_printerLayout, "m_printerLayout");
            this.m_printerLayout.Control = this.m_printer;
            this.m_printerLayout.Location = new System.Drawing.Point(216, 0);
            this.m_printerLayout.MaxSize = new System.Drawing.Size(200, 30);
            this.m_printerLayout.MinSize = new System.Drawing.Size(200, 30);
            this.m_printerLayout.Name = "m_printerLayout";
            this.m_printerLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 5, 5);
            this.m_printerLayout.Size = new System.Drawing.Size(200, 30);
            this.m_printerLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_printerLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.m_printerLayout.TextSize = new System.Drawing.Size(36, 13);
            this.m_printerLayout.TextToControlDistance = 5;
            // 
            // emptySpaceItem4
            // 
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(216, 30);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(178, 25);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(178, 25);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(200, 25);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateFromLayout
            // 
            resources.ApplyResources(this.m_dateFromLayout, "m_dateFromLayout");
            this.m_dateFromLayout.Control = this.m_dateFrom;
            this.m_dateFromLayout.Location = new System.Drawing.Point(0, 55);
            this.m_dateFromLayout.Name = "m_dateFromLayout";
            this.m_dateFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_dateFromLayout.Size = new System.Drawing.Size(216, 25);
            this.m_dateFromLayout.TextSize = new System.Drawing.Size(53, 13);
            // 
            // m_timeToLayout
            // 
            resources.ApplyResources(this.m_timeToLayout, "m_timeToLayout");
            this.m_timeToLayout.Control = this.m_timeTo;
            this.m_timeToLayout.Location = new System.Drawing.Point(216, 80);
            this.m_timeToLayout.MaxSize = new System.Drawing.Size(156, 25);
            this.m_timeToLayout.MinSize = new System.Drawing.Size(156, 25);
            this.m_timeToLayout.Name = "m_timeToLayout";
            this.m_timeToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeToLayout.Size = new System.Drawing.Size(200, 25);
            this.m_timeToLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeToLayout.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.m_timeToLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeToLayout.TextToControlDistance = 0;
            this.m_timeToLayout.TextVisible = false;
            // 
            // m_filterLayout
            // 
            resources.ApplyResources(this.m_filterLayout, "m_filterLayout");
            this.m_filterLayout.Control = this.m_filter;
            this.m_filterLayout.Location = new System.Drawing.Point(0, 105);
            this.m_filterLayout.Name = "m_filterLayout";
            this.m_filterLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 6);
            this.m_filterLayout.Size = new System.Drawing.Size(1008, 66);
            this.m_filterLayout.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
            this.m_filterLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_filterLayout.TextToControlDistance = 0;
            this.m_filterLayout.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(416, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(478, 32);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.Control = this.m_submit;
            this.layoutControlItem7.Location = new System.Drawing.Point(894, 0);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(114, 32);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(114, 32);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 5, 5);
            this.layoutControlItem7.Size = new System.Drawing.Size(114, 32);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextToControlDistance = 0;
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(416, 32);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(592, 73);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_dateToLayout
            // 
            resources.ApplyResources(this.m_dateToLayout, "m_dateToLayout");
            this.m_dateToLayout.Control = this.m_dateTo;
            this.m_dateToLayout.Location = new System.Drawing.Point(0, 80);
            this.m_dateToLayout.Name = "m_dateToLayout";
            this.m_dateToLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 0, 5);
            this.m_dateToLayout.Size = new System.Drawing.Size(216, 25);
            this.m_dateToLayout.TextSize = new System.Drawing.Size(53, 13);
            // 
            // m_timeFromLayout
            // 
            resources.ApplyResources(this.m_timeFromLayout, "m_timeFromLayout");
            this.m_timeFromLayout.Control = this.m_timeFrom;
            this.m_timeFromLayout.Location = new System.Drawing.Point(216, 55);
            this.m_timeFromLayout.MaxSize = new System.Drawing.Size(156, 25);
            this.m_timeFromLayout.MinSize = new System.Drawing.Size(156, 25);
            this.m_timeFromLayout.Name = "m_timeFromLayout";
            this.m_timeFromLayout.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 5);
            this.m_timeFromLayout.Size = new System.Drawing.Size(200, 25);
            this.m_timeFromLayout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_timeFromLayout.TextSize = new System.Drawing.Size(0, 0);
            this.m_timeFromLayout.TextToControlDistance = 0;
            this.m_timeFromLayout.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.m_searchButtonImages;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_timeSpanItem,
            this.barStaticItem1,
            this.m_searchCombo,
            this.m_searchButton,
            this.m_titleItem});
            this.barManager.MaxItemId = 5;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_timeSpanEdit,
            this.m_searchComboEdit});
            this.barManager.ShowShortcutInScreenTips = false;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_titleItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.m_searchCombo, "", false, true, true, 158),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_searchButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.m_timeSpanItem, "", false, true, true, 115)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // m_titleItem
            // 
            this.m_titleItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.m_titleItem, "m_titleItem");
            this.m_titleItem.Id = 4;
            this.m_titleItem.Name = "m_titleItem";
            this.m_titleItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_searchCombo
            // 
            this.m_searchCombo.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_searchCombo, "m_searchCombo");
            this.m_searchCombo.Edit = this.m_searchComboEdit;
            this.m_searchCombo.Id = 2;
            this.m_searchCombo.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F))));
            this.m_searchCombo.Name = "m_searchCombo";
            // 
            // m_searchComboEdit
            // 
            this.m_searchComboEdit.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_searchComboEdit.Appearance.ForeColor")));
            this.m_searchComboEdit.Appearance.Options.UseFont = true;
            this.m_searchComboEdit.Appearance.Options.UseForeColor = true;
            this.m_searchComboEdit.AutoComplete = false;
            resources.ApplyResources(this.m_searchComboEdit, "m_searchComboEdit");
            this.m_searchComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_searchComboEdit.Buttons"))))});
            this.m_searchComboEdit.IdleText = null;
            this.m_searchComboEdit.Name = "m_searchComboEdit";
            // 
            // m_searchButton
            // 
            this.m_searchButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_searchButton, "m_searchButton");
            this.m_searchButton.Id = 3;
            this.m_searchButton.ImageIndex = 0;
            this.m_searchButton.Name = "m_searchButton";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 1;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_timeSpanItem
            // 
            this.m_timeSpanItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.m_timeSpanItem, "m_timeSpanItem");
            this.m_timeSpanItem.Edit = this.m_timeSpanEdit;
            this.m_timeSpanItem.Id = 0;
            this.m_timeSpanItem.Name = "m_timeSpanItem";
            // 
            // m_timeSpanEdit
            // 
            resources.ApplyResources(this.m_timeSpanEdit, "m_timeSpanEdit");
            this.m_timeSpanEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_timeSpanEdit.Buttons"))))});
            this.m_timeSpanEdit.Items.AddRange(new object[] {
            resources.GetString("m_timeSpanEdit.Items"),
            resources.GetString("m_timeSpanEdit.Items1"),
            resources.GetString("m_timeSpanEdit.Items2"),
            resources.GetString("m_timeSpanEdit.Items3")});
            this.m_timeSpanEdit.Name = "m_timeSpanEdit";
            this.m_timeSpanEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.CausesValidation = false;
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.CausesValidation = false;
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.CausesValidation = false;
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.CausesValidation = false;
            // 
            // m_searchButtonImages
            // 
            this.m_searchButtonImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_searchButtonImages.ImageStream")));
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_layout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.LookAndFeel.SkinName = "Office 2007 Blue";
            this.Name = "Main";
            ((System.ComponentModel.ISupportInitialize)(this.gridJobStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusTimeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStateComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_jobStatusDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPrintMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printMessageSeverityComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoEditPrintMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printJobsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_currentStatusComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printJobTimeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spooledUtcTimeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printMessageTypeComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printMessagesResponseComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_printer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_printerLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateToLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeFromLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_searchComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSpanEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_searchButtonImages)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
