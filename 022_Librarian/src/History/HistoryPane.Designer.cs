#pragma warning disable 1591

namespace Librarian.History
{
    partial class HistoryPane
    {
        public const string ViewSectionName = "HistoryPane";

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryPane));
            this.historyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.historyMenu_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.historyMenu_GetRevision = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAddComment = new System.Windows.Forms.ToolStripSeparator();
            this.historyMenu_AddComment = new System.Windows.Forms.ToolStripMenuItem();
            this.historyMenu_EditComment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorChangeState = new System.Windows.Forms.ToolStripSeparator();
            this.historyMenu_ChangeState = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorRollback = new System.Windows.Forms.ToolStripSeparator();
            this.historyMenu_Rollback = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.historyMenu_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.historyMenu_Fields = new System.Windows.Forms.ToolStripMenuItem();
            this.historyPaneToolStrip = new System.Windows.Forms.ToolStrip();
            this.historyPaneToolStrip_ViewComments = new System.Windows.Forms.ToolStripButton();
            this.historyPaneToolStrip_FileText = new System.Windows.Forms.ToolStripLabel();
            this.historyReportControl = new AxXtremeReportControl.AxReportControl();
            this.historyMenu.SuspendLayout();
            this.historyPaneToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyReportControl)).BeginInit();
            this.SuspendLayout();
            // 
            // historyMenu
            // 
            this.historyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.historyMenu_Open,
            this.historyMenu_GetRevision,
            this.toolStripSeparatorAddComment,
            this.historyMenu_AddComment,
            this.historyMenu_EditComment,
            this.toolStripSeparatorChangeState,
            this.historyMenu_ChangeState,
            this.toolStripSeparatorRollback,
            this.historyMenu_Rollback,
            this.toolStripMenuItem1,
            this.historyMenu_Properties,
            this.historyMenu_Fields});
            this.historyMenu.Name = "historyMenu";
            resources.ApplyResources(this.historyMenu, "historyMenu");
            this.historyMenu.Opening += new System.ComponentModel.CancelEventHandler(this.historyMenu_Opening);
            // 
            // historyMenu_Open
            // 
            resources.ApplyResources(this.historyMenu_Open, "historyMenu_Open");
            this.historyMenu_Open.Name = "historyMenu_Open";
            this.historyMenu_Open.Click += new System.EventHandler(this.historyMenu_Open_Click);
            // 
            // historyMenu_GetRevision
            // 
            this.historyMenu_GetRevision.Name = "historyMenu_GetRevision";
            resources.ApplyResources(this.historyMenu_GetRevision, "historyMenu_GetRevision");
            this.historyMenu_GetRevision.Click += new System.EventHandler(this.historyMenu_GetRevision_Click);
            // 
            // toolStripSeparatorAddComment
            // 
            this.toolStripSeparatorAddComment.Name = "toolStripSeparatorAddComment";
            resources.ApplyResources(this.toolStripSeparatorAddComment, "toolStripSeparatorAddComment");
            // 
            // historyMenu_AddComment
            // 
            this.historyMenu_AddComment.Name = "historyMenu_AddComment";
            resources.ApplyResources(this.historyMenu_AddComment, "historyMenu_AddComment");
            this.historyMenu_AddComment.Click += new System.EventHandler(this.historyMenu_AddComment_Click);
            // 
            // historyMenu_EditComment
            // 
            this.historyMenu_EditComment.Name = "historyMenu_EditComment";
            resources.ApplyResources(this.historyMenu_EditComment, "historyMenu_EditComment");
            this.historyMenu_EditComment.Click += new System.EventHandler(this.historyMenu_EditComment_Click);
            // 
            // toolStripSeparatorChangeState
            // 
            this.toolStripSeparatorChangeState.Name = "toolStripSeparatorChangeState";
            resources.ApplyResources(this.toolStripSeparatorChangeState, "toolStripSeparatorChangeState");
            // 
            // historyMenu_ChangeState
            // 
            this.historyMenu_ChangeState.Image = global::Librarian.Properties.Resources.ChangeState;
            this.historyMenu_ChangeState.Name = "historyMenu_ChangeState";
            resources.ApplyResources(this.historyMenu_ChangeState, "historyMenu_ChangeState");
            this.historyMenu_ChangeState.Click += new System.EventHandler(this.historyMenu_ChangeState_Click);
            // 
            // toolStripSeparatorRollback
            // 
            this.toolStripSeparatorRollback.Name = "toolStripSeparatorRollback";
            resources.ApplyResources(this.toolStripSeparatorRollback, "toolStripSeparatorRollback");
            // 
            // historyMenu_Rollback
            // 
            this.historyMenu_Rollback.Image = global::Librarian.Properties.Resources.Rollback;
            this.historyMenu_Rollback.Name = "historyMenu_Rollback";
            resources.ApplyResources(this.historyMenu_Rollback, "historyMenu_Rollback");
            this.historyMenu_Rollback.Click += new System.EventHandler(this.historyMenu_Rollback_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            
            // historyMenu_Properties
            // 
            this.historyMenu_Properties.Image = global::Librarian.Properties.Resources.PropertiesImage;
            this.historyMenu_Properties.Name = "historyMenu_Properties";
            resources.ApplyResources(this.historyMenu_Properties, "historyMenu_Properties");
            this.historyMenu_Properties.Click += new System.EventHandler(this.historyMenu_Properties_Click);
            // 
            // historyMenu_Fields
            // 
            this.historyMenu_Fields.Name = "historyMenu_Fields";
            resources.ApplyResources(this.historyMenu_Fields, "historyMenu_Fields");
            // 
            // historyPaneToolStrip
            // 
            this.historyPaneToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.historyPaneToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.historyPaneToolStrip_ViewComments,
            this.historyPaneToolStrip_FileText});
            resources.ApplyResources(this.historyPaneToolStrip, "historyPaneToolStrip");
            this.historyPaneToolStrip.Name = "historyPaneToolStrip";
            // 
            // historyPaneToolStrip_ViewComments
            // 
            this.historyPaneToolStrip_ViewComments.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.historyPaneToolStrip_ViewComments.Checked = true;
            this.historyPaneToolStrip_ViewComments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.historyPaneToolStrip_ViewComments.Image = global::Librarian.Properties.Resources.Comments;
            resources.ApplyResources(this.historyPaneToolStrip_ViewComments, "historyPaneToolStrip_ViewComments");
            this.historyPaneToolStrip_ViewComments.Name = "historyPaneToolStrip_ViewComments";
            this.historyPaneToolStrip_ViewComments.Click += new System.EventHandler(this.historyPaneToolStrip_Preview_Click);
            // 
            // historyPaneToolStrip_FileText
            // 
            this.historyPaneToolStrip_FileText.Name = "historyPaneToolStrip_FileText";
            resources.ApplyResources(this.historyPaneToolStrip_FileText, "historyPaneToolStrip_FileText");
            // 
            // historyReportControl
            // 
            resources.ApplyResources(this.historyReportControl, "historyReportControl");
            this.historyReportControl.Name = "historyReportControl";
            this.historyReportControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("historyReportControl.OcxState")));
            this.historyReportControl.RowDblClick += new AxXtremeReportControl._DReportControlEvents_RowDblClickEventHandler(this.historyReportControl_RowDblClick);
            this.historyReportControl.SelectionChanged += new System.EventHandler(this.historyReportControl_SelectionChanged);

            // HistoryPane
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.historyReportControl);
            this.Controls.Add(this.historyPaneToolStrip);
            this.Name = ViewSectionName;
            this.historyMenu.ResumeLayout(false);
            this.historyPaneToolStrip.ResumeLayout(false);
            this.historyPaneToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyReportControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private AxXtremeReportControl.AxReportControl historyReportControl;
        private System.Windows.Forms.ContextMenuStrip historyMenu;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_GetRevision;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_Fields;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_EditComment;
        private System.Windows.Forms.ToolStrip historyPaneToolStrip;
        private System.Windows.Forms.ToolStripButton historyPaneToolStrip_ViewComments;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_AddComment;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_Properties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAddComment;

        private System.Windows.Forms.ToolStripMenuItem historyMenu_ChangeState;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorChangeState;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorRollback;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_Rollback;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripLabel historyPaneToolStrip_FileText;
        private System.Windows.Forms.ToolStripMenuItem historyMenu_Open;
    }
}

#pragma warning restore 1591
