/*
 * Provides a dialog for choosing a character from an installed font and reporting it through
 * CharacterInsertedEventHandler. Characters can be picked from the character map grid, the
 * recent-character strip, a typed hex code, or the control-character list, and the subset combo
 * box jumps the map to a Unicode block. Window bounds, the recent-character list and the size
 * choice are saved under a current-user registry subkey and restored on load. Show(IntPtr) runs a
 * second SymbolForm on its own STA thread with its own message loop. This outer instance copies
 * its settings into that inner form, receives its events on its own thread through BeginInvoke,
 * and shares an AutoResetEvent that blocks callers until the inner form has shown or closed.
 * Properties such as InitialFont, SymbolFontsOnly and AllowedControlCharacters must be set before
 * the form loads or becomes visible, because Form1_Load and SymbolForm_VisibleChanged read them.
 */
namespace Seagull.Text.Symbols
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Globalization;
    using System.Threading;
    using Seagull.Framework.Utility;
    using Microsoft.Win32;

    public partial class SymbolForm : Form
    {
        /// <summary>
        /// Every constructor assigns itself here, so Instance returns the most recently constructed
        /// SymbolForm; after InitializeModelessForm runs, that is the inner modeless form, not the
        /// outer one.
        /// </summary>
        private static SymbolForm _instance = null;
        private AllowedControlCharactersEnum _allowedControlCharacters = AllowedControlCharactersEnum.All;
        /// <summary>
        /// Matches each run of characters that are not hex digits; the code text box handler strips
        /// them, so typing "0x4G1" leaves "041".
        /// </summary>
        private static Regex _invalidHex = new Regex("[^0-9a-fA-F]+");

        /// <summary>
        /// Backing delegate for CharacterInsertedEventHandler; the insert paths call it directly
        /// after a null check, and the modeless forwarding posts it to this form's thread with
        /// BeginInvoke.
        /// </summary>
        private InsertCharacterHandler _characterInserted;

        /// <summary>
        /// Called when a character is inserted.
        /// </summary>
        public event InsertCharacterHandler CharacterInsertedEventHandler
        {
            add
            {
                _characterInserted += value;
            }
            remove
            {
                _characterInserted -= value;
            }
        }

        /// <summary>
        /// The from argument is the SymbolForm that performed the insertion; for modeless use it is
        /// the inner form, passed on unchanged by the forwarding handler.
        /// </summary>
        public delegate void InsertCharacterHandler(object from, RecentCharacter character);

        /// <summary>
        /// All shows the control tab with the NUL row at its top, AllExceptNull shows the tab
        /// without that row, and None removes the tab (see SetAllowedControlCharacters).
        /// </summary>
        public enum AllowedControlCharactersEnum { None, All, AllExceptNull };

        /// <summary>
        /// sizeComboBox_SelectedIndexChanged turns these into cell sizes: Small 32, Medium 64,
        /// Large 96, and Auto 64 for symbol fonts or 32 otherwise. SaveMRU stores the value as its
        /// integer, so Medium is saved as 2.
        /// </summary>
        public enum FontSize { Auto, Small, Medium, Large };

        /// <summary>
        /// SetShownTab maps CharacterMap to tab index 0 and Control to tab index 1.
        /// </summary>
        public enum TabNames { CharacterMap, Control };

        // Name-value pairs. Used to display the name of the Printer Font in the font list box. 
        // When the printer is changed, the font display should show the Printer Font name 
        // according to the printer, not the font name according to the computer.
        //
        // This class overrides the ToString method to show just the Printer Font Name.  The printer 
        // alias font is used only if this printer font is actually selected.
        private class PrinterFont
        {
            private string _printerFontName;
            private Font _printerAliasFont;

            /// <summary>
            /// The screen font supplies the family actually rendered when this entry is chosen;
            /// fontComboBox_SelectedIndexChanged and findFontInFontComboBox read its FontFamily.
            /// </summary>
            public PrinterFont(string printerFontName, Font screenFont)
            {
                _printerFontName = printerFontName;
                _printerAliasFont = screenFont;
            }

            public string PrinterFontName
            {
                get
                {
                    return _printerFontName;
                }
            }

            public Font PrinterAliasFont
            {
                get
                {
                    return _printerAliasFont;
                }
            }

            public override string ToString()
            {
 	            return _printerFontName;
            }
        }

        // Name-value pairs. Used to display the subset name in the sublist combobox.  However,
        // the first item index is also valuable in this context. Itemizing the example of 
        // each subset. Help this class to act immediately enable the form to display the first 
        // example of the subset
        private class SubSetItem
        {
            private string _name;
            /// <summary>
            /// Low code point of the block; subSetComboBox_SelectedIndexChanged assigns it to the
            /// map's selected character so picking a subset jumps to its first character.
            /// </summary>
            private int _firstItemIndex;

            public SubSetItem(string name, int firstItemIndex)
            {
                _name = name;
                _firstItemIndex = firstItemIndex;
            }

            /// <summary>
            /// SetSubSetByName matches against this text case-insensitively, so the name shown is
            /// also the lookup key.
            /// </summary>
            public override string ToString()
            {
                return _name;
            }

            public int FirstItemIndex
            {
                get
                {
                    return _firstItemIndex;
                }
            }
        }

        // Name-value pairs. Used to display the font name in the sizeComboBox
        private class FontSizeItem
        {
            private FontSize _size;

            public FontSizeItem(FontSize size)
            {
                _size = size;
            }

            public FontSize Size
            {
                get
                {
                    return _size;
                }
            }

            /// <summary>
            /// Starts from the Auto text so the Auto case, and any value not listed in the switch,
            /// shows the Auto label.
            /// </summary>
            public override string ToString()
            {
                string retval = Symbols.Properties.Resources.fontSizeAuto;

                switch (_size)
                {
                    case SymbolForm.FontSize.Small:
                        retval = Symbols.Properties.Resources.fontSizeSmall;
                        break;
                    case SymbolForm.FontSize.Medium:
                        retval = Symbols.Properties.Resources.fontSizeMedium;
                        break;
                    case SymbolForm.FontSize.Large:
                        retval = Symbols.Properties.Resources.fontSizeLarge;
                        break;
                }

                return retval;
            }
        }

        /// <summary>
        /// ParameterizedThreadStart passes a single object, so the outer form and the owner window
        /// travel to ThreadProc together in this holder.
        /// </summary>
        private class ThreadProcArgs
        {
            private SymbolForm _form;
            private IWin32Window _parent;

            public ThreadProcArgs(SymbolForm symbolForm, IWin32Window parent)
            {
                _form = symbolForm;
                _parent = parent;
            }

            public SymbolForm SymbolForm 
            {
                get
                {
                    return _form;
                }
            }

            public IWin32Window Parent
            {
                get
                {
                    return _parent;
                }
            }
        }

        /// <summary>
        /// Instance of the form.
        /// </summary>
        internal static SymbolForm Instance {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Fills sizeComboBox after InitializeComponent has created it; SetFontSize later finds
        /// items by their Size value rather than by position.
        /// </summary>
        public SymbolForm()
        {
            InitializeComponent();
            controlCharacterListView.EnableDoubleBuffering();
            _instance = this;

            sizeComboBox.Items.Add(new FontSizeItem(FontSize.Auto));
            sizeComboBox.Items.Add(new FontSizeItem(FontSize.Small));
            sizeComboBox.Items.Add(new FontSizeItem(FontSize.Medium));
            sizeComboBox.Items.Add(new FontSizeItem(FontSize.Large));

            // Replaces the field default of Small with the value saved in the registry, or Auto
            // when none is saved; setting InitialFontSize afterwards overrides it.
            _fontSize = GetSavedFontSize(FontSize.Auto);
        }

        bool _readOnlyFont = false;
        /// <summary>
        /// When true, SymbolForm_VisibleChanged disables the font combo box, and the flag is also
        /// copied to the recent-character strip on load and on every visibility change.
        /// </summary>
        public bool ReadOnlyFont
        {
            get
            {
                return _readOnlyFont;
            }
            set
            {
                _readOnlyFont = value;
            }
        }

        bool _symbolFontsOnly = false;
        /// <summary>
        /// Filters the font list only in Form1_Load, which runs once per form, so changing it after
        /// loading does not rebuild the list.
        /// </summary>
        public bool SymbolFontsOnly
        {
            get
            {
                return _symbolFontsOnly;
            }
            set
            {
                _symbolFontsOnly = value;
            }
        }

        bool _closeOnInsert = false;
        /// <summary>
        /// When true, every insert path sets DialogResult to OK and closes, the Close button gets
        /// the cancel text, and clicking it closes instead of only hiding.
        /// </summary>
        public bool CloseOnInsert
        {
            set
            {
                _closeOnInsert = value;
            }
        }

        /// <summary>
        /// Created lazily once and then reused, so the Contains and Remove calls in
        /// SetAllowedControlCharacters find the same item instance.
        /// </summary>
        ListViewItem _nullControlCharacter = null;

        /// <summary>
        /// Set by every insert path, including recent-strip double-clicks, to the object passed to
        /// the event.
        /// </summary>
        RecentCharacter _lastInsertedCharacter = null;

        /// <summary>
        /// The character that was inserted on the previous call to insert character.
        /// 
        /// This is mainly for design time support of the UI
        /// </summary>
        public RecentCharacter LastInsertedCharacter
        {
            get
            {
                return _lastInsertedCharacter;
            }
        }

        /// <summary>
        /// Form1_Load preselects this font's family when it is listed, VisibleChanged uses it as
        /// the alias for an unlisted printer font, and InitializeModelessForm copies its name.
        /// </summary>
        Font _initialFont = null;

        /// <summary>
        /// The initial font to display
        /// </summary>
        public Font InitialFont
        {
            get
            {
                return _initialFont;
            }
            set
            {
                _initialFont = value;
            }
        }

        /// <summary>
        /// The initial font to display as a string
        /// 
        /// On Sets, a point size of 12 and regular style will be used
        /// </summary>
        public string InitialFontName
        {
            get
            {
                return _initialFont.Name;
            }
            // Builds a 12 point regular font using the charset from InitialCharSet, so that value
            // must be set first; if FontFamily rejects the name, the exception is caught and the
            // initial font becomes null.
            set
            {
                try
                {
                    FontFamily ff = new FontFamily(value);
                    _initialFont = new Font(ff, 12.0f, FontStyle.Regular, GraphicsUnit.Point, _initialCharSet);
                }
                catch
                {
                    _initialFont = null;
                }
            }
        }

        /// <summary>
        /// Zero until InitialCharSet is set; read only by the InitialFontName setter.
        /// </summary>
        byte _initialCharSet = 0;
        /// <summary>
        /// The charset that should be used when InitialFontName is Set
        /// </summary>
        public byte InitialCharSet
        {
            set
            {
                _initialCharSet = value;
            }
        }

        /// <summary>
        /// The control characters that may be inserted using this control
        /// </summary>
        public AllowedControlCharactersEnum AllowedControlCharacters
        {
            get
            {
                return _allowedControlCharacters;
            }
            set
            {
                _allowedControlCharacters = value;
            }
        }

        /// <summary>
        /// Applied by SetShownTab each time the form becomes visible.
        /// </summary>
        private TabNames _visibleTab = TabNames.CharacterMap;

        /// <summary>
        /// The tab to make visible when the form is shown
        /// </summary>
        public TabNames VisibleTabOnShow
        {
            get
            {
                return _visibleTab;
            }
            set
            {
                _visibleTab = value;
            }
        }

        /// <summary>
        /// The currently visible tab for the form
        /// </summary>
        public int CurrentTab
        {
            // Index 0 is the symbols tab; index 1 is the control tab when it has not been removed.
            get
            {
                return this.tabControl1.SelectedIndex;
            }
        }

        /// <summary>
        /// Field default only; the constructor replaces it with the saved size, and
        /// sizeComboBox_SelectedIndexChanged keeps it in step with the user's choice.
        /// </summary>
        private FontSize _fontSize = FontSize.Small;
        /// <summary>
        /// The character size to use.
        /// </summary>
        public FontSize InitialFontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
            }
        }

        /// <summary>
        /// Checked each time visibility changes; a blank or whitespace value is treated like null.
        /// </summary>
        private string _printerFont = null;
        /// <summary>
        /// The printer font name to use. If this is null or '', the current font will be used.
        /// </summary>
        public string PrinterFontName
        {
            get
            {
                return _printerFont;
            }
            set
            {
                _printerFont = value;
            }
        }

        /// <summary>
        /// Whether or not the form is visible
        /// 
        /// I decided to create a custom version of this property because
        /// Form.Visible is not a virtual (i.e. overrideable) member.  
        /// </summary>
        new public bool Visible
        {
            // On the outer instance of a modeless pair, base.Visible does not describe the window
            // the user sees, so the flag that the inner form's VisibleChanged toggles is returned
            // instead. The inner form has no modeless form of its own and reports base.Visible.
            get
            {
                // If the form uses a thread, we delegate to the ModelessVisible for this
                // true visible state of the form. 
                if (_modelessForm != null)
                {
                    return ModelessVisible;
                }

                return base.Visible;
            }
        }

        /// <summary>
        /// Restores bounds first, then the MRU or a default one, copies the flags, fills the font
        /// list, and selects a font; that selection runs fontComboBox_SelectedIndexChanged, which
        /// builds the subsets and cell sizes.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            OpenLocation();
            if (!OpenMRU())
            {
                recentCharacterMap.CreateDefaultMRU();
            }
            recentCharacterMap.ReadOnly = _readOnlyFont;
            recentCharacterMap.SymbolsOnly = _symbolFontsOnly;



            // When only symbol fonts are wanted, a test font is built in the first style the
            // family supports, since the Font constructor rejects a style the family lacks;
            // families with none of regular, italic or bold are skipped.
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            FontStyle goodFontStyle;
            foreach (FontFamily family in installedFonts.Families)
            {
                if (_symbolFontsOnly)
                {
                    if (family.IsStyleAvailable(FontStyle.Regular))
                    {
                        goodFontStyle = FontStyle.Regular;
                    }
                    else if (family.IsStyleAvailable(FontStyle.Italic))
                    {
                        goodFontStyle = FontStyle.Italic;
                    }
                    else if (family.IsStyleAvailable(FontStyle.Bold))
                    {
                        goodFontStyle = FontStyle.Bold;
                    }
                    else
                    {
                        // can't find a good style, move on to next font family
                        continue;
                    }
                    
                    if (!UnicodeUtility.IsSymbolFont(new Font(family, 12.0f, goodFontStyle)))
                    {
                        // only add symbol fonts so skip this wasn't a symbol font.
                        continue;
                    }
                }


                fontComboBox.Items.Add(family);
            }

            // The initial font is selected only when the list holds an item equal to its family;
            // otherwise the first entry is used, then possibly a preferred symbol font.
            if (_initialFont != null && fontComboBox.Items.Contains(_initialFont.FontFamily))
            {
                // Set the initial font when the table is loaded
                fontComboBox.SelectedItem = _initialFont.FontFamily;
            }
            else
            {
                // Default the current selected font to the first item
                fontComboBox.SelectedIndex = 0;

                if (_symbolFontsOnly == true)
                {
                    // Look for the first matching symbol font and initially select it
                    foreach (Object fontItem in fontComboBox.Items)
                    {
                        FontFamily fontFamily = fontItem as FontFamily;
                        // Among symbol fonts, the first family whose name starts with a fixed
                        // prefix, compared without case, replaces the default first entry.
                        if (fontFamily.Name.StartsWith("Seagull", StringComparison.CurrentCultureIgnoreCase))
                        {
                            fontComboBox.SelectedItem = fontItem;
                            break;
                        }
                    }
                }
            }

            if (_closeOnInsert)
            {
                closeButton.Text = Symbols.Properties.Resources.cancelButtonText;
            }

            // Column widths are set once the list has its loaded size; later changes go through
            // listView1_Resize.
            ResizeControlCharacterListView();
        }

        /// <summary>
        /// Called whenever the form becomes visible and whenever the control tab is selected, so
        /// changes to AllowedControlCharacters take effect on the next show or tab switch.
        /// </summary>
        private void SetAllowedControlCharacters(AllowedControlCharactersEnum allowedControlCharacters)
        {
            recentCharacterMap.AllowedControlCharacters = allowedControlCharacters;

            switch (allowedControlCharacters)
            {
                case AllowedControlCharactersEnum.All:
                    {
                        if (!tabControl1.TabPages.Contains(controlCharPage))
                        {
                            tabControl1.TabPages.Add(controlCharPage);
                        }

                        // The NUL row has the same four columns as the designer rows (character,
                        // name, hex value, decimal value); InsertCharacter parses the fourth
                        // column as a decimal integer.
                        if (_nullControlCharacter == null)
                        {
                            _nullControlCharacter = new ListViewItem();
                            _nullControlCharacter.Text = Symbols.Properties.Resources.nul;
                            _nullControlCharacter.SubItems.Add(new ListViewItem.ListViewSubItem(_nullControlCharacter, Symbols.Properties.Resources.nullString));
                            _nullControlCharacter.SubItems.Add(new ListViewItem.ListViewSubItem(_nullControlCharacter, Symbols.Properties.Resources.nullHexValue));
                            _nullControlCharacter.SubItems.Add(new ListViewItem.ListViewSubItem(_nullControlCharacter, Symbols.Properties.Resources.nullASCIIValue));
                        }

                        if (!controlCharacterListView.Items.Contains(_nullControlCharacter))
                        {
                            // Inserted at index 0 so NUL comes before the 32 designer rows.
                            controlCharacterListView.Items.Insert(0, _nullControlCharacter);
                        }
                    }
                    break;
                case AllowedControlCharactersEnum.AllExceptNull:
                    {
                        if (!tabControl1.TabPages.Contains(controlCharPage))
                        {
                            tabControl1.TabPages.Add(controlCharPage);
                        }

                        if (_nullControlCharacter != null)
                        {
                            if (controlCharacterListView.Items.Contains(_nullControlCharacter))
                            {
                                controlCharacterListView.Items.Remove(_nullControlCharacter);
                            }
                        }
                    }
                    break;
                case AllowedControlCharactersEnum.None:
                    {
                        // With no control tab, SetShownTab can no longer show the Control tab at
                        // index 1.
                        tabControl1.TabPages.Remove(controlCharPage);
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses fixed indexes, so TabNames must stay in the same order as the tab pages.
        /// </summary>
        private void SetShownTab(TabNames tabToShow)
        {
            switch (tabToShow) {
                case TabNames.CharacterMap:
                {
                    tabControl1.SelectedIndex = 0;
                }
                break;
                case TabNames.Control:
                {
                    tabControl1.SelectedIndex = 1;
                }
                break;
            }
        }

        /// <summary>
        /// An entry may be a PrinterFont, whose alias font provides the family, or a plain
        /// FontFamily. A 16 point font is built in the first style available among regular, italic
        /// and bold; if there is none, nothing changes.
        /// </summary>
        private void fontComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Get the displayed alias font.  
            PrinterFont printerFont = fontComboBox.SelectedItem as PrinterFont;
            FontFamily ff;
            if (printerFont != null)
            {
                ff = printerFont.PrinterAliasFont.FontFamily;
            }
            else
            {
                ff = fontComboBox.SelectedItem as FontFamily;
            }
            if (ff != null)
            {
                try
                {
                    // Set the displayed font to the selected font.
                    Font font = null;
                    if (ff.IsStyleAvailable(FontStyle.Regular))
                    {
                        font = new Font(ff, 16);
                    }
                    else if (ff.IsStyleAvailable(FontStyle.Italic))
                    {
                        font = new Font(ff, 16, FontStyle.Italic);
                    }
                    else if (ff.IsStyleAvailable(FontStyle.Bold))
                    {
                        font = new Font(ff, 16, FontStyle.Bold);
                    }
                    if (font != null)
                    {
                        // characterMap_UserSelect returns early unless the map holds focus, so the
                        // focus flags are set before it is called below.
                        characterMap.HasFocus = true;
                        recentCharacterMap.HasFocus = false;

                        characterMap.DisplayFont = font;
                        subSetComboBox.Items.Clear();
                        // The subset list is rebuilt from the ranges this font covers: a symbol
                        // font gets one symbols entry starting at its first range, and any other
                        // font gets one entry per named block.
                        List<UnicodeUtility.FontRange> uniRanges = UnicodeUtility.GetUnicodeRangesForFont(characterMap.DisplayFont);

                        if (UnicodeUtility.IsSymbolFont(font))
                        {
                            subSetComboBox.Items.Add(new SubSetItem(Symbols.Properties.Resources.symbolsString, uniRanges[0].Low));

                            // Set the selected size according to the type of the font.
                            if (sizeComboBox.SelectedItem != null && 
                                ((FontSizeItem)sizeComboBox.SelectedItem).Size == FontSize.Auto)
                            {
                                characterMap.CellSize = 64;
                                recentCharacterMap.CellSize = 64;
                            }
                        }
                        else 
                        {
                            AddSubSetsForFontRanges(uniRanges);

                            // Set the selected size to medium if it wasn't a symbol font.
                            if (sizeComboBox.SelectedItem != null &&
                                ((FontSizeItem)sizeComboBox.SelectedItem).Size == FontSize.Auto)
                            {
                                characterMap.CellSize = 32;
                                recentCharacterMap.CellSize = 32;
                            }
                        }

                        // Characters change when the font changes.
                        characterMap_UserSelect(this, new EventArgs());

                        UpdateView();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Keeps the first range for each block name, so when two ranges map to the same block, the
        /// entry jumps to the lower range listed first. Ranges with no block name are left out.
        /// </summary>
        private void AddSubSetsForFontRanges(List<UnicodeUtility.FontRange> ranges)
        {
            List<string> addedList = new List<string>();
            foreach (UnicodeUtility.FontRange fRange in ranges)
            {
                String subsetName = UnicodeUtility.MapUnicodeRangeToBlockName(fRange);

                if (subsetName.Equals(String.Empty))
                {
                    // if the lookup is empty skip it
                    continue;
                }

                if (addedList.Contains(subsetName))
                {
                    // If the list already contains the subset don't add it.
                    continue;
                }

                subSetComboBox.Items.Add(new SubSetItem(subsetName, fRange.Low));
                addedList.Add(subsetName);
            }
        }

        /// <summary>
        /// Splits the list width 20/30/25/20 percent; a 400 pixel list gets columns of 80, 120, 100
        /// and 80, 380 in all.
        /// </summary>
        private void ResizeControlCharacterListView()
        {
            controlCharacterListView.Columns[0].Width = (int)(controlCharacterListView.Size.Width * 0.2);
            controlCharacterListView.Columns[1].Width = (int)(controlCharacterListView.Size.Width * 0.3);
            controlCharacterListView.Columns[2].Width = (int)(controlCharacterListView.Size.Width * 0.25);
            controlCharacterListView.Columns[3].Width = (int)(controlCharacterListView.Size.Width * 0.2);
        }

        /// <summary>
        /// Repaints both grids after their selection or focus flags change; the character inserted
        /// handlers of other code may call it too, since it is internal.
        /// </summary>
        internal void UpdateView()
        {
            this.characterMap.Refresh();
            this.recentCharacterMap.Refresh();
        }

        /// <summary>
        /// Set by SetSubSetByName around a programmatic selection, so the handler below does not
        /// move the map to the start of the block.
        /// </summary>
        private bool blockCharacterSelect = false;
        /// <summary>
        /// Only a user choice reaches the body: the map takes focus and jumps to the block's first
        /// code point.
        /// </summary>
        private void subSetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SubSetItem subSetItem = subSetComboBox.SelectedItem as SubSetItem;
            if (subSetItem != null && !blockCharacterSelect)
            {
                characterMap.HasFocus = true;
                recentCharacterMap.HasFocus = false;
                characterMap.SelectedCharacterValue = subSetItem.FirstItemIndex;
                UpdateView();
            }
        }

        /// <summary>
        /// Selects the first subset whose text matches the name, ignoring case; if no subset
        /// matches, including an empty name, the current selection stays.
        /// </summary>
        private void SetSubSetByName(String name)
        {
            foreach (SubSetItem subSetItem in subSetComboBox.Items)
            {
                if (subSetItem.ToString().Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.blockCharacterSelect = true;
                    subSetComboBox.SelectedItem = subSetItem;
                    this.blockCharacterSelect = false;
                    break;
                }
            }
        }

        private void characterMap_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Events are ignored while the map lacks the focus flag. -1 means no selection and clears
        /// the code, name and subset; otherwise the code is shown as four hex digits, so 65 becomes
        /// "0041".
        /// </summary>
        private void characterMap_UserSelect(object sender, EventArgs e)
        {
            if (!characterMap.HasFocus)
            {
                return;
            }

            if (characterMap.SelectedCharacterValue != -1)
            {
                // Assigning the text raises characterCodeTextBox_TextChanged, which returns early
                // unless the box is focused or the prevent flag is set.
                characterCodeTextBox.Text = characterMap.SelectedCharacterValue.ToString("X4");
                charNameLabel.Text = UnicodeUtility.GetUnicodeCharacterName(characterMap.SelectedCharacterValue);

                if (UnicodeUtility.IsSymbolFont(characterMap.DisplayFont)) 
                {
                    SetSubSetByName(Symbols.Properties.Resources.symbolsString);
                    
                }
                else
                {
                    // build unicode range
                    UnicodeUtility.FontRange fRange;
                    fRange.Low = (UInt16)characterMap.SelectedCharacterValue;
                    fRange.High = fRange.Low;

                    string subsetName = UnicodeUtility.MapUnicodeRangeToBlockName(fRange);

                    SetSubSetByName(subsetName);
                }
            }
            else
            {
                characterCodeTextBox.Text = string.Empty;
                charNameLabel.Text = string.Empty;
                subSetComboBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Hides the form so it can be shown again; it is closed only when CloseOnInsert is set.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            HideAndSave();

            if (_closeOnInsert)
            {
                Close();
            }
        }

        /// <summary>
        /// Hides before saving; Location and Size stay valid while the form is hidden. The recent
        /// strip's focus is cleared so it does not hold a highlighted selection when the form
        /// reopens.
        /// </summary>
        private void HideAndSave()
        {
            this.Hide();
            SaveLocation();
            recentCharacterMap.HasFocus = false;
            SaveMRU();
        }

        private void insertButton_Click(object sender, EventArgs e)
        {
            InsertCharacter();

            if (_closeOnInsert)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        // Double clicking a character inserts it using the character map panel tab
        // instead of the recent character map tab.
        private void characterMap_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int index = characterMap.GetCharacterIndexAtPoint(e.X, e.Y);
            if (index >= 0)
            {
                InsertCharacter();

                if (_closeOnInsert)
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Inserts the current character and fires events
        /// </summary>
        private void InsertCharacter()
        {
            if (tabControl1.SelectedIndex == 0)
            {
                RecentCharacter currentCharacter = characterMap.GetSelectedCharacter();

                if (currentCharacter != null)
                {
                    _lastInsertedCharacter = currentCharacter;
                    recentCharacterMap.insertRecentCharacter(currentCharacter.Character, currentCharacter.Font);
                    if (this._characterInserted != null)
                    {
                        this._characterInserted(this, currentCharacter);
                    }
                }
                else if (recentCharacterMap.SelectedCharacter != null)
                {
                    _lastInsertedCharacter = recentCharacterMap.SelectedCharacter;
                    recentCharacterMap.QueueRecentCharacter(recentCharacterMap.SelectedCharacter);
                    if (this._characterInserted != null)
                    {
                        this._characterInserted(this, recentCharacterMap.SelectedCharacter);
                    }
                }
            }
            else
            {
                if (controlCharacterListView.SelectedItems.Count > 0)
                {
                    // Column 3 holds the decimal code, for example "9" for a tab character, so
                    // int.Parse reads it without a hex style.
                    int characterValue = int.Parse(controlCharacterListView.SelectedItems[0].SubItems[3].Text);
                    recentCharacterMap.insertRecentCharacter(characterValue, characterMap.DisplayFont);

                    _lastInsertedCharacter = new RecentCharacter(characterValue, characterMap.DisplayFont);
                    if (this._characterInserted != null)
                    {
                        this._characterInserted(this, _lastInsertedCharacter);
                    }
                }
            }
        }

        private void listView1_Resize(object sender, EventArgs e)
        {
            ResizeControlCharacterListView();
        }

        /// <summary>
        /// The control tab re-applies the allowed set each time it is shown; the symbols tab
        /// re-enables Insert, which the control tab disables when no row is selected.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == controlCharPage)
            {
                this.SetAllowedControlCharacters(_allowedControlCharacters);
            }
            else if (e.TabPage == symbolsPage)
            {
                insertButton.Enabled = true;
            }
        }

        private void controlCharacterListView_DoubleClick(object sender, EventArgs e)
        {
            InsertCharacter();

            if (_closeOnInsert)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }

        }

        /// <summary>
        /// For a modeless pair this marks the inner form, posts Close to its thread and blocks
        /// until _modelessForm_FormClosing sets the shared event. It must therefore be called from
        /// a thread other than the inner form's own thread.
        /// </summary>
        public void InvokeClose()
        {
            if (_modelessForm != null)
            {
                _modelessForm.IsDummyClosing = true;
                // BeginInvoke posts the call, because the inner form's window belongs to its own
                // thread.
                _modelessForm.BeginInvoke(new DelegateVoid(_modelessForm.Close));
                _modelessResetEvent.WaitOne();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Controls must be disposed on the thread that created them, so Dispose runs on the inner
        /// thread through a synchronous Invoke; clearing the reference makes Visible fall back to
        /// base.Visible.
        /// </summary>
        public void InvokeDispose()
        {
            if (_modelessForm != null)
            {
                _modelessForm.Invoke(new DelegateVoid(_modelessForm.Dispose));
                _modelessForm = null;
            }
        }

        /// <summary>
        /// Delegate void to support modeless invokes
        /// </summary>
        private delegate void DelegateVoid();

        /// <summary>
        /// On Formclosing, saves the MRU and the location
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SymbolForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for the inner form too, where _modelessForm_FormClosing has already saved and
            // may then cancel the close.
            SaveLocation();
            SaveMRU();
        }

        /// <summary>
        /// Saves the location to the registry
        /// </summary>
        private void SaveLocation()
        {
            RegistryKey key = null;
            RegistryKey parent = null;
            try
            {
                string subkey = @"Software\Seagull Scientific\Common\Insert Symbol";
                parent = Registry.CurrentUser;
                key = parent.OpenSubKey(subkey, true);

                if (key == null)
                {
                    key = parent.CreateSubKey(subkey);
                }

                if (key != null)
                {
                    key.SetValue("X", Location.X);
                    key.SetValue("Y", Location.Y);
                    key.SetValue("Height", Size.Height);
                    key.SetValue("Width", Size.Width);
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }

                if (parent != null)
                {
                    parent.Close();
                }
            }
        }

        /// <summary>
        /// All four values are read before anything is assigned, so if any value is missing (the
        /// cast of null throws) or is not an int, the catch skips the restore and the designer's
        /// bounds remain.
        /// </summary>
        private void OpenLocation()
        {
            RegistryKey key = null;
            RegistryKey parent = null;
            try
            {
                string subkey = @"Software\Seagull Scientific\Common\Insert Symbol";
                parent = Registry.CurrentUser;
                key = parent.OpenSubKey(subkey, false);
                if (key != null)
                {
                    int width = (int)key.GetValue("Width");
                    int height = (int)key.GetValue("Height");
                    int x = (int)key.GetValue("X");
                    int y = (int)key.GetValue("Y");

                    this.Size = new System.Drawing.Size(width, height);
                    this.Location = new System.Drawing.Point(x, y);
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }

                if (parent != null)
                {
                    parent.Close();
                }
            }
        }

        /// <summary>
        /// Writes each recent character as "code;family|" with a decimal code, so 65 gives
        /// "65;FamilyName|". When neither the entry nor the map uses a symbol font, the map's
        /// current family is stored in place of the entry's own. The size choice is stored as its
        /// integer.
        /// </summary>
        private void SaveMRU()
        {
            RegistryKey key = null;
            RegistryKey parent = null;
            try
            {
                string subkey = @"Software\Seagull Scientific\Common\Insert Symbol";
                parent = Registry.CurrentUser;
                key = parent.OpenSubKey(subkey, true);

                if (key == null)
                {
                    key = parent.CreateSubKey(subkey);
                }

                if (key != null)
                {
                    string mruString = string.Empty;

                    System.Collections.ObjectModel.ReadOnlyCollection<RecentCharacter> mru = recentCharacterMap.MRU;
                    bool characterMapIsSymbolic = UnicodeUtility.IsSymbolFont(this.characterMap.DisplayFont);
                    foreach (RecentCharacter rChar in mru)
                    {
                        if (rChar.IsSymbolFont || characterMapIsSymbolic)
                        {
                            mruString += rChar.Character + ";" + rChar.Font.FontFamily.Name + "|";
                        }
                        else
                        {
                            mruString += rChar.Character + ";" + this.characterMap.DisplayFont.FontFamily.Name + "|";
                        }
                    }

                    key.SetValue("MRU", mruString, RegistryValueKind.String);
                    key.SetValue("FontSize", Convert.ToInt32(this._fontSize), RegistryValueKind.DWord);
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }

                if (parent != null)
                {
                    parent.Close();
                }
            }
        }

        /// <summary>
        /// Splits on '|' and then ';'. The empty piece after the final '|' splits into one part and
        /// is skipped, and an entry whose code fails UInt16.Parse or whose font cannot be built is
        /// dropped by the inner catch. Recreated fonts are 16 point.
        /// </summary>
        private bool OpenMRU()
        {
            bool foundMRU = false;

            RegistryKey key = null;
            RegistryKey parent = null;
            try
            {
                string subkey = @"Software\Seagull Scientific\Common\Insert Symbol";
                parent = Registry.CurrentUser;
                key = parent.OpenSubKey(subkey, false);
                if (key != null)
                {
                    string mruString = key.GetValue("MRU", string.Empty) as string;
                    if (!String.IsNullOrEmpty(mruString))
                    {
                        foreach (string mruValue in mruString.Split('|'))
                        {
                            try
                            {
                                string[] pair = mruValue.Split(';');
                                if (pair.Length == 2)
                                {
                                    recentCharacterMap.addRecentCharacter(UInt16.Parse(pair[0]), new Font(pair[1], 16));
                                }
                            }
                            catch
                            {
                            }
                        }
                        // True once a non-empty string was read, even when every entry was
                        // dropped, so Form1_Load then skips the default MRU.
                        foundMRU = true;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }

                if (parent != null)
                {
                    parent.Close();
                }
            }

            return foundMRU;
        }

        /// <summary>
        /// Only PrinterFont entries are checked; the name must match exactly, with case, and null
        /// or blank names return null at once.
        /// </summary>
        private PrinterFont findPrinterFontInFontComboBox(string printerFontName)
        {
            PrinterFont printerFont = null;

            if (printerFontName != null && !printerFontName.Trim().Equals(string.Empty))
            {
                foreach (object item in fontComboBox.Items)
                {
                    PrinterFont p = item as PrinterFont;
                    if (p != null && p.PrinterFontName.Equals(printerFontName, StringComparison.CurrentCulture))
                    {
                        printerFont = p;
                        break;
                    }
                }
            }
            return printerFont;
        }

        /// <summary>
        /// A matching printer font wins and yields its alias family, which may not itself be a list
        /// item; otherwise an exact, case-sensitive family name match is returned, or null.
        /// </summary>
        private FontFamily findFontInFontComboBox(string fontName)
        {
            FontFamily fontFamily = null;
            PrinterFont printerFont = findPrinterFontInFontComboBox(fontName);
            if (printerFont != null)
            {
                return printerFont.PrinterAliasFont.FontFamily;
            }

            if (fontName != null && !fontName.Trim().Equals(string.Empty))
            {
                foreach (object item in fontComboBox.Items)
                {
                    FontFamily ff = item as FontFamily;
                    if (ff != null && ff.Name.Equals(fontName, StringComparison.CurrentCulture))
                    {
                        fontFamily = ff;
                        break;
                    }
                }
            }
            return fontFamily;
        }

        /// <summary>
        /// On showing, the control tab is added or removed before SetShownTab so index 1 means what
        /// TabNames expects. SetFontSize selects the saved size, which runs the size handler to set
        /// the cell sizes.
        /// </summary>
        private void SymbolForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                SetAllowedControlCharacters(_allowedControlCharacters);
                SetShownTab(_visibleTab);
                SetFontSize(_fontSize);
                this.fontComboBox.Enabled = !_readOnlyFont;
            }

            // This block also runs when the form is hidden. An unlisted printer font is appended
            // once with the initial font as its alias; later calls find it rather than adding it
            // again.
            if (_printerFont != null && !_printerFont.Trim().Equals(string.Empty))
            {
                PrinterFont printerFont = findPrinterFontInFontComboBox(_printerFont);
                if (printerFont != null)
                {
                    this.fontComboBox.SelectedItem = printerFont;
                }
                else if (_initialFont != null)
                {
                    // Ensures the printer font will show up even if it isn't in the list:
                    printerFont = new PrinterFont(_printerFont, _initialFont);
                    this.fontComboBox.Items.Add(printerFont);
                    this.fontComboBox.SelectedItem = printerFont;
                }
            }
            recentCharacterMap.ReadOnly = _readOnlyFont;
            recentCharacterMap.SymbolsOnly = _symbolFontsOnly;
        }

        /// <summary>
        /// Mirrors characterMap_UserSelect for the recent strip but always looks up a block name,
        /// so under a symbol font the subset stays unchanged unless that name matches an entry.
        /// </summary>
        private void recentCharacterMap_UserSelect(object sender, EventArgs e)
        {
            if (!recentCharacterMap.HasFocus)
            {
                return;
            }

            RecentCharacter selectedCharacter = recentCharacterMap.SelectedCharacter;
            if (selectedCharacter != null)
            {
                characterCodeTextBox.Text = selectedCharacter.Character.ToString("X4");
                charNameLabel.Text = UnicodeUtility.GetUnicodeCharacterName(selectedCharacter.Character);

                // build unicode range
                UnicodeUtility.FontRange fRange;
                fRange.Low = (UInt16)selectedCharacter.Character;
                fRange.High = fRange.Low;

                string subsetName = UnicodeUtility.MapUnicodeRangeToBlockName(fRange);

                SetSubSetByName(subsetName);
            }
            else
            {
                characterCodeTextBox.Text = string.Empty;
                charNameLabel.Text = string.Empty;
                subSetComboBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// When focus arrives other than by a left click, such as by Tab, the details are filled in
        /// here. The prevent flag stops the resulting text change from being parsed back into a
        /// selection; the flag stays set until the next TextChanged clears it.
        /// </summary>
        private void characterMap_Enter(object sender, EventArgs e)
        {
            characterMap.HasFocus = true;
            recentCharacterMap.HasFocus = false;

            // Make sure the code textbox and char name update when clicked into.
            if (Control.MouseButtons != MouseButtons.Left)
            {
                characterMap.Refresh();
                preventCharacterCodeTextBoxChangeEvent = true;
                this.characterMap_UserSelect(characterMap, e);
            }
            recentCharacterMap.Refresh();
        }

        /// <summary>
        /// Same as characterMap_Enter with the roles of the two grids swapped.
        /// </summary>
        private void recentCharacterMap_Enter(object sender, EventArgs e)
        {
            characterMap.HasFocus = false;
            recentCharacterMap.HasFocus = true;

            // Make sure the code textbox and char name update when clicked into.
            if (Control.MouseButtons != MouseButtons.Left)
            {
                recentCharacterMap.Refresh();
                preventCharacterCodeTextBoxChangeEvent = true;
                this.recentCharacterMap_UserSelect(recentCharacterMap, e);
            }
            characterMap.Refresh();
        }

        private bool preventCharacterCodeTextBoxChangeEvent = false;

        /// <summary>
        /// Acts only on user typing: programmatic updates are stopped by the prevent flag or by the
        /// box not having focus. The caret is kept at the same distance from the end, so in "00g4"
        /// with the caret at 3, the offset is -1 and the caret lands at 2 in "004".
        /// </summary>
        private void characterCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            if (preventCharacterCodeTextBoxChangeEvent)
            {
                preventCharacterCodeTextBoxChangeEvent = false;
                return;
            }

            if (!characterCodeTextBox.Focused)
            {
                return;
            }

            int originalCursorPosition = (characterCodeTextBox.SelectionStart - this.characterCodeTextBox.Text.Length);

            this.characterCodeTextBox.Text = _invalidHex.Replace(characterCodeTextBox.Text, "").ToUpper();

            characterCodeTextBox.SelectionStart = originalCursorPosition + characterCodeTextBox.Text.Length;

            // Two or four digits are parsed as hex, so "41" selects 65 and "20AC" selects 8364;
            // three digits wait for more input, and a code the map does not contain is ignored.
            if (characterCodeTextBox.Text.Length == 2 || characterCodeTextBox.Text.Length == 4)
            {
                try
                {
                    int characterValue = UInt16.Parse(this.characterCodeTextBox.Text, System.Globalization.NumberStyles.AllowHexSpecifier);
                    if (characterMap.ContainsCharacter(characterValue))
                    {
                        characterMap.SetSelectedCharacterValue(characterValue, false);
                        charNameLabel.Text = UnicodeUtility.GetUnicodeCharacterName(characterValue);

                        // build unicode range
                        UnicodeUtility.FontRange fRange;
                        fRange.Low = (UInt16)characterValue;
                        fRange.High = fRange.Low;

                        string subsetName = UnicodeUtility.MapUnicodeRangeToBlockName(fRange);

                        SetSubSetByName(subsetName);

                        characterMap.HasFocus = true;
                        recentCharacterMap.HasFocus = false;

                        UpdateView();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reacts only on the control tab, where Insert stays disabled while no row is selected.
        /// </summary>
        private void controlCharacterListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 1)
            {
                if (controlCharacterListView.SelectedItems.Count < 1)
                {
                    insertButton.Enabled = false;
                }
                else
                {
                    insertButton.Enabled = true;
                    recentCharacterMap.HasFocus = false;
                }
            }
        }

        /// <summary>
        /// Resizes both grids and remembers the choice in _fontSize, which SaveMRU stores. Every
        /// item in the combo box is a FontSizeItem, which the casts rely on.
        /// </summary>
        private void sizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int size = -1;
            switch (((FontSizeItem)sizeComboBox.SelectedItem).Size)
            {
                case FontSize.Small:
                    size = 32;
                    break;
                case FontSize.Medium:
                    size = 64;
                    break;
                case FontSize.Large:
                    size = 96;
                    break;
                case FontSize.Auto:

                    if (UnicodeUtility.IsSymbolFont(characterMap.DisplayFont))
                    {
                        size = 64;
                    }
                    else
                    {
                        size = 32;
                    }
                    break;
            }

            if (size != -1)
            {
                this.characterMap.CellSize = size;
                this.recentCharacterMap.CellSize = size;
            }

            _fontSize = ((FontSizeItem)sizeComboBox.SelectedItem).Size;
        }

        /// <summary>
        /// Selects the item whose Size matches; a value with no matching item leaves the selection
        /// unchanged.
        /// </summary>
        private void SetFontSize(FontSize fontSize)
        {
            foreach (FontSizeItem item in sizeComboBox.Items)
            {
                if (item.Size == fontSize)
                {
                    sizeComboBox.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the stored integer and parses its string form back into the enum, so a saved 2
        /// gives Medium; an error or a missing key returns the default.
        /// </summary>
        private FontSize GetSavedFontSize(FontSize defaultValue)
        {
            FontSize retVal = defaultValue;

            RegistryKey key = null;
            RegistryKey parent = null;
            try
            {
                string subkey = @"Software\Seagull Scientific\Common\Insert Symbol";
                parent = Registry.CurrentUser;
                key = parent.OpenSubKey(subkey, false);
                if (key != null)
                {
                    retVal = (FontSize)Enum.Parse(typeof(FontSize), key.GetValue("FontSize", Convert.ToInt32(defaultValue)).ToString());
                }
            }
            catch
            {
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }

                if (parent != null)
                {
                    parent.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Inserts from the recent strip whichever tab is selected, queuing the character again in
        /// the MRU and raising the same event as InsertCharacter.
        /// </summary>
        private void recentCharacterMap_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RecentCharacter character = recentCharacterMap.getCharacterForDoubleClick(e);

            if (character != null)
            {
                recentCharacterMap.QueueRecentCharacter(character);
                this._lastInsertedCharacter = character;
                if (this._characterInserted != null)
                {
                    this._characterInserted(this, character);
                }
                if (_closeOnInsert)
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Text typed through the suggest autocomplete that names no listed family or printer font
        /// is replaced by the entry for the current display font's family.
        /// </summary>
        private void fontComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (findFontInFontComboBox(this.fontComboBox.Text) == null)
            {
                this.fontComboBox.SelectedItem = findFontInFontComboBox(this.characterMap.DisplayFont.Name);
            }
        }

        private EventHandler _modelessVisibilityChanged;

        /// <summary>
        /// Called when the visibility changes on the modeless form when Show(IntPtr) is called.
        /// 
        /// When close is called, visibility goes from "false" to "true" and vice versa. 
        /// </summary>
        public event EventHandler ModelessVisibilityChanged
        {
            add
            {
                _modelessVisibilityChanged += value;
            }
            remove
            {
                _modelessVisibilityChanged -= value;
            }
        }

        /// <summary>
        /// On the outer instance these track the inner form and its thread; the inner form's
        /// handlers run on the inner thread, so the flags below are read and written from both
        /// threads.
        /// </summary>
        private SymbolForm _modelessForm = null;
        private Thread _modelessThread = null;
        private bool _modelessVisible = false;
        /// <summary>
        /// Gate that allows only one Show(IntPtr) call at a time; _modelessForm_VisibleChanged
        /// reopens it.
        /// </summary>
        private bool _allowShow = true;
        /// <summary>
        /// On the inner form, set by InvokeClose so that its FormClosing handler releases the
        /// waiting caller.
        /// </summary>
        private bool _isDummyClosing = false;

        /// <summary>
        /// Guards the visibility and closing flags, the show gate and the event reference shared
        /// across the two threads.
        /// </summary>
        private object _lock = new object();

        private bool ModelessVisible
        {
            get
            {
                lock (_lock)
                {
                    return _modelessVisible;
                }
            }
            set
            {
                lock (_lock)
                {
                    _modelessVisible = value;
                }
            }
        }

        private bool IsDummyClosing
        {
            get
            {
                lock (_lock)
                {
                    return _isDummyClosing;
                }
            }
            set
            {
                lock (_lock)
                {
                    _isDummyClosing = value;
                }
            }
        }

        /// <summary>
        /// The same AutoResetEvent object is handed to the inner form, so a Set on either side
        /// releases exactly one waiting Show(IntPtr) or InvokeClose caller.
        /// </summary>
        private AutoResetEvent _modelessResetEvent = null;
        private AutoResetEvent ModelessResetEvent
        {
            get
            {
                lock (_lock)
                {
                    return _modelessResetEvent;
                }
            }
            set
            {
                lock (_lock)
                {
                    _modelessResetEvent = value;
                }
            }
        }

        /// <summary>
        /// Returns at once while an earlier show is still pending. If the saved culture differs
        /// from the thread's UI culture, the thread is aborted and rebuilt under the new one. The
        /// outer handle is created so the inner thread can post to it with BeginInvoke, which needs
        /// a handle.
        /// </summary>
        public void Show(IntPtr parent)
        {
            lock (_lock)
            {
                if (!_allowShow)
                {
                    return;
                }
                _allowShow = false;
            }

            CultureInfo currentCulture = CultureSupport.CurrentCulture;

            if (_modelessThread != null && _modelessThread.CurrentUICulture != currentCulture)
            {
                _modelessThread.Abort();
                _modelessThread = null;
                _modelessForm = null;
            }

            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            // The first call starts a background STA thread, which Windows Forms requires, and
            // waits for it to show the form; later calls post ShowModeless to the existing form
            // and wait for it to signal.
            if (_modelessThread == null)
            {
                ParameterizedThreadStart threadProcedure = new ParameterizedThreadStart(ThreadProc);
                _modelessThread = new Thread(threadProcedure);
                _modelessThread.SetApartmentState(ApartmentState.STA);
                _modelessThread.IsBackground = true;
                _modelessThread.CurrentUICulture = currentCulture;
                _modelessResetEvent = new AutoResetEvent(false);
                
                // The window wrapped from the parent handle is passed as the owner to Show on the
                // inner thread.
                ThreadProcArgs threadArgs = new ThreadProcArgs(this, new WindowWrapper(parent));
                
                _modelessThread.Start(threadArgs);

                _modelessResetEvent.WaitOne();
            }
            else if (_modelessForm != null)
            {
                _modelessForm.BeginInvoke(new DelegateVoid(_modelessForm.ShowModeless));
                _modelessResetEvent.WaitOne();
            }
        }

        /// <summary>
        /// Runs on the new thread. The inner form is created here so its windows belong to this
        /// thread; it is shown, the waiting caller is released, and Application.Run keeps a message
        /// loop going until Application.ExitThread ends it.
        /// </summary>
        private static void ThreadProc(object userData)
        {
            SymbolForm symbolForm = null;

            try
            {
                ThreadProcArgs threadArgs = userData as ThreadProcArgs;
                
                if (threadArgs == null)
                {
                    return;
                }

                SymbolForm parentForm = threadArgs.SymbolForm;

                if (parentForm == null)
                {
                    return;
                }

                parentForm.InitializeModelessForm();

                symbolForm = parentForm._modelessForm;

                if (symbolForm != null)
                {
                    symbolForm.Show(threadArgs.Parent);

                    symbolForm.ModelessResetEvent.Set();

                    Application.Run();
                }
            }
            catch (ThreadAbortException)
            {
                Trace.WriteLine("Symbols Dialog thread has caught an Abort exception");
                symbolForm.Dispose();
            }
        }

        /// <summary>
        /// Each copied property is read later by the inner form's load and visibility handlers.
        /// InitialCharSet is copied before InitialFontName so the charset is used, and InitialFont
        /// must already be set, since its Name is read here.
        /// </summary>
        private void InitializeModelessForm()
        {
            _modelessForm = new SymbolForm();
            // These handlers are methods of this outer instance but run on the inner thread, which
            // is why they forward their work through BeginInvoke or use the lock.
            _modelessForm._characterInserted += new InsertCharacterHandler(_modelessForm_CharacterInsertedEventHandler);
            _modelessForm.FormClosing += new FormClosingEventHandler(_modelessForm_FormClosing);
            _modelessForm.VisibleChanged += new EventHandler(_modelessForm_VisibleChanged);
            _modelessForm.ModelessResetEvent = _modelessResetEvent;
            _modelessForm.InitialCharSet = this._initialCharSet;
            _modelessForm.InitialFontSize = this._fontSize;
            _modelessForm.PrinterFontName = this._printerFont;
            _modelessForm.InitialFontName = this._initialFont.Name;
            _modelessForm.AllowedControlCharacters = _allowedControlCharacters;
            _modelessForm.ReadOnlyFont = _readOnlyFont;
            _modelessForm.SymbolFontsOnly = _symbolFontsOnly;
            _modelessForm.CloseOnInsert = _closeOnInsert;
        }

        /// <summary>
        /// Runs on the inner thread through BeginInvoke and releases the Show(IntPtr) caller once
        /// the form is shown again.
        /// </summary>
        private void ShowModeless()
        {
            base.Show();

            if (_modelessResetEvent != null)
            {
                _modelessResetEvent.Set();
            }
        }

        /// <summary>
        /// Wraps the character in a new RecentCharacter and posts the event to this form's thread
        /// without waiting, so subscribers run on the outer thread.
        /// </summary>
        private void _modelessForm_CharacterInsertedEventHandler(object from, RecentCharacter character)
        {
            RecentCharacter c = new RecentCharacter(character);

            this.BeginInvoke(this._characterInserted, new Object[] { from, c });
        }

        /// <summary>
        /// Each show or hide of the inner form reopens the Show gate and flips the visibility flag,
        /// assuming shows and hides alternate; the change is then reported on the outer thread.
        /// </summary>
        private void _modelessForm_VisibleChanged(object sender, EventArgs e)
        {
            lock (_lock)
            {
                if (!_allowShow)
                {
                    _allowShow = true;
                }

                ModelessVisible = !_modelessVisible;
            }

            EventHandler visibilityChanged = this._modelessVisibilityChanged;
            if (visibilityChanged != null)
            {
                this.BeginInvoke(visibilityChanged, new Object[] { sender, e });
            }
        }

        /// <summary>
        /// Hides the modeless form and release the AutoResetEvent until we close it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _modelessForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hides and saves rather than destroying the form, so the next Show(IntPtr) can reuse
            // it through ShowModeless. The inner form's own closing flag only decides whether a
            // waiting InvokeClose caller is released.
            _modelessForm.HideAndSave();

            // Releases a caller blocked in InvokeClose; other closes (Insert, Cancel) have no waiter.
            if (_modelessForm.IsDummyClosing)
            {
                _modelessForm.IsDummyClosing = false;
                _modelessResetEvent.Set();
            }

            // The close is allowed, ending the inner message loop, only when this outer instance's
            // own flag is set; otherwise it is cancelled and the form stays alive hidden.
            if (IsDummyClosing)
            {
                Application.ExitThread();
            }
            else
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Besides the designer components, the inner modeless form is disposed on its own thread
        /// through InvokeDispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_modelessForm != null)
                {
                    InvokeDispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
