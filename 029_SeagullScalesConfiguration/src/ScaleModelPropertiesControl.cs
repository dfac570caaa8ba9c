/*
 * Builds a four-row editor for one scale model and validates it before the caller reads the
 * results. Initialize must run first: it stores the models depot and the edited model, lists every
 * protocol in the depot (checking the ones the model supports), fills the text boxes and then
 * builds the default-protocol list from the checked protocols. Each later check or uncheck
 * rebuilds that list again. ValidateControl reads the stored depot, and DefaultProtocol looks the
 * selected name up in it, so neither works as intended before Initialize. After ValidateControl
 * returns true, the caller reads ModelName, ManufacturerName, GetSupportedProtocols and
 * DefaultProtocol.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Edits a scale model: its name, manufacturer, supported protocols and default protocol.
    /// </summary>
    public class ScaleModelPropertiesControl : UserControl
    {
        private readonly TextBox _modelNameTextBox = new TextBox();
        private readonly TextBox _manufacturerTextBox = new TextBox();
        private readonly CheckedListBox _protocolsListBox = new CheckedListBox();
        private readonly ComboBox _defaultProtocolComboBox = new ComboBox();
        /// <summary>
        /// Set by Initialize. ValidateControl reads ModelsMap from it without a null check.
        /// </summary>
        private ScaleModelsDepot _scaleModelsDepot;
        /// <summary>
        /// The model being edited, or null for a new one. ValidateControl compares against it by
        /// reference so that a model may keep its own name.
        /// </summary>
        private ScaleModel _scaleModel;

        public ScaleModelPropertiesControl()
        {
            // The label column sizes to its text and the field column takes the rest of the width.
            // Only the third row (the protocols list) takes the spare height; the other rows size
            // to their content.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Each AddRow call fills both cells of one row, so the order of these calls sets the
            // row order that the row styles above assume.
            AddRow(table, "Model &name:", _modelNameTextBox);
            AddRow(table, "&Manufacturer:", _manufacturerTextBox);
            AddRow(table, "Supported &protocols:", _protocolsListBox);
            AddRow(table, "&Default protocol:", _defaultProtocolComboBox);
            _modelNameTextBox.Name = "modelNameTextBox";
            _manufacturerTextBox.Name = "manufacturerTextBox";
            _protocolsListBox.Name = "protocolsListBox";
            _defaultProtocolComboBox.Name = "defaultProtocolComboBox";
            _protocolsListBox.CheckOnClick = true;
            // Once the handle exists the refresh is posted to run after the check change. Before
            // that it runs at once.
            _protocolsListBox.ItemCheck += delegate { BeginInvokeIfCreated(RefreshDefaultProtocols); };
            // DropDownList stops the user typing a value, so the selection is always one of the
            // checked protocol names.
            _defaultProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(table);
        }

        /// <summary>
        /// Trimmed, so a name of only spaces counts as empty in ValidateControl and is not stored
        /// with padding.
        /// </summary>
        public string ModelName { get { return _modelNameTextBox.Text.Trim(); } }

        public string ManufacturerName { get { return _manufacturerTextBox.Text.Trim(); } }

        /// <summary>The chosen default protocol, or null.</summary>
        public IScale DefaultProtocol
        {
            get
            {
                // Stays null when nothing is selected, the depot is not set, or the name is not a
                // key of ScaleProtocolsMap (TryGetValue then gives null).
                ProtocolBase protocol = null;
                if (_defaultProtocolComboBox.SelectedItem != null && _scaleModelsDepot != null)
                    _scaleModelsDepot.ScaleProtocolsMap.TryGetValue((string)_defaultProtocolComboBox.SelectedItem, out protocol);
                return protocol;
            }
        }

        /// <summary>
        /// Returns a new list each call, holding the checked names in list order (the sorted order
        /// from Initialize).
        /// </summary>
        public List<string> GetSupportedProtocols()
        {
            List<string> protocols = new List<string>();
            foreach (string protocol in _protocolsListBox.CheckedItems)
                protocols.Add(protocol);
            return protocols;
        }

        /// <summary>Lists the depot's protocols; an existing model fills in its values.</summary>
        public void Initialize(ScalesDepot scalesDepot, ScaleModelsDepot scaleModelsDepot, ScaleModel scaleModel)
        {
            _scaleModelsDepot = scaleModelsDepot;
            _scaleModel = scaleModel;
            // The keys are copied into a list so they can be sorted case-insensitively; for
            // example "abc" comes before "Bcd".
            List<string> names = new List<string>(scaleModelsDepot.ScaleProtocolsMap.Keys);
            names.Sort(StringComparer.CurrentCultureIgnoreCase);
            // Cleared so that calling Initialize again does not add the protocols twice.
            _protocolsListBox.Items.Clear();
            foreach (string name in names)
                _protocolsListBox.Items.Add(name, scaleModel != null && scaleModel.SupportedProtocols.Contains(name));
            if (scaleModel != null)
            {
                _modelNameTextBox.Text = scaleModel.Name;
                _manufacturerTextBox.Text = scaleModel.ManufacturerName;
            }
            // Must run after the checks are set and before the saved default is restored, because
            // the combo only ever holds checked names.
            RefreshDefaultProtocols();
            if (scaleModel != null && scaleModel.DefaultProtocol != null)
                _defaultProtocolComboBox.SelectedItem = scaleModel.DefaultProtocol;
        }

        /// <summary>
        /// Checks that name and manufacturer are given, that the name is new (or, for an existing
        /// model, its own), and that a protocol and a default protocol are chosen.
        /// </summary>
        public bool ValidateControl(bool existingModel)
        {
            // The checks run in this order. The first failure shows its message, focuses the
            // offending field and returns false; later checks are skipped.
            if (ModelName.Length == 0)
                return Fail(Resources.EmptyScaleModelErrorMessage, Resources.EmptyScaleModelErrorCaption, _modelNameTextBox);
            ScaleModel other;
            // This fails when the name is already a key in ModelsMap, unless this is an existing
            // model and the key maps to the very model being edited. For a new model, any match
            // fails.
            if (_scaleModelsDepot.ModelsMap.TryGetValue(ModelName, out other) && !(existingModel && other == _scaleModel))
                return Fail(Resources.DuplicateScaleModelErrorMessage, Resources.DuplicateScaleModelErrorCaption, _modelNameTextBox);
            if (ManufacturerName.Length == 0)
                return Fail(Resources.EmptyScaleManufacturerErrorMessage, Resources.EmptyScaleManufacturerErrorCaption, _manufacturerTextBox);
            if (_protocolsListBox.CheckedItems.Count == 0)
                return Fail(Resources.IdsSelectProtocol, Resources.IdsScaleModelProperties, _protocolsListBox);
            // This is also null when the selected name has no entry in ScaleProtocolsMap, so such
            // a model is rejected too.
            if (DefaultProtocol == null)
                return Fail(Resources.IdsSelectDefaultProtocol, Resources.IdsScaleModelProperties, _defaultProtocolComboBox);
            return true;
        }

        /// <summary>
        /// Shows a modal error, moves focus to the field to correct, and returns false so callers
        /// can return its result directly.
        /// </summary>
        private static bool Fail(string message, string caption, Control control)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            control.Focus();
            return false;
        }

        private void RefreshDefaultProtocols()
        {
            // The current choice is kept across the rebuild. For example, with A and B checked and
            // B selected, unchecking A leaves B selected. Unchecking B instead leaves only A,
            // which then becomes selected. With nothing checked the combo is empty and
            // DefaultProtocol is null.
            object selected = _defaultProtocolComboBox.SelectedItem;
            _defaultProtocolComboBox.Items.Clear();
            foreach (string protocol in _protocolsListBox.CheckedItems)
                _defaultProtocolComboBox.Items.Add(protocol);
            if (selected != null && _defaultProtocolComboBox.Items.Contains(selected))
                _defaultProtocolComboBox.SelectedItem = selected;
            else if (_defaultProtocolComboBox.Items.Count > 0)
                _defaultProtocolComboBox.SelectedIndex = 0;
        }

        // ItemCheck is raised before the check changes, so the list is read afterwards.
        private void BeginInvokeIfCreated(MethodInvoker method)
        {
            // BeginInvoke needs a window handle, so without one the method is called directly.
            if (IsHandleCreated)
                BeginInvoke(method);
            else
                method();
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            // Fill makes the control take its whole cell. The label's top margin of 6 moves it
            // down from the top of its cell.
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Margin = new Padding(3, 6, 3, 3) });
            table.Controls.Add(control);
        }
    }
}
