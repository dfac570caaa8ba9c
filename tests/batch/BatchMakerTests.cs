/*
 * Exercises the batch maker's main window without user input. Each test writes label formats and
 * scripts into its own temporary folder, drops or opens them, then drives the window's private
 * handlers, fields and methods through reflection, the way its menus and controls would. After
 * every handler call the test pumps the message queue, so queued window messages run before any
 * assertion. A timer polls the open forms while an action is blocked, answering message boxes and
 * check-in forms. Print runs write job files into a folder under the temporary folder, and the
 * tests read those files back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BatchMaker;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.BarTender;
using Seagull.BtSystem.UI;
using Seagull.Framework.Controls;
using Xunit;

namespace Seagull.Tests.Batch
{
    /// <summary>Drives the batch maker's main window through its own handlers, as its menus and controls do.</summary>
    public sealed class BatchMakerTests : IDisposable
    {
        /// <summary>
        /// Every test instance gets a folder named with a fresh GUID without dashes, so tests never
        /// share format, script or job files. Dispose deletes the folder recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "batch-tests-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm _form;

        public BatchMakerTests()
        {
            Directory.CreateDirectory(_dir);
            // This is set before the window is built, so every print run in this test writes its
            // job files under the test folder, where the run tests count and read them.
            LabelEngineSettings.JobFolder = Path.Combine(_dir, "jobs");
            _form = new MainForm();
            // Showing the window and pumping lets its load and first layout finish before any test
            // touches its controls.
            _form.Show();
            Pump();
        }

        public void Dispose()
        {
            // The unsaved-changes flag is reset so that disposing the window finds no pending
            // edits from the test.
            Set("m_modified", false);
            // A script checked in to the library leaves the window's message filter set; the window goes, so must the filter.
            _form.ValidateTabPageActivity = false;
            _form.Dispose();
            // The thumbnail events are static: the next test's window must be their only listener.
            foreach (string name in new[] { "Generated", "Error" })
                typeof(LabelFormatThumbnail).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The folder is deleted only after the window has been disposed.
            Directory.Delete(_dir, true);
            // Messages posted while the window was closing are processed here rather than during
            // the next test.
            Pump();
        }

        /// <summary>Writes a label format of the engine stand-in's text format, headed by the signature the window checks.</summary>
        private string Format(string name, params string[] lines)
        {
            // The signature comes from the window's private static FormatFileId, so a written file
            // passes the same header check the window applies. Without it, a drop is refused, as
            // the plain-text test shows.
            string signature = (string)typeof(MainForm).GetField("FormatFileId", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string path = Path.Combine(_dir, name + ".btw");
            // Every line ends in a newline. For example, Format("Pallet", "Copies: 2") writes "# "
            // plus the signature, then "Copies: 2", into Pallet.btw in the test folder.
            File.WriteAllText(path, "# " + signature + "\n" + string.Join("\n", lines) + "\n");
            return path;
        }

        /// <summary>
        /// Shipping has one plain substring (Customer), one dated substring (Today), one query
        /// prompt (Lot) and a field. The substring tests rely on Today being kept out of the
        /// substring grid and out of the script.
        /// </summary>
        private string Shipping() { return Format("Shipping", "Printer: Dock Printer", "Copies: 1", "SubString: Customer = ACME", "SubString (Date): Today = 2020-01-01", "Prompt: Lot = L1", "Field: Sku"); }
        /// <summary>
        /// Pallet's printer and its copy count of 2 are what the run test expects in the second job
        /// file.
        /// </summary>
        private string Pallet() { return Format("Pallet", "Printer: Yard Printer", "Copies: 2", "SubString: Pallet = P0"); }

        /// <summary>
        /// Get, Set and Prop reach private instance members by name. A misspelled name makes
        /// GetField or GetProperty return null, and the call then throws a NullReferenceException.
        /// </summary>
        private T Get<T>(string name) { return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form); }
        private void Set(string name, object value) { typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, value); }
        private object Prop(string name) { return typeof(MainForm).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(_form); }

        private object Call(string method, params object[] args)
        {
            // Takes the first method that matches the name and argument count. Overloads with the
            // same count but different parameter types are not told apart, and argument types are
            // only checked by Invoke.
            MethodInfo m = typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            object result = m.Invoke(_form, args);
            // Pumping after each call lets the messages the handler posted run before the test
            // asserts.
            Pump();
            return result;
        }

        /// <summary>
        /// Menu handlers take (sender, EventArgs); the window itself is passed as the sender.
        /// </summary>
        private void Click(string handler) { Call(handler, _form, EventArgs.Empty); }

        private static void Pump()
        {
            // Twenty rounds of DoEvents with a 5 ms sleep give at least 100 ms for posted messages
            // and timer ticks to be processed.
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Stops after 10 seconds without failing. Callers assert the condition afterwards, so
            // a timeout surfaces as their assertion failure.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end) Pump();
        }

        /// <summary>Runs the action and returns the texts of the message boxes it showed, closing each.</summary>
        private static List<string> Messages(Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on this thread even while the action sits in a message
            // box's modal loop, so the timer can find and close the box that blocks the action.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // A form counts as a message box when it has a private msgbox_text field.
                    // Texts are recorded in the order the boxes are found, and closing a box
                    // returns control to the action.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) { texts.Add((string)text.GetValue(f)); f.Close(); }
                }
            };
            timer.Start();
            // The timer is stopped and disposed in finally, so its handler no longer fires after
            // the call returns, even when the action throws.
            try { action(); Pump(); } finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        /// <summary>Runs the action, answering each check-in form it shows with a comment (and the file left checked out when asked).</summary>
        private static void Submitting(bool leaveCheckedOut, Action action)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // Ticks that find no visible submit form do nothing; otherwise the first visible
                // one is answered.
                Seagull.Librarian.SubmitForm form = Application.OpenForms.OfType<Seagull.Librarian.SubmitForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // The controls are searched by name through nested containers. Indexing with [0]
                // throws if the form lacks them.
                form.Controls.Find("textBoxComments", true)[0].Text = "from the batch maker";
                ((CheckBox)form.Controls.Find("checkBoxLeave", true)[0]).Checked = leaveCheckedOut;
                // Clicking the accept button submits the form as its OK button would, letting the
                // blocked save or check-in continue.
                form.AcceptButton.PerformClick();
            };
            timer.Start();
            try { action(); Pump(); } finally { timer.Stop(); timer.Dispose(); }
        }

        private ListViewEx List { get { return Get<ListViewEx>("formatsList"); } }

        private void Drop(params string[] files)
        {
            // Builds the same FileDrop data a file drag carries. The handler gets Copy as both the
            // allowed and the current effect.
            DataObject data = new DataObject(DataFormats.FileDrop, files);
            Call("formatsList_DragDrop", List, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        private void Select(int index)
        {
            // Clearing first makes the item at index the only selected one.
            List.SelectedItems.Clear();
            List.Items[index].Selected = true;
            Pump();
        }

        private void ShowTab(string page)
        {
            // Selecting the page runs the window's tab handlers for the selected format. Those
            // handlers can show message boxes, which the missing-format test captures.
            Get<TabControl>("tabControl").SelectedTab = Get<TabPage>(page);
            Pump();
        }

        private void SetValue(string gridView, string valueColumn, string name, string value)
        {
            GridView view = Get<GridView>(gridView);
            DataView data = (DataView)view.GridControl.DataSource;
            // Finds the row by its Name column. First throws when the name is missing; asking for
            // Today would throw, since the substring grid does not list it.
            int row = Enumerable.Range(0, data.Count).First(i => (string)data[i]["Name"] == name);
            // Writing through the grid view, rather than the DataView, lets the view's cell-change
            // handling run as it would for an edit.
            view.SetRowCellValue(row, Get<GridColumn>(valueColumn), value);
        }

        private void SaveAs(string path)
        {
            ((Seagull.Librarian.FileDialog)Prop("SaveFileDialog")).FileName = path;
            Call("SaveFile", Seagull.Librarian.SubmitType.ToCheckOut);
        }

        private void Open(string path)
        {
            ((Seagull.Librarian.FileDialog)Prop("OpenFileDialog")).FileName = path;
            // LoadFile returns whether the script opened; Open fails the test when it did not.
            Assert.True((bool)Call("LoadFile"));
        }

        [Fact]
        public void Script_is_saved_and_reopened_with_its_overrides_also_from_the_recent_list()
        {
            Drop(Shipping(), Pallet());
            // Index 0 is Shipping, so the printer and copies overrides set next are made on that
            // format.
            Select(0);
            Get<CheckBox>("specifyPrinterCheck").Checked = true;
            Get<ComboBox>("specifyPrinterComboBox").Text = "Office Printer";
            Get<CheckBox>("identicalCopiesCheck").Checked = true;
            Get<NumericUpDown>("identicalCopiesNumeric").Value = 3;
            string script = Path.Combine(_dir, "daily.btbat");
            SaveAs(script);
            // Saving clears the modified flag and writes the printer override into the script
            // text.
            Assert.False(Get<bool>("m_modified"));
            Assert.Contains("Office Printer", File.ReadAllText(script));

            // After New empties the list, the script must be reachable through its recent-files
            // entry in the File menu, whose text ends with the full path.
            Click("newToolStripMenuItem_Click");
            Assert.Empty(List.Items);
            ToolStripItem recent = Get<ToolStripMenuItem>("fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text.EndsWith(script));
            recent.PerformClick();
            Pump();

            Assert.Equal(2, List.Items.Count);
            Assert.Equal("daily.btbat - Batch Maker", _form.Text);
            Assert.False(Get<bool>("m_modified"));
            // Selecting the other format and then coming back makes the checked override values
            // come from the loaded script, not from controls left over from before.
            Select(1);
            Select(0);
            Assert.True(Get<CheckBox>("specifyPrinterCheck").Checked);
            Assert.Equal("Office Printer", Get<ComboBox>("specifyPrinterComboBox").Text);
            Assert.Equal(3, Get<NumericUpDown>("identicalCopiesNumeric").Value);
        }

        [Fact]
        public void Format_list_adds_moves_copies_pastes_removes_and_previews()
        {
            string shipping = Shipping(), pallet = Pallet();
            // notes.txt is neither a .btw file nor created at all, so the drop keeps only the two
            // formats, in the order given.
            Drop(shipping, pallet, Path.Combine(_dir, "notes.txt"));
            Assert.Equal(new[] { shipping, pallet }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            // The preview appears some time after the drop, so WaitFor polls for up to 10 seconds.
            // On failure, the assertion message carries the preview's status text.
            WaitFor(() => Get<PreviewControl>("previewControl").Image != null);
            Assert.True(Get<PreviewControl>("previewControl").Image != null, Get<PreviewControl>("previewControl").StatusText);

            Select(1);
            // Moving index 1 up gives [pallet, shipping]. Pallet stays selected, so copy and paste
            // add a second Pallet next to it: [pallet, pallet, shipping].
            Click("moveUpToolStripMenuItem_Click");
            Assert.Equal(new[] { pallet, shipping }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            Click("copyToolStripMenuItem_Click");
            Click("pasteToolStripMenuItem_Click");
            Assert.Equal(new[] { pallet, pallet, shipping }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Removing index 2 drops Shipping, leaving the two Pallet entries.
            Select(2);
            Click("removeToolStripMenuItem_Click");
            Assert.Equal(new[] { pallet, pallet }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void Script_named_at_start_paints_its_first_preview()
        {
            Drop(Shipping());
            string script = Path.Combine(_dir, "start.btbat");
            SaveAs(script);
            // A second window gets the script as its startup file. The using block disposes it,
            // while the test's own window is left for Dispose.
            using (MainForm form = new MainForm { FileToOpen = script })
            {
                PreviewControl preview = (PreviewControl)typeof(MainForm).GetField("previewControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                bool painted = false;
                // Every paint of the inner picture box records whether an image was present, so
                // the test passes only once a paint happens after the preview is ready.
                preview.Controls.OfType<PictureBox>().Single().Paint += delegate { painted = preview.Image != null; };
                // The window still loads (as behind the splash) when the preview is ready.
                form.Load += delegate { WaitFor(() => preview.Image != null); };
                form.Show();
                WaitFor(() => painted);
                Assert.True(painted, preview.StatusText);
            }
        }

        [Fact]
        public void Query_prompt_and_substring_values_are_kept_in_the_script()
        {
            Drop(Shipping());
            ShowTab("queryPromptsTabPage");
            SetValue("queryPromptsGridView", "queryPromptsValueColumn", "Lot", "L42");
            ShowTab("namedSubstringsTabPage");
            // Only Customer is listed. The dated Today substring does not appear among the
            // editable substrings.
            Assert.Single((DataView)Get<GridControl>("subStringsGridControl").DataSource);
            SetValue("subStringsGridView", "subStringsValueColumn", "Customer", "Globex");

            // GetScriptText builds the script XML from the current values without saving.
            // Overridden values appear as Value elements, and the untouched Today does not appear.
            string text = (string)Call("GetScriptText");
            Assert.Contains("<Value>L42</Value>", text);
            Assert.Contains("<Value>Globex</Value>", text);
            Assert.DoesNotContain("Today", text);

            // Clearing the override puts the default back and leaves the value out of the script.
            GridView view = Get<GridView>("subStringsGridView");
            // Unticking the override on row 0 (Customer) puts back ACME from the format, and
            // Globex leaves the script.
            view.SetRowCellValue(0, Get<GridColumn>("subStringsOverrideColumn"), false);
            Assert.Equal("ACME", view.GetRowCellValue(0, Get<GridColumn>("subStringsValueColumn")));
            Assert.DoesNotContain("Globex", (string)Call("GetScriptText"));
        }

        [Fact]
        public void Substring_typed_in_its_cell_and_override_clicked_are_saved_and_printed()
        {
            Drop(Shipping());
            ShowTab("namedSubstringsTabPage");
            // The grid control's first child is taken as a DataGridView. Editing goes through its
            // editing control, as typed keys would.
            DataGridView grid = (DataGridView)Get<GridControl>("subStringsGridControl").Controls[0];
            grid.CurrentCell = grid.Rows[0].Cells["subStringsValueColumn"];
            grid.BeginEdit(true);
            // The text is set three times to mimic typing one letter after another; only the final
            // text has to reach the saved script.
            foreach (string typed in new[] { "G", "Gl", "Globex" })
                grid.EditingControl.Text = typed;
            string script = Path.Combine(_dir, "typed.btbat");
            SaveAs(script);
            Assert.Contains("<Value>Globex</Value>", File.ReadAllText(script));
            // A run with no message box writes exactly one job file. That file must carry the
            // typed value, showing the edit also reached printing.
            Assert.Empty(Messages(() => Click("runScriptToolStripMenuItem_Click")));
            Assert.Contains("SubString: Customer = Globex", File.ReadAllText(Directory.GetFiles(LabelEngineSettings.JobFolder).Single()));

            // A click on the Override box unticks it (the default comes back, left out of the script), a second ticks it.
            System.Drawing.Rectangle box = grid.GetCellDisplayRectangle(grid.Columns["subStringsOverrideColumn"].Index, 0, false);
            // These mouse arguments aim at the centre of row 0's Override cell. Invoking
            // DataGridView's non-public OnMouseDown, OnMouseUp and OnMouseClick with them replays
            // a real click.
            MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0);
            Action click = () =>
            {
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(DataGridView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { at });
                // Save writes back to the path of the last SaveAs, so the script file is read
                // again after each click.
                Call("Save");
            };
            click();
            Assert.Equal("ACME", Get<GridView>("subStringsGridView").GetRowCellValue(0, Get<GridColumn>("subStringsValueColumn")));
            Assert.DoesNotContain("NamedSubString", File.ReadAllText(script));
            click();
            Assert.Contains("<Value>ACME</Value>", File.ReadAllText(script));
        }

        [Fact]
        public void New_script_saved_into_the_library_then_saved_and_checked_in_is_revision_2()
        {
            using (Seagull.Tests.Librarian.LibraryDatabase db = new Seagull.Tests.Librarian.LibraryDatabase())
            {
                db.UseAsSetting();
                Drop(Shipping());
                // The first save into the library is answered with leave-checked-out ticked, so
                // the next step can still save and check in. No message box may appear.
                Assert.Empty(Messages(() => Submitting(true, () => SaveAs("lib://daily.btbat"))));
                // Check-in is answered with leave-checked-out unticked. The vault is expected to
                // report revision 2 after this second submission.
                Assert.Empty(Messages(() => Submitting(false, () => Click("saveAndCheckInToolStripMenuItem_Click"))));

                using (Seagull.Librarian.Vault vault = new Seagull.Librarian.Vault())
                    Assert.Equal(2, vault.Get("lib://daily.btbat", Seagull.Librarian.Core.VaultItem.Property.Revision).Revision);
                Assert.Equal("daily.btbat - Batch Maker", _form.Text);
                // The recent-files entry shows the library path rather than a disk path.
                Assert.Contains(Get<ToolStripMenuItem>("fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>(), i => i.Text.EndsWith(" lib://daily.btbat"));
            }
        }

        [Fact]
        public void Dropped_label_format_with_upper_case_extension_is_added()
        {
            string upper = Path.Combine(_dir, "LABEL.BTW");
            File.Move(Pallet(), upper);
            // DragEnter starts with the effect set to None. The handler must raise it for the
            // upper-case .BTW name, so the extension check has to ignore case.
            DragEventArgs enter = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { upper }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Call("formatsList_DragEnter", List, enter);
            Assert.NotEqual(DragDropEffects.None, enter.Effect);
            Drop(upper);
            Assert.Equal(new[] { upper }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void Run_script_prints_each_format_with_its_values_and_copies()
        {
            Drop(Shipping(), Pallet());
            Select(0);
            // Serialized copies of 5 are set on Shipping, the format at index 0.
            Get<CheckBox>("serializedCopiesCheck").Checked = true;
            Get<NumericUpDown>("serializedCopiesNumeric").Value = 5;
            ShowTab("namedSubstringsTabPage");
            SetValue("subStringsGridView", "subStringsValueColumn", "Customer", "Globex");
            ShowTab("labelTabPage");
            // A repeat count of 2 runs the two-format script twice, so four job files are
            // expected.
            Get<NumericUpDown>("repeatCountUpDownEx").Value = 2;

            Assert.Empty(Messages(() => Click("runScriptToolStripMenuItem_Click")));

            // Job files sorted by name are expected in print order. jobs[0] is Shipping with
            // Globex, 5 serialized copies and its Dock printer; jobs[1] is Pallet with its 2
            // copies and Yard printer.
            string[] jobs = Directory.GetFiles(LabelEngineSettings.JobFolder).OrderBy(f => f).Select(File.ReadAllText).ToArray();
            Assert.Equal(4, jobs.Length);
            Assert.Contains("SubString: Customer = Globex", jobs[0]);
            Assert.Contains("Serialized: 5", jobs[0]);
            Assert.Contains("Printer: Dock Printer", jobs[0]);
            Assert.Contains("Copies: 2", jobs[1]);
            Assert.Contains("Printer: Yard Printer", jobs[1]);
        }

        [Fact]
        public void Tools_menu_offers_only_installed_programs()
        {
            // An empty Cmdr.exe beside the test binaries is enough for the Tools menu to treat
            // that program as present. Deleting it in finally keeps later tests from seeing it.
            string installed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cmdr.exe");
            File.WriteAllText(installed, "");
            try
            {
                // Availability of each item is set when the menu opens. The license server item is
                // expected hidden because no file was written for it.
                Click("OnToolsMenuOpening");
                Assert.True(Get<ToolStripMenuItem>("commanderToolStripMenuItem").Available);
                Assert.False(Get<ToolStripMenuItem>("licenseServerToolStripMenuItem").Available);
            }
            finally
            {
                File.Delete(installed);
            }
        }

        [Fact]
        public void Missing_or_unnamed_format_gives_the_error_opening_message()
        {
            string gone = Format("Gone", "Copies: 1");
            // The format is dropped while it exists and then deleted, so opening the overrides tab
            // fails with the framework's default FileNotFoundException message.
            Drop(gone);
            File.Delete(gone);
            Assert.Equal(new[] { SeagullMessage.GetText(SeagullMessage.MsgNum.IdsErrorOpeningFile, gone, new FileNotFoundException().Message) },
                Messages(() => ShowTab("overridesTabPage")));

            string script = Path.Combine(_dir, "unnamed.btbat");
            // A print command with an empty Format element names no file. The expected message
            // uses the test folder as its path.
            File.WriteAllText(script, "<XmlScript><Command><Print><Format></Format></Print></Command></XmlScript>");
            ShowTab("labelTabPage");
            Open(script);
            Select(0);
            Assert.Equal(new[] { SeagullMessage.GetText(SeagullMessage.MsgNum.IdsErrorOpeningFile, _dir, new FileNotFoundException().Message) },
                Messages(() => ShowTab("queryPromptsTabPage")));
        }

        [Fact]
        public void File_that_is_not_a_label_format_is_refused_with_its_message()
        {
            // The .btw extension is accepted, but the content lacks the signature header. The drop
            // therefore shows exactly one message and adds nothing.
            string text = Path.Combine(_dir, "plain.btw");
            File.WriteAllText(text, "just text");
            List<string> shown = Messages(() => Drop(text));
            Assert.Equal(new[] { "plain.btw is not a label format." }, shown);
            Assert.Empty(List.Items);
        }

        [Fact]
        public void Script_with_unknown_elements_opens_with_the_conversion_warning()
        {
            string script = Path.Combine(_dir, "newer.btbat");
            // The Shipping path sits inside Format. The unknown Extra element brings one
            // conversion warning, yet the format still loads.
            File.WriteAllText(script, "<XmlScript><Command><Print><Format>" + Shipping() + "</Format><Extra /></Print></Command></XmlScript>");
            List<string> shown = Messages(() => Open(script));
            Assert.Equal(new[] { SeagullMessage.GetText(SeagullMessage.MsgNum.BtMlConvertingScriptFileWarning, script) }, shown);
            Assert.Single(List.Items);
        }

        [Fact]
        public void Choosing_a_printer_shows_its_trays_from_the_tray_cache()
        {
            Drop(Pallet());
            // PaperSources is a private nested type. Passing true to CreateInstance allows its
            // non-public constructor, and the instance is then filled with two trays, with Tray 2
            // as the default.
            Type paperSources = typeof(MainForm).GetNestedType("PaperSources", BindingFlags.NonPublic);
            object trays = Activator.CreateInstance(paperSources, true);
            List<string> sources = (List<string>)paperSources.GetProperty("Sources").GetValue(trays);
            sources.AddRange(new[] { "Tray 1", "Tray 2" });
            paperSources.GetProperty("DefaultSource").SetValue(trays, "Tray 2");
            ((System.Collections.IDictionary)Get<object>("m_paperTrayCache"))["Label Printer"] = trays;

            ComboBox printers = Get<ComboBox>("specifyPrinterComboBox");
            printers.Items.Add("Label Printer");
            printers.SelectedItem = "Label Printer";
            // Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
            // handler is called directly.
            Call("specifyPrinterComboBox_SelectionChangeCommitted", printers, EventArgs.Empty);
            Assert.Equal(new[] { "Tray 1", "Tray 2" }, Get<ComboBox>("specifyPaperTrayComboBox").Items.Cast<string>());
            Assert.Equal("Tray 2", Get<string>("m_defaultPaperSource"));
        }
    }
}
