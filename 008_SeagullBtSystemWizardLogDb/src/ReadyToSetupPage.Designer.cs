namespace Seagull.BtSystem.Wizard.LogDb
{
    partial class ReadyToSetupPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadyToSetupPage));
            this.lblReady = new System.Windows.Forms.Label();
            this.m_panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelContent
            // 
            this.m_panelContent.Controls.Add(this.lblReady);
            // 
            // lblReady
            // 
            resources.ApplyResources(this.lblReady, "lblReady");
            this.lblReady.Name = "lblReady";
            // 
            // ReadyToSetupPage
            // 
            this.Name = "ReadyToSetupPage";
            this.m_panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblReady;
    }
}
