namespace Seagull.Librarian {
	partial class SubmitForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubmitForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxLeave = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.comboNewState = new System.Windows.Forms.ComboBox();
			this.labelNewState = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelStateName = new System.Windows.Forms.Label();
			this.labelCurrentState = new System.Windows.Forms.Label();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.labelFile = new System.Windows.Forms.Label();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.textBoxComments = new System.Windows.Forms.RichTextBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSubmit = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.checkBoxLeave, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxComments, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// checkBoxLeave
			// 
			resources.ApplyResources(this.checkBoxLeave, "checkBoxLeave");
			this.checkBoxLeave.Name = "checkBoxLeave";
			this.checkBoxLeave.UseVisualStyleBackColor = true;
			this.checkBoxLeave.CheckedChanged += new System.EventHandler(this.checkBoxLeave_CheckedChanged);
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.comboNewState, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.labelNewState, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.panel1, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.labelCurrentState, 0, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// comboNewState
			// 
			this.comboNewState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboNewState.FormattingEnabled = true;
			resources.ApplyResources(this.comboNewState, "comboNewState");
			this.comboNewState.Name = "comboNewState";
			this.comboNewState.SelectedIndexChanged += new System.EventHandler(this.comboState_SelectedIndexChanged);
			// 
			// labelNewState
			// 
			resources.ApplyResources(this.labelNewState, "labelNewState");
			this.labelNewState.Name = "labelNewState";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.labelStateName);
			this.panel1.Name = "panel1";
			// 
			// labelStateName
			// 
			resources.ApplyResources(this.labelStateName, "labelStateName");
			this.labelStateName.Name = "labelStateName";
			// 
			// labelCurrentState
			// 
			resources.ApplyResources(this.labelCurrentState, "labelCurrentState");
			this.labelCurrentState.Name = "labelCurrentState";
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this.labelFile, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.textBoxFile, 0, 1);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// labelFile
			// 
			resources.ApplyResources(this.labelFile, "labelFile");
			this.labelFile.Name = "labelFile";
			// 
			// textBoxFile
			// 
			this.textBoxFile.AcceptsReturn = true;
			resources.ApplyResources(this.textBoxFile, "textBoxFile");
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.ReadOnly = true;
			this.textBoxFile.TabStop = false;
			// 
			// textBoxComments
			// 
			resources.ApplyResources(this.textBoxComments, "textBoxComments");
			this.textBoxComments.Name = "textBoxComments";
			this.textBoxComments.TextChanged += new System.EventHandler(this.textBoxComments_TextChanged);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
			this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
			this.flowLayoutPanel1.Controls.Add(this.buttonSubmit);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonSubmit
			// 
			resources.ApplyResources(this.buttonSubmit, "buttonSubmit");
			this.buttonSubmit.Name = "buttonSubmit";
			this.buttonSubmit.UseVisualStyleBackColor = true;
			this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
			// 
			// SubmitForm
			// 
			this.AcceptButton = this.buttonSubmit;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubmitForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SubmitForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxLeave;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Label labelNewState;
		private System.Windows.Forms.Label labelCurrentState;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.Label labelFile;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox comboNewState;
		private System.Windows.Forms.Label labelStateName;
		private System.Windows.Forms.RichTextBox textBoxComments;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSubmit;
	}
}
