/*
 * Handles the main form's events for editing a print script: a list of label formats, each with
 * its own print settings and override controls, plus menus that open, save, run and share the
 * script. Selecting a list item saves the previous item's properties, loads the new item's, and
 * re-runs the tab handler so the visible tab shows the new format. The substrings, query prompts
 * and overrides tabs load the label format's data on demand through LoadFormatData before they
 * fill their grids or controls. Each override has a checkbox: when it is checked the matching
 * control is editable, and when it is not, SetDisabledOverridesControls fills the control with the
 * format's own setting. Most edits set the shared Modified flag. Add, remove, cut, paste and move
 * are blocked when IsModifyAllowed refuses, and new, open and recent-file run only after
 * SaveAndContinue agrees.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Printing;

using Seagull.Framework;
using Seagull.Framework.About;
using Seagull.Framework.Utility;

using Seagull.Librarian;
using Seagull.Librarian.LocationSetup;

using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BarTender.Print;
using Seagull.BarTender;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.Utils;

namespace BatchMaker
{
	public partial class MainForm : System.Windows.Forms.Form, ILocalizable
	{
        #region Control Event Handlers

        #region Overrides Controls

        /// <summary>
        /// Makes each override whose checkbox is unchecked show the label format's own value, so a
        /// disabled control reflects what printing would use. Checked overrides keep the user's
        /// values. Nothing happens until a selected item has a loaded LabelFormat.
        /// </summary>
        private void SetDisabledOverridesControls()
        {
            CommandItem commandItem = SelectedCommandItem;
            if ((commandItem != null) && (commandItem.LabelFormat != null))
            {
                // The printer is refilled first so the paper tray list matches the format's
                // printer before the tray text is set.
                if (!specifyPrinterCheck.Checked)
                {
                    specifyPrinterComboBox.Text = commandItem.LabelFormat.PrintSetup.PrinterName;
                    PopulatePaperTrayComboBox();
                }

                if (!specifyPaperTrayCheck.Checked)
                {
                    // The tray text is left as it is when the format's tray equals
                    // UsePrinterSettings.
                    if (UsePrinterSettings != commandItem.LabelFormat.PageSetup.Tray)
                        specifyPaperTrayComboBox.Text = commandItem.LabelFormat.PageSetup.Tray;
                }

                if (!identicalCopiesCheck.Checked)
                {
                    // Assigning a NumericUpDown a value outside its Minimum..Maximum throws. In
                    // that case the control falls back to its minimum instead of failing the whole
                    // refresh.
                    try
                    {
                        identicalCopiesNumeric.Value = commandItem.LabelFormat.PrintSetup.IdenticalCopiesOfLabel;
                    }
                    catch
                    {
                        identicalCopiesNumeric.Value = identicalCopiesNumeric.Minimum;
                    }
                }

                if (!serializedCopiesCheck.Checked)
                {
                    try
                    {
                        serializedCopiesNumeric.Value = commandItem.LabelFormat.PrintSetup.NumberOfSerializedLabels;
                    }
                    catch
                    {
                        serializedCopiesNumeric.Value = serializedCopiesNumeric.Minimum;
                    }
                }

                if (!enablePromptingCheck.Checked)
                {
                    SelectComboBoxItem(promptingComboBox, commandItem.LabelFormat.PrintSetup.EnablePrompting);
                }

                if (!specifyRecordRangeCheck.Checked)
                {
                    specifyRecordRangeText.Text = commandItem.LabelFormat.PrintSetup.RecordRange;
                }

                if (!mediaHandlingCheckBox.Checked)
                {
                    // A format without page setup or media handling data is shown as using the
                    // driver settings action, and the other media fields are left unchanged.
                    if ((commandItem.LabelFormat.PageSetup != null) && (commandItem.LabelFormat.PageSetup.MediaHandling != null))
                    {
                       SelectComboBoxItem(actionComboBox, commandItem.LabelFormat.PageSetup.MediaHandling.Action);
                       SelectComboBoxItem(occurrenceComboBox, commandItem.LabelFormat.PageSetup.MediaHandling.Occurrence);
                       SelectComboBoxItem(dataItemTypeComboBox, commandItem.LabelFormat.PageSetup.MediaHandling.DataItemType);

                       dataItemComboBox.Text = commandItem.LabelFormat.PageSetup.MediaHandling.DataItemName;
                       // The count is raised to at least 1. For example, a stored 0 shows as 1.
                       numberOfLabelsNumericUpDown.Value = Math.Max(1, commandItem.LabelFormat.PageSetup.MediaHandling.NumberLabels);
                       ignoreCaseCheckBox.Checked = commandItem.LabelFormat.PageSetup.MediaHandling.IgnoreCase;
                    }
                    else
                    {
                        SelectComboBoxItem(actionComboBox, MediaHandlingAction.btMHDriverSettings);
                    }
                }
            }
        }

        #endregion

        #region Override Printing Controls

        /// <summary>
        /// Rebuilds the tray list for the printer selected in the printer combo box, querying the
        /// system printer settings once per printer name and reusing the cached result after that.
        /// DefaultPaperSource starts as the "use printer settings" text and is replaced by the
        /// printer's default source only when at least one tray is found.
        /// </summary>
        private void PopulatePaperTrayComboBox()
        {
            specifyPaperTrayComboBox.Items.Clear();
            DefaultPaperSource = Properties.Resources.IdsUsePrinterSettings;

            // SelectedItem is null when the text does not match a list entry. In that case the
            // tray list stays empty.
            string printerName = (string)specifyPrinterComboBox.SelectedItem;
            if (printerName != null)
            {
                PaperSources paperSources;
                if (!m_paperTrayCache.TryGetValue(printerName, out paperSources))
                {
                    paperSources = new PaperSources();

                    // The printer's trays are read only when the cache has no entry for this name.
                    PrinterSettings printer = new PrinterSettings();
                    if (printer != null)
                    {
                        printer.PrinterName = printerName;
                        // Only a valid printer is cached. An unknown name yields an empty
                        // PaperSources that is not stored, so it is queried again on the next
                        // call.
                        if (printer.IsValid)
                        {
                            foreach (PaperSource source in printer.PaperSources)
                            {
                                paperSources.Sources.Add(source.SourceName);
                            }

                            paperSources.DefaultSource = printer.DefaultPageSettings.PaperSource.SourceName;

                            m_paperTrayCache[printerName] = paperSources;
                        }
                    }

                }

                if ((paperSources != null) && (paperSources.Sources.Count > 0))
                {
                    foreach (string source in paperSources.Sources)
                        specifyPaperTrayComboBox.Items.Add(source);

                    DefaultPaperSource = paperSources.DefaultSource;
                }
            }
        }

        #endregion

        #region Override Media Handling Controls

        /// <summary>
        /// Fills the data item list from the selected format, according to the chosen data item
        /// type: named substring names for the named-substring type, used database field names for
        /// the database-field type. Any other type leaves the list empty. The list is cleared first
        /// so entries never pile up across calls.
        /// </summary>
        private void PopulateDataItemComboBox()
        {
            dataItemComboBox.Items.Clear();
            CommandItem commandItem = SelectedCommandItem;
            if ((commandItem != null) && (commandItem.LabelFormat != null))
            {
                // The selected item is cast straight to ComboBoxItem, so this expects
                // dataItemTypeComboBox to hold an item of that type.
                if (((ComboBoxItem<MediaHandlingDataItemType>)dataItemTypeComboBox.SelectedItem).ItemValue == MediaHandlingDataItemType.btMHNamedSubString)
                {
                    if (commandItem.LabelFormat.SubStrings != null)
                    {
                        foreach (Seagull.BarTender.Print.SubString subString in commandItem.LabelFormat.SubStrings)
                        {
                            dataItemComboBox.Items.Add(subString.Name);
                        }
                    }
                }
                else if (((ComboBoxItem<MediaHandlingDataItemType>)dataItemTypeComboBox.SelectedItem).ItemValue == MediaHandlingDataItemType.btMHDatabaseField)
                {
                    if ((commandItem.LabelFormat.DatabaseConnections != null) && (commandItem.LabelFormat.DatabaseConnections.UsedDatabaseFieldNames != null))
                    {
                        foreach (string fieldName in commandItem.LabelFormat.DatabaseConnections.UsedDatabaseFieldNames)
                        {
                            dataItemComboBox.Items.Add(fieldName);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows only the media handling fields that matter for the current action and occurrence.
        /// The occurrence field appears for any action other than driver settings. The data item
        /// fields appear only for "after data change", and the label count only for "after number
        /// of labels". For example, a non-driver action with the number-of-labels occurrence shows
        /// the occurrence and count controls and hides the data item, data item type and
        /// ignore-case controls.
        /// </summary>
        private void ShowMediaHandlingControls()
        {
            ComboBoxItem<MediaHandlingAction> action = actionComboBox.SelectedItem as ComboBoxItem<MediaHandlingAction>;
            ComboBoxItem<MediaHandlingOccurrence> occurrence = occurrenceComboBox.SelectedItem as ComboBoxItem<MediaHandlingOccurrence>;
            bool actionSelected = (action != null ) && (action.ItemValue != MediaHandlingAction.btMHDriverSettings);
            bool dataChange = actionSelected && (occurrence != null) && (occurrence.ItemValue == MediaHandlingOccurrence.btMHAfterDataChange);
            bool numberLabels = actionSelected && (occurrence != null) && (occurrence.ItemValue == MediaHandlingOccurrence.btMHAfterNumberOfLabels);

            // Layout is suspended while the visibility flags change, so the table panel re-lays
            // out once rather than after each control.
            overridesTableLayoutPanel.SuspendLayout();
            occurrenceComboBox.Visible = actionSelected;
            occurrenceLabel.Visible = actionSelected;
            dataItemTypeComboBox.Visible = dataChange;
            dataItemTypeLabel.Visible = dataChange;
            dataItemComboBox.Visible = dataChange;
            dataItemLabel.Visible = dataChange;
            ignoreCaseCheckBox.Visible = dataChange;

            numberOfLabelsNumericUpDown.Visible = numberLabels;
            numberOfLabelsLabel.Visible = numberLabels;
            overridesTableLayoutPanel.ResumeLayout();
        }


        #endregion

        #region Overrides Controls Event Handlers

        #region Printing Controls

        /// <summary>
        /// The checkbox handlers below share one pattern: enable or disable the override's control,
        /// mark the script modified, then refresh the unchecked overrides from the format.
        /// Unchecking therefore both disables the control and resets its displayed value to the
        /// format's value.
        /// </summary>
        private void specifyPrinterCheck_CheckedChanged(object sender, EventArgs e)
        {
            specifyPrinterComboBox.Enabled = specifyPrinterCheck.Checked;
            Modified = true;
            SetDisabledOverridesControls();
        }

        /// <summary>
        /// Clearing the printer text unticks the override. This raises the checkbox handler, which
        /// rewrites the combo text and the tray list. The ModifyingPrinter flag keeps this handler,
        /// or the Leave handler, from running its body again while one of them is already in
        /// progress.
        /// </summary>
        private void specifyPrinterComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!ModifyingPrinter)
            {
                ModifyingPrinter = true;
                if (string.IsNullOrEmpty(specifyPrinterComboBox.Text))
                {
                    specifyPrinterCheck.Checked = false;
                }
                // The tray list is rebuilt after any printer change, because trays differ from
                // printer to printer.
                PopulatePaperTrayComboBox();

                Modified = true;
                ModifyingPrinter = false;
            }
        }

        /// <summary>
        /// Does the same work as the selection handler when the user leaves the printer box, which
        /// also covers a printer name typed rather than picked. It then refreshes the selected
        /// item's preview.
        /// </summary>
        private void specifyPrinterComboBox_Leave(object sender, System.EventArgs e)
        {
            if (!ModifyingPrinter)
            {
                ModifyingPrinter = true;
                if (string.IsNullOrEmpty(specifyPrinterComboBox.Text))
                {
                    specifyPrinterCheck.Checked = false;
                }
                PopulatePaperTrayComboBox();

                Modified = true;
                ModifyingPrinter = false;

                CommandItem commandItem = SelectedCommandItem; 
                if (commandItem != null)
                {
                    UpdatePreview(commandItem, true, false);
                }
            }
		}

        private void specifyPaperTrayCheck_CheckedChanged(object sender, EventArgs e)
        {
            specifyPaperTrayComboBox.Enabled = specifyPaperTrayCheck.Checked;
            Modified = true;
            SetDisabledOverridesControls();
        }

        #endregion

        #region Copy Controls

        private void identicalCopiesCheck_CheckedChanged(object sender, EventArgs e)
        {
            identicalCopiesNumeric.Enabled = identicalCopiesCheck.Checked;            
            Modified = true;
            SetDisabledOverridesControls();
        }

        private void serializedCopiesCheck_CheckedChanged(object sender, EventArgs e)
        {
            serializedCopiesNumeric.Enabled = serializedCopiesCheck.Checked;
            Modified = true;
            SetDisabledOverridesControls();
        }

        #endregion

        #region Prompts Controls

        private void specifyRecordRangeCheck_CheckedChanged(object sender, EventArgs e)
        {
            specifyRecordRangeText.Enabled = specifyRecordRangeCheck.Checked;
            Modified = true;
            SetDisabledOverridesControls();
        }

        private void enablePromptingCheck_CheckedChanged(object sender, EventArgs e)
        {
            promptingComboBox.Enabled = enablePromptingCheck.Checked;
            Modified = true;
            SetDisabledOverridesControls();
        }

        #endregion

        #region Media Handling Controls

        /// <summary>
        /// Layout is suspended across enabling the media controls and refilling them from the
        /// format, so the panel redraws once after both.
        /// </summary>
        private void mediaHandlingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            overridesTableLayoutPanel.SuspendLayout();
            EnableMediaHandlingControls();
            Modified = true;
            SetDisabledOverridesControls();
            overridesTableLayoutPanel.ResumeLayout();
        }

        private void actionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            ShowMediaHandlingControls();
        }

        private void occurrenceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            ShowMediaHandlingControls();
        }

        /// <summary>
        /// A new data item type means a different source of names, so the data item list is
        /// refilled.
        /// </summary>
        private void dataItemTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
            PopulateDataItemComboBox();
        }

        #endregion

        #region Override Controls' Set Modified Event Handlers

        /// <summary>
        /// Shared handler for override controls whose changes only need to mark the script as
        /// modified.
        /// </summary>
        private void control_Modified(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Filters typed keys in the record range box. Return, Backspace, '.', digits and
        /// characters accepted by IsHyphen, IsDecimal, IsComma or IsParens pass through. Setting
        /// Handled drops any other key before it reaches the text box.
        /// </summary>
        private void specifyRecordRangeText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Prevent non-compliant characters.

            if ((e.KeyChar != (char)Keys.Return)
                && (e.KeyChar != (char)Keys.Back)
                && (e.KeyChar != '.') && (!char.IsDigit(e.KeyChar))
                && (!IsHyphen(e.KeyChar))
                && (!IsDecimal(e.KeyChar))
                && (!IsComma(e.KeyChar))
                && (!IsParens(e.KeyChar))
               )
                e.Handled = true;
        }

        #endregion

        #region List Control Event Handlers

        /// <summary>
        /// The order matters. The outgoing item's properties are saved before CurrentCommandItem
        /// changes, so edits are not written onto the newly selected item. The tab handler is then
        /// called directly so that a data-dependent tab loads the new format's data.
        /// </summary>
        private void formatsList_SelectedIndexChangedEx(object sender, EventArgs e)
        {
            SavePrintProperties(true);
            CurrentCommandItem = SelectedCommandItem;
            LoadPrintProperties();
            tabControl_SelectedIndexChanged(null, null);
        }

        private void formatsList_OrderChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void commandToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            pasteToolStripMenuItem.Enabled = CanPaste();
        }

        private void formatListContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            pasteContextMenuItem.Enabled = CanPaste();
        }

        #endregion

        #region Context Menu Event Handlers

        /// <summary>
        /// Paste is possible only when the clipboard holds data under this program's own format
        /// name. Plain text or files do not count.
        /// </summary>
        private bool CanPaste()
        {
            return Clipboard.ContainsData(ClipboardFormatName);
        }

        /// <summary>
        /// Lets the user pick one or more label format files and adds each one to the list. If the
        /// remembered start folder is empty or no longer exists, it is reset first. Any exception
        /// from the dialog or from adding is swallowed, so a failure ends the command silently.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsModifyAllowed())
            {
                return;
            }

            try
            {
                if (string.IsNullOrEmpty(OpenBtFileDialog.InitialDirectory) || !SeagullDirectory.Exists(OpenBtFileDialog.InitialDirectory))
                {
                    OpenBtFileDialog.InitialDirectory = GetBtwFileInitDirectory();
                }

                OpenBtFileDialog.FileName = string.Empty;
                OpenBtFileDialog.Multiselect = true;
                OpenBtFileDialog.CheckFileExists = true;
                DialogResult result = OpenBtFileDialog.Open();
                if (result == DialogResult.OK)
                {
                    // The folder is remembered only after a confirmed selection. Cancelling leaves
                    // the previous start folder unchanged.
                    SaveBtwFileInitDirectory();

                    foreach (string fileName in OpenBtFileDialog.FileNames)
                    {
                        AddLabelFormat(fileName);
                    }
                }
            }
            catch
            {
            }
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsModifyAllowed())
            {
                return;
            }

            formatsList.RemoveSelectedItem(true);
        }
        
        /// <summary>
        /// Cut reuses the copy handler, so the clipboard holds the selected items before they are
        /// removed from the list.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsModifyAllowed())
            {
                return;
            }

            copyToolStripMenuItem_Click(sender, e);
            formatsList.RemoveSelectedItem(false);
        }
        
        /// <summary>
        /// Serializes the selected items as one script command holding one print entry per item, in
        /// selection order. For example, three selected items give a single command whose Prints
        /// array has length 3. The text is stored under the program's private clipboard format.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (formatsList.SelectedItems.Count > 0)
            {
                XmlScript xmlScript = new XmlScript();
                xmlScript.Commands = new XmlScriptCommand[1];
                xmlScript.Commands[0] = new XmlScriptCommand();
                xmlScript.Commands[0].Prints = new XmlScriptCommandPrint[formatsList.SelectedItems.Count];

                int i = 0;
                foreach (ListViewItem item in formatsList.SelectedItems)
                {
                    xmlScript.Commands[0].Prints[i++] = ((CommandItem)item.Tag).PrintCommand;
                }

                string strXmlScript = XmlScript.Serialize(xmlScript);

                Clipboard.Clear();
                DataObject dataObject = new DataObject();
                dataObject.SetData(ClipboardFormatName, strXmlScript);
                Clipboard.SetDataObject(dataObject);
                // The toolbar paste button is refreshed here, while the menu paste items are
                // refreshed when their menus open.
                pasteToolStripButton.Enabled = CanPaste();
            }
        }

        /// <summary>
        /// Reads a script from the private clipboard format and inserts the print entries of its
        /// first command. Clipboard data with no commands or no prints is ignored. Any
        /// deserialization or insertion error is swallowed, so a bad clipboard makes paste do
        /// nothing.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsModifyAllowed())
            {
                return;
            }

            if (Clipboard.ContainsData(ClipboardFormatName))
            {
                try
                {
                    string clipBoardData = (string)Clipboard.GetData(ClipboardFormatName);
                    XmlScript xmlScript = XmlScript.Deserialize(clipBoardData);
                    if ((xmlScript != null) && (xmlScript.Commands != null) && (xmlScript.Commands.Length > 0) 
                        && (xmlScript.Commands[0].Prints != null) && (xmlScript.Commands[0].Prints.Length > 0))
                    {
                        int selectedIndex;
                        int maxIndex;

                        // Pasted items go before the lowest selected index, or at the end when
                        // nothing is selected.
                        formatsList.GetMinAndMaxSelectedIndices(out selectedIndex, out maxIndex);
                        if (selectedIndex == -1)
                        {
                            selectedIndex = formatsList.Items.Count;
                        }

                        // The index moves forward after each insert, so the pasted items keep
                        // their clipboard order. For example, pasting two items with the lowest
                        // selection at 2 puts them at 2 and 3 and pushes the old item 2 to 4.
                        foreach(XmlScriptCommandPrint print in xmlScript.Commands[0].Prints)
                        {
                            ListViewItem lvi = CreateListViewItem(print.Format.Value, print);
                            formatsList.Items.Insert(selectedIndex++, lvi);
                        }

                        Modified = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsModifyAllowed())
            {
                return;
            }

            formatsList.MoveSelectedItem(-1);
            Modified = true;
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsModifyAllowed())
            {
                return;
            }

            formatsList.MoveSelectedItem(1);
            Modified = true;
        }

        #endregion

        #region DragAndDrop

        /// <summary>
        /// The drag is accepted as a copy as soon as any dropped file has the label format
        /// extension, compared without regard to case. If none match, Effect keeps its default and
        /// the drop is refused.
        /// </summary>
        private void formatsList_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string fileName in fileNames)
                {
                    if (string.Equals(Path.GetExtension(fileName), BtwFileExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                    }
                }
            }
        }
        /// <summary>
        /// Only files with the label format extension are added. Other files in the same drop are
        /// skipped.
        /// </summary>
        private void formatsList_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string fileName in fileNames)
                {
                    if (string.Equals(Path.GetExtension(fileName), BtwFileExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        AddLabelFormat(fileName);
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Help Control Event Handlers

        /// <summary>
        /// UseShellExecute lets the shell resolve the verb through the file's registered
        /// association, instead of treating the command as an executable path.
        /// </summary>
        private void ExecuteShellCommand(string command, string verb)
        {   
            ProcessStartInfo psi = new ProcessStartInfo(command);
            psi.Verb = verb;
            psi.UseShellExecute = true;
            Process.Start(psi);
        }
        
        private void openCommandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the current format file in whatever program the shell associates with it. A
            // launch failure is reported with the file name and the exception message rather than
            // being thrown.
            if (IsCurrentFormatExist())
            {
                try
                {
                    ExecuteShellCommand(btFormatNameText.Text, "open");
                }
                catch(Exception ex)
                {
                    SeagullMessage.Show(this,
                        SeagullMessage.MsgNum.IdsIAmUnableToLaunchRealProgram,
                        btFormatNameText.Text, ex.Message);
                }
            }
        }

        private void techSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTechSupport(this);
        }

        private void systemInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchSystemInfo();
        }

        private void sendInformationToSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchSupportCollector();
        }

        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowRegisterOnTheWeb();
        }

        private void webToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowSeagullOnTheWeb();
        }

        #endregion

        #region File Control Event Handlers

        /// <summary>
        /// The repeat count is written straight into the first command. Its Specified flag is set
        /// as well, because XmlSerializer emits a value with a matching Specified property only
        /// when that flag is true.
        /// </summary>
        private void repeatCountUpDownEx_ValueChanged(object sender, EventArgs e)
        {
            Modified = true;
            Commands[0].RepeatCount = (int)repeatCountUpDownEx.Value;
            Commands[0].RepeatCountSpecified = true;
        }

        /// <summary>
        /// Stretches the single name column to the list's client width minus a 4-pixel margin,
        /// clamped at zero. For example, a client width of 3 gives -1, which is stored as 0.
        /// </summary>
        private void formatsList_Resize(object sender, EventArgs e)
        {
            int newWidth = formatsList.ClientSize.Width - 4;
            if (newWidth < 0)
            {
                newWidth = 0;
            }
            nameColumnHeader.Width = newWidth;
        }

        #endregion


        #region File Menu

        /// <summary>
        /// The file menu's items are refreshed each time it opens, so their enabled states reflect
        /// the current script.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            UpdateFileMenu();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveAndContinue())
            {
                NewScript();
            }
        }

        /// <summary>
        /// The open dialog is shown only after any unsaved changes are handled. A missing or empty
        /// start folder is replaced with the configured batch file folder.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveAndContinue())
            {
                if (string.IsNullOrEmpty(OpenFileDialog.InitialDirectory) || !SeagullDirectory.Exists(OpenFileDialog.InitialDirectory))
                {
                    OpenFileDialog.InitialDirectory = GetBatFileInitDirectory();
                }

                OpenFileDialog.CheckFileExists = true;
                OpenFileDialog.CheckPathExists = true;
                DialogResult result = OpenFileDialog.Open(this);
                if (result == DialogResult.OK)
                {
                    LoadFile();
                }
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void saveAndCheckInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAndCheckIn();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void viewSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewSourceForm viewSourceForm = new ViewSourceForm();
            viewSourceForm.SourceText = GetScriptText();           
            viewSourceForm.ShowDialog(this);
        }

        /// <summary>
        /// Checks print-batch permission against the file name resolved through the librarian
        /// support, then sends the current script text for printing. When permission is refused the
        /// command simply returns. Exceptions are shown as a generic message.
        /// </summary>
        private void runScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string strNewScriptName = LibrarianSupport.Instance.GetFileName(m_currentFileName);

                if (!SecuritySupport.HasPrintBatchPermission(strNewScriptName))
                {
                    return;
                }
                TaskManagerSingleton.PrintXml(GetScriptText(), this);
            }
            catch (Exception ex)
            {
                SeagullMessage.Show(this, 
                    SeagullMessage.MsgNum.IdsGenericMessage,
                    ex.Message);
            }
        }
        
        /// <summary>
        /// Loads a recent file by placing its name in the open dialog's FileName and calling
        /// LoadFile, the same step that follows a confirmed open dialog.
        /// </summary>
        private void recentFileToolStripMenuItem_Click(int number, string fileName)
        {
            if (SaveAndContinue())
            {
                OpenFileDialog.FileName = fileName;
                LoadFile();
            }
        }
        

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Tools Menu

        private void generalOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowGeneralOptions();
        }

        /// <summary>
        /// Any exception from building or showing the options dialog is swallowed.
        /// </summary>
        private void ShowGeneralOptions()
        {
            try
            {
                GeneralOptionsForm generalOptionsForm = new GeneralOptionsForm();
                generalOptionsForm.ShowDialog();
            }
            catch
            {
            }
        }

        private void barTenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchBarTender(new string[] { });
        }

        private void commanderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchCommander(new string[] { });
        }

        private void printerMaestroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchPrinterMaestro();
        }

        private void reprintConsoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchReprintConsole();
        }

        private void historyExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchHistoryExplorer();
        }

        private void librarianToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchLibrarian();
        }

        private void securityCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
			  SeagullAppManager.LaunchSecurityCenter();
        }

        private void licenseServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchLicenseServer();
        }

        private void printStationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchPrintStation();
        }

        private void systemDatabaseSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeagullAppManager.LaunchDatabaseSetup(new string[] { });
        }

        /// <summary>
        /// The setup dialog is shown only when the administer permission check succeeds.
        /// </summary>
        private void batchPrintingSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!SecuritySupport.HasAdministerPermission())
                return;

            BatchPrintingSetupForm setupForm = new BatchPrintingSetupForm();
            setupForm.ShowDialog();
        }

        /// <summary>
        /// The registry base key is set before the LocationSetup is constructed. The two folder
        /// locations are then registered, each with a folder strategy built from its localized name
        /// and given order 1 and 2.
        /// </summary>
        private void folderAndFileLocationsSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LocationSetup.BaseRegistryKey = RegistryPath;

            LocationSetup locationSetup = new LocationSetup("Batch Maker", LocationManager);

            locationSetup.AddSetupLocation("BarTender", "BarTender Batch Files", 1,
                Properties.Resources.IdsBarTenderBatchFiles, new FolderStrategy(Properties.Resources.IdsBarTenderBatchFiles, true));
            locationSetup.AddSetupLocation("BarTender", "Label Formats", 2,
                Properties.Resources.IdsLabelFormats, new FolderStrategy(Properties.Resources.IdsLabelFormats, true));

            locationSetup.Show(this.Handle);
        }

        #endregion

        #region Help Menu

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutDialog dialog = new AboutDialog();

            dialog.Title = Properties.Resources.IdsApplicationName;
            dialog.SubTitle = Properties.Resources.IdsAboutSubTitle;

            // CollectData is called before the dialog is shown, so its information is gathered
            // before it appears.
            dialog.CollectData(); 

            dialog.ShowDialog(this);
        }

        private void helpForScriptMakerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this);
        }

        #endregion

        #endregion

        #region Helper Methods

        /// <summary>
        /// Loads the selected item's label format data, but only if it has not been loaded yet. It
        /// returns false only when the format data task could not be created. A missing file or any
        /// other exception clears LabelFormat, shows an error and still returns true, so callers
        /// tell that case apart by a null LabelFormat. If the task exists but is not complete,
        /// LabelFormat is left unchanged.
        /// </summary>
        private bool LoadFormatData()
        {
            bool result = true;
            CommandItem commandItem = SelectedCommandItem;
            if (commandItem != null)
            {
                string absoluteFileName = string.Empty;
                try
                {
                    if (!commandItem.LabelFormatDataLoaded)
                    {
                        // The item's file name is resolved to an absolute path and then to a file
                        // system path before the existence check. The error message shows an empty
                        // name if the failure happens before this assignment.
                        absoluteFileName = GetAbsoluteFileName(commandItem.FileName);
                        absoluteFileName = LibrarianSupport.Instance.GetFileSystemPath(absoluteFileName);
                        if (File.Exists(absoluteFileName))
                        {
                            GetLabelFormatTask getSubStringsTask = TaskManagerSingleton.GetFormatData(absoluteFileName, true, this);
                            if (getSubStringsTask != null)
                            {
                                if (getSubStringsTask.IsComplete)
                                {
                                    commandItem.LabelFormat = getSubStringsTask.LabelFormat;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            throw new FileNotFoundException();
                        }
                    }
                }
                catch (Exception ex)
                {
                    commandItem.LabelFormat = null;
                    SeagullMessage.Show(this,
                        SeagullMessage.MsgNum.IdsErrorOpeningFile,
                        absoluteFileName,
                        ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Closes the popup of the edit control that owns the container, if there is one.
        /// </summary>
        private void PopupContainerClosePopup(PopupContainerControl control)
        {
            if (control.OwnerEdit != null)
            {
                control.OwnerEdit.ClosePopup();
            }
        }

        /// <summary>
        /// Only the substrings, query prompts and overrides tabs need format data, and each loads
        /// it on demand. When loading fails, the handler switches back to the label tab. That
        /// switch raises this event again, but the label tab is outside the guarded set, so the
        /// second run does nothing.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((tabControl.SelectedTab == namedSubstringsTabPage) || (tabControl.SelectedTab == queryPromptsTabPage) || (tabControl.SelectedTab == overridesTabPage))
            {
                CommandItem commandItem = SelectedCommandItem;
                if (commandItem != null)
                {
                    if (!LoadFormatData())
                    {
                        tabControl.SelectedTab = labelTabPage;
                        return;
                    }

                    if (commandItem.LabelFormat != null)
                    {
                        if (tabControl.SelectedTab == namedSubstringsTabPage)
                        {
                            BuildSubStringsViewList();
                        }
                        else if (tabControl.SelectedTab == queryPromptsTabPage)
                        {
                            BuildQueryPromptsViewList();
                        }
                        else
                        {
                            EnableOverrideControls();
                            SetDisabledOverridesControls();
                        }
                    }
                    else
                    {
                        string format = string.Format(Properties.Resources.IdsCannotReadFormatData, Path.GetFileName(commandItem.FileName));
                        ShowSubStringsGrid(false, format);
                        ShowQueryPromptsGrid(false, format);
                    }
                }
            }
        }

        /// <summary>
        /// Build the view list.  This is a subset of the underlying
        /// data table with changes.
        /// </summary>
        private void BuildSubStringsViewList()
        {
            // The first pass collects the names of rows with no matching screen-data substring in
            // the format. This covers a substring that was removed as well as one whose type
            // changed; for example, a row "Lot" whose substring is no longer screen data is marked
            // for deletion. Deletion waits until the scan ends, so the rows are not removed while
            // they are being enumerated.
            DataView dataView = (DataView)subStringsGridControl.DataSource;
            if (dataView != null)
            {
                List<string> deleteItems = new List<string>();

                CommandItem commandItem = SelectedCommandItem;

                bool found;
                string value;
                foreach (DataRow row in dataView.Table.Rows)
                {
                    found = false;
                    value = row.ItemArray[0].ToString();
                    foreach (Seagull.BarTender.Print.SubString subString in commandItem.SubStrings)
                    {
                        if (subString.Name == value)
                        {
                            found = subString.Type == Seagull.BarTender.Print.SubstringType.btSubstringTypeScreenData;
                            break;
                        }
                    }

                    if (!found)
                    {
                        deleteItems.Add(value);
                    }
                }

                // The deleted names are joined with ", " into one message, and the script is
                // marked modified because its saved substring values changed.
                if (deleteItems.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    int index;
                    foreach (string deleteItem in deleteItems)
                    {
                        // DataView.Find searches the view's sort key, so this lookup matches by
                        // name only when the view is sorted on the name column.
                        index = dataView.Find(deleteItem);
                        if (index != -1)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append(", ");
                            }
                            sb.Append(deleteItem);
                            dataView.Delete(index);
                        }
                    }
                    Modified = true;
                    SeagullMessage.Show(this, SeagullMessage.MsgNum.IdsSubstringsWereDeleted, sb.ToString());
                }

                // The second pass adds a row for each new screen-data substring as name, value,
                // false, value. Existing rows only have their default value column refreshed, so
                // values the user entered are kept.
                if (commandItem.SubStrings.Count > 0)
                {
                    DataRow dataRow;
                    foreach (Seagull.BarTender.Print.SubString subString in commandItem.SubStrings)
                    {
                        if (subString.Type == Seagull.BarTender.Print.SubstringType.btSubstringTypeScreenData)
                        {
                            // Rows.Find looks up by the table's primary key, so this lookup
                            // expects the table to be keyed by substring name.
                            dataRow = dataView.Table.Rows.Find(subString.Name);
                            if (dataRow == null)
                            {
                                dataView.Table.Rows.Add(subString.Name, subString.Value, false, subString.Value);
                            }
                            else
                            {
                                dataRow[DefaultValueColumn] = subString.Value;
                            }
                        }
                    }
                    // The grid is shown when at least one row remains. Otherwise one of two
                    // messages explains why it is empty: no screen-data substrings in the format,
                    // or no substrings at all.
                    if (dataView.Table.Rows.Count > 0)
                    {
                        ShowSubStringsGrid(true, null);
                    }
                    else
                    {
                        ShowSubStringsGrid(false, string.Format(Properties.Resources.IdsNoScreenDataSubStrings, Path.GetFileName(commandItem.FileName)));
                    }
                }
                else
                {
                    ShowSubStringsGrid(false, string.Format(Properties.Resources.IdsNoSubStrings, Path.GetFileName(commandItem.FileName)));
                }
            }
        }
        #endregion
    }
}
