namespace SupportCollector
{
  partial class SupportCollectorWizardForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      if (disposing && (_amazonS3 != null))
      {
        _amazonS3.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportCollectorWizardForm));
      this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
      this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
      this.welcomeHyperLinkTextControl = new HyperLinkTextControl();
      this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
      this.completionHyperLinkTextControl = new HyperLinkTextControl();
      this.selectedFilesPage = new DevExpress.XtraWizard.WizardPage();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.sysInfoTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.sysInfoCheckBox = new System.Windows.Forms.CheckBox();
      this.sysInfoCheckBoxLabel = new System.Windows.Forms.Label();
      this.applicationEventLogTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.applicationEventLogCheckBox = new System.Windows.Forms.CheckBox();
      this.applicationEventLogDescriptionLabel = new System.Windows.Forms.Label();
      this.systemEventLogTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.systemEventLogDescriptionLabel = new System.Windows.Forms.Label();
      this.systemEventLogCheckBox = new System.Windows.Forms.CheckBox();
      this.configurationFilesTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.configFilesCheckBox = new System.Windows.Forms.CheckBox();
      this.configurationFilesDescriptionLabel = new System.Windows.Forms.Label();
      this.dumpFilesTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.dumpFilesCheckBox = new System.Windows.Forms.CheckBox();
      this.dumpFilesDescriptionLabel = new System.Windows.Forms.Label();
      this.additionalFilesPage = new DevExpress.XtraWizard.WizardPage();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.listboxControlPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.removeFileButton = new System.Windows.Forms.Button();
      this.addFileButton = new System.Windows.Forms.Button();
      this.additionFileListBox = new System.Windows.Forms.ListBox();
      this.additionFileInstructionLabel = new System.Windows.Forms.Label();
      this.nameAndLocationPage = new DevExpress.XtraWizard.WizardPage();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.zipFilePathLabel = new System.Windows.Forms.Label();
      this.browseFileLocationButton = new System.Windows.Forms.Button();
      this.zipPathTextBox = new System.Windows.Forms.TextBox();
      this.nameLocationTextLabel = new System.Windows.Forms.Label();
      this.compressStatusPage = new DevExpress.XtraWizard.WizardPage();
      this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
      this.completedTitleLabel = new System.Windows.Forms.Label();
      this.completedProgressBar = new System.Windows.Forms.ProgressBar();
      this.currentStatusLabel = new System.Windows.Forms.Label();
      this.supportContactPage = new DevExpress.XtraWizard.WizardPage();
      this.contactInformationTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.existingCaseRadioButton = new System.Windows.Forms.RadioButton();
      this.contactNameLabel = new System.Windows.Forms.Label();
      this.contactFullNameLabel = new System.Windows.Forms.Label();
      this.contactPhoneLabel = new System.Windows.Forms.Label();
      this.contactEmailLabel = new System.Windows.Forms.Label();
      this.contactCompanyNameTextBox = new System.Windows.Forms.TextBox();
      this.contactFullNameTextBox = new System.Windows.Forms.TextBox();
      this.contactPhoneTextBox = new System.Windows.Forms.TextBox();
      this.contactEmailTextBox = new System.Windows.Forms.TextBox();
      this.supportNumberTextBox = new System.Windows.Forms.TextBox();
      this.supportNumberLabel = new System.Windows.Forms.Label();
      this.supportStatusLabel = new System.Windows.Forms.Label();
      this.newTicketRadioButton = new System.Windows.Forms.RadioButton();
      this.newSupportCasePage = new DevExpress.XtraWizard.WizardPage();
      this.newSupportCaseTableLayout = new System.Windows.Forms.TableLayoutPanel();
      this.lowUrgencyRadioButton = new System.Windows.Forms.RadioButton();
      this.mediumUrgencyRadioButton = new System.Windows.Forms.RadioButton();
      this.issueDescriptionLabel = new System.Windows.Forms.Label();
      this.highUrgencyRadioButton = new System.Windows.Forms.RadioButton();
      this.newSupportCaseDescriptionTextBox = new System.Windows.Forms.TextBox();
      this.urgencyLevelTextLabel = new System.Windows.Forms.Label();
      this.existingSupportCasePage = new DevExpress.XtraWizard.WizardPage();
      this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
      this.ticketNumberLabel = new System.Windows.Forms.Label();
      this.existingTicketNumberTextBox = new System.Windows.Forms.TextBox();
      this.technicianNameOrEmailLabel = new System.Windows.Forms.Label();
      this.techNameTextBox = new System.Windows.Forms.TextBox();
      this.existingSupportCaseDescriptionLaber = new System.Windows.Forms.Label();
      this.existingSupportCaseTextBox = new System.Windows.Forms.TextBox();
      this.regionWizardPage = new DevExpress.XtraWizard.WizardPage();
      this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
      this.regionLabel = new System.Windows.Forms.Label();
      this.regionComboBox = new System.Windows.Forms.ComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
      this.wizardControl1.SuspendLayout();
      this.welcomeWizardPage1.SuspendLayout();
      this.completionWizardPage1.SuspendLayout();
      this.selectedFilesPage.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.sysInfoTableLayout.SuspendLayout();
      this.applicationEventLogTableLayout.SuspendLayout();
      this.systemEventLogTableLayout.SuspendLayout();
      this.configurationFilesTableLayout.SuspendLayout();
      this.dumpFilesTableLayout.SuspendLayout();
      this.additionalFilesPage.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.listboxControlPanel.SuspendLayout();
      this.nameAndLocationPage.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.tableLayoutPanel4.SuspendLayout();
      this.compressStatusPage.SuspendLayout();
      this.tableLayoutPanel5.SuspendLayout();
      this.supportContactPage.SuspendLayout();
      this.contactInformationTableLayout.SuspendLayout();
      this.newSupportCasePage.SuspendLayout();
      this.newSupportCaseTableLayout.SuspendLayout();
      this.existingSupportCasePage.SuspendLayout();
      this.tableLayoutPanel7.SuspendLayout();
      this.regionWizardPage.SuspendLayout();
      this.tableLayoutPanel8.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizardControl1
      // 
      this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
      this.wizardControl1.Controls.Add(this.completionWizardPage1);
      this.wizardControl1.Controls.Add(this.selectedFilesPage);
      this.wizardControl1.Controls.Add(this.additionalFilesPage);
      this.wizardControl1.Controls.Add(this.nameAndLocationPage);
      this.wizardControl1.Controls.Add(this.compressStatusPage);
      this.wizardControl1.Controls.Add(this.supportContactPage);
      this.wizardControl1.Controls.Add(this.newSupportCasePage);
      this.wizardControl1.Controls.Add(this.existingSupportCasePage);
      this.wizardControl1.Controls.Add(this.regionWizardPage);
      resources.ApplyResources(this.wizardControl1, "wizardControl1");
      this.wizardControl1.Name = "wizardControl1";
      this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.supportContactPage,
            this.newSupportCasePage,
            this.existingSupportCasePage,
            this.selectedFilesPage,
            this.additionalFilesPage,
            this.regionWizardPage,
            this.compressStatusPage,
            this.nameAndLocationPage,
            this.completionWizardPage1});
      this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
      this.wizardControl1.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizardControl1_SelectedPageChanged);
      this.wizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_FinishClick);
      this.wizardControl1.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_CancelClick);
      // 
      // welcomeWizardPage1
      // 
      this.welcomeWizardPage1.Controls.Add(this.welcomeHyperLinkTextControl);
      resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
      this.welcomeWizardPage1.Name = "welcomeWizardPage1";
      // 
      // welcomeHyperLinkTextControl
      // 
      this.welcomeHyperLinkTextControl.CustomText = "";
      resources.ApplyResources(this.welcomeHyperLinkTextControl, "welcomeHyperLinkTextControl");
      this.welcomeHyperLinkTextControl.FooterText = "";
      this.welcomeHyperLinkTextControl.Name = "welcomeHyperLinkTextControl";
      // 
      // completionWizardPage1
      // 
      this.completionWizardPage1.AllowBack = false;
      this.completionWizardPage1.AllowCancel = false;
      this.completionWizardPage1.Controls.Add(this.completionHyperLinkTextControl);
      resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
      this.completionWizardPage1.Name = "completionWizardPage1";
      // 
      // completionHyperLinkTextControl
      // 
      this.completionHyperLinkTextControl.CustomText = "";
      resources.ApplyResources(this.completionHyperLinkTextControl, "completionHyperLinkTextControl");
      this.completionHyperLinkTextControl.FooterText = "";
      this.completionHyperLinkTextControl.Name = "completionHyperLinkTextControl";
      // 
      // selectedFilesPage
      // 
      this.selectedFilesPage.Controls.Add(this.tableLayoutPanel1);
      resources.ApplyResources(this.selectedFilesPage, "selectedFilesPage");
      this.selectedFilesPage.Name = "selectedFilesPage";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.sysInfoTableLayout, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.applicationEventLogTableLayout, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.systemEventLogTableLayout, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.configurationFilesTableLayout, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.dumpFilesTableLayout, 0, 2);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // sysInfoTableLayout
      // 
      resources.ApplyResources(this.sysInfoTableLayout, "sysInfoTableLayout");
      this.sysInfoTableLayout.Controls.Add(this.sysInfoCheckBox, 0, 0);
      this.sysInfoTableLayout.Controls.Add(this.sysInfoCheckBoxLabel, 0, 1);
      this.sysInfoTableLayout.Name = "sysInfoTableLayout";
      // 
      // sysInfoCheckBox
      // 
      resources.ApplyResources(this.sysInfoCheckBox, "sysInfoCheckBox");
      this.sysInfoCheckBox.Checked = true;
      this.sysInfoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.sysInfoCheckBox.Name = "sysInfoCheckBox";
      this.sysInfoCheckBox.UseVisualStyleBackColor = true;
      // 
      // sysInfoCheckBoxLabel
      // 
      resources.ApplyResources(this.sysInfoCheckBoxLabel, "sysInfoCheckBoxLabel");
      this.sysInfoCheckBoxLabel.Name = "sysInfoCheckBoxLabel";
      // 
      // applicationEventLogTableLayout
      // 
      resources.ApplyResources(this.applicationEventLogTableLayout, "applicationEventLogTableLayout");
      this.applicationEventLogTableLayout.Controls.Add(this.applicationEventLogCheckBox, 0, 0);
      this.applicationEventLogTableLayout.Controls.Add(this.applicationEventLogDescriptionLabel, 0, 1);
      this.applicationEventLogTableLayout.Name = "applicationEventLogTableLayout";
      // 
      // applicationEventLogCheckBox
      // 
      resources.ApplyResources(this.applicationEventLogCheckBox, "applicationEventLogCheckBox");
      this.applicationEventLogCheckBox.Name = "applicationEventLogCheckBox";
      this.applicationEventLogCheckBox.UseVisualStyleBackColor = true;
      // 
      // applicationEventLogDescriptionLabel
      // 
      resources.ApplyResources(this.applicationEventLogDescriptionLabel, "applicationEventLogDescriptionLabel");
      this.applicationEventLogDescriptionLabel.Name = "applicationEventLogDescriptionLabel";
      // 
      // systemEventLogTableLayout
      // 
      resources.ApplyResources(this.systemEventLogTableLayout, "systemEventLogTableLayout");
      this.systemEventLogTableLayout.Controls.Add(this.systemEventLogDescriptionLabel, 0, 1);
      this.systemEventLogTableLayout.Controls.Add(this.systemEventLogCheckBox, 0, 0);
      this.systemEventLogTableLayout.Name = "systemEventLogTableLayout";
      // 
      // systemEventLogDescriptionLabel
      // 
      resources.ApplyResources(this.systemEventLogDescriptionLabel, "systemEventLogDescriptionLabel");
      this.systemEventLogDescriptionLabel.Name = "systemEventLogDescriptionLabel";
      // 
      // systemEventLogCheckBox
      // 
      resources.ApplyResources(this.systemEventLogCheckBox, "systemEventLogCheckBox");
      this.systemEventLogCheckBox.Name = "systemEventLogCheckBox";
      this.systemEventLogCheckBox.UseVisualStyleBackColor = true;
      // 
      // configurationFilesTableLayout
      // 
      resources.ApplyResources(this.configurationFilesTableLayout, "configurationFilesTableLayout");
      this.configurationFilesTableLayout.Controls.Add(this.configFilesCheckBox, 0, 0);
      this.configurationFilesTableLayout.Controls.Add(this.configurationFilesDescriptionLabel, 0, 1);
      this.configurationFilesTableLayout.Name = "configurationFilesTableLayout";
      // 
      // configFilesCheckBox
      // 
      resources.ApplyResources(this.configFilesCheckBox, "configFilesCheckBox");
      this.configFilesCheckBox.Checked = true;
      this.configFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.configFilesCheckBox.Name = "configFilesCheckBox";
      this.configFilesCheckBox.UseVisualStyleBackColor = true;
      // 
      // configurationFilesDescriptionLabel
      // 
      resources.ApplyResources(this.configurationFilesDescriptionLabel, "configurationFilesDescriptionLabel");
      this.configurationFilesDescriptionLabel.Name = "configurationFilesDescriptionLabel";
      // 
      // dumpFilesTableLayout
      // 
      resources.ApplyResources(this.dumpFilesTableLayout, "dumpFilesTableLayout");
      this.dumpFilesTableLayout.Controls.Add(this.dumpFilesCheckBox, 0, 0);
      this.dumpFilesTableLayout.Controls.Add(this.dumpFilesDescriptionLabel, 0, 1);
      this.dumpFilesTableLayout.Name = "dumpFilesTableLayout";
      // 
      // dumpFilesCheckBox
      // 
      resources.ApplyResources(this.dumpFilesCheckBox, "dumpFilesCheckBox");
      this.dumpFilesCheckBox.Checked = true;
      this.dumpFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.dumpFilesCheckBox.Name = "dumpFilesCheckBox";
      this.dumpFilesCheckBox.UseVisualStyleBackColor = true;
      // 
      // dumpFilesDescriptionLabel
      // 
      resources.ApplyResources(this.dumpFilesDescriptionLabel, "dumpFilesDescriptionLabel");
      this.dumpFilesDescriptionLabel.Name = "dumpFilesDescriptionLabel";
      // 
      // additionalFilesPage
      // 
      this.additionalFilesPage.Controls.Add(this.tableLayoutPanel2);
      resources.ApplyResources(this.additionalFilesPage, "additionalFilesPage");
      this.additionalFilesPage.Name = "additionalFilesPage";
      // 
      // tableLayoutPanel2
      // 
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.Controls.Add(this.listboxControlPanel, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.additionFileListBox, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.additionFileInstructionLabel, 0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      // 
      // listboxControlPanel
      // 
      resources.ApplyResources(this.listboxControlPanel, "listboxControlPanel");
      this.listboxControlPanel.Controls.Add(this.removeFileButton);
      this.listboxControlPanel.Controls.Add(this.addFileButton);
      this.listboxControlPanel.Name = "listboxControlPanel";
      // 
      // removeFileButton
      // 
      resources.ApplyResources(this.removeFileButton, "removeFileButton");
      this.removeFileButton.Name = "removeFileButton";
      this.removeFileButton.UseVisualStyleBackColor = true;
      this.removeFileButton.Click += new System.EventHandler(this.removeFileButton_Click);
      // 
      // addFileButton
      // 
      resources.ApplyResources(this.addFileButton, "addFileButton");
      this.addFileButton.Name = "addFileButton";
      this.addFileButton.UseVisualStyleBackColor = true;
      this.addFileButton.Click += new System.EventHandler(this.addFileButton_Click);
      // 
      // additionFileListBox
      // 
      resources.ApplyResources(this.additionFileListBox, "additionFileListBox");
      this.additionFileListBox.FormattingEnabled = true;
      this.additionFileListBox.Name = "additionFileListBox";
      this.additionFileListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.additionFileListBox.SelectedValueChanged += new System.EventHandler(this.additionFileListBox_SelectedValueChanged);
      // 
      // additionFileInstructionLabel
      // 
      resources.ApplyResources(this.additionFileInstructionLabel, "additionFileInstructionLabel");
      this.additionFileInstructionLabel.Name = "additionFileInstructionLabel";
      // 
      // nameAndLocationPage
      // 
      this.nameAndLocationPage.Controls.Add(this.tableLayoutPanel3);
      resources.ApplyResources(this.nameAndLocationPage, "nameAndLocationPage");
      this.nameAndLocationPage.Name = "nameAndLocationPage";
      this.nameAndLocationPage.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.nameAndLocationPage_PageValidating);
      // 
      // tableLayoutPanel3
      // 
      resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
      this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 1);
      this.tableLayoutPanel3.Controls.Add(this.nameLocationTextLabel, 0, 0);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      // 
      // tableLayoutPanel4
      // 
      resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
      this.tableLayoutPanel4.Controls.Add(this.zipFilePathLabel, 0, 0);
      this.tableLayoutPanel4.Controls.Add(this.browseFileLocationButton, 2, 0);
      this.tableLayoutPanel4.Controls.Add(this.zipPathTextBox, 1, 0);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      // 
      // zipFilePathLabel
      // 
      resources.ApplyResources(this.zipFilePathLabel, "zipFilePathLabel");
      this.zipFilePathLabel.Name = "zipFilePathLabel";
      // 
      // browseFileLocationButton
      // 
      resources.ApplyResources(this.browseFileLocationButton, "browseFileLocationButton");
      this.browseFileLocationButton.Name = "browseFileLocationButton";
      this.browseFileLocationButton.UseVisualStyleBackColor = true;
      this.browseFileLocationButton.Click += new System.EventHandler(this.browseFileLocationButton_Click);
      // 
      // zipPathTextBox
      // 
      resources.ApplyResources(this.zipPathTextBox, "zipPathTextBox");
      this.zipPathTextBox.Name = "zipPathTextBox";
      this.zipPathTextBox.TextChanged += new System.EventHandler(this.zipPathTextBox_TextChanged);
      // 
      // nameLocationTextLabel
      // 
      resources.ApplyResources(this.nameLocationTextLabel, "nameLocationTextLabel");
      this.nameLocationTextLabel.Name = "nameLocationTextLabel";
      // 
      // compressStatusPage
      // 
      this.compressStatusPage.Controls.Add(this.tableLayoutPanel5);
      resources.ApplyResources(this.compressStatusPage, "compressStatusPage");
      this.compressStatusPage.Name = "compressStatusPage";
      // 
      // tableLayoutPanel5
      // 
      resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
      this.tableLayoutPanel5.Controls.Add(this.completedTitleLabel, 0, 0);
      this.tableLayoutPanel5.Controls.Add(this.completedProgressBar, 0, 1);
      this.tableLayoutPanel5.Controls.Add(this.currentStatusLabel, 0, 2);
      this.tableLayoutPanel5.Name = "tableLayoutPanel5";
      // 
      // completedTitleLabel
      // 
      resources.ApplyResources(this.completedTitleLabel, "completedTitleLabel");
      this.completedTitleLabel.Name = "completedTitleLabel";
      // 
      // completedProgressBar
      // 
      resources.ApplyResources(this.completedProgressBar, "completedProgressBar");
      this.completedProgressBar.Name = "completedProgressBar";
      this.completedProgressBar.Step = 1;
      this.completedProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      // 
      // currentStatusLabel
      // 
      resources.ApplyResources(this.currentStatusLabel, "currentStatusLabel");
      this.currentStatusLabel.Name = "currentStatusLabel";
      // 
      // supportContactPage
      // 
      this.supportContactPage.Controls.Add(this.contactInformationTableLayout);
      resources.ApplyResources(this.supportContactPage, "supportContactPage");
      this.supportContactPage.Name = "supportContactPage";
      this.supportContactPage.PageCommit += new System.EventHandler(this.supportContactPage_PageCommit);
      this.supportContactPage.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.supportContactPage_PageValidating);
      // 
      // contactInformationTableLayout
      // 
      resources.ApplyResources(this.contactInformationTableLayout, "contactInformationTableLayout");
      this.contactInformationTableLayout.Controls.Add(this.existingCaseRadioButton, 0, 7);
      this.contactInformationTableLayout.Controls.Add(this.contactNameLabel, 0, 0);
      this.contactInformationTableLayout.Controls.Add(this.contactFullNameLabel, 0, 1);
      this.contactInformationTableLayout.Controls.Add(this.contactPhoneLabel, 0, 2);
      this.contactInformationTableLayout.Controls.Add(this.contactEmailLabel, 0, 3);
      this.contactInformationTableLayout.Controls.Add(this.contactCompanyNameTextBox, 1, 0);
      this.contactInformationTableLayout.Controls.Add(this.contactFullNameTextBox, 1, 1);
      this.contactInformationTableLayout.Controls.Add(this.contactPhoneTextBox, 1, 2);
      this.contactInformationTableLayout.Controls.Add(this.contactEmailTextBox, 1, 3);
      this.contactInformationTableLayout.Controls.Add(this.supportNumberTextBox, 1, 4);
      this.contactInformationTableLayout.Controls.Add(this.supportNumberLabel, 0, 4);
      this.contactInformationTableLayout.Controls.Add(this.supportStatusLabel, 0, 5);
      this.contactInformationTableLayout.Controls.Add(this.newTicketRadioButton, 0, 6);
      this.contactInformationTableLayout.Name = "contactInformationTableLayout";
      // 
      // existingCaseRadioButton
      // 
      this.contactInformationTableLayout.SetColumnSpan(this.existingCaseRadioButton, 2);
      resources.ApplyResources(this.existingCaseRadioButton, "existingCaseRadioButton");
      this.existingCaseRadioButton.Name = "existingCaseRadioButton";
      this.existingCaseRadioButton.UseVisualStyleBackColor = true;
      this.existingCaseRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
      // 
      // contactNameLabel
      // 
      resources.ApplyResources(this.contactNameLabel, "contactNameLabel");
      this.contactNameLabel.Name = "contactNameLabel";
      // 
      // contactFullNameLabel
      // 
      resources.ApplyResources(this.contactFullNameLabel, "contactFullNameLabel");
      this.contactFullNameLabel.Name = "contactFullNameLabel";
      // 
      // contactPhoneLabel
      // 
      resources.ApplyResources(this.contactPhoneLabel, "contactPhoneLabel");
      this.contactPhoneLabel.Name = "contactPhoneLabel";
      // 
      // contactEmailLabel
      // 
      resources.ApplyResources(this.contactEmailLabel, "contactEmailLabel");
      this.contactEmailLabel.Name = "contactEmailLabel";
      // 
      // contactCompanyNameTextBox
      // 
      resources.ApplyResources(this.contactCompanyNameTextBox, "contactCompanyNameTextBox");
      this.contactCompanyNameTextBox.Name = "contactCompanyNameTextBox";
      // 
      // contactFullNameTextBox
      // 
      resources.ApplyResources(this.contactFullNameTextBox, "contactFullNameTextBox");
      this.contactFullNameTextBox.Name = "contactFullNameTextBox";
      // 
      // contactPhoneTextBox
      // 
      resources.ApplyResources(this.contactPhoneTextBox, "contactPhoneTextBox");
      this.contactPhoneTextBox.Name = "contactPhoneTextBox";
      // 
      // contactEmailTextBox
      // 
      resources.ApplyResources(this.contactEmailTextBox, "contactEmailTextBox");
      this.contactEmailTextBox.Name = "contactEmailTextBox";
      // 
      // supportNumberTextBox
      // 
      resources.ApplyResources(this.supportNumberTextBox, "supportNumberTextBox");
      this.supportNumberTextBox.Name = "supportNumberTextBox";
      this.supportNumberTextBox.ReadOnly = true;
      // 
      // supportNumberLabel
      // 
      resources.ApplyResources(this.supportNumberLabel, "supportNumberLabel");
      this.supportNumberLabel.Name = "supportNumberLabel";
      // 
      // supportStatusLabel
      // 
      resources.ApplyResources(this.supportStatusLabel, "supportStatusLabel");
      this.contactInformationTableLayout.SetColumnSpan(this.supportStatusLabel, 2);
      this.supportStatusLabel.Name = "supportStatusLabel";
      // 
      // newTicketRadioButton
      // 
      resources.ApplyResources(this.newTicketRadioButton, "newTicketRadioButton");
      this.contactInformationTableLayout.SetColumnSpan(this.newTicketRadioButton, 2);
      this.newTicketRadioButton.Name = "newTicketRadioButton";
      this.newTicketRadioButton.UseVisualStyleBackColor = true;
      this.newTicketRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
      // 
      // newSupportCasePage
      // 
      this.newSupportCasePage.Controls.Add(this.newSupportCaseTableLayout);
      resources.ApplyResources(this.newSupportCasePage, "newSupportCasePage");
      this.newSupportCasePage.Name = "newSupportCasePage";
      this.newSupportCasePage.PageCommit += new System.EventHandler(this.newSupportCasePage_PageCommit);
      // 
      // newSupportCaseTableLayout
      // 
      resources.ApplyResources(this.newSupportCaseTableLayout, "newSupportCaseTableLayout");
      this.newSupportCaseTableLayout.Controls.Add(this.lowUrgencyRadioButton, 0, 5);
      this.newSupportCaseTableLayout.Controls.Add(this.mediumUrgencyRadioButton, 0, 4);
      this.newSupportCaseTableLayout.Controls.Add(this.issueDescriptionLabel, 0, 0);
      this.newSupportCaseTableLayout.Controls.Add(this.highUrgencyRadioButton, 0, 3);
      this.newSupportCaseTableLayout.Controls.Add(this.newSupportCaseDescriptionTextBox, 0, 1);
      this.newSupportCaseTableLayout.Controls.Add(this.urgencyLevelTextLabel, 0, 2);
      this.newSupportCaseTableLayout.Name = "newSupportCaseTableLayout";
      // 
      // lowUrgencyRadioButton
      // 
      resources.ApplyResources(this.lowUrgencyRadioButton, "lowUrgencyRadioButton");
      this.lowUrgencyRadioButton.Checked = true;
      this.lowUrgencyRadioButton.Name = "lowUrgencyRadioButton";
      this.lowUrgencyRadioButton.TabStop = true;
      this.lowUrgencyRadioButton.UseVisualStyleBackColor = true;
      // 
      // mediumUrgencyRadioButton
      // 
      resources.ApplyResources(this.mediumUrgencyRadioButton, "mediumUrgencyRadioButton");
      this.mediumUrgencyRadioButton.Name = "mediumUrgencyRadioButton";
      this.mediumUrgencyRadioButton.UseVisualStyleBackColor = true;
      // 
      // issueDescriptionLabel
      // 
      resources.ApplyResources(this.issueDescriptionLabel, "issueDescriptionLabel");
      this.issueDescriptionLabel.Name = "issueDescriptionLabel";
      // 
      // highUrgencyRadioButton
      // 
      resources.ApplyResources(this.highUrgencyRadioButton, "highUrgencyRadioButton");
      this.highUrgencyRadioButton.Name = "highUrgencyRadioButton";
      this.highUrgencyRadioButton.UseVisualStyleBackColor = true;
      // 
      // newSupportCaseDescriptionTextBox
      // 
      this.newSupportCaseDescriptionTextBox.AcceptsReturn = true;
      resources.ApplyResources(this.newSupportCaseDescriptionTextBox, "newSupportCaseDescriptionTextBox");
      this.newSupportCaseDescriptionTextBox.Name = "newSupportCaseDescriptionTextBox";
      // 
      // urgencyLevelTextLabel
      // 
      resources.ApplyResources(this.urgencyLevelTextLabel, "urgencyLevelTextLabel");
      this.urgencyLevelTextLabel.Name = "urgencyLevelTextLabel";
      // 
      // existingSupportCasePage
      // 
      this.existingSupportCasePage.Controls.Add(this.tableLayoutPanel7);
      resources.ApplyResources(this.existingSupportCasePage, "existingSupportCasePage");
      this.existingSupportCasePage.Name = "existingSupportCasePage";
      this.existingSupportCasePage.PageCommit += new System.EventHandler(this.existingSupportCasePage_PageCommit);
      // 
      // tableLayoutPanel7
      // 
      resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
      this.tableLayoutPanel7.Controls.Add(this.ticketNumberLabel, 0, 0);
      this.tableLayoutPanel7.Controls.Add(this.existingTicketNumberTextBox, 1, 0);
      this.tableLayoutPanel7.Controls.Add(this.technicianNameOrEmailLabel, 0, 1);
      this.tableLayoutPanel7.Controls.Add(this.techNameTextBox, 1, 1);
      this.tableLayoutPanel7.Controls.Add(this.existingSupportCaseDescriptionLaber, 0, 2);
      this.tableLayoutPanel7.Controls.Add(this.existingSupportCaseTextBox, 0, 3);
      this.tableLayoutPanel7.Name = "tableLayoutPanel7";
      // 
      // ticketNumberLabel
      // 
      resources.ApplyResources(this.ticketNumberLabel, "ticketNumberLabel");
      this.ticketNumberLabel.Name = "ticketNumberLabel";
      // 
      // existingTicketNumberTextBox
      // 
      resources.ApplyResources(this.existingTicketNumberTextBox, "existingTicketNumberTextBox");
      this.existingTicketNumberTextBox.Name = "existingTicketNumberTextBox";
      // 
      // technicianNameOrEmailLabel
      // 
      resources.ApplyResources(this.technicianNameOrEmailLabel, "technicianNameOrEmailLabel");
      this.technicianNameOrEmailLabel.Name = "technicianNameOrEmailLabel";
      // 
      // techNameTextBox
      // 
      resources.ApplyResources(this.techNameTextBox, "techNameTextBox");
      this.techNameTextBox.Name = "techNameTextBox";
      // 
      // existingSupportCaseDescriptionLaber
      // 
      resources.ApplyResources(this.existingSupportCaseDescriptionLaber, "existingSupportCaseDescriptionLaber");
      this.tableLayoutPanel7.SetColumnSpan(this.existingSupportCaseDescriptionLaber, 2);
      this.existingSupportCaseDescriptionLaber.Name = "existingSupportCaseDescriptionLaber";
      // 
      // existingSupportCaseTextBox
      // 
      this.existingSupportCaseTextBox.AcceptsReturn = true;
      this.tableLayoutPanel7.SetColumnSpan(this.existingSupportCaseTextBox, 2);
      resources.ApplyResources(this.existingSupportCaseTextBox, "existingSupportCaseTextBox");
      this.existingSupportCaseTextBox.Name = "existingSupportCaseTextBox";
      // 
      // regionWizardPage
      // 
      this.regionWizardPage.Controls.Add(this.tableLayoutPanel8);
      resources.ApplyResources(this.regionWizardPage, "regionWizardPage");
      this.regionWizardPage.Name = "regionWizardPage";
      // 
      // tableLayoutPanel8
      // 
      resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
      this.tableLayoutPanel8.Controls.Add(this.regionLabel, 0, 0);
      this.tableLayoutPanel8.Controls.Add(this.regionComboBox, 1, 0);
      this.tableLayoutPanel8.Name = "tableLayoutPanel8";
      // 
      // regionLabel
      // 
      resources.ApplyResources(this.regionLabel, "regionLabel");
      this.regionLabel.Name = "regionLabel";
      // 
      // regionComboBox
      // 
      resources.ApplyResources(this.regionComboBox, "regionComboBox");
      this.regionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.regionComboBox.FormattingEnabled = true;
      this.regionComboBox.Items.AddRange(new object[] {
            resources.GetString("regionComboBox.Items"),
            resources.GetString("regionComboBox.Items1"),
            resources.GetString("regionComboBox.Items2"),
            resources.GetString("regionComboBox.Items3")});
      this.regionComboBox.Name = "regionComboBox";
      this.regionComboBox.SelectedIndexChanged += new System.EventHandler(this.regionComboBox_SelectedIndexChanged);
      // 
      // SupportCollectorWizardForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.wizardControl1);
      this.MaximizeBox = false;
      this.Name = "SupportCollectorWizardForm";
      ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
      this.wizardControl1.ResumeLayout(false);
      this.welcomeWizardPage1.ResumeLayout(false);
      this.completionWizardPage1.ResumeLayout(false);
      this.selectedFilesPage.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.sysInfoTableLayout.ResumeLayout(false);
      this.sysInfoTableLayout.PerformLayout();
      this.applicationEventLogTableLayout.ResumeLayout(false);
      this.applicationEventLogTableLayout.PerformLayout();
      this.systemEventLogTableLayout.ResumeLayout(false);
      this.systemEventLogTableLayout.PerformLayout();
      this.configurationFilesTableLayout.ResumeLayout(false);
      this.configurationFilesTableLayout.PerformLayout();
      this.dumpFilesTableLayout.ResumeLayout(false);
      this.dumpFilesTableLayout.PerformLayout();
      this.additionalFilesPage.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.listboxControlPanel.ResumeLayout(false);
      this.listboxControlPanel.PerformLayout();
      this.nameAndLocationPage.ResumeLayout(false);
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this.tableLayoutPanel4.ResumeLayout(false);
      this.tableLayoutPanel4.PerformLayout();
      this.compressStatusPage.ResumeLayout(false);
      this.tableLayoutPanel5.ResumeLayout(false);
      this.tableLayoutPanel5.PerformLayout();
      this.supportContactPage.ResumeLayout(false);
      this.contactInformationTableLayout.ResumeLayout(false);
      this.contactInformationTableLayout.PerformLayout();
      this.newSupportCasePage.ResumeLayout(false);
      this.newSupportCaseTableLayout.ResumeLayout(false);
      this.newSupportCaseTableLayout.PerformLayout();
      this.existingSupportCasePage.ResumeLayout(false);
      this.tableLayoutPanel7.ResumeLayout(false);
      this.tableLayoutPanel7.PerformLayout();
      this.regionWizardPage.ResumeLayout(false);
      this.tableLayoutPanel8.ResumeLayout(false);
      this.tableLayoutPanel8.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private DevExpress.XtraWizard.WizardControl wizardControl1;
    private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
    private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
    private DevExpress.XtraWizard.WizardPage selectedFilesPage;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.CheckBox sysInfoCheckBox;
    private System.Windows.Forms.CheckBox dumpFilesCheckBox;
    private System.Windows.Forms.CheckBox configFilesCheckBox;
    private System.Windows.Forms.CheckBox applicationEventLogCheckBox;
    private DevExpress.XtraWizard.WizardPage additionalFilesPage;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.FlowLayoutPanel listboxControlPanel;
    private System.Windows.Forms.Button removeFileButton;
    private System.Windows.Forms.Button addFileButton;
    private System.Windows.Forms.ListBox additionFileListBox;
    private System.Windows.Forms.Label additionFileInstructionLabel;
    private DevExpress.XtraWizard.WizardPage nameAndLocationPage;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    private System.Windows.Forms.Label zipFilePathLabel;
    private System.Windows.Forms.Button browseFileLocationButton;
    private System.Windows.Forms.TextBox zipPathTextBox;
    private System.Windows.Forms.Label nameLocationTextLabel;
    private DevExpress.XtraWizard.WizardPage compressStatusPage;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    private System.Windows.Forms.Label completedTitleLabel;
    private System.Windows.Forms.ProgressBar completedProgressBar;
    private System.Windows.Forms.Label currentStatusLabel;
    private System.Windows.Forms.TableLayoutPanel sysInfoTableLayout;
    private System.Windows.Forms.Label sysInfoCheckBoxLabel;
    private System.Windows.Forms.TableLayoutPanel dumpFilesTableLayout;
    private System.Windows.Forms.Label dumpFilesDescriptionLabel;
    private System.Windows.Forms.TableLayoutPanel configurationFilesTableLayout;
    private System.Windows.Forms.Label configurationFilesDescriptionLabel;
    private System.Windows.Forms.TableLayoutPanel applicationEventLogTableLayout;
    private System.Windows.Forms.Label applicationEventLogDescriptionLabel;
    private System.Windows.Forms.TableLayoutPanel systemEventLogTableLayout;
    private System.Windows.Forms.Label systemEventLogDescriptionLabel;
    private System.Windows.Forms.CheckBox systemEventLogCheckBox;
    private DevExpress.XtraWizard.WizardPage supportContactPage;
    private System.Windows.Forms.TableLayoutPanel contactInformationTableLayout;
    private System.Windows.Forms.Label contactNameLabel;
    private System.Windows.Forms.Label contactFullNameLabel;
    private System.Windows.Forms.Label contactPhoneLabel;
    private System.Windows.Forms.Label contactEmailLabel;
    private System.Windows.Forms.TextBox contactCompanyNameTextBox;
    private System.Windows.Forms.TextBox contactFullNameTextBox;
    private System.Windows.Forms.TextBox contactPhoneTextBox;
    private System.Windows.Forms.TextBox contactEmailTextBox;
    private System.Windows.Forms.TextBox supportNumberTextBox;
    private System.Windows.Forms.Label supportNumberLabel;
    private System.Windows.Forms.RadioButton existingCaseRadioButton;
    private System.Windows.Forms.Label supportStatusLabel;
    private DevExpress.XtraWizard.WizardPage newSupportCasePage;
    private System.Windows.Forms.TableLayoutPanel newSupportCaseTableLayout;
    private System.Windows.Forms.Label issueDescriptionLabel;
    private System.Windows.Forms.TextBox newSupportCaseDescriptionTextBox;
    private System.Windows.Forms.RadioButton lowUrgencyRadioButton;
    private System.Windows.Forms.RadioButton mediumUrgencyRadioButton;
    private System.Windows.Forms.RadioButton highUrgencyRadioButton;
    private DevExpress.XtraWizard.WizardPage existingSupportCasePage;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
    private System.Windows.Forms.Label ticketNumberLabel;
    private System.Windows.Forms.Label technicianNameOrEmailLabel;
    private System.Windows.Forms.TextBox existingTicketNumberTextBox;
    private System.Windows.Forms.TextBox techNameTextBox;
    private System.Windows.Forms.Label existingSupportCaseDescriptionLaber;
    private System.Windows.Forms.TextBox existingSupportCaseTextBox;
    private DevExpress.XtraWizard.WizardPage regionWizardPage;
    private System.Windows.Forms.Label regionLabel;
    private System.Windows.Forms.ComboBox regionComboBox;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
    private System.Windows.Forms.RadioButton newTicketRadioButton;
    private System.Windows.Forms.Label urgencyLevelTextLabel;
    private HyperLinkTextControl welcomeHyperLinkTextControl;
    private HyperLinkTextControl completionHyperLinkTextControl;
  }
}
