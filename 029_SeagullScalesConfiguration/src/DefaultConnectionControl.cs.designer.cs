namespace Seagull.Scales.Configuration
{
    internal partial class DefaultConnectionControl : System.Windows.Forms.UserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultConnectionControl));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.defaultConnectionLabel = new System.Windows.Forms.Label();
            this.defaultConnectionComboBox = new System.Windows.Forms.ComboBox();
            this.defaultTcpIpSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.tcpIpTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.portNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.portNumberLabel = new System.Windows.Forms.Label();
            this.serialPortControl = new Seagull.Scales.Configuration.SerialPortControl();
            this.mainTableLayoutPanel.SuspendLayout();
            this.defaultTcpIpSettingsGroupBox.SuspendLayout();
            this.tcpIpTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumberTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.defaultConnectionLabel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.defaultConnectionComboBox, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.serialPortControl, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.defaultTcpIpSettingsGroupBox, 0, 2);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // defaultConnectionLabel
            // 
            resources.ApplyResources(this.defaultConnectionLabel, "defaultConnectionLabel");
            this.defaultConnectionLabel.Name = "defaultConnectionLabel";
            // 
            // defaultConnectionComboBox
            // 
            this.defaultConnectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.defaultConnectionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.defaultConnectionComboBox, "defaultConnectionComboBox");
            this.defaultConnectionComboBox.Name = "defaultConnectionComboBox";
            // 
            // defaultTcpIpSettingsGroupBox
            // 
            this.mainTableLayoutPanel.SetColumnSpan(this.defaultTcpIpSettingsGroupBox, 2);
            this.defaultTcpIpSettingsGroupBox.Controls.Add(this.tcpIpTableLayoutPanel);
            resources.ApplyResources(this.defaultTcpIpSettingsGroupBox, "defaultTcpIpSettingsGroupBox");
            this.defaultTcpIpSettingsGroupBox.Name = "defaultTcpIpSettingsGroupBox";
            this.defaultTcpIpSettingsGroupBox.TabStop = false;
            // 
            // tcpIpTableLayoutPanel
            // 
            resources.ApplyResources(this.tcpIpTableLayoutPanel, "tcpIpTableLayoutPanel");
            this.tcpIpTableLayoutPanel.Controls.Add(this.portNumberTextEdit, 1, 0);
            this.tcpIpTableLayoutPanel.Controls.Add(this.portNumberLabel, 0, 0);
            this.tcpIpTableLayoutPanel.Name = "tcpIpTableLayoutPanel";
            // 
            // portNumberTextEdit
            // 
            resources.ApplyResources(this.portNumberTextEdit, "portNumberTextEdit");
            this.portNumberTextEdit.Name = "portNumberTextEdit";
            this.portNumberTextEdit.Properties.DisplayFormat.FormatString = "D";
            this.portNumberTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.portNumberTextEdit.Properties.EditFormat.FormatString = "D";
            this.portNumberTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.portNumberTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.portNumberTextEdit.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.portNumberTextEdit.Properties.Mask.EditMask = resources.GetString("portNumberTextEdit.Properties.Mask.EditMask");
            this.portNumberTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("portNumberTextEdit.Properties.Mask.MaskType")));
            // 
            // portNumberLabel
            // 
            resources.ApplyResources(this.portNumberLabel, "portNumberLabel");
            this.portNumberLabel.Name = "portNumberLabel";
            // 
            // serialPortControl
            // 
            this.mainTableLayoutPanel.SetColumnSpan(this.serialPortControl, 2);
            resources.ApplyResources(this.serialPortControl, "serialPortControl");
            this.serialPortControl.GroupName = " Port Settings";
            this.serialPortControl.Name = "serialPortControl";
            this.serialPortControl.PortName = null;
            // 
            // DefaultConnectionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "DefaultConnectionControl";
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.defaultTcpIpSettingsGroupBox.ResumeLayout(false);
            this.tcpIpTableLayoutPanel.ResumeLayout(false);
            this.tcpIpTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumberTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Label defaultConnectionLabel;
        private System.Windows.Forms.ComboBox defaultConnectionComboBox;
        private Seagull.Scales.Configuration.SerialPortControl serialPortControl;
        private System.Windows.Forms.GroupBox defaultTcpIpSettingsGroupBox;
        private System.Windows.Forms.TableLayoutPanel tcpIpTableLayoutPanel;
        private DevExpress.XtraEditors.TextEdit portNumberTextEdit;
        private System.Windows.Forms.Label portNumberLabel;
    }
}
