using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.XtraGrid.Views.Base;

using Seagull.BarTender.Print;
using Seagull.BarTender.Print.Database;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.DevExpressUtil;


namespace BatchMaker
{
	/// <summary>
	/// Batch Maker form.
	/// </summary>
	public partial class MainForm : Form, ILocalizable
	{
		/// <summary>
		/// Builds query prompts view list adding items for any new query prompts and removing any
		/// query prompts that are no longer present.
		/// </summary>
		void BuildQueryPromptsViewList()
		{
            // A null DataSource means the grid is not bound yet, so the whole rebuild is skipped.
            DataView data = (DataView) queryPromptsGridControl.DataSource;
			if (data != null)
			{
				// Collect query prompts that are no longer in the format
				List<string> selectedQueryPrompts = new List<string>();
				CommandItem commandItem = SelectedCommandItem;
                bool found;
                string query;

                foreach (DataRow row in data.Table.Rows)
				{
                    found = false;
                    // Column 0 of each row holds the query prompt name, which is what gets matched
                    // against the format's prompts.
                    query = row.ItemArray[0].ToString();
					// A name is stale when no prompt in the selected command item's format has it.
					// Stale names are only collected here, because deleting rows while enumerating
					// Table.Rows would break the loop.
					foreach (QueryPrompt queryPrompt in commandItem.QueryPrompts)
					{
                        if (queryPrompt.Name == query)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
                        selectedQueryPrompts.Add(query);
					}
				}

				// Remove stale selected query prompts
				if (selectedQueryPrompts.Count > 0)
				{
                    StringBuilder staleQueryPrompts = new StringBuilder();
                    int index;
					foreach (string queryPrompt in selectedQueryPrompts)
					{
						// DataView.Find searches on the view's sort key and returns -1 when there
						// is no match. Names already gone from the view are skipped, so they never
						// reach the message.
						index = data.Find(queryPrompt);
                        if (index != -1)
						{
							if (staleQueryPrompts.Length > 0)
							{
								staleQueryPrompts.Append(", ");
							}
							staleQueryPrompts.Append(queryPrompt);
							// The row is deleted by its view index right after Find, before the
							// next search, so the index still points at the matched row.
							data.Delete(index);
						}
					}
                    // Removing rows changes the job being edited, so the batch is flagged as
                    // modified even though the user made no edit.
                    Modified = true;
                    // The message lists the removed names joined with ", ", for example "Date,
                    // Lot".
                    SeagullMessage.Show(this, SeagullMessage.MsgNum.StaleQueryPrompts, staleQueryPrompts.ToString());
				}

				// Add new query prompts and update defaults of existing ones
				if (commandItem.QueryPrompts.Count > 0)
				{
                    // The grid is shown before rows are added, so any error label left over from a
                    // format without prompts is hidden.
                    ShowQueryPromptsGrid(true, null);

                    DataRow row;
					foreach (QueryPrompt queryPrompt in commandItem.QueryPrompts)
					{
                        // Rows.Find needs the table's primary key to be the name column; a null
                        // result means the prompt is new to this job.
                        row = data.Table.Rows.Find(queryPrompt.Name);
                        if (row == null)
                        {
                            // New query prompt
                            data.Table.Rows.Add(queryPrompt.Name, queryPrompt.DefaultReply, false, queryPrompt.DefaultReply);
                        }
                        else
                        {
                            // Set the default value
                            row[DefaultValueColumn] = queryPrompt.DefaultReply;
                        }
					}
				}
				else
				{
                    // With no prompts the grid is hidden and the label names only the file,
                    // without its folder.
                    ShowQueryPromptsGrid(false, string.Format(Properties.Resources.IdsNoQueryPrompts,
                                                              Path.GetFileName(commandItem.FileName)));
				}
			}
		}

        void ShowSubStringsGrid(bool show, string text)
        {
            ShowGrid(show, text, namedSubstringsTabPage, subStringsGridControl, subStringsErrorLabel);
        }


