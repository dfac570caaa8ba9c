namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class MaintenancePageRemote
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenancePageRemote));
            this.lblRemoteDBMaintenance = new System.Windows.Forms.Label();
            this.m_btnRemoteHelp = new System.Windows.Forms.Button();
            this.lblRemoteMaint2 = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.lblRemoteMaint2);
            this.m_panelContent.Controls.Add(this.m_btnRemoteHelp);
            this.m_panelContent.Controls.Add(this.lblRemoteDBMaintenance);
            // 
            // lblRemoteDBMaintenance
            // 
            resources.ApplyResources(this.lblRemoteDBMaintenance, "lblRemoteDBMaintenance");
            this.lblRemoteDBMaintenance.Name = "lblRemoteDBMaintenance";
            this.lblRemoteDBMaintenance.UseCompatibleTextRendering = true;
            // 
            // m_btnRemoteHelp
            // 
            resources.ApplyResources(this.m_btnRemoteHelp, "m_btnRemoteHelp");
            this.m_btnRemoteHelp.Name = "m_btnRemoteHelp";
            this.m_btnRemoteHelp.UseVisualStyleBackColor = true;
            this.m_btnRemoteHelp.Click += new System.EventHandler(this.OnRemoteHelp);
            // 
            // lblRemoteMaint2
            // 
            resources.ApplyResources(this.lblRemoteMaint2, "lblRemoteMaint2");
            this.lblRemoteMaint2.Name = "lblRemoteMaint2";
            this.lblRemoteMaint2.UseCompatibleTextRendering = true;
            // 
            // MaintenancePageRemote
            // 
            this.Name = "MaintenancePageRemote";
            this.m_panelContent.ResumeLayout(false);
            this.m_panelContent.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblRemoteDBMaintenance;
        private System.Windows.Forms.Button m_btnRemoteHelp;
        private System.Windows.Forms.Label lblRemoteMaint2;
    }
}
