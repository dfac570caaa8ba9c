namespace Commander.Managed
{
    partial class CommentsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentsControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_cbPopupComments = new System.Windows.Forms.CheckBox();
            this.m_labelComments = new System.Windows.Forms.Label();
            this.m_rbComments = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_cbPopupComments, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_labelComments, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_rbComments, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_cbPopupComments
            // 
            resources.ApplyResources(this.m_cbPopupComments, "m_cbPopupComments");
            this.m_cbPopupComments.Name = "m_cbPopupComments";
            this.m_cbPopupComments.UseVisualStyleBackColor = true;
            this.m_cbPopupComments.CheckedChanged += new System.EventHandler(this.m_cbPopupComments_CheckedChanged);
            // 
            // m_labelComments
            // 
            resources.ApplyResources(this.m_labelComments, "m_labelComments");
            this.m_labelComments.Name = "m_labelComments";
            // 
            // m_rbComments
            // 
            resources.ApplyResources(this.m_rbComments, "m_rbComments");
            this.m_rbComments.Name = "m_rbComments";
            this.m_rbComments.TextChanged += new System.EventHandler(this.m_rbComments_TextChanged);
            // 
            // CommentsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CommentsControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox m_cbPopupComments;
        private System.Windows.Forms.Label m_labelComments;
        private System.Windows.Forms.RichTextBox m_rbComments;

    }
}