        void ShowQueryPromptsGrid(bool show, string text)
        {
            ShowGrid(show, text, queryPromptsTabPage, queryPromptsGridControl, queryPromptsErrorLabel);
        }

        /// <summary>
        /// When show is false, the grid is disabled and hidden, and the label shows text in its
        /// place. The tab background switches between white for the grid and the visual style for
        /// the label.
        /// </summary>
        void ShowGrid(bool show, string text, TabPage tabPage, GridControl grid, Label errorLabel)
        {
            if (show)
            {
                tabPage.BackColor = Color.White;
                tabPage.UseVisualStyleBackColor = false;
            }
            else
            {
                tabPage.BackColor = Color.Transparent;
                tabPage.UseVisualStyleBackColor = true;
            }
            grid.Enabled = show;
            grid.Visible = show;
            errorLabel.Text = text;
            errorLabel.Visible = !show;
        }

        private void queryPromptsGridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            Modified = true;
        }

		/// <summary>
		/// The query prompts list was changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void QueryPrompts_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (!LoadingProperties)
			{
				Modified = true;
			}
		}

        private void queryPromptsGridControl_ProcessGridKey(object sender, KeyEventArgs e)
        {
            // Escape while editing the value cell cancels the edit, so the override flag is put
            // back to what it was before typing began.
            if (queryPromptsGridView.ActiveEditor != null &&
                queryPromptsGridView.FocusedColumn == queryPromptsValueColumn &&
                e.KeyData == Keys.Escape)
            {
                try
                {
                    // A null saved state means no edit changed the flag, so there is nothing to
                    // restore.
                    if (m_overrideCellState != null)
                    {
                        // SetRowCellValue raises the cell events again; the flag stops those
                        // handlers from reacting to this programmatic change.
                        ModifyingGridCell = true;
                        queryPromptsGridView.SetRowCellValue(queryPromptsGridView.FocusedRowHandle, queryPromptsOverrideColumn,
                                                             m_overrideCellState);
                        m_overrideCellState = null;
                    }
                }
                finally
                {
                    ModifyingGridCell = false;
                }
            }
        }

        private void queryPromptsGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Skipped while this form is writing cells itself, which would otherwise recurse
            // through SetRowCellValue.
            if (!ModifyingGridCell)
            {
                try
                {
                    if (e.Column == queryPromptsValueColumn)
                    {
                        // Editing the value, so set the override flag
                        ModifyingGridCell = true;
                        // The original override flag is captured only on the first change of an
                        // edit. Later keystrokes see it already marked true and must not overwrite
                        // the saved value.
                        if (m_overrideCellState == null)
                        {
                            m_overrideCellState = (bool) queryPromptsGridView.GetRowCellValue(e.RowHandle, queryPromptsOverrideColumn);
                        }
                        // The override box is ticked as soon as typing starts, so it can be seen
                        // before the edit is committed.
                        queryPromptsGridView.SetRowCellValue(e.RowHandle, queryPromptsOverrideColumn, true);
                    }
                }
                finally
                {
                    ModifyingGridCell = false;
                }
            }
        }

        private void queryPromptsGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (!ModifyingGridCell)
            {
                try
                {
                    ModifyingGridCell = true;
                    if (e.Column == queryPromptsValueColumn)
                    {
                        // Editing the value, so set the override flag
                        Modified = true;
                        // The edit is committed, so the saved flag is no longer needed for an
                        // Escape restore and is cleared.
                        m_overrideCellState = null;
                        queryPromptsGridView.SetRowCellValue(e.RowHandle, queryPromptsOverrideColumn, true);
                    }
                    else if (e.Column == queryPromptsOverrideColumn &&
                        !(bool) e.Value)
                    {
                        // Restored to default, so replace string with default
                        Modified = true;
                        CommandItem commandItem = SelectedCommandItem;
                        if (commandItem != null && commandItem.QueryPrompts != null)
                        {
                            queryPromptsGridView.SetRowCellValue(e.RowHandle, queryPromptsValueColumn,
                                queryPromptsGridView.GetDataRow(e.RowHandle)[DefaultValueColumn].ToString());
                        }
                    }
                }
                finally
                {
                    ModifyingGridCell = false;
                }
            }
        }

        private void repositoryItemCheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            if (!ModifyingGridCell)
            {
                // Only want to do this if checking by user using the check box, not with cell changing events
                // because this breaks the cell changing events
                if (queryPromptsGridView.FocusedColumn == queryPromptsOverrideColumn)
                {
                    // Closing the editor commits the check box at once, so CellValueChanged fires
                    // now rather than when focus leaves the cell. It runs only for user clicks in
                    // the override column.
                    queryPromptsGridView.CloseEditor();
                }
            }
        }

        private void subStringsGridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            OnSubStringsGridModified();
        }

		/// <summary>
		/// The substrings list was changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SubStrings_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (!LoadingProperties)
			{
                OnSubStringsGridModified();
			}
		}

        /// <summary>
        /// Substring changes also refresh the live preview, unlike query prompt changes, which only
        /// mark the batch modified.
        /// </summary>
        void OnSubStringsGridModified()
        {
			Modified = true;
			CommandItem commandItem = SelectedCommandItem;
			if (commandItem != null)
			{
                // The preview is only updated when a command item is selected.
                UpdatePreview(commandItem, true, false);
			}
        }

        private void subStringsGridControl_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (subStringsGridView.ActiveEditor != null &&
                subStringsGridView.FocusedColumn == subStringsValueColumn &&
                e.KeyData == Keys.Escape)
            {
                try
                {
                    // Same Escape restore as the query prompts grid. Both grids share
                    // m_overrideCellState and ModifyingGridCell.
                    if (m_overrideCellState != null)
                    {
                        ModifyingGridCell = true;
                        subStringsGridView.SetRowCellValue(subStringsGridView.FocusedRowHandle,
                                                             subStringsOverrideColumn, m_overrideCellState);
                        m_overrideCellState = null;
                    }
                }
                finally
                {
                    ModifyingGridCell = false;
                }
            }
        }

        private void subStringsGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (!ModifyingGridCell)
            {
                try
                {
                    if (e.Column == subStringsValueColumn)
                    {
                        // Editing the value, so set the override flag
                        ModifyingGridCell = true;
                        // Same first-change capture as the query prompts grid, so Escape can
                        // restore the pre-edit flag.
                        if (m_overrideCellState == null)
                        {
                            m_overrideCellState = (bool)subStringsGridView.GetRowCellValue(e.RowHandle, subStringsOverrideColumn);
                        }
                        subStringsGridView.SetRowCellValue(e.RowHandle, subStringsOverrideColumn, true);
                    }
                }
                finally
                {
                    ModifyingGridCell = false;
                }
            }
        }

        private void subStringsGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (!ModifyingGridCell)
            {
                try
                {
                    ModifyingGridCell = true;
                    if (e.Column == subStringsValueColumn)
                    {
                        // Editing the value, so set the override flag
                        Modified = true;
                        m_overrideCellState = null;
                        subStringsGridView.SetRowCellValue(e.RowHandle, subStringsOverrideColumn, true);
                    }
                    else if (e.Column == subStringsOverrideColumn &&
                             !(bool)e.Value)
                    {
                        // Restored to default, so replace string with default
                        Modified = true;
                        CommandItem commandItem = SelectedCommandItem;
                        if (commandItem != null && commandItem.SubStrings != null)
                        {
                            // Unticking the override restores the row's default substring value.
                            subStringsGridView.SetRowCellValue(e.RowHandle, subStringsValueColumn,
                                subStringsGridView.GetDataRow(e.RowHandle)[DefaultValueColumn].ToString());
                        }
                    }
                }
                finally
                {
                    ModifyingGridCell = false;
                }
            }
        }

        private void repositoryItemCheckEdit2_CheckedChanged(object sender, EventArgs e)
        {
            if (!ModifyingGridCell)
            {
                // Only want to do this if checking by user using the check box, not with cell changing events
                // because this breaks the cell changing events
                if (subStringsGridView.FocusedColumn == subStringsOverrideColumn)
                {
                    // Commits the check box right away, so the reset to default runs when the box
                    // is clicked.
                    subStringsGridView.CloseEditor();
                }
            }
        }
		#region Localize
		/// <summary>
		/// Localizes the user interface.
		/// </summary>
		/// <param name="culture">The new locale.</param>
		public void Localize(CultureInfo culture)
		{
			// Invoke blocks until the GUI thread has finished localizing. Any exception, including
			// one raised while the form is closing, is swallowed here.
			try
			{
				// Check whether called on gui thread
				if (InvokeRequired)
				{
					// Make call on gui thread
					DelegateCulture localizeInvoked = new DelegateCulture(LocalizeInvoked);
					Invoke(localizeInvoked, new object[] { culture });
				}
				else
				{
					LocalizeInvoked(culture);
				}
			}
			catch { } // Prevent throw when shutting down
		}

		/// <summary>
		/// Localizes the user interface when called on the GUI thread.
		/// </summary>
		/// <param name="culture">The new locale.</param>
		private void LocalizeInvoked(CultureInfo culture)
		{
			// Save properties in culture before changing
			SavePrintProperties(true);

			// Suspend layout for performance
			this.SuspendLayout();
			// Each SuspendLayout here has a matching ResumeLayout(true) below, so layout runs once
			// after all text has changed instead of after every control.
			tableLayoutPanel5.SuspendLayout();
			splitContainer1.SuspendLayout();
			splitContainer1.SuspendLayout();
			tableLayoutPanel6.SuspendLayout();
			tabControl.SuspendLayout();
			labelTabPage.SuspendLayout();
			tableLayoutPanel3.SuspendLayout();
			groupBox1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			groupBox3.SuspendLayout();
			thumbnailPanel.SuspendLayout();
			overridesTabPage.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			groupBox2.SuspendLayout();
			overridesTableLayoutPanel.SuspendLayout();
			queryPromptsTabPage.SuspendLayout();
            panel1.SuspendLayout();
			namedSubstringsTabPage.SuspendLayout();
			panel2.SuspendLayout();
			tableLayoutPanel5.SuspendLayout();
			subStringsGridControl.SuspendLayout();
			queryPromptsGridControl.SuspendLayout();
			tableLayoutPanel7.SuspendLayout();
			tableLayoutPanel8.SuspendLayout();

			// Start localizing
			// This will source user interface and child controls
			UiHelper.Localize(this, typeof(MainForm), culture, false);
			// Each container is localized on its own with the false flag; all of them use the
			// MainForm resources.
			UiHelper.Localize(tableLayoutPanel5, typeof(MainForm), culture, false);
			UiHelper.Localize(splitContainer1.Panel1, typeof(MainForm), culture, false);
			UiHelper.Localize(splitContainer1.Panel2, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel6, typeof(MainForm), culture, false);
			UiHelper.Localize(tabControl, typeof(MainForm), culture, false);
			UiHelper.Localize(labelTabPage, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel3, typeof(MainForm), culture, false);
			UiHelper.Localize(groupBox1, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel1, typeof(MainForm), culture, false);
			UiHelper.Localize(groupBox3, typeof(MainForm), culture, false);
			UiHelper.Localize(thumbnailPanel, typeof(MainForm), culture, false);
			UiHelper.Localize(overridesTabPage, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel2, typeof(MainForm), culture, false);
			UiHelper.Localize(groupBox2, typeof(MainForm), culture, false);
			UiHelper.Localize(overridesTableLayoutPanel, typeof(MainForm), culture, false);
			UiHelper.Localize(queryPromptsTabPage, typeof(MainForm), culture, false);
            UiHelper.Localize(panel1, typeof(MainForm), culture, false);
			UiHelper.Localize(namedSubstringsTabPage, typeof(MainForm), culture, false);
			UiHelper.Localize(panel2, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel5, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel7, typeof(MainForm), culture, false);
			UiHelper.Localize(tableLayoutPanel8, typeof(MainForm), culture, false);

            // Localize the substrings grid control
            DxGridUtility.LocalizeGrid(subStringsGridControl, typeof(MainForm));

            // Localize the query prompts grid control
            DxGridUtility.LocalizeGrid(queryPromptsGridControl, typeof(MainForm));

			// Localize menu elements
			System.ComponentModel.ComponentResourceManager resErrors = UiHelper.GetResourceManager(typeof(MainForm));
			// Menu and tool strip items are not in the control tree, so each collection is
			// localized separately by item Name.
			LocalizeToolStripItems(resErrors, menuStrip1.Items);
			LocalizeToolStripItems(resErrors, fileToolStripMenuItem.DropDownItems);
			LocalizeToolStripItems(resErrors, commandToolStripMenuItem.DropDownItems);
			LocalizeToolStripItems(resErrors, toolsToolStripMenuItem.DropDownItems);
			LocalizeToolStripItems(resErrors, administerToolStripMenuItem.DropDownItems);
			LocalizeToolStripItems(resErrors, helpToolStripMenuItem.DropDownItems);
			LocalizeToolStripItems(resErrors, toolStrip1.Items);
			LocalizeToolStripItems(resErrors, formatListContextMenuStrip.Items);
			LocalizeToolStripItems(resErrors, formatListToolStrip.Items);

			// Keep track if Modified state
			bool modified = Modified;

			// Localize controls
			NonResourceManagerLocalize();

			// Reread print properties
			LoadPrintProperties();

			// Update controls based on current state
			LoadingProperties = true;
			// LoadingProperties suppresses the ListChanged handlers' Modified updates while the
			// tab refresh runs.
			tabControl_SelectedIndexChanged(null, null);
			LoadingProperties = false;

			// Restore Modified state
			Modified = modified;

			//
			// Resume layout
			//
			queryPromptsGridControl.ResumeLayout(true);
			// Layout resumes roughly in reverse order of suspension, inner controls before their
			// parents and the form last.
			subStringsGridControl.ResumeLayout(true);
			tableLayoutPanel5.ResumeLayout(true);
			panel2.ResumeLayout(true);
			namedSubstringsTabPage.ResumeLayout(true);
            panel1.ResumeLayout(true);
			queryPromptsTabPage.ResumeLayout(true);
			overridesTableLayoutPanel.ResumeLayout(true);
			groupBox2.ResumeLayout(true);
			tableLayoutPanel2.ResumeLayout(true);
			overridesTabPage.ResumeLayout(true);
			thumbnailPanel.ResumeLayout(true);
			groupBox3.ResumeLayout(true);
			tableLayoutPanel1.ResumeLayout(true);
			groupBox1.ResumeLayout(true);
			tableLayoutPanel3.ResumeLayout(true);
			labelTabPage.ResumeLayout(true);
			tabControl.ResumeLayout(true);
			tableLayoutPanel6.ResumeLayout(true);
			splitContainer1.ResumeLayout(true);
			splitContainer1.ResumeLayout(true);
			tableLayoutPanel5.ResumeLayout(true);
			tableLayoutPanel7.ResumeLayout(true);
			tableLayoutPanel8.ResumeLayout(true);
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Localizes the tool strip items.
		/// </summary>
		/// <param name="resources">The resources.</param>
		/// <param name="toolStripItems">The tool strip items.</param>
		private void LocalizeToolStripItems(ComponentResourceManager resources, ToolStripItemCollection toolStripItems)
		{
			try
			{
				foreach (ToolStripItem toolStripItem in toolStripItems)
				{
					// ApplyResources looks up resources by the item's Name, so renaming an item
					// breaks its translation. A failure stops the remaining items in this
					// collection.
					resources.ApplyResources(toolStripItem, toolStripItem.Name);
				}
			}
			catch { } // Prevent throw when shutting down
		}

		/// <summary>
		/// Called when culture changes without accessing resource manager.
		/// </summary>
		public void NonResourceManagerLocalize()
		{
			// Update controls
			InitializeControls();
			// InitializeControls can reset the controls, so each input is re-enabled only when its
			// matching check box is ticked.
			specifyPrinterComboBox.Enabled = specifyPrinterCheck.Checked;
			specifyPaperTrayComboBox.Enabled = specifyPaperTrayCheck.Checked;
			identicalCopiesNumeric.Enabled = identicalCopiesCheck.Checked;
			serializedCopiesNumeric.Enabled = serializedCopiesCheck.Checked;
			specifyRecordRangeText.Enabled = specifyRecordRangeCheck.Checked;
			promptingComboBox.Enabled = enablePromptingCheck.Checked;
			EnableMediaHandlingControls();
			InitializeToolsMenu();
			InitializeHelpMenu();
			UpdateTitle();
		}

		/// <summary>
		/// Called before language changed occurs.
		/// </summary>
		/// <param name="culture">The new locale.</param>
		private void GeneralPreferences_BeforeLanguageChanging(CultureInfo culture)
		{
			// For performance, suspend layout until language change is complete
			this.SuspendLayout();
		}

		/// <summary>
		/// Called after language changed occurs.
		/// </summary>
		/// <param name="culture">The new locale.</param>
		private void GeneralPreferences_LanguageChanged(CultureInfo culture)
		{
			// Resume the layout after language change is complete
			this.ResumeLayout();
		}
		#endregion

		private void repeatCountUpDownEx_ValueChanging(object sender, CancelEventArgs e)
		{
			// Disable unless modified in this window (ignore if modified from timer)
			if (m_loadingScript)
			{
				return;
			}
			if (!IsModifyAllowed())
			{
				// Cancelling keeps the old repeat count when modifying is not allowed.
				e.Cancel = true;
			}
		}

	#region Nested Types
		/// <summary>
		/// The LinkDemand requires callers to have unmanaged code permission, since the filter sees
		/// raw window messages.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
		class MouseEventsFilter : IMessageFilter
		{
			MainForm m_form;

			public MouseEventsFilter(MainForm form)
			{
				m_form = form;
			}

			public bool PreFilterMessage(ref System.Windows.Forms.Message m)
			{
				// Every application message is passed to the form. Returning true stops the
				// message from being sent on.
				return m_form.PreFilterMessage(ref m);
			}
		}

		/// <summary>
		/// This holds the paper sources for a printer.
		/// </summary>
		class PaperSources
		{
			/// <summary>
			/// List of sources that are installed on the printer.
			/// </summary>
			List<string> m_sources = new List<string>();

			/// <summary>
			/// Default source for the printer.
			/// </summary>
			string m_defaultSource;

			/// <summary>
			/// Gets the list of sources.
			/// </summary>
			public List<string> Sources { get { return m_sources; } }

			/// <summary>
			/// Sets or returns the default source.
			/// </summary>
			public string DefaultSource { get { return m_defaultSource; } set { m_defaultSource = value; } }
		};
	#endregion

		/// <summary>
		/// This delegate is used to marshal preview thumbnail updates onto the GUI thread.
		/// </summary>
		private delegate void OnPreviewUpdatedDelegate(LabelFormatThumbnailEventArgs e);
	}
}
