/*
 * Drives the symbol picker dialog through its private controls, which it finds by field name with
 * reflection. The dialog is tested both as a modal dialog and as a modeless form hosted on its own
 * thread. Modal tests show the form with RunModal and act from its Shown handler, because
 * ShowDialog blocks until the form closes. Recent characters persist under a registry key, so
 * tests that need an empty history delete that key first. The class sits in a collection that
 * keeps its tests from running at the same time. The last tests check the Unicode lookup tables
 * without a form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Seagull.Text.Symbols;
using Xunit;

namespace Seagull.Tests.Symbols
{
    [Collection("SymbolForm settings")]
    public class SymbolFormTests
    {
        /// <summary>
        /// ClearSettings deletes this key so the recent-character list starts from its defaults.
        /// </summary>
        private const string SettingsKey = @"Software\Seagull Scientific\Common\Insert Symbol";

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// GetValue call then throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Shows the form modally; onShown runs once it is up, and a stuck dialog is closed after 15 s.</summary>
        private static DialogResult RunModal(SymbolForm form, Action onShown)
        {
            // Ticks are handled by the modal message loop on this thread. The first tick stops the
            // timer, so Close runs only once.
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 15000 };
            watchdog.Tick += (s, e) => { watchdog.Stop(); form.Close(); };
            form.Shown += (s, e) => { watchdog.Start(); onShown(); };
            DialogResult result = form.ShowDialog();
            watchdog.Dispose();
            return result;
        }

        /// <summary>Selects a row of the control character list and clicks Insert.</summary>
        private static void InsertControlCharacter(SymbolForm form, string name)
        {
            // Index 1 is the control-character tab. Single requires exactly one row with that
            // name, and the click inserts the selected row.
            Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            ListView list = Field<ListView>(form, "controlCharacterListView");
            list.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
            Field<Button>(form, "insertButton").PerformClick();
        }

        private static int[] Recent(SymbolForm form)
        {
            // Returns the code points of the recent list in display order; the next test shows the
            // newest is first.
            return Field<RecentCharacterControl>(form, "recentCharacterMap").MRU.Select(c => c.Character).ToArray();
        }

        private static void ClearSettings()
        {
            // false suppresses the error when the key is already absent.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
        }

        [Fact]
        public void ModalDialogInsertsCharacterIntoRecentList()
        {
            ClearSettings();
            // CloseOnInsert makes the insert end the dialog, which then returns OK.
            using (SymbolForm form = new SymbolForm { CloseOnInsert = true })
            {
                RecentCharacter inserted = null;
                form.CharacterInsertedEventHandler += (from, character) => inserted = character;
                Assert.Equal(DialogResult.OK, RunModal(form, () => InsertControlCharacter(form, "NUL")));
                // NUL is code point 0. The handler's argument, LastInsertedCharacter and the head
                // of the recent list all show it.
                Assert.Equal(0, inserted.Character);
                Assert.Same(inserted, form.LastInsertedCharacter);
                Assert.Equal(0, Recent(form)[0]);
            }
        }

        [Fact]
        public void RecentCharactersAreKeptForTheNextDialog()
        {
            ClearSettings();
            int[] first = null, second = null;
            using (SymbolForm form = new SymbolForm { CloseOnInsert = true })
                RunModal(form, () => { first = Recent(form); InsertControlCharacter(form, "ESC"); });
            using (SymbolForm form = new SymbolForm())
                RunModal(form, () => { second = Recent(form); form.Close(); });

            // The list holds 30 entries. ESC (0x1B) goes to the front and the 30th old entry drops
            // off, so the second list is ESC followed by the first 29.
            Assert.Equal(30, first.Length);
            Assert.Equal(new[] { 0x1B }.Concat(first.Take(29)), second);
        }

        /// <summary>
        /// All lists the 32 codes below space plus DEL, giving 33 rows starting at NUL.
        /// AllExceptNull drops NUL, giving 32 rows from SOH. None removes the control tab
        /// altogether.
        /// </summary>
        [Theory]
        [InlineData(SymbolForm.AllowedControlCharactersEnum.All, 33, "NUL")]
        [InlineData(SymbolForm.AllowedControlCharactersEnum.AllExceptNull, 32, "SOH")]
        [InlineData(SymbolForm.AllowedControlCharactersEnum.None, 0, null)]
        public void ControlCharacterListFollowsAllowedSet(SymbolForm.AllowedControlCharactersEnum allowed, int rows, string firstRow)
        {
            using (SymbolForm form = new SymbolForm { AllowedControlCharacters = allowed, VisibleTabOnShow = SymbolForm.TabNames.Control })
            {
                bool tabShown = false;
                ListViewItem[] items = null;
                RunModal(form, () =>
                {
                    // The tab pages and rows are read while the dialog is up, then it is closed.
                    tabShown = Field<TabControl>(form, "tabControl1").TabPages.Contains(Field<TabPage>(form, "controlCharPage"));
                    items = Field<ListView>(form, "controlCharacterListView").Items.Cast<ListViewItem>().ToArray();
                    form.Close();
                });
                Assert.Equal(rows > 0, tabShown);
                if (rows == 0)
                    return;
                Assert.Equal(rows, items.Length);
                Assert.Equal(firstRow, items[0].Text);
                // DEL is the last row in every allowed set, with name, description, hex and
                // decimal columns.
                Assert.Equal(new[] { "DEL", "Delete", "7F", "127" }, items.Last().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }
        }

        [Fact]
        public void DisposingTheHostDisposesTheModelessForm()
        {
            using (Form host = new Form())
            {
                SymbolForm form = new SymbolForm { InitialFont = new Font(FontFamily.GenericSansSerif, 12) };
                // Show with a window handle puts a second SymbolForm in _modelessForm. Disposing
                // the outer form must dispose that one too.
                form.Show(host.Handle);
                SymbolForm modeless = Field<SymbolForm>(form, "_modelessForm");
                form.Dispose();
                Assert.True(modeless.IsDisposed);
            }
        }

        [Fact]
        public void ModelessDialogRunsOnItsOwnThreadAndReportsBack()
        {
            ClearSettings();
            using (Form host = new Form())
            using (SymbolForm form = new SymbolForm { InitialFont = new Font(FontFamily.GenericSansSerif, 12) })
            {
                RecentCharacter inserted = null;
                int handlerThread = -1;
                // The handler records its thread so the test can show the event comes back on the
                // thread that called Show.
                form.CharacterInsertedEventHandler += (from, character) => { inserted = character; handlerThread = Thread.CurrentThread.ManagedThreadId; };

                form.Show(host.Handle);
                Assert.True(form.Visible);
                SymbolForm modeless = Field<SymbolForm>(form, "_modelessForm");
                Assert.NotSame(form, modeless);
                // InvokeRequired shows the modeless form was created on another thread, so its
                // controls are driven only through Invoke.
                Assert.True(modeless.InvokeRequired);

                modeless.Invoke(new Action(() => InsertControlCharacter(modeless, "CR")));
                // The insert event is marshalled back to this thread. Messages are therefore
                // pumped with DoEvents for up to 500 × 10 ms = 5 s until it arrives.
                for (int i = 0; i < 500 && inserted == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(0x0D, inserted.Character);
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, handlerThread);

                // InvokeClose closes the modeless form from this thread. The outer form's
                // visibility is then pumped for up to 5 s in the same way.
                form.InvokeClose();
                for (int i = 0; i < 500 && form.Visible; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void ModelessInvokeCloseWaitsForItsCloseAfterAnInsertClosed()
        {
            using (Form host = new Form())
            using (SymbolForm form = new SymbolForm { InitialFont = new Font(FontFamily.GenericSansSerif, 12), CloseOnInsert = true })
            {
                form.Show(host.Handle);
                SymbolForm modeless = Field<SymbolForm>(form, "_modelessForm");
                modeless.Invoke(new Action(() => InsertControlCharacter(modeless, "CR")));   // its close is cancelled

                modeless.BeginInvoke(new Action(() => Thread.Sleep(1000)));                  // InvokeClose's close runs after this
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                // InvokeClose has to queue behind the 1 s sleep on the modeless thread and wait
                // for its close. At least about 900 ms therefore pass; the 100 ms margin allows
                // for timer granularity.
                form.InvokeClose();
                Assert.True(watch.ElapsedMilliseconds >= 900, "returned after " + watch.ElapsedMilliseconds + " ms");
            }
        }

        [Fact]
        public void UnicodeNamesAndFontRangesFallBackWithoutWindowsLibraries()
        {
            // getuname.dll and gdi32's range query are Windows-only; the code answers with empty results.
            Assert.Equal(string.Empty, UnicodeUtility.GetUnicodeCharacterName(0x41));
            // Two different code points both give the empty name, so the result does not depend on
            // the character.
            Assert.Equal(string.Empty, UnicodeUtility.GetUnicodeCharacterName(0x42));
            Assert.Empty(UnicodeUtility.GetUnicodeRangesForFont(new Font(FontFamily.GenericSansSerif, 12)));
        }

        [Fact]
        public void UnicodeBlocksAndFixedFontRangesAreLookedUp()
        {
            // U+03A9 lies in Greek and Coptic. A range starting at U+0041 maps to Basic Latin even
            // though it runs past that block. Decimal 2200 has no entry and gives an empty name.
            Assert.Equal("Greek and Coptic", UnicodeUtility.MapUnicodeRangeToBlockName(new UnicodeUtility.FontRange(0x3A9, 0x3A9)));
            Assert.Equal("Basic Latin", UnicodeUtility.MapUnicodeRangeToBlockName(new UnicodeUtility.FontRange(0x41, 0x500)));
            Assert.Equal(string.Empty, UnicodeUtility.MapUnicodeRangeToBlockName(new UnicodeUtility.FontRange(2200, 2200)));

            UnicodeUtility.FontRange cyrillic = UnicodeUtility.GetUnicodeBlockRangeByName("Cyrillic");
            // Block ranges are inclusive: Cyrillic is 1024 to 1279, or U+0400 to U+04FF. An
            // unknown name gives a 0 to 0 range.
            Assert.Equal(new[] { 1024, 1279 }, new int[] { cyrillic.Low, cyrillic.High });
            UnicodeUtility.FontRange unknown = UnicodeUtility.GetUnicodeBlockRangeByName("Klingon");
            Assert.Equal(new[] { 0, 0 }, new int[] { unknown.Low, unknown.High });

            // The named font's ranges are flattened into low, high pairs: 33–126 and 161–164. A
            // font with no fixed range gives null, while the empty name gives an empty set.
            Assert.Equal(new[] { 33, 126, 161, 164 }, UnicodeUtility.GetSeagullFontRangeByName("Seagull: Textile Care v1.0").SelectMany(r => new int[] { r.Low, r.High }));
            Assert.Null(UnicodeUtility.GetSeagullFontRangeByName("Arial"));
            Assert.Empty(UnicodeUtility.GetSeagullFontRangeByName(""));
        }
    }
}
