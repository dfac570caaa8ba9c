/*
 * Edits one scale definition from the scales depot across three tabs: General, Connection and
 * Advanced. The constructor finds the definition by name, gathers the names of all other scales
 * for the duplicate check, and looks up the scale model. Each tab fills its controls on its first
 * Enter and sets a loaded flag. Leaving a tab runs that tab's validation, and a failure keeps the
 * user on it. OK validates the visible tab, then calls the three Accept methods, which write back
 * only pages that were loaded. Advanced-tab edits go into private fields and reach the definition
 * only on OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Seagull.Scales;
using Seagull.Controls;
using Seagull.Framework.Utility;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Represents the Scale Properties form.
    /// </summary>
    public partial class ScalePropertiesForm : Form
    {
        /// <summary>
        /// The different tabs in the form.
        /// </summary>
        public enum InitialTab
        {
            /// <summary>
            /// This form will open with the General page displayed
            /// </summary>
            GeneralTab,
            /// <summary>
            /// This form will open with the Connection page displayed
            /// </summary>
            ConnectionTab
        }

        /// <summary>
        /// Read only in ScalePropertiesForm_Load; ConnectionTab makes the form open on the
        /// Connection tab.
        /// </summary>
        private InitialTab _initialTab;
        /// <summary>
        /// The depot entry whose name matched the constructor's scaleName, or null if none matched,
        /// in which case Load shows an error and closes. The Accept methods write into this same
        /// object, and the ScaleDefinition property returns it.
        /// </summary>
        private ScaleDefinition _scaleDefinition;
        private ScalesDepot _scalesDepot;
        private ScaleModelsDepot _scaleModelsDepot;
        private ScaleModel _scaleModel;
        /// <summary>
        /// Starts as the definition's stored protocol. The protocol combo box and the fallback in
        /// advancedTabPage_Enter change it. It is copied to the definition only in
        /// AdvancedPage_Accept, but testButton_Click and validation use it at once.
        /// </summary>
        private string _selectedProtocolName;
        /// <summary>
        /// The name passed in, kept unchanged. It is used in error captions and lets
        /// generalTabPage_Validating skip the duplicate check when the name is unchanged.
        /// </summary>
        private string _originalScaleName;
        /// <summary>
        /// Names of every depot scale except the edited one, so the edited scale never counts as a
        /// duplicate of itself.
        /// </summary>
        private List<string> _uniqueScaleNames;
        /// <summary>
        /// The three loaded flags are set once, after a page's first Enter. Validating and Accept
        /// skip pages that were never loaded, so their empty controls never overwrite the
        /// definition.
        /// </summary>
        private bool _generalPageLoaded = false;
        private bool _connectionPageLoaded = false;
        private bool _advancedPageLoaded = false;
        /// <summary>
        /// The settings the Advanced tab edits. Every handler writes here, and the definition
        /// receives this object only in AdvancedPage_Accept.
        /// </summary>
        private ProtocolSettings _protocolSettings;
        /// <summary>
        /// True while advancedTabPage_Enter fills the controls. The change handlers check it so
        /// that half-loaded values are not written into _protocolSettings.
        /// </summary>
        private bool _loadingAdvancedPage;
        /// <summary>
        /// The last stable-weight period the user chose. UpdateEmulationParameters puts it back
        /// into the control when that control is enabled again.
        /// </summary>
        private int _previousStableWeightPeriod;
        /// <summary>
        /// The last maximum-variance text the user entered. It survives the box being blanked while
        /// disabled, so the text can be restored later.
        /// </summary>
        private string _previousMaximumVarianceText;
        /// <summary>
        /// True only while UpdateEmulationParameters runs. The two handlers check it so that the
        /// form's own writes do not replace the remembered user values.
        /// </summary>
        private bool _updatingEmulationParameters;
        /// <summary>
        /// Pending units of measure for the Advanced tab. They are kept apart from
        /// _scaleDefinition.WeightUnits until OK.
        /// </summary>
        private Weight.WeightUnits _weightUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScalePropertiesForm"/> class.
        /// </summary>
        /// <param name="scaleName">Name of the scale.</param>
        /// <param name="scalesDepot">The scales depot.</param>
        /// <param name="scaleModelsDepot">The scale models depot.</param>
        /// <param name="initialTab">The initial tab to display</param>
        public ScalePropertiesForm(string scaleName, ScalesDepot scalesDepot, ScaleModelsDepot scaleModelsDepot, InitialTab initialTab)
        {
            _initialTab = initialTab;
            _originalScaleName = scaleName;
            _uniqueScaleNames = new List<string>();
            // Each scale whose name differs from scaleName is added to the list, and a matching
            // scale becomes the edited definition. If several entries match, the last one is kept.
            foreach (ScaleDefinition sDef in scalesDepot.Scales)
            {
                if (!StringUtility.EqualInvariantCultureIgnoreCase(scaleName, sDef.ScaleName))
                {
                    _uniqueScaleNames.Add(sDef.ScaleName);
                }
                else
                {
                    _scaleDefinition = sDef;
                    _selectedProtocolName = _scaleDefinition.ProtocolName;
                }
            }
            _scaleModelsDepot = scaleModelsDepot;
            _scalesDepot = scalesDepot;
            // The model is looked up only when the definition exists and the map has entries. A
            // failed TryGetValue leaves _scaleModel null, which Load reports as a missing model.
            if (_scaleDefinition != null && _scaleModelsDepot != null && _scaleModelsDepot.ModelsMap.Count > 0)
            {
                _scaleModelsDepot.ModelsMap.TryGetValue(_scaleDefinition.ScaleModel, out _scaleModel);
            }
            // Controls are created after the fields are set. Their handlers do nothing useful
            // until a page's loaded flag is set on Enter.
            InitializeComponent();
        }
        /// <summary>
        /// Gets the scale definitions.
        /// </summary>
        /// <value>The scale definitions.</value>
        public ScalesDepot ScalesDepot
        {
            get
            {
                return _scalesDepot;
            }
        }

        /// <summary>
        /// Gets the scale model definitions
        /// </summary>
        /// <value>The scale model defintions.</value>
        public ScaleModelsDepot ScaleModelsDepot
        {
            get
            {
                return _scaleModelsDepot;
            }
        }

        /// <summary>
        /// Gets the scale definition that has changed on this form.
        /// </summary>
        /// <value>The scale definition</value>
        public ScaleDefinition ScaleDefinition
        {
            get
            {
                return _scaleDefinition;
            }
        }
        /// <summary>
        /// Handles the Load event of the ScalePropertiesForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ScalePropertiesForm_Load(object sender, EventArgs e)
        {
            // If scaleName is null, the caption uses a generic scale word instead.
            string caption = string.Format(Seagull.Scales.Configuration.Properties.Resources.ScalePropertiesErrorCaption, _originalScaleName ?? Seagull.Scales.Configuration.Properties.Resources.IdsScale);
            // Check if the scale was found
            if (_scaleDefinition == null)
            {
                // No scale with that name was in the depot. The form closes, and the return skips
                // setting the title and the tab.
                MessageBox.Show(Seagull.Scales.Configuration.Properties.Resources.ScalePropertiesMissingScaleErrorMessage, caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // Check if the scale model was found
            else if (_scaleModel == null)
            {
                // The definition names a model that is not in ModelsMap. The message shows that
                // model name, and the form closes as above.
                string errorMessage = string.Format(Seagull.Scales.Configuration.Properties.Resources.ScalePropertiesMissingModelErrorMessage, _scaleDefinition.ScaleModel);
                MessageBox.Show(errorMessage, caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            this.Text = string.Format(Seagull.Scales.Configuration.Properties.Resources.IdsProperties, _scaleDefinition.ScaleName);
            // Check to see what page we should be setting as the initial page
            if (_initialTab == InitialTab.ConnectionTab)
            {
                // Load the General page first in case the scale name was changed
                generalTabPage_Enter(sender, e);
                // Setting SelectedTab raises Deselecting for the General tab. Because General is
                // now loaded, its name check runs on the name just placed in the text box.
                mainTabControl.SelectedTab = connectionTabPage;
            }
        }
        /// <summary>
        /// Handles the Click event of the okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Builds Deselecting arguments for the current tab and passes them to the same handler
            // used when switching tabs, so the visible page is validated. Other loaded pages were
            // validated when the user left them.
            TabControlCancelEventArgs de = new TabControlCancelEventArgs(mainTabControl.SelectedTab, mainTabControl.SelectedIndex, false, TabControlAction.Deselecting);
            mainTabControl_Deselecting(null, de);
            if (de.Cancel)
            {
                // The button's DialogResult is OK, which would close the dialog. Resetting it to
                // None keeps the form open so the user can correct the value.
                this.DialogResult = DialogResult.None;
                return;
            }

            // Each Accept writes only if its page was loaded, so fields from unvisited tabs stay
            // as stored.
            GeneralPage_Accept();
            ConnectionPage_Accept();
            AdvancedPage_Accept();
        }

        #region Working with individual tabs
        /// <summary>
        /// Handles the Deselecting event of the mainTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TabControlCancelEventArgs"/> instance containing the event data.</param>
        private void mainTabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Only the selected tab is validated. Its CancelEventArgs result is copied to e, which
            // blocks the tab switch or, through okButton_Click, the OK.
            CancelEventArgs de = new CancelEventArgs();
            if (mainTabControl.SelectedTab == generalTabPage)
            {
                generalTabPage_Validating(sender, de);
            }
            else if (mainTabControl.SelectedTab == connectionTabPage)
            {
                connectionTabPage_Validating(sender, de);
            }
            else if (mainTabControl.SelectedTab == advancedTabPage)
            {
                advancedTabPage_Validating(sender, de);
            }
            e.Cancel = de.Cancel;
        }
        /// <summary>
        /// Handles the Click event of the helpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "ScaleProperties.html");
        }
        /// <summary>
        /// Handles the Enter event of the generalTabPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void generalTabPage_Enter(object sender, EventArgs e)
        {
            // Needs both the model and the definition. Load closes the form when either is
            // missing, and this guard skips loading in that case.
            if (_scaleModel != null && _scaleDefinition != null)
            {
                if (!_generalPageLoaded)
                {
                    GeneralPage_Load();
                    _generalPageLoaded = true;
                }
            }
        }
        /// <summary>
        /// Handles the Validating event of the generalTabPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void generalTabPage_Validating(object sender, CancelEventArgs e)
        {
            if (_generalPageLoaded)
            {
                // The text is trimmed first, so a name of only spaces becomes "" and is rejected
                // as empty.
                string scaleName = null;
                if (this.scaleNameTextBox.Text != null)
                    scaleName = this.scaleNameTextBox.Text.Trim();
                if (string.IsNullOrEmpty(scaleName))
                {
                    e.Cancel = true;
                    MessageBox.Show(Seagull.Scales.Configuration.Properties.Resources.EmptyScaleNameErrorMessage, Seagull.Scales.Configuration.Properties.Resources.EmptyScaleNameErrorCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.scaleNameTextBox.Focus();
                    return;
                }
                else if (scaleName != _originalScaleName)
                {
                    // Reached only when the trimmed name differs from the original by ordinal
                    // comparison. The loop compares ignoring case, so "scale1" clashes with
                    // another scale named "Scale1". Renaming "Scale1" to "SCALE1" passes, because
                    // the original name is not in the list.
                    foreach (string otherScaleName in _uniqueScaleNames)
                    {
                        if (string.Compare(scaleName, otherScaleName, true) == 0)
                        {
                            e.Cancel = true;
                            MessageBox.Show(Seagull.Scales.Configuration.Properties.Resources.DuplicateScaleNameErrorMessage, Seagull.Scales.Configuration.Properties.Resources.DuplicateScaleNameErrorCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.scaleNameTextBox.Focus();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the general page.
        /// </summary>
        private void GeneralPage_Load()
        {
            ScaleModel scaleModel = null;
            // If the model is not found, the label is formatted with an empty model name instead
            // of failing.
            if (_scaleModelsDepot.ModelsMap.TryGetValue(_scaleDefinition.ScaleModel, out scaleModel))
            {
                scaleModelLabel.Text = string.Format(
                    Seagull.Scales.Configuration.Properties.Resources.GeneralTabScaleModel, 
                    scaleModel.Name);
            }
            else
            {
                scaleModelLabel.Text = string.Format(
                    Seagull.Scales.Configuration.Properties.Resources.GeneralTabScaleModel, "");
            }

            // The text boxes start from the stored values; GeneralPage_Accept writes them back.
            this.scaleNameTextBox.Text = _scaleDefinition.ScaleName;
            this.scaleCommentTextBox.Text = _scaleDefinition.Comment;

        }

        /// <summary>
        /// Applies changes made on the general page.
        /// </summary>
        private void GeneralPage_Accept()
        {
            if (_generalPageLoaded)
            {
                // The name is saved trimmed, matching what validation checked; the comment is
                // saved as typed.
                this._scaleDefinition.ScaleName = this.scaleNameTextBox.Text.Trim();
                this._scaleDefinition.Comment = this.scaleCommentTextBox.Text;
            }
        }
        /// <summary>
        /// Handles the Enter event of the connectionTabPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void connectionTabPage_Enter(object sender, EventArgs e)
        {
            // The connection control is initialized only once, so later visits keep the user's
            // edits.
            if (!_connectionPageLoaded)
            {
                ConnectionPage_Load();
                _connectionPageLoaded = true;
            }
        }
        /// <summary>
        /// Handles the Validating event of the connectionTabPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void connectionTabPage_Validating(object sender, CancelEventArgs e)
        {
            if (_connectionPageLoaded)
            {
                // The connection control checks its own inputs. A false result cancels the tab
                // switch or the OK.
                if (!selectConnectionControl.ValidateUserInputs())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Loads the connection page.
        /// </summary>
        private void ConnectionPage_Load()
        {
            ScaleModel scaleModel = null;
            SerialPortSettings defPortSettings = null;
            TcpPortSettings defTcpIpPortSettings = null;

            // The model's default serial and TCP/IP settings are passed along when the model is
            // found; otherwise both are null.
            if (_scaleModelsDepot.ModelsMap.TryGetValue(_scaleDefinition.ScaleModel, out scaleModel))
            {
                defPortSettings = scaleModel.DefaultSerialPortSettings;
                defTcpIpPortSettings = scaleModel.DefaultTcpIpPortSettings;
            }
            selectConnectionControl.Initialize(_scaleDefinition.PortSettings, defPortSettings, defTcpIpPortSettings);
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            // Uses _selectedProtocolName, which may be an unsaved choice from the Advanced tab. If
            // that name is not in the protocols map, scaleProtocol is null.
            IScale scaleProtocol = GetScaleProtocol(_selectedProtocolName);
            ScaleDefinition testDefinition = _scaleDefinition;
            // The stored definition is passed as is unless the Advanced tab was loaded. In that
            // case a clone gets the pending units, so the stored units stay untouched. Pending
            // Connection-tab edits are not applied to testDefinition.
            if (_advancedPageLoaded)
            {
                // The units on the advanced tab go with the protocol chosen there.
                testDefinition = (ScaleDefinition)_scaleDefinition.Clone();
                testDefinition.WeightUnits = _weightUnits;
            }
            ScaleTestForm testForm = new ScaleTestForm(testDefinition, scaleProtocol);
            testForm.ShowDialog(this);
        }

        /// <summary>
        /// Applies changes made on the connection page.
        /// </summary>
        private void ConnectionPage_Accept()
        {
            if (_connectionPageLoaded)
            {
                // Takes the port settings from the connection control as they are at OK.
                this._scaleDefinition.PortSettings = this.selectConnectionControl.PortSettings;
            }
        }
        /// <summary>
        /// Handles the Enter event of the advancedTabPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void advancedTabPage_Enter(object sender, EventArgs e)
        {
            if (!_advancedPageLoaded)
            {
                _loadingAdvancedPage = true;
                // A missing settings object is replaced by a new ProtocolSettings. Otherwise the
                // form edits the result of Clone() instead of the stored object.
                if (_scaleDefinition.ProtocolSettings == null)
                {
                    _protocolSettings = new ProtocolSettings();
                }
                else
                {
                    _protocolSettings = _scaleDefinition.ProtocolSettings.Clone() as ProtocolSettings;
                }
                // Load the protocol list
                bool foundSelectedProtocol = false;
                // Every protocol the model supports gets a combo entry, and the model's default is
                // marked with a suffix. The first entry whose name equals _selectedProtocolName is
                // selected.
                foreach (string protocolName in _scaleModel.SupportedProtocols)
                {
                    ProtocolComboBoxItem comboBoxProtocolName = null;
                    if (protocolName == _scaleModel.DefaultProtocol)
                    {
                        string displayText = string.Format("{0} [{1}]", protocolName, Seagull.Scales.Configuration.Properties.Resources.IdsDefault);
                        comboBoxProtocolName = new ProtocolComboBoxItem(protocolName, displayText);
                    }
                    else
                    {
                        comboBoxProtocolName = new ProtocolComboBoxItem(protocolName, protocolName);
                    }
                    protocolComboBox.Items.Add(comboBoxProtocolName);
                    if (!foundSelectedProtocol)
                    {
                        if (protocolName == _selectedProtocolName)
                        {
                            protocolComboBox.SelectedItem = comboBoxProtocolName;
                            foundSelectedProtocol = true;
                        }
                    }
                }
                // If the stored protocol is not supported, the model's default is chosen. With no
                // default, the first entry is chosen. For example, with supported A and B, default
                // B and stored C, B is selected and _selectedProtocolName becomes B.
                if (!foundSelectedProtocol)
                {
                    if (_scaleModel.DefaultProtocol != null)
                    {
                        foreach (ProtocolComboBoxItem protocolName in protocolComboBox.Items)
                        {
                            if (protocolName.ProtocolName == _scaleModel.DefaultProtocol)
                            {
                                protocolComboBox.SelectedItem = protocolName;
                                _selectedProtocolName = protocolName.ProtocolName;
                                break;
                            }
                        }
                    }
                    else
                    {
                        protocolComboBox.SelectedIndex = 0;
                        _selectedProtocolName = (protocolComboBox.SelectedItem as ProtocolComboBoxItem).ProtocolName;
                    }
                }
                // Pending units start from the stored units, and the units combo box shows them.
                _weightUnits = _scaleDefinition.WeightUnits;
                PopulateUnitsComboBox();
                SetUnitsComboBox();
                // The protocol object decides which tare and stable-weight methods are offered. If
                // it is null, both reload methods leave their combo boxes unchanged.
                IScale scaleProtocol = GetScaleProtocol(_selectedProtocolName);
                ReloadTareMethodComboBox(scaleProtocol);
                ReloadStableWeightMethodComboBox(scaleProtocol);

                // Minimum and Maximum are set before Value, so the stored interval is checked
                // against the range 10 to 1000.
                pollingIntervalNumericUpDown.Minimum = 10;
                pollingIntervalNumericUpDown.Maximum = 1000;
                pollingIntervalNumericUpDown.Value = _protocolSettings.PollingInterval;

                // Shows the minimum weight with two decimals, for example 5 becomes "5.00". The
                // text is parsed back only in advancedTabPage_Validating.
                minimumWeightTextBox.Text = string.Format("{0, 0:f2}", _protocolSettings.MinimumStableWeight.Value);
                WeightUnitsItem[] weightUnits = Weight.EnumerateWeightUnits();
                minimumWeightUnitsComboBox.Items.AddRange(weightUnits);
                // Selects the entry whose units match the stored minimum weight's units. If none
                // matches, nothing is selected.
                foreach (WeightUnitsItem wtUnit in minimumWeightUnitsComboBox.Items)
                {
                    if (wtUnit.Units == _protocolSettings.MinimumStableWeight.Units)
                    {
                        minimumWeightUnitsComboBox.SelectedItem = wtUnit;
                        break;
                    }
                }

                // Range 200 to 20000, set before Value as above. The stored period also seeds the
                // remembered value.
                stableWeightPeriodNumericUpDown.Minimum = 200;
                stableWeightPeriodNumericUpDown.Maximum = 20000;
                stableWeightPeriodNumericUpDown.Value = _protocolSettings.StableWeightPeriod;
                _previousStableWeightPeriod = _protocolSettings.StableWeightPeriod;

                // Only the remembered text is set here. UpdateEmulationParameters then writes it
                // into the box or blanks the box, depending on the chosen method.
                _previousMaximumVarianceText = string.Format("{0, 0:f2}", _protocolSettings.MaximumPercentChange);
                UpdateEmulationParameters();

                // The flags are set last, so every change event raised while loading was ignored.
                _advancedPageLoaded = true;
                _loadingAdvancedPage = false;
            }
        }

        /// <summary>
        /// Returns null when the name is not in ScaleProtocolsMap. Callers treat null as "no
        /// feature information".
        /// </summary>
        private IScale GetScaleProtocol(string protocolName)
        {
            ProtocolBase scaleProtocol = null;
            _scaleModelsDepot.ScaleProtocolsMap.TryGetValue(protocolName, out scaleProtocol);
            return scaleProtocol;
        }

        private void PopulateUnitsComboBox()
        {
            // Unknown is listed first, then every unit from Weight.EnumerateWeightUnits. The
            // minimum-weight units list does not include Unknown.
            unitsOfMeasureComboBox.Items.Add(new WeightUnitsItem(Weight.WeightUnits.Unknown, Weight.GetLocalizedUnitName(Weight.WeightUnits.Unknown)));
            unitsOfMeasureComboBox.Items.AddRange(Weight.EnumerateWeightUnits());
        }

        private void SetUnitsComboBox()
        {
            // Matches against _scaleDefinition.WeightUnits and has no break. If nothing matches,
            // the previous selection stays.
            foreach (WeightUnitsItem item in unitsOfMeasureComboBox.Items)
            {
                if(item.Units == _scaleDefinition.WeightUnits)
                {
                    this.unitsOfMeasureComboBox.SelectedItem = item;
                }
            }
        }

        private void RefreshUnitsComboBox(IScale selectedScaleProtocol)
        {
            // The guessed units are kept in _weightUnits until OK is pressed; the definition keeps
            // its stored units.
            Weight.WeightUnits storedUnits = _scaleDefinition.WeightUnits;
            // SetUnitsComboBox and GuessWeightUnits both work on the definition's units, so the
            // pending units are swapped in for the guess. The stored units are put back afterward.
            _scaleDefinition.WeightUnits = _weightUnits;
            // GuessWeightUnits may change the definition's units for the new protocol.
            // SetUnitsComboBox then shows the result, and its change event also sets _weightUnits.
            _scaleDefinition.GuessWeightUnits(selectedScaleProtocol);
            SetUnitsComboBox();
            _weightUnits = _scaleDefinition.WeightUnits;
            _scaleDefinition.WeightUnits = storedUnits;
        }

        private void ReloadTareMethodComboBox(IScale selectedScaleProtocol)
        {
            if (selectedScaleProtocol != null)
            {
                // The list is rebuilt for the current protocol. UseScale is offered only when
                // CanUseScaleTare() is true, and all other tare methods are always offered.
                tareMethodComboBox.Items.Clear();
                bool foundMatchingTareMethod = false;
                TareMethod[] tareMethods = (TareMethod[])Enum.GetValues(typeof(TareMethod));
                foreach (TareMethod item in tareMethods)
                {
                    bool populateIt = true;
                    if (item == TareMethod.UseScale)
                    {
                        populateIt = selectedScaleProtocol.CanUseScaleTare();
                    }
                    if (populateIt)
                    {
                        TareMethodItem tareItem = new TareMethodItem(item, ScaleStrings.GetTareMethodName(item));
                        tareMethodComboBox.Items.Add(tareItem);
                        if (tareItem.TareMethod == _protocolSettings.TareMethod)
                        {
                            tareMethodComboBox.SelectedItem = tareItem;
                            foundMatchingTareMethod = true;
                        }
                    }
                }
                // If the saved method is not offered, None is selected and saved. For example, a
                // saved UseScale with a protocol that cannot use scale tare becomes None.
                if (!foundMatchingTareMethod)
                {
                    foreach (TareMethodItem item in tareMethodComboBox.Items)
                    {
                        if (item.TareMethod == TareMethod.None)
                        {
                            tareMethodComboBox.SelectedItem = item;
                            break;
                        }
                    }
                    this._protocolSettings.TareMethod = TareMethod.None;
                }
            }
        }

        private void ReloadStableWeightMethodComboBox(IScale selectedScaleProtocol)
        {
            if (selectedScaleProtocol != null)
            {
                // ScaleBuiltIn needs HasStableWeightCommand, and ImmediateWeight needs
                // HasImmediateWeightCommand. Every other method is always listed.
                this.stableWeightMethodComboBox.Items.Clear();
                bool foundMatchingMethod = false;
                StableWeightMethod[] methods = (StableWeightMethod[])Enum.GetValues(typeof(StableWeightMethod));
                foreach (StableWeightMethod item in methods)
                {
                    bool populateIt = true;
                    if (item == StableWeightMethod.ScaleBuiltIn)
                    {
                        populateIt = selectedScaleProtocol.HasStableWeightCommand;
                    }
                    else if (item == StableWeightMethod.ImmediateWeight)
                    {
                        populateIt = selectedScaleProtocol.HasImmediateWeightCommand;
                    }
                    if (populateIt)
                    {
                        StableWeightMethodItem methodItem = new StableWeightMethodItem(item, ScaleStrings.GetStableWeightMethodName(item));
                        this.stableWeightMethodComboBox.Items.Add(methodItem);
                        if (methodItem.StableWeightMethod == this._protocolSettings.StableWeightMethod)
                        {
                            this.stableWeightMethodComboBox.SelectedItem = methodItem;
                            foundMatchingMethod = true;
                        }
                    }
                }
                // If the saved method is not offered, StableWeightPeriod is selected and written
                // to the settings.
                if (!foundMatchingMethod)
                {
                    foreach (StableWeightMethodItem item in this.stableWeightMethodComboBox.Items)
                    {
                        if (item.StableWeightMethod == StableWeightMethod.StableWeightPeriod)
                        {
                            this.stableWeightMethodComboBox.SelectedItem = item;
                            break;
                        }
                    }
                    this._protocolSettings.StableWeightMethod = StableWeightMethod.StableWeightPeriod;
                }
            }
        }

        /// <summary>
        /// Refreshes the controls that depend on the features of the selected protocol.
        /// </summary>
        private void RefreshScaleFeaturesUsage()
        {
            // The order matters. UpdateEmulationParameters reads the stable-weight combo, so it
            // runs after that combo has been rebuilt for the new protocol.
            IScale selectedScaleProtocol = GetScaleProtocol(_selectedProtocolName);
            ReloadTareMethodComboBox(selectedScaleProtocol);
            ReloadStableWeightMethodComboBox(selectedScaleProtocol);
            RefreshUnitsComboBox(selectedScaleProtocol);
            UpdateEmulationParameters();
        }

        private void UpdateEmulationParameters()
        {
            _updatingEmulationParameters = true;
            // Reads the protocol from the combo box's selected item. This needs an item selected,
            // which the load fallback provides.
            ProtocolComboBoxItem selectedProtocol = protocolComboBox.SelectedItem as ProtocolComboBoxItem;
            IScale selectedScaleProtocol = GetScaleProtocol(selectedProtocol.ProtocolName);
            bool enableStableWeightPeriodAndMaximumVariance = true;
            bool disableMinimumWeight = false;
            if (selectedScaleProtocol != null)
            {
                // StableWeightPeriod enables the period and variance fields only when the protocol
                // lacks a stable-weight command. ScaleBuiltIn disables them. Any other method, or
                // a null protocol, leaves them enabled.
                switch ((stableWeightMethodComboBox.SelectedItem as StableWeightMethodItem).StableWeightMethod)
                {
                    case StableWeightMethod.StableWeightPeriod:
                        enableStableWeightPeriodAndMaximumVariance = !selectedScaleProtocol.HasStableWeightCommand;
                        break;
                    case StableWeightMethod.ScaleBuiltIn:
                        enableStableWeightPeriodAndMaximumVariance = false;
                        break;
                }
            }
            minimumWeightLabel.Enabled = !disableMinimumWeight;
            minimumWeightTextBox.Enabled = !disableMinimumWeight;
            minimumWeightUnitsComboBox.Enabled = !disableMinimumWeight;
            stableWeightPeriodLabel.Enabled = enableStableWeightPeriodAndMaximumVariance;
            stableWeightPeriodNumericUpDown.Enabled = enableStableWeightPeriodAndMaximumVariance;
            millisecondsLabel.Enabled = enableStableWeightPeriodAndMaximumVariance;
            maximumVarianceTextBox.Enabled = enableStableWeightPeriodAndMaximumVariance;
            maximumVarianceLabel.Enabled = enableStableWeightPeriodAndMaximumVariance;
            percentLabel.Enabled = enableStableWeightPeriodAndMaximumVariance;
            // When the fields are enabled, the remembered values are restored. When disabled, the
            // variance box is blanked, but the period control keeps its value. For example, "3.5"
            // typed and then ScaleBuiltIn chosen shows an empty box, and choosing
            // StableWeightPeriod again shows "3.5".
            if (enableStableWeightPeriodAndMaximumVariance)
            {
                stableWeightPeriodNumericUpDown.Value = _previousStableWeightPeriod;
                maximumVarianceTextBox.Text = _previousMaximumVarianceText;
            }
            else
            {
                maximumVarianceTextBox.Text = "";
            }
            _updatingEmulationParameters = false;
        }

        private void tareComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                // Reached when the user changes the tare method, or when ReloadTareMethodComboBox
                // changes the selection after loading. Both paths write the same value to the
                // settings.
                _protocolSettings.TareMethod = (tareMethodComboBox.SelectedItem as TareMethodItem).TareMethod;
            }
        }

        private void stableWeightComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                // The method decides which emulation fields are enabled, so their state is
                // recomputed right away.
                _protocolSettings.StableWeightMethod = (stableWeightMethodComboBox.SelectedItem as StableWeightMethodItem).StableWeightMethod;
                UpdateEmulationParameters();
            }
        }

        private void pollingIntervalNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                // The range set on load keeps the value between 10 and 1000, so the cast to int is
                // exact.
                _protocolSettings.PollingInterval = (int)pollingIntervalNumericUpDown.Value;
            }
        }

        private void minimumWeightUnitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                // Only the units are written here. The number is parsed in
                // advancedTabPage_Validating.
                _protocolSettings.MinimumStableWeight.Units = (minimumWeightUnitsComboBox.SelectedItem as WeightUnitsItem).Units;
            }
        }

        private void stableWeightPeriodNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                if (!_updatingEmulationParameters)
                {
                    // Only user edits are remembered. Writes made by UpdateEmulationParameters are
                    // ignored. The settings receive this value when the Advanced tab is validated.
                    _previousStableWeightPeriod = (int)stableWeightPeriodNumericUpDown.Value;
                }
            }
        }

        private void maximumVarianceTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                if (!_updatingEmulationParameters)
                {
                    // Same rule as the period. The blank text written for a disabled box never
                    // replaces the remembered text.
                    _previousMaximumVarianceText = maximumVarianceTextBox.Text;
                }
            }
        }

        private void protocolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                // A new protocol can change which tare and stable-weight methods and which units
                // apply, so those controls are rebuilt.
                _selectedProtocolName = (protocolComboBox.SelectedItem as ProtocolComboBoxItem).ProtocolName;
                RefreshScaleFeaturesUsage();
            }
        }

        private void unitsOfMeasureComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_loadingAdvancedPage)
            {
                // The definition receives this value only in AdvancedPage_Accept.
                _weightUnits = ((WeightUnitsItem)unitsOfMeasureComboBox.SelectedItem).Units;
            }
        }

        /// <summary>
        /// Handles the Validating event of the advancedTabPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void advancedTabPage_Validating(object sender, CancelEventArgs e)
        {
            // Holds the label of the field being checked, without its trailing colon, so the error
            // message can name it.
            string controlName = "";
            try
            {
                controlName = minimumWeightLabel.Text.TrimEnd(new char[] { ':' });
                // double.Parse uses the current culture and throws on empty or non-numeric text,
                // which the catch below reports. The value is saved before the later checks run.
                double doubleValue = double.Parse(minimumWeightTextBox.Text);
                _protocolSettings.MinimumStableWeight.Value = doubleValue;
                controlName = maximumVarianceLabel.Text.TrimEnd(new char[] { ':' });
                // A blank box, as left when the field is disabled, does not erase the remembered
                // text.
                if (!string.IsNullOrEmpty(maximumVarianceTextBox.Text))
                {
                    _previousMaximumVarianceText = maximumVarianceTextBox.Text;
                }
                // The period and the variance are written only while their controls are enabled.
                // Otherwise the settings keep their earlier values.
                if (stableWeightPeriodNumericUpDown.Enabled)
                {
                    _protocolSettings.StableWeightPeriod = _previousStableWeightPeriod;
                }
                if (maximumVarianceTextBox.Enabled)
                {
                    doubleValue = double.Parse(_previousMaximumVarianceText);
                    _protocolSettings.MaximumPercentChange = doubleValue;
                }
                // Checks the settings against the selected protocol. Any exception here is also
                // caught, and the message then names the maximum-variance field, since that was
                // the last name set.
                _protocolSettings.Validate(GetScaleProtocol(_selectedProtocolName));
            }
            catch (Exception)
            {
                MessageBox.Show(
                    string.Format(Seagull.Scales.Configuration.Properties.Resources.InvalidValueMessage, controlName),
                    Seagull.Scales.Configuration.Properties.Resources.InvalidValueCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the user on the Advanced tab, or keeps the dialog open when
                // reached from OK.
                e.Cancel = true;
            }
        }
        private void AdvancedPage_Accept()
        {
            if (_advancedPageLoaded)
            {
                // The protocol settings, the protocol name and the units are written to the
                // definition together, and only if the Advanced tab was loaded.
                _scaleDefinition.ProtocolSettings = _protocolSettings;
                _scaleDefinition.ProtocolName = _selectedProtocolName;
                _scaleDefinition.WeightUnits = _weightUnits;
            }
        }
        #endregion
    }
}
