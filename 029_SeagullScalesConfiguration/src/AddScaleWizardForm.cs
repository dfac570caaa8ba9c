/*
 * Guides the user through adding a scale and, on the completion page, appends the new
 * ScaleDefinition to the scales depot. The user either picks an existing model or defines a new
 * one, then chooses a name and a connection. Each page's PageCommit handler fills in more of
 * _scaleDefinition, and also _scaleModel when a new model is being defined. SelectedPageChanging
 * steers navigation so the new-model pages are skipped when an existing model is chosen, and it
 * sends Back from the name page to whichever branch led there. Next and Back clicks set
 * _nextButtonClicked, so the validation handlers only reject input when moving forward. A category
 * attribute at the end resolves its display text through the resource manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// AddedScale hands out the same definition object the pages keep filling in. It joins
    /// ScalesDepot only when the completion page commits, so after a cancel it may hold partial
    /// data.
    /// </summary>
    public class AddScaleWizardForm : Form
    {
        public AddScaleWizardForm(ScalesDepot scalesDepot, ScaleModelsDepot scaleModelsDepot)
        {
            InitializeComponent();

            // A null scales depot is replaced by an empty one, so the duplicate-name checks and
            // the final Scales.Add always have a depot to work on.
            _scalesDepot = scalesDepot ?? new ScalesDepot();
            _scaleModelsDepot = scaleModelsDepot;

            // SetPortSettings only fills PortSettings while it is null. Clearing it here lets the
            // first committed model supply its default connection.
            _scaleDefinition.PortSettings = null;

            // Removes the title-bar close box, which leaves the wizard's Cancel button, with its
            // confirmation prompt, as the visible way out.
            this.ControlBox = false;

            wizardControl.NextText = Resources.IdsNextText;
            wizardControl.PreviousText = Resources.IdsBackText;
            wizardControl.CancelText = Resources.IdsCancelText;
            wizardControl.FinishText = Resources.IdsFinishText;
            completionWizardPage.ProceedText = Resources.IdsProceedText;
        }

        #region Public properties

        public ScaleDefinition AddedScale
        {
            get
            {
                return _scaleDefinition;
            }
        }

        public ScalesDepot ScalesDepot
        {
            get
            {
                return _scalesDepot;
            }
        }

        public ScaleModelsDepot ScaleModelsDepot
        {
            get
            {
                return _scaleModelsDepot;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the protocol registered under the given name in the models depot. It returns
        /// null when the name is null or not in the map, and null names are screened out before the
        /// lookup.
        /// </summary>
        private IScale FindScaleProtocol(string protocolName)
        {
            ProtocolBase scaleProtocol;

            if (protocolName != null &&
                _scaleModelsDepot.ScaleProtocolsMap.TryGetValue(protocolName, out scaleProtocol))
            {
                return scaleProtocol;
            }

            return null;
        }

        /// <summary>
        /// Proposes a scale name that no existing scale already uses, ignoring case. It starts from
        /// the model name and, on each clash, formats a new candidate with a counter, then rescans
        /// every scale. For example, if scales named after model M and after M's first numbered
        /// variant both exist, the loop settles on variant 2.
        /// </summary>
        private string ValidateDefaultScaleName(string modelName)
        {
            int duplicateNameIndex = 0;
            string proposedScaleName = modelName;
            bool duplicateNameFound;

            do
            {
                duplicateNameFound = false;

                foreach (ScaleDefinition scale in _scalesDepot.Scales)
                {
                    if (string.Compare(scale.ScaleName, proposedScaleName, true) == 0)
                    {
                        duplicateNameFound = true;
                        // Each candidate is built from the original model name with a
                        // pre-incremented counter, so the first alternative uses 1 and numbers
                        // never stack onto an earlier proposal.
                        proposedScaleName = string.Format(Resources.DefaultScaleDuplicateName, modelName, ++duplicateNameIndex);
                        break;
                    }
                }
            }
            while (duplicateNameFound == true);

            return proposedScaleName;
        }

        /// <summary>
        /// Leaves existing port settings alone. Otherwise it takes a Clone() of the model's serial
        /// defaults when the model defaults to serial and has them. If not, it uses a clone of the
        /// TCP defaults with the host set to this machine. With neither available, PortSettings
        /// stays null.
        /// </summary>
        private void SetPortSettings(ScaleModel scaleModel)
        {
            if (_scaleDefinition.PortSettings == null)
            {
                if (scaleModel.DefaultConnectionType == ScaleDefinition.ConnectionType.Serial &&
                    scaleModel.DefaultSerialPortSettings != null)
                {
                    _scaleDefinition.PortSettings = scaleModel.DefaultSerialPortSettings.Clone() as PortSettings;
                }
                else if (scaleModel.DefaultTcpIpPortSettings != null)
                {
                    TcpPortSettings tcpPortSettings =
                        scaleModel.DefaultTcpIpPortSettings.Clone() as TcpPortSettings;

                    // The TCP host defaults to the local machine's host name, in upper case.
                    tcpPortSettings.HostNameOrIpAddress = System.Net.Dns.GetHostName().ToUpperInvariant();

                    _scaleDefinition.PortSettings = tcpPortSettings;
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Records that the page change comes from Back, so the PageValidating handlers below skip
        /// their checks.
        /// </summary>
        private void wizardControl_PrevClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e)
        {
            _nextButtonClicked = false;
        }

        private void wizardControl_NextClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e)
        {
            _nextButtonClicked = true;
        }

        /// <summary>
        /// Asks before cancelling. Any answer other than Yes sets e.Cancel and keeps the wizard on
        /// its current page.
        /// </summary>
        private void wizardControl_CancelClick(object sender, CancelEventArgs e)
        {
            DialogResult resultFromMessageBox =
                MessageBox.Show(Resources.ConfirmCancelAddScaleMessage,
                                Resources.ConfirmCancelAddScaleCaption,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            e.Cancel = resultFromMessageBox != DialogResult.Yes;

            if (e.Cancel == true)
            {
                // DialogResult is forced back to None so the dialog stays open after a declined
                // cancel.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// On Forward from the model-selection page, a new model goes to the create-model page,
        /// while an existing model jumps straight to the name page, past the create and
        /// default-connection pages. On Forward from the name page, the connection control is
        /// primed before it shows. On Back from the name page, the wizard returns to the
        /// default-connection page or the model-selection page, mirroring the forward route.
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (e.PrevPage.Equals(selectScaleModelWizardPage))
                {
                    e.Page = _creatingNewModel ? createScaleModelWizardPage : chooseNameWizardPage;
                }
                else if (e.PrevPage.Equals(chooseNameWizardPage))
                {
                    SerialPortSettings serialPortSettings = null;
                    TcpPortSettings tcpPortSettings = null;

                    // A model defined in this wizard takes precedence; otherwise the model named
                    // in the definition is looked up in the models depot.
                    ScaleModel scaleModel = _scaleModel;

                    if (scaleModel == null)
                    {
                        _scaleModelsDepot.ModelsMap.TryGetValue(_scaleDefinition.ScaleModel, out scaleModel);
                    }

                    if (scaleModel != null)
                    {
                        // Serial defaults are passed as they are. TCP defaults are passed as a
                        // clone whose host is set to this machine, matching what SetPortSettings
                        // produces.
                        serialPortSettings = scaleModel.DefaultSerialPortSettings;

                        if (scaleModel.DefaultTcpIpPortSettings != null)
                        {
                            tcpPortSettings =
                                scaleModel.DefaultTcpIpPortSettings.Clone() as TcpPortSettings;

                            tcpPortSettings.HostNameOrIpAddress = System.Net.Dns.GetHostName().ToUpperInvariant();
                        }
                    }

                    // The control receives the scale's current settings, which may already hold
                    // the user's edits from an earlier visit, plus the model's defaults for both
                    // connection types.
                    selectConnectionControl.Initialize(_scaleDefinition.PortSettings,
                                                       serialPortSettings, tcpPortSettings);
                }
            }
            else if (e.PrevPage.Equals(chooseNameWizardPage))
            {
                e.Page = _creatingNewModel ? defaultConnectionWizardPage : selectScaleModelWizardPage;
            }
        }

        /// <summary>
        /// Switches between the existing-model and new-model routes and disables the model list
        /// while a new model is being defined.
        /// </summary>
        private void newModelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _creatingNewModel = newModelRadioButton.Checked;
            this.selectScaleModelControl.Enabled = !_creatingNewModel;
        }

        /// <summary>
        /// Layout can fire many times. The flag makes the existing-model default and the list fill
        /// happen only once, so later layouts do not reset the user's choice.
        /// </summary>
        private void selectScaleModelWizardPage_Layout(object sender, LayoutEventArgs e)
        {
            if (_selectScaleModelPageInitialized == false)
            {
                _selectScaleModelPageInitialized = true;

                _creatingNewModel = false;
                selectExistingModelRadioButton.Checked = true;

                selectScaleModelControl.Initialize(_scaleModelsDepot);
            }
        }

        /// <summary>
        /// Runs only on the existing-model route. The protocol is chosen in this order: the model's
        /// default protocol, then its first supported protocol, otherwise the current name is kept.
        /// Protocol settings always end up non-null. When the protocol is registered, the settings
        /// are validated against it and the weight units are guessed, and then a unique default
        /// name is proposed.
        /// </summary>
        private void selectScaleModelWizardPage_PageCommit(object sender, EventArgs e)
        {
            if (_creatingNewModel == false)
            {
                string selectedScaleModelName = selectScaleModelControl.SelectedScaleModelName;

                if (!string.IsNullOrEmpty(selectedScaleModelName))
                {
                    _scaleDefinition.ScaleModel = selectedScaleModelName;

                    ScaleModel scaleModel = null;

                    if (_scaleModelsDepot.ModelsMap.TryGetValue(selectedScaleModelName, out scaleModel))
                    {
                        if (string.IsNullOrEmpty(scaleModel.DefaultProtocol) == false)
                        {
                            _scaleDefinition.ProtocolName = scaleModel.DefaultProtocol;
                        }
                        else if (scaleModel.SupportedProtocols.Count > 0)
                        {
                            _scaleDefinition.ProtocolName = scaleModel.SupportedProtocols[0];
                        }

                        // ScaleModel is overwritten with the Name from the depot entry, replacing
                        // the text taken from the selection control.
                        _scaleDefinition.ScaleModel = scaleModel.Name;
                        SetPortSettings(scaleModel);
                        _scaleDefinition.ProtocolSettings = scaleModel.DefaultProtocolSettings.Clone() as ProtocolSettings;
                    }
                }

                if (_scaleDefinition.ProtocolSettings == null)
                {
                    _scaleDefinition.ProtocolSettings = new ProtocolSettings();
                }

                IScale scaleProtocol = FindScaleProtocol(_scaleDefinition.ProtocolName);

                if (scaleProtocol != null)
                {
                    _scaleDefinition.ProtocolSettings.Validate(scaleProtocol);
                    _scaleDefinition.GuessWeightUnits(scaleProtocol);
                }

                this.InitializeDefaultScaleName(_scaleDefinition.ScaleModel);
            }
        }

        /// <summary>
        /// Clears any model built on an earlier visit. The properties control is initialised only
        /// on the page's first layout, so typed values survive later layouts.
        /// </summary>
        private void createScaleModelWizardPage_Layout(object sender, LayoutEventArgs e)
        {
            _scaleModel = null;

            if (_createScaleModelWizadPageInitialized == false)
            {
                scaleModelPropertiesControl.Initialize(_scalesDepot, _scaleModelsDepot, _scaleModel);
                _createScaleModelWizadPageInitialized = true;
            }
        }

        /// <summary>
        /// Only a forward move is checked. On Back, e.Valid is left as the wizard supplied it.
        /// </summary>
        private void createScaleModelWizardPage_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            if (_nextButtonClicked == true)
            {
                if (scaleModelPropertiesControl.ValidateControl(false) == false)
                {
                    e.Valid = false;
                }
                else
                {
                    e.Valid = true;
                }
            }
        }

        /// <summary>
        /// Builds the new model from the properties control and points the scale definition at its
        /// name and default protocol. The model's default connection is set to serial, with fresh
        /// serial and TCP settings. Those values then seed the default-connection page.
        /// </summary>
        private void createScaleModelWizardPage_PageCommit(object sender, EventArgs e)
        {
            _scaleModel = new ScaleModel();

            _scaleModel.Name = scaleModelPropertiesControl.ModelName;
            _scaleModel.ManufacturerName = scaleModelPropertiesControl.ManufacturerName;
            _scaleModel.SupportedProtocols = scaleModelPropertiesControl.GetSupportedProtocols();

            _scaleDefinition.ScaleModel = _scaleModel.Name;

            _selectedProtocol = scaleModelPropertiesControl.DefaultProtocol;
            _scaleDefinition.ProtocolName = (_selectedProtocol != null) ? _selectedProtocol.Name : null;

            _scaleModel.DefaultConnectionType = ScaleDefinition.ConnectionType.Serial;
            _scaleModel.DefaultProtocol = (scaleModelPropertiesControl.DefaultProtocol != null) ? scaleModelPropertiesControl.DefaultProtocol.Name : string.Empty;

            _scaleModel.DefaultSerialPortSettings = new SerialPortSettings();
            _scaleModel.DefaultTcpIpPortSettings = new TcpPortSettings();

            if (_scaleModel.DefaultConnectionType == ScaleDefinition.ConnectionType.Serial)
            {
                defaultConnectionControl.DefaultConnectionComboBox.SelectedItem = defaultConnectionControl.SerialConnectionItem;
            }
            else
            {
                defaultConnectionControl.DefaultConnectionComboBox.SelectedItem = defaultConnectionControl.TcpIpConnectionItem;
            }

            this.defaultConnectionControl.SerialPortControl.InitializeSerialPortSettings(_scaleModel.DefaultSerialPortSettings);
            this.defaultConnectionControl.SerialPortControl.GroupName = Resources.IdsDefaultSerialPortSettings;
            this.defaultConnectionControl.PortNumberTextEdit.Text = _scaleModel.DefaultTcpIpPortSettings.PortNumber.ToString();
        }

        /// <summary>
        /// Reads the chosen connection type and TCP port number into the new model. Port text that
        /// does not parse as an integer leaves the existing port number as it was.
        /// </summary>
        private void defaultConnectionWizardPage_PageCommit(object sender, EventArgs e)
        {
            if (_scaleModel != null)
            {
                _scaleModel.DefaultConnectionType = ((ConnectionItem)(defaultConnectionControl.DefaultConnectionComboBox.SelectedItem)).PortType;

                int defaultTcpPortNumber = 0;

                if (int.TryParse(
                        this.defaultConnectionControl.PortNumberTextEdit.Text,
                        out defaultTcpPortNumber))
                {
                    _scaleModel.DefaultTcpIpPortSettings.PortNumber = defaultTcpPortNumber;
                }

                // Because SetPortSettings skips a definition that already has port settings,
                // revisiting this page does not replace them.
                SetPortSettings(_scaleModel);

                if (_scaleDefinition.ProtocolSettings == null)
                {
                    _scaleDefinition.ProtocolSettings = new ProtocolSettings();
                }

                // Protocol settings are validated against the protocol chosen on the create-model
                // page, rather than through a depot lookup.
                _scaleDefinition.ProtocolSettings.Validate(_selectedProtocol);

                this.InitializeDefaultScaleName(_scaleDefinition.ScaleModel);
            }
        }

        /// <summary>
        /// Puts the proposed unique name into the name box and moves focus there, ready for
        /// editing.
        /// </summary>
        private void InitializeDefaultScaleName(string modelName)
        {
            scaleNameTextBox.Text = ValidateDefaultScaleName(modelName);
            scaleNameTextBox.Focus();
        }

        private void chooseNameWizardPage_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            // An empty name is rejected, and so is a name that differs from another scale's only in case.
            if (_nextButtonClicked == true)
            {
                // The check runs on the trimmed text, matching what
                // chooseNameWizardPage_PageCommit stores.
                string modelName = scaleNameTextBox.Text.Trim();

                if (string.IsNullOrEmpty(modelName) == true)
                {
                    MessageBox.Show(Resources.EmptyScaleNameErrorMessage,
                                    Resources.EmptyScaleNameErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    e.Valid = false;
                    scaleNameTextBox.Focus();
                }
                else
                {
                    // When there are no existing scales, the duplicate scan is skipped.
                    if (_scalesDepot.Scales != null && _scalesDepot.Scales.Count > 0)
                    {
                        foreach (ScaleDefinition scale in _scalesDepot.Scales)
                        {
                            if (string.Compare(scale.ScaleName, modelName, true) == 0)
                            {
                                MessageBox.Show(Resources.DuplicateScaleNameErrorMessage,
                                    Resources.DuplicateScaleNameErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                                e.Valid = false;
                                scaleNameTextBox.Focus();
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void chooseNameWizardPage_PageCommit(object sender, EventArgs e)
        {
            // The name is stored trimmed; the comment is stored exactly as typed.
            _scaleDefinition.ScaleName = scaleNameTextBox.Text.Trim();
            _scaleDefinition.Comment = scaleCommentTextBox.Text;
        }

        /// <summary>
        /// Stores the chosen connection and writes a summary on the completion page. A serial
        /// connection is described by its port name, and any other by its port number and host.
        /// </summary>
        private void selectConnectionWizardPage_PageCommit(object sender, EventArgs e)
        {
            _scaleDefinition.PortSettings = this.selectConnectionControl.PortSettings;

            string connectionDescription = null;

            if (_scaleDefinition.PortSettings is SerialPortSettings)
            {
                connectionDescription = _scaleDefinition.PortSettings.PortName;
            }
            else
            {
                TcpPortSettings tcpPortSettings = (_scaleDefinition.PortSettings as TcpPortSettings);

                connectionDescription = string.Format(
                    Resources.IdsTcpConnection,
                    tcpPortSettings.PortNumber.ToString(),
                    tcpPortSettings.HostNameOrIpAddress);
            }

            this.completionWizardPage.FinishText = string.Format(
                Resources.IdsWizardSummary, _scaleDefinition.ScaleName,
                _scaleDefinition.ScaleModel, connectionDescription);
        }

        /// <summary>
        /// Saves the user's edits when going Back, so the next forward pass hands them to
        /// selectConnectionControl.Initialize again.
        /// </summary>
        private void selectConnectionWizardPage_PageRollback(object sender, EventArgs e)
        {
            _scaleDefinition.PortSettings = this.selectConnectionControl.PortSettings;
        }

        /// <summary>
        /// Moving forward requires the connection control to accept its inputs; Back is never
        /// blocked.
        /// </summary>
        private void selectConnectionWizardPage_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            if (_nextButtonClicked == true)
            {
                e.Valid = this.selectConnectionControl.ValidateUserInputs();
            }
        }

        private void completionWizardPage_PageCommit(object sender, EventArgs e)
        {
            // only if a new scale model was created, add it to the scale models depot
            if (_scaleModel != null)
            {
                // The new model is added to ModelsMap under its name before the scale is added.
                _scaleModelsDepot.ModelsMap.Add(_scaleModel.Name, _scaleModel);
            }

            _scalesDepot.Scales.Add(_scaleDefinition);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Pages array sets the linear order: welcome, model selection, create model, default
        /// connection, name, connection, completion. wizardControl_SelectedPageChanging overrides
        /// that order where the route branches.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddScaleWizardForm));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.createScaleModelWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.scaleModelPropertiesControl = new ScaleModelPropertiesControl();
            this.completionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.selectConnectionWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.selectConnectionControl = new SelectConnectionControl();
            this.chooseNameWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.scaleNameLabel = new System.Windows.Forms.Label();
            this.commentLabel = new System.Windows.Forms.Label();
            this.scaleNameTextBox = new System.Windows.Forms.TextBox();
            this.scaleCommentTextBox = new System.Windows.Forms.TextBox();
            this.selectScaleModelWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.installScaleProtocolTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.selectExistingModelRadioButton = new System.Windows.Forms.RadioButton();
            this.newModelRadioButton = new System.Windows.Forms.RadioButton();
            this.selectScaleModelControl = new SelectScaleModelControl();
            this.defaultConnectionWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.defaultConnectionControl = new DefaultConnectionControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.createScaleModelWizardPage.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.selectConnectionWizardPage.SuspendLayout();
            this.chooseNameWizardPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.selectScaleModelWizardPage.SuspendLayout();
            this.installScaleProtocolTableLayoutPanel.SuspendLayout();
            this.defaultConnectionWizardPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Appearance.Page.Font = ((System.Drawing.Font)(resources.GetObject("wizardControl.Appearance.Page.Font")));
            this.wizardControl.Appearance.Page.Options.UseFont = true;
            this.wizardControl.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("wizardControl.Appearance.PageTitle.Font")));
            this.wizardControl.Appearance.PageTitle.Options.UseFont = true;
            this.wizardControl.Controls.Add(this.welcomeWizardPage);
            this.wizardControl.Controls.Add(this.createScaleModelWizardPage);
            this.wizardControl.Controls.Add(this.completionWizardPage);
            this.wizardControl.Controls.Add(this.selectConnectionWizardPage);
            this.wizardControl.Controls.Add(this.chooseNameWizardPage);
            this.wizardControl.Controls.Add(this.selectScaleModelWizardPage);
            this.wizardControl.Controls.Add(this.defaultConnectionWizardPage);
            resources.ApplyResources(this.wizardControl, "wizardControl");
            this.wizardControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.wizardControl.LookAndFeel.UseWindowsXPTheme = true;
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
                this.welcomeWizardPage,
                this.selectScaleModelWizardPage,
                this.createScaleModelWizardPage,
                this.defaultConnectionWizardPage,
                this.chooseNameWizardPage,
                this.selectConnectionWizardPage,
                this.completionWizardPage});
            this.wizardControl.PrevClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.wizardControl_PrevClick);
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl_SelectedPageChanging);
            this.wizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.wizardControl_NextClick);
            this.wizardControl.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl_CancelClick);
            // 
            // welcomeWizardPage
            // 
            resources.ApplyResources(this.welcomeWizardPage, "welcomeWizardPage");
            this.welcomeWizardPage.Name = "welcomeWizardPage";
            // 
            // createScaleModelWizardPage
            // 
            this.createScaleModelWizardPage.Controls.Add(this.mainTableLayoutPanel);
            resources.ApplyResources(this.createScaleModelWizardPage, "createScaleModelWizardPage");
            this.createScaleModelWizardPage.Name = "createScaleModelWizardPage";
            this.createScaleModelWizardPage.Layout += new System.Windows.Forms.LayoutEventHandler(this.createScaleModelWizardPage_Layout);
            this.createScaleModelWizardPage.PageCommit += new System.EventHandler(this.createScaleModelWizardPage_PageCommit);
            this.createScaleModelWizardPage.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.createScaleModelWizardPage_PageValidating);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.scaleModelPropertiesControl, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // scaleModelPropertiesControl
            // 
            resources.ApplyResources(this.scaleModelPropertiesControl, "scaleModelPropertiesControl");
            this.scaleModelPropertiesControl.Name = "scaleModelPropertiesControl";
            // 
            // completionWizardPage
            // 
            resources.ApplyResources(this.completionWizardPage, "completionWizardPage");
            this.completionWizardPage.Name = "completionWizardPage";
            this.completionWizardPage.PageCommit += new System.EventHandler(this.completionWizardPage_PageCommit);
            // 
            // selectConnectionWizardPage
            // 
            this.selectConnectionWizardPage.Controls.Add(this.selectConnectionControl);
            resources.ApplyResources(this.selectConnectionWizardPage, "selectConnectionWizardPage");
            this.selectConnectionWizardPage.Name = "selectConnectionWizardPage";
            this.selectConnectionWizardPage.PageRollback += new System.EventHandler(this.selectConnectionWizardPage_PageRollback);
            this.selectConnectionWizardPage.PageCommit += new System.EventHandler(this.selectConnectionWizardPage_PageCommit);
            this.selectConnectionWizardPage.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.selectConnectionWizardPage_PageValidating);
            // 
            // selectConnectionControl
            // 
            resources.ApplyResources(this.selectConnectionControl, "selectConnectionControl");
            this.selectConnectionControl.Name = "selectConnectionControl";
            // 
            // chooseNameWizardPage
            // 
            this.chooseNameWizardPage.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.chooseNameWizardPage, "chooseNameWizardPage");
            this.chooseNameWizardPage.Name = "chooseNameWizardPage";
            this.chooseNameWizardPage.PageCommit += new System.EventHandler(this.chooseNameWizardPage_PageCommit);
            this.chooseNameWizardPage.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.chooseNameWizardPage_PageValidating);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.scaleNameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.commentLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.scaleNameTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.scaleCommentTextBox, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // scaleNameLabel
            // 
            resources.ApplyResources(this.scaleNameLabel, "scaleNameLabel");
            this.scaleNameLabel.Name = "scaleNameLabel";
            // 
            // commentLabel
            // 
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            // 
            // scaleNameTextBox
            // 
            resources.ApplyResources(this.scaleNameTextBox, "scaleNameTextBox");
            this.scaleNameTextBox.Name = "scaleNameTextBox";
            // 
            // scaleCommentTextBox
            // 
            resources.ApplyResources(this.scaleCommentTextBox, "scaleCommentTextBox");
            this.scaleCommentTextBox.Name = "scaleCommentTextBox";
            // 
            // selectScaleModelWizardPage
            // 
            this.selectScaleModelWizardPage.Controls.Add(this.installScaleProtocolTableLayoutPanel);
            resources.ApplyResources(this.selectScaleModelWizardPage, "selectScaleModelWizardPage");
            this.selectScaleModelWizardPage.Name = "selectScaleModelWizardPage";
            this.selectScaleModelWizardPage.Layout += new System.Windows.Forms.LayoutEventHandler(this.selectScaleModelWizardPage_Layout);
            this.selectScaleModelWizardPage.PageCommit += new System.EventHandler(this.selectScaleModelWizardPage_PageCommit);
            // 
            // installScaleProtocolTableLayoutPanel
            // 
            resources.ApplyResources(this.installScaleProtocolTableLayoutPanel, "installScaleProtocolTableLayoutPanel");
            this.installScaleProtocolTableLayoutPanel.Controls.Add(this.selectExistingModelRadioButton, 0, 0);
            this.installScaleProtocolTableLayoutPanel.Controls.Add(this.newModelRadioButton, 0, 3);
            this.installScaleProtocolTableLayoutPanel.Controls.Add(this.selectScaleModelControl, 0, 1);
            this.installScaleProtocolTableLayoutPanel.Name = "installScaleProtocolTableLayoutPanel";
            // 
            // selectExistingModelRadioButton
            // 
            resources.ApplyResources(this.selectExistingModelRadioButton, "selectExistingModelRadioButton");
            this.installScaleProtocolTableLayoutPanel.SetColumnSpan(this.selectExistingModelRadioButton, 2);
            this.selectExistingModelRadioButton.Name = "selectExistingModelRadioButton";
            this.selectExistingModelRadioButton.TabStop = true;
            this.selectExistingModelRadioButton.UseVisualStyleBackColor = true;
            // 
            // newModelRadioButton
            // 
            resources.ApplyResources(this.newModelRadioButton, "newModelRadioButton");
            this.installScaleProtocolTableLayoutPanel.SetColumnSpan(this.newModelRadioButton, 2);
            this.newModelRadioButton.Name = "newModelRadioButton";
            this.newModelRadioButton.TabStop = true;
            this.newModelRadioButton.UseVisualStyleBackColor = true;
            this.newModelRadioButton.CheckedChanged += new System.EventHandler(this.newModelRadioButton_CheckedChanged);
            // 
            // selectScaleModelControl
            // 
            this.installScaleProtocolTableLayoutPanel.SetColumnSpan(this.selectScaleModelControl, 2);
            resources.ApplyResources(this.selectScaleModelControl, "selectScaleModelControl");
            this.selectScaleModelControl.Name = "selectScaleModelControl";
            // 
            // defaultConnectionWizardPage
            // 
            this.defaultConnectionWizardPage.Controls.Add(this.defaultConnectionControl);
            resources.ApplyResources(this.defaultConnectionWizardPage, "defaultConnectionWizardPage");
            this.defaultConnectionWizardPage.Name = "defaultConnectionWizardPage";
            this.defaultConnectionWizardPage.PageCommit += new System.EventHandler(this.defaultConnectionWizardPage_PageCommit);
            // 
            // defaultConnectionControl
            // 
            resources.ApplyResources(this.defaultConnectionControl, "defaultConnectionControl");
            this.defaultConnectionControl.Name = "defaultConnectionControl";
            // 
            // AddScaleWizardForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.wizardControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddScaleWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.createScaleModelWizardPage.ResumeLayout(false);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.selectConnectionWizardPage.ResumeLayout(false);
            this.selectConnectionWizardPage.PerformLayout();
            this.chooseNameWizardPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.selectScaleModelWizardPage.ResumeLayout(false);
            this.installScaleProtocolTableLayoutPanel.ResumeLayout(false);
            this.installScaleProtocolTableLayoutPanel.PerformLayout();
            this.defaultConnectionWizardPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage;
        private DevExpress.XtraWizard.WizardPage createScaleModelWizardPage;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage;
        private DevExpress.XtraWizard.WizardPage selectConnectionWizardPage;
        private DevExpress.XtraWizard.WizardPage chooseNameWizardPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label scaleNameLabel;
        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.TextBox scaleNameTextBox;
        private System.Windows.Forms.TextBox scaleCommentTextBox;
        private DevExpress.XtraWizard.WizardPage selectScaleModelWizardPage;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private ScaleModelPropertiesControl scaleModelPropertiesControl;
        private System.Windows.Forms.TableLayoutPanel installScaleProtocolTableLayoutPanel;
        private System.Windows.Forms.RadioButton selectExistingModelRadioButton;
        private System.Windows.Forms.RadioButton newModelRadioButton;
        private SelectScaleModelControl selectScaleModelControl;
        private SelectConnectionControl selectConnectionControl;
        private DevExpress.XtraWizard.WizardPage defaultConnectionWizardPage;
        private DefaultConnectionControl defaultConnectionControl;

        #endregion

        #region Data Members

        /// <summary>
        /// Created with the form and filled in page by page. completionWizardPage_PageCommit adds
        /// this same object to the depot.
        /// </summary>
        private ScaleDefinition _scaleDefinition = new ScaleDefinition();
        private ScalesDepot _scalesDepot;
        private ScaleModelsDepot _scaleModelsDepot;
        /// <summary>
        /// Non-null only after the create-model page commits, which is how the later handlers tell
        /// the new-model route from the existing-model one.
        /// </summary>
        private ScaleModel _scaleModel;
        /// <summary>
        /// Protocol chosen on the create-model page. It is used only on the new-model route.
        /// </summary>
        private IScale _selectedProtocol;

        private bool _creatingNewModel;
        /// <summary>
        /// Starts true, so validation applies to forward moves before any Next or Back click has
        /// been recorded.
        /// </summary>
        private bool _nextButtonClicked = true;
        private bool _selectScaleModelPageInitialized;
        private bool _createScaleModelWizadPageInitialized;

        #endregion
    }

    /// <summary>
    /// A property-grid category whose display text comes from the resources.
    /// </summary>
    class ScaleDisplayCategoryAttribute : CategoryAttribute
    {
        public ScaleDisplayCategoryAttribute(string name)
            : base(name)
        {
        }

        /// <summary>
        /// The category name is used as a resource key; if the resource manager finds no string,
        /// CategoryAttribute falls back to the name itself.
        /// </summary>
        protected override string GetLocalizedString(string stringId)
        {
            return Resources.ResourceManager.GetString(stringId);
        }
    }
}
