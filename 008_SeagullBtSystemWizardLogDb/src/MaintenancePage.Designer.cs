namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class MaintenancePage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenancePage));
            this.m_btnSetupMaintenance = new System.Windows.Forms.Button();
            this.lblDBMaintenance = new System.Windows.Forms.Label();
            this.m_chkEnableMaintenance = new System.Windows.Forms.CheckBox();
            this.m_maintTLP = new System.Windows.Forms.TableLayoutPanel();
            this.m_panelContent.SuspendLayout();
            this.m_maintTLP.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.m_maintTLP);
            this.m_panelContent.Controls.Add(this.lblDBMaintenance);
            // 
            // m_btnSetupMaintenance
            // 
            resources.ApplyResources(this.m_btnSetupMaintenance, "m_btnSetupMaintenance");
            this.m_btnSetupMaintenance.Name = "m_btnSetupMaintenance";
            this.m_btnSetupMaintenance.UseVisualStyleBackColor = true;
            this.m_btnSetupMaintenance.Click += new System.EventHandler(this.m_btnSetupMaintenance_Click);
            // 
            // lblDBMaintenance
            // 
            resources.ApplyResources(this.lblDBMaintenance, "lblDBMaintenance");
            this.lblDBMaintenance.Name = "lblDBMaintenance";
            this.lblDBMaintenance.UseCompatibleTextRendering = true;
            // 
            // m_chkEnableMaintenance
            // 
            resources.ApplyResources(this.m_chkEnableMaintenance, "m_chkEnableMaintenance");
            this.m_chkEnableMaintenance.Checked = true;
            this.m_chkEnableMaintenance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkEnableMaintenance.Name = "m_chkEnableMaintenance";
            this.m_chkEnableMaintenance.UseVisualStyleBackColor = true;
            this.m_chkEnableMaintenance.CheckedChanged += new System.EventHandler(this.m_chkEnableMaintenance_CheckedChanged);
            // 
            // m_maintTLP
            // 
            resources.ApplyResources(this.m_maintTLP, "m_maintTLP");
            this.m_maintTLP.Controls.Add(this.m_chkEnableMaintenance, 0, 0);
            this.m_maintTLP.Controls.Add(this.m_btnSetupMaintenance, 1, 0);
            this.m_maintTLP.Name = "m_maintTLP";
            // 
            // MaintenancePage
            // 
            this.Name = "MaintenancePage";
            this.m_panelContent.ResumeLayout(false);
            this.m_maintTLP.ResumeLayout(false);
            this.m_maintTLP.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button m_btnSetupMaintenance;
        private System.Windows.Forms.Label lblDBMaintenance;
        private System.Windows.Forms.CheckBox m_chkEnableMaintenance;
        private System.Windows.Forms.TableLayoutPanel m_maintTLP;
    }
}
