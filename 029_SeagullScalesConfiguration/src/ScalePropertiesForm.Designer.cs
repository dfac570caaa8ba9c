using System;
namespace Seagull.Scales.Configuration
{
    partial class ScalePropertiesForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScalePropertiesForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.bottomFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.helpButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.generalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.scaleNameLabel = new System.Windows.Forms.Label();
            this.scaleCommentTextBox = new System.Windows.Forms.TextBox();
            this.scaleCommentLabel = new System.Windows.Forms.Label();
            this.scaleNameTextBox = new System.Windows.Forms.TextBox();
            this.scaleModelLabel = new System.Windows.Forms.Label();
            this.connectionTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.selectConnectionControl = new Seagull.Scales.Configuration.SelectConnectionControl();
            this.testButton = new System.Windows.Forms.Button();
            this.advancedTabPage = new System.Windows.Forms.TabPage();
            this.propertiesGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tareMethodLabel = new System.Windows.Forms.Label();
            this.tareMethodComboBox = new System.Windows.Forms.ComboBox();
            this.unitsOfMeasureLabel = new System.Windows.Forms.Label();
            this.unitsOfMeasureComboBox = new System.Windows.Forms.ComboBox();
            this.pollingIntervalLabel = new System.Windows.Forms.Label();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.pollingIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.protocolComboBox = new System.Windows.Forms.ComboBox();
            this.pollingIntervalUnitslabel = new System.Windows.Forms.Label();
            this.stableWeightOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.stableWeightOptionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.stableWeightMethodComboBox = new System.Windows.Forms.ComboBox();
            this.stableWeightMethodLabel = new System.Windows.Forms.Label();
            this.minimumWeightLabel = new System.Windows.Forms.Label();
            this.stableWeightPeriodLabel = new System.Windows.Forms.Label();
            this.maximumVarianceLabel = new System.Windows.Forms.Label();
            this.minimumWeightTextBox = new System.Windows.Forms.TextBox();
            this.maximumVarianceTextBox = new System.Windows.Forms.TextBox();
            this.minimumWeightUnitsComboBox = new System.Windows.Forms.ComboBox();
            this.millisecondsLabel = new System.Windows.Forms.Label();
            this.percentLabel = new System.Windows.Forms.Label();
            this.stableWeightPeriodNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.mainTableLayoutPanel.SuspendLayout();
            this.bottomFlowLayoutPanel.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.generalTableLayoutPanel.SuspendLayout();
            this.connectionTabPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.advancedTabPage.SuspendLayout();
            this.propertiesGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollingIntervalNumericUpDown)).BeginInit();
            this.stableWeightOptionsGroupBox.SuspendLayout();
            this.stableWeightOptionsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stableWeightPeriodNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.bottomFlowLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.mainTabControl, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // bottomFlowLayoutPanel
            // 
            resources.ApplyResources(this.bottomFlowLayoutPanel, "bottomFlowLayoutPanel");
            this.bottomFlowLayoutPanel.Controls.Add(this.helpButton);
            this.bottomFlowLayoutPanel.Controls.Add(this.cancelButton);
            this.bottomFlowLayoutPanel.Controls.Add(this.okButton);
            this.bottomFlowLayoutPanel.Name = "bottomFlowLayoutPanel";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.generalTabPage);
            this.mainTabControl.Controls.Add(this.connectionTabPage);
            this.mainTabControl.Controls.Add(this.advancedTabPage);
            resources.ApplyResources(this.mainTabControl, "mainTabControl");
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.mainTabControl_Deselecting);
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.generalTableLayoutPanel);
            resources.ApplyResources(this.generalTabPage, "generalTabPage");
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.UseVisualStyleBackColor = true;
            this.generalTabPage.Enter += new System.EventHandler(this.generalTabPage_Enter);
            // 
            // generalTableLayoutPanel
            // 
            resources.ApplyResources(this.generalTableLayoutPanel, "generalTableLayoutPanel");
            this.generalTableLayoutPanel.Controls.Add(this.scaleNameLabel, 0, 0);
            this.generalTableLayoutPanel.Controls.Add(this.scaleCommentTextBox, 1, 1);
            this.generalTableLayoutPanel.Controls.Add(this.scaleCommentLabel, 0, 1);
            this.generalTableLayoutPanel.Controls.Add(this.scaleNameTextBox, 1, 0);
            this.generalTableLayoutPanel.Controls.Add(this.scaleModelLabel, 0, 2);

            this.generalTableLayoutPanel.Name = "generalTableLayoutPanel";
            // 
            // scaleNameLabel
            // 
            resources.ApplyResources(this.scaleNameLabel, "scaleNameLabel");
            this.scaleNameLabel.Name = "scaleNameLabel";
            // 
            // scaleCommentTextBox
            // 
            resources.ApplyResources(this.scaleCommentTextBox, "scaleCommentTextBox");
            this.scaleCommentTextBox.Name = "scaleCommentTextBox";
            // 
            // scaleCommentLabel
            // 
            resources.ApplyResources(this.scaleCommentLabel, "scaleCommentLabel");
            this.scaleCommentLabel.Name = "scaleCommentLabel";
            // 
            // scaleNameTextBox
            // 
            resources.ApplyResources(this.scaleNameTextBox, "scaleNameTextBox");
            this.scaleNameTextBox.Name = "scaleNameTextBox";
            // 
            // scaleModelLabel
            // 
            resources.ApplyResources(this.scaleModelLabel, "scaleModelLabel");
            this.generalTableLayoutPanel.SetColumnSpan(this.scaleModelLabel, 2);
            this.scaleModelLabel.Name = "scaleModelLabel";
            // 
            // connectionTabPage
            // 
            this.connectionTabPage.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.connectionTabPage, "connectionTabPage");
            this.connectionTabPage.Name = "connectionTabPage";
            this.connectionTabPage.UseVisualStyleBackColor = true;
            this.connectionTabPage.Enter += new System.EventHandler(this.connectionTabPage_Enter);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.selectConnectionControl, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.testButton, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // selectConnectionControl
            // 
            resources.ApplyResources(this.selectConnectionControl, "selectConnectionControl");
            this.selectConnectionControl.Name = "selectConnectionControl";
            // 
            // testButton
            // 
            resources.ApplyResources(this.testButton, "testButton");
            this.testButton.Name = "testButton";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // advancedTabPage
            // 
            this.advancedTabPage.Controls.Add(this.propertiesGroupBox);
            this.advancedTabPage.Controls.Add(this.stableWeightOptionsGroupBox);

            resources.ApplyResources(this.advancedTabPage, "advancedTabPage");
            this.advancedTabPage.Name = "advancedTabPage";
            this.advancedTabPage.UseVisualStyleBackColor = true;
            this.advancedTabPage.Enter += new System.EventHandler(this.advancedTabPage_Enter);
            // 
            // propertiesGroupBox
            // 
            this.propertiesGroupBox.Controls.Add(this.tableLayoutPanel1);

            resources.ApplyResources(this.propertiesGroupBox, "propertiesGroupBox");
            this.propertiesGroupBox.Name = "propertiesGroupBox";
            this.propertiesGroupBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tareMethodLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tareMethodComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.unitsOfMeasureLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.unitsOfMeasureComboBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pollingIntervalLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.protocolLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pollingIntervalNumericUpDown, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.protocolComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pollingIntervalUnitslabel, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tareMethodLabel
            // 
            resources.ApplyResources(this.tareMethodLabel, "tareMethodLabel");
            this.tareMethodLabel.Name = "tareMethodLabel";
            // 
            // tareMethodComboBox
            // 
            this.tareMethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tareMethodComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.tareMethodComboBox, "tareMethodComboBox");
            this.tareMethodComboBox.Name = "tareMethodComboBox";
            this.tareMethodComboBox.SelectedIndexChanged += new System.EventHandler(this.tareComboBox_SelectedIndexChanged);
            // 
            // unitsOfMeasureLabel
            // 
            resources.ApplyResources(this.unitsOfMeasureLabel, "unitsOfMeasureLabel");
            this.unitsOfMeasureLabel.Name = "unitsOfMeasureLabel";
            // 
            // unitsOfMeasureComboBox
            // 
            this.unitsOfMeasureComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitsOfMeasureComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.unitsOfMeasureComboBox, "unitsOfMeasureComboBox");
            this.unitsOfMeasureComboBox.Name = "unitsOfMeasureComboBox";
            this.unitsOfMeasureComboBox.SelectedIndexChanged += new System.EventHandler(this.unitsOfMeasureComboBox_SelectedIndexChanged);
            // 
            // pollingIntervalLabel
            // 
            resources.ApplyResources(this.pollingIntervalLabel, "pollingIntervalLabel");
            this.pollingIntervalLabel.Name = "pollingIntervalLabel";
            // 
            // protocolLabel
            // 
            resources.ApplyResources(this.protocolLabel, "protocolLabel");
            this.protocolLabel.Name = "protocolLabel";
            // 
            // pollingIntervalNumericUpDown
            // 
            resources.ApplyResources(this.pollingIntervalNumericUpDown, "pollingIntervalNumericUpDown");
            this.pollingIntervalNumericUpDown.Name = "pollingIntervalNumericUpDown";
            this.pollingIntervalNumericUpDown.ValueChanged += new System.EventHandler(this.pollingIntervalNumericUpDown_ValueChanged);
            // 
            // protocolComboBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.protocolComboBox, 2);
            resources.ApplyResources(this.protocolComboBox, "protocolComboBox");
            this.protocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocolComboBox.FormattingEnabled = true;
            this.protocolComboBox.Name = "protocolComboBox";
            this.protocolComboBox.SelectedIndexChanged += new System.EventHandler(this.protocolComboBox_SelectedIndexChanged);
            // 
            // pollingIntervalUnitslabel
            // 
            resources.ApplyResources(this.pollingIntervalUnitslabel, "pollingIntervalUnitslabel");
            this.pollingIntervalUnitslabel.Name = "pollingIntervalUnitslabel";
            // 
            // stableWeightOptionsGroupBox
            // 
            this.stableWeightOptionsGroupBox.Controls.Add(this.stableWeightOptionsTableLayoutPanel);
            resources.ApplyResources(this.stableWeightOptionsGroupBox, "stableWeightOptionsGroupBox");
            this.stableWeightOptionsGroupBox.Name = "stableWeightOptionsGroupBox";
            this.stableWeightOptionsGroupBox.TabStop = false;
            // 
            // stableWeightOptionsTableLayoutPanel
            // 
            resources.ApplyResources(this.stableWeightOptionsTableLayoutPanel, "stableWeightOptionsTableLayoutPanel");
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.stableWeightMethodComboBox, 1, 0);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.stableWeightMethodLabel, 0, 0);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.minimumWeightLabel, 0, 1);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.stableWeightPeriodLabel, 0, 2);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.maximumVarianceLabel, 0, 3);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.minimumWeightTextBox, 1, 1);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.maximumVarianceTextBox, 1, 3);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.minimumWeightUnitsComboBox, 2, 1);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.millisecondsLabel, 2, 2);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.percentLabel, 2, 3);
            this.stableWeightOptionsTableLayoutPanel.Controls.Add(this.stableWeightPeriodNumericUpDown, 1, 2);
            this.stableWeightOptionsTableLayoutPanel.Name = "stableWeightOptionsTableLayoutPanel";
            // 
            // stableWeightMethodComboBox
            // 
            resources.ApplyResources(this.stableWeightMethodComboBox, "stableWeightMethodComboBox");
            this.stableWeightMethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stableWeightMethodComboBox.FormattingEnabled = true;
            this.stableWeightMethodComboBox.Name = "stableWeightMethodComboBox";
            this.stableWeightMethodComboBox.SelectedIndexChanged += new System.EventHandler(this.stableWeightComboBox_SelectedIndexChanged);
            // 
            // stableWeightMethodLabel
            // 
            resources.ApplyResources(this.stableWeightMethodLabel, "stableWeightMethodLabel");
            this.stableWeightMethodLabel.Name = "stableWeightMethodLabel";
            // 
            // minimumWeightLabel
            // 
            resources.ApplyResources(this.minimumWeightLabel, "minimumWeightLabel");
            this.minimumWeightLabel.Name = "minimumWeightLabel";
            // 
            // stableWeightPeriodLabel
            // 
            resources.ApplyResources(this.stableWeightPeriodLabel, "stableWeightPeriodLabel");
            this.stableWeightPeriodLabel.Name = "stableWeightPeriodLabel";
            // 
            // maximumVarianceLabel
            // 
            resources.ApplyResources(this.maximumVarianceLabel, "maximumVarianceLabel");
            this.maximumVarianceLabel.Name = "maximumVarianceLabel";
            // 
            // minimumWeightTextBox
            // 
            resources.ApplyResources(this.minimumWeightTextBox, "minimumWeightTextBox");
            this.minimumWeightTextBox.Name = "minimumWeightTextBox";
            // 
            // maximumVarianceTextBox
            // 
            resources.ApplyResources(this.maximumVarianceTextBox, "maximumVarianceTextBox");
            this.maximumVarianceTextBox.Name = "maximumVarianceTextBox";
            this.maximumVarianceTextBox.TextChanged += new System.EventHandler(this.maximumVarianceTextBox_TextChanged);
            // 
            // minimumWeightUnitsComboBox
            // 
            resources.ApplyResources(this.minimumWeightUnitsComboBox, "minimumWeightUnitsComboBox");
            this.minimumWeightUnitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.minimumWeightUnitsComboBox.FormattingEnabled = true;
            this.minimumWeightUnitsComboBox.Name = "minimumWeightUnitsComboBox";
            this.minimumWeightUnitsComboBox.SelectedIndexChanged += new System.EventHandler(this.minimumWeightUnitsComboBox_SelectedIndexChanged);
            // 
            // millisecondsLabel
            // 
            resources.ApplyResources(this.millisecondsLabel, "millisecondsLabel");
            this.millisecondsLabel.Name = "millisecondsLabel";
            // 
            // percentLabel
            // 
            resources.ApplyResources(this.percentLabel, "percentLabel");
            this.percentLabel.Name = "percentLabel";
            // 
            // stableWeightPeriodNumericUpDown
            // 
            resources.ApplyResources(this.stableWeightPeriodNumericUpDown, "stableWeightPeriodNumericUpDown");
            this.stableWeightPeriodNumericUpDown.Name = "stableWeightPeriodNumericUpDown";
            this.stableWeightPeriodNumericUpDown.ValueChanged += new System.EventHandler(this.stableWeightPeriodNumericUpDown_ValueChanged);
            // 
            // ScalePropertiesForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScalePropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ScalePropertiesForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.bottomFlowLayoutPanel.ResumeLayout(false);
            this.mainTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            this.generalTableLayoutPanel.ResumeLayout(false);
            this.generalTableLayoutPanel.PerformLayout();
            this.connectionTabPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.advancedTabPage.ResumeLayout(false);
            this.propertiesGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollingIntervalNumericUpDown)).EndInit();
            this.stableWeightOptionsGroupBox.ResumeLayout(false);
            this.stableWeightOptionsTableLayoutPanel.ResumeLayout(false);
            this.stableWeightOptionsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stableWeightPeriodNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel bottomFlowLayoutPanel;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage advancedTabPage;
        private System.Windows.Forms.TabPage connectionTabPage;
        private System.Windows.Forms.TableLayoutPanel generalTableLayoutPanel;
        private System.Windows.Forms.Label scaleNameLabel;
        private System.Windows.Forms.TextBox scaleCommentTextBox;
        private System.Windows.Forms.Label scaleCommentLabel;
        private System.Windows.Forms.TextBox scaleNameTextBox;
        private SelectConnectionControl selectConnectionControl;
        private System.Windows.Forms.GroupBox propertiesGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label protocolLabel;
        private System.Windows.Forms.Label unitsOfMeasureLabel;
        private System.Windows.Forms.ComboBox unitsOfMeasureComboBox;
        private System.Windows.Forms.ComboBox protocolComboBox;
        private System.Windows.Forms.GroupBox stableWeightOptionsGroupBox;
        private System.Windows.Forms.TableLayoutPanel stableWeightOptionsTableLayoutPanel;
        private System.Windows.Forms.Label minimumWeightLabel;
        private System.Windows.Forms.Label stableWeightPeriodLabel;
        private System.Windows.Forms.Label maximumVarianceLabel;
        private System.Windows.Forms.TextBox minimumWeightTextBox;
        private System.Windows.Forms.TextBox maximumVarianceTextBox;
        private System.Windows.Forms.ComboBox minimumWeightUnitsComboBox;
        private System.Windows.Forms.Label millisecondsLabel;
        private System.Windows.Forms.Label percentLabel;
        private System.Windows.Forms.NumericUpDown stableWeightPeriodNumericUpDown;
        private System.Windows.Forms.Label tareMethodLabel;
        private System.Windows.Forms.Label stableWeightMethodLabel;
        private System.Windows.Forms.Label pollingIntervalLabel;
        private System.Windows.Forms.ComboBox tareMethodComboBox;
        private System.Windows.Forms.ComboBox stableWeightMethodComboBox;
        private System.Windows.Forms.NumericUpDown pollingIntervalNumericUpDown;
        private System.Windows.Forms.Label scaleModelLabel;
        private System.Windows.Forms.Label pollingIntervalUnitslabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button testButton;
    }
}
