/*
 * Draws a one-row strip of recently used characters, each kept with its own font, holds at most 30
 * entries with the newest at the left, and lets the user select one by clicking or with the arrow
 * keys. Whether an entry is valid depends on ReadOnly, SymbolsOnly, AllowedControlCharacters and
 * the display font of the attached CharacterMapControl; invalid entries are grayed and skipped by
 * selection. Queued characters are merged in when HasFocus turns false, when MRU is read, or when
 * the strip paints while unfocused. CharacterMap must be assigned before painting, restoring
 * defaults or any check that consults the map. Each selection change raises UserSelect and then
 * repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Seagull.Text.Symbols
{
	public class RecentCharacterControl : UserControl
	{
        /// <summary>
        /// Upper limit both on stored entries and on drawn columns; every insert or append trims
        /// entries from the end of the list beyond this count.
        /// </summary>
        private const int MAXRECENTCHAR = 30;

        /// <summary>
        /// Entries in display order: index 0 is drawn in the leftmost cell, so a list index is also
        /// a column index.
        /// </summary>
        private List<RecentCharacter> _recentChars = new List<RecentCharacter>();
        /// <summary>
        /// Characters waiting to be merged into _recentChars; ApplyCharactersInQueue decides when
        /// that happens.
        /// </summary>
        private List<RecentCharacter> _insertQueue = new List<RecentCharacter>();
        /// <summary>
        /// Number of whole cells that fit across the client area, set by UpdateView; entries past
        /// this count stay stored but are neither drawn nor clickable.
        /// </summary>
        private int _numCols;
        /// <summary>
        /// Index into _recentChars of the highlighted entry; it starts at 0 and nothing here shifts
        /// it when entries are inserted or removed.
        /// </summary>
        private int _selectedRecentCharIndex;
        private int _itemWidth = 32;
        private int _itemHeight = 32;
        private bool _hasFocus;
        /// <summary>
        /// Point size for drawn glyphs; CellSize keeps it at half the cell side.
        /// </summary>
        private int _fontSize = 16;
        /// <summary>
        /// Area holding the cell grid, anchored at the client origin; UpdateView rebuilds it, and
        /// painting and hit-testing both use it.
        /// </summary>
        private Rectangle drawRectangle = new Rectangle();
        /// <summary>
        /// Delegate list behind the UserSelect event, invoked by notifyUserAndRefresh.
        /// </summary>
        private EventHandler UserSelectHandler;
        private bool _readOnly;
        private bool _symbolsOnly;
        private SymbolForm.AllowedControlCharactersEnum _allowedControlCharacters = SymbolForm.AllowedControlCharactersEnum.All;
        private CharacterMapControl _characterMapControl;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem restoreToDefaultsToolStripMenuItem;
        private int myVar;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		
		public RecentCharacterControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value;}
        }

        public bool SymbolsOnly
        {
            get { return _symbolsOnly; }
            set { _symbolsOnly = value; }
        }

        public CharacterMapControl CharacterMap
        {
            get { return _characterMapControl; }
            set { _characterMapControl = value; }
        }

        public RecentCharacter SelectedCharacter
        {
            get
            {
                // The result can be null, or it can be a new object carrying a substituted font
                // rather than the stored entry.
                return getRecentCharacterAtIndex(_selectedRecentCharIndex);
            }

        }

        public SymbolForm.AllowedControlCharactersEnum AllowedControlCharacters
        {
            get { return _allowedControlCharacters; }
            set { _allowedControlCharacters = value; }
       }

        /// <summary>
        /// Returns null when the index is out of range or the entry is invalid under the current
        /// modes. Otherwise it returns the stored entry, or a substitute that uses the map's
        /// display font.
        /// </summary>
        private RecentCharacter getRecentCharacterAtIndex(int index)
        {
            RecentCharacter retVal = null;
            
            if (index >= 0 && index < _recentChars.Count)
            {
                retVal = _recentChars[index];

                if (!IsValidCharacter(retVal))
                {
                    return null;
                }

                // Substitution applies only when neither the entry's font nor the map's display
                // font is a symbol font, and the map currently shows this code.
                if (!retVal.IsSymbolFont && !UnicodeUtility.IsSymbolFont(_characterMapControl.DisplayFont))
                {
                    // this might be the unlabelled "special" range of a symbol font
                    // which defaults to Wingdings, but which we should show as if it has the form's fonts
                    // default font.
                    // are they currently showing this character
                    if (_characterMapControl.ContainsCharacter(retVal.Character))
                    {
                        // A new object is returned so the stored entry keeps the font it was
                        // recorded with.
                        retVal = new RecentCharacter(retVal.Character, _characterMapControl.DisplayFont);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// _hasFocus is set by the owner, not tracked from focus events; it gates arrow-key
        /// handling and the selection highlight.
        /// </summary>
        public Boolean HasFocus
		{
			get {return _hasFocus;}
			set 
            { 
                _hasFocus = value; 
                if (!_hasFocus)
                {
                    // Losing focus is one of the points where queued characters are merged.
                    ApplyCharactersInQueue();
                }
            }
		}

        /// <summary>
        /// Inserts each queued character at the front in queue order, so the last one queued ends
        /// up leftmost. It does not repaint; the callers repaint or are about to paint.
        /// </summary>
        private void ApplyCharactersInQueue()
        {
            if (_insertQueue.Count > 0)
            {
                foreach (RecentCharacter item in _insertQueue)
                {
                    insertRecentCharacter(item.Character, item.Font, false);
                }
                _insertQueue.Clear();
            }
        }

        public int MyProperty
        {
            get {return myVar;}
            set {myVar = value;}
        }
        public int CellSize
        {
            get {return _itemHeight;}
            set 
            {
                // Only 32, 64 and 96 are accepted; any other value leaves the sizes unchanged, but
                // UpdateView still runs.
                switch (value)
                {
                    case 32:
                        _itemHeight = value;
                        _itemWidth = value;
                        _fontSize = 16;
                        break;

                    case 64:
                        _itemHeight = value;
                        _itemWidth = value;
                        _fontSize = 32;
                        break;

                    case 96:
                        _itemHeight = value;
                        _itemWidth = value;
                        _fontSize = 48;
                        break;
                }
                UpdateView();
            }
        }

        private void RecentCharacterControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			drawRecentCharacters(e.Graphics);
		}
		
		/// <summary>
		/// Appends at the end and skips a code already present, without repainting. With 30 entries
		/// already stored, the new entry is appended and then removed at once by the trim loop.
		/// </summary>
		public void addRecentCharacter(int character, Font font)
		{
			
			if (_recentChars != null && !recentCharsContains(character))
			{
                _recentChars.Add(new RecentCharacter(character, font));
			}

            while (_recentChars.Count > MAXRECENTCHAR)
            {
                _recentChars.RemoveAt(_recentChars.Count -1);
            }
          
		}

        public void insertRecentCharacter(int character, Font font)
        {
            // The public two-argument form always repaints afterwards.
            insertRecentCharacter(character, font, true);
        }

        private void RemoveCharacter(int character)
        {
            // Only the first entry with a matching code is removed; breaking right after Remove
            // also stops the foreach before it advances over the changed list.
            foreach (RecentCharacter item in _recentChars)
            {
                if (item.Character == character)
                {
                    _recentChars.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// No duplicate check and no repaint; duplicates are resolved when the queue is applied
        /// through insertRecentCharacter.
        /// </summary>
        public void QueueRecentCharacter(RecentCharacter character)
        {
            _insertQueue.Add(character);
        }

		/// <summary>
		/// Moves a character to the front: any existing entry with the same code is dropped, so the
		/// new font replaces the old one. The list is then trimmed from the end, e.g. 30 entries
		/// plus a new code gives 31, and the oldest is removed.
		/// </summary>
		public void insertRecentCharacter(int character, Font font, bool refresh)
		{
            if (_recentChars != null)
            {
                if (recentCharsContains(character))
                {
                    RemoveCharacter(character);
                }

                _recentChars.Insert(0, new RecentCharacter(character, font));
            }
            while (_recentChars.Count > MAXRECENTCHAR)
            {
                _recentChars.RemoveAt(_recentChars.Count - 1);
            }
            if (refresh)
            {
                this.Refresh();
            }
		}

		/// <summary>
		/// Both edges count as inside the rectangle.
		/// </summary>
		private bool clickedInRectangle(int x, int y, Rectangle rec)
		{
			if (x >= rec.X && x <= rec.X + rec.Width)
				if (y >= rec.Y && y <= rec.Y + rec.Height)
					return true;
			return false;
		}
		
		/// <summary>
		/// Fits the control height to one cell, recomputes how many columns fit, and rebuilds the
		/// grid rectangle and repaints only when the height or grid width changed.
		/// </summary>
		private void UpdateView()
		{
			bool toRefresh = false;

			Size s = this.Size;
            if (s.Height != _itemHeight)
            {
                this.Size = new Size(this.Size.Width, _itemHeight);

                toRefresh = true;
            }

			// Example: a client width of 377 with 32-pixel cells gives (377 - 4) / 32 = 11 columns
			// and a grid 352 pixels wide; with 64-pixel cells it gives 5.
			_numCols = (this.ClientRectangle.Width - 4) / _itemWidth;
            if (_numCols > MAXRECENTCHAR)
                _numCols = MAXRECENTCHAR;

            if (drawRectangle.Width != _itemWidth * _numCols)
            {
                toRefresh= true;
            }

            if (toRefresh)
            {
                // The height is one less than the client height because the outline drawn by
                // DrawRectangle reaches Y + Height.
                drawRectangle = new Rectangle(0, 0, _itemWidth * _numCols, this.ClientRectangle.Height - 1);
                this.Refresh();
            }

		}

		private bool recentCharsContains(int character)
		{
			// Compares the character code only; the font is ignored, so the same code in two fonts
			// counts as one entry.
			foreach (RecentCharacter item in _recentChars)
			{
				if (item.Character == character) return true;
			}

			return false;
		}

        /// <summary>
        /// Clears both lists and rebuilds a default set in the map's display font. Each call puts
        /// its character in front, so the final order is the reverse of the calls: euro first,
        /// summation last. The 30 calls match MAXRECENTCHAR, so none is trimmed. The selection
        /// index is left as it was.
        /// </summary>
        public void CreateDefaultMRU()
        {
            _recentChars.Clear();
            _insertQueue.Clear();

            Font displayFont = _characterMapControl.DisplayFont;

		
            insertRecentCharacter(0x2211, displayFont, false);			// summation
            insertRecentCharacter(0x2126, displayFont, false);			// ohm
            insertRecentCharacter(0x03C0, displayFont, false);			// pi
            insertRecentCharacter(0x03B2, displayFont, false);			// beta
            insertRecentCharacter(0x03B1, displayFont, false);			// alpha
            insertRecentCharacter(0x00D7, displayFont, false);			// times
            insertRecentCharacter(0x00F7, displayFont, false);			// divide
            insertRecentCharacter(0x00B5, displayFont, false);			// mu
            insertRecentCharacter(0x221E, displayFont, false);			// infinity
            insertRecentCharacter(0x2260, displayFont, false);			// not equal
            insertRecentCharacter(0x2265, displayFont, false);			// greater than or equal
            insertRecentCharacter(0x2264, displayFont, false);			// less than or equal
            insertRecentCharacter(0x00B1, displayFont, false);			// plus or minus
			
            insertRecentCharacter(0x00BA, displayFont, false);			// ordinal
            insertRecentCharacter(0x00BE, displayFont, false);			// three quarters
            insertRecentCharacter(0x00BD, displayFont, false);			// one half
            insertRecentCharacter(0x00BC, displayFont, false);			// one quarter
            insertRecentCharacter(0x00BB, displayFont, false);			// right quot
            insertRecentCharacter(0x00AB, displayFont, false);			// left quot
			
            insertRecentCharacter(0x00B6, displayFont, false);			// paragraph
            insertRecentCharacter(0x2021, displayFont, false);			// double dagger
            insertRecentCharacter(0x2020, displayFont, false);			// dagger
            insertRecentCharacter(0x00A7, displayFont, false);			// section
            insertRecentCharacter(0x2219, displayFont, false);			// bullet
            insertRecentCharacter(0x2122, displayFont, false);			// trademark
            insertRecentCharacter(0x00AE, displayFont, false);			// registered
            insertRecentCharacter(0x00A9, displayFont, false);			// copyright
            insertRecentCharacter(0x00A5, displayFont, false);			// yen
            insertRecentCharacter(0x00A3, displayFont, false);			// pound
            insertRecentCharacter(0x20AC, displayFont, false);			// euro
            this.Refresh();
        }

        /// <summary>
        /// Paints the gradient background, the border and the cell dividers, merges the queue when
        /// unfocused, and repairs an invalid selection. It then draws each entry up to the visible
        /// column count.
        /// </summary>
        private void drawRecentCharacters(Graphics pen)
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			//Draw a rectangle for each character  + nums                        
            pen.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(drawRectangle, Color.White, Color.FromArgb(244, 243, 238), System.Drawing.Drawing2D.LinearGradientMode.Vertical), drawRectangle);
			pen.DrawRectangle(Pens.Black, drawRectangle);
            int x;
			// Dividers go at every inner cell boundary; the outer edges come from the border
			// rectangle.
			for (x = 1; x < _numCols; x++)
			{
                int tempX= drawRectangle.X + (x * _itemWidth);
				pen.DrawLine(Pens.Black,
					tempX, drawRectangle.Y,
					tempX, drawRectangle.Y + drawRectangle.Height);
			}

            // Computed once per paint and reused for every entry's font substitution.
            bool symbol = UnicodeUtility.IsSymbolFont(_characterMapControl.DisplayFont);
            if (!_hasFocus)
            {
                ApplyCharactersInQueue();
            }
            //ensure that the sel is valid , if not, move left/right until we find something valid
            if ((_selectedRecentCharIndex >= 0) && (_selectedRecentCharIndex < _recentChars.Count ) && !IsValidCharacter(_recentChars[_selectedRecentCharIndex]))
            {
                // Moves right when both a visible cell and an entry exist to the right; otherwise
                // it moves left.
                if (_selectedRecentCharIndex < (_numCols - 1) && _selectedRecentCharIndex < _recentChars.Count - 1)
                {
                    moveSelectionRight();
                }
                else
                {
                    moveSelectionLeft();
                }
            }
			x = 0;
			foreach (RecentCharacter recentChar in _recentChars)
			{
				if (x >= _numCols) 
                    break;
                if (x >= MAXRECENTCHAR)
                    break;
                Brush brush = Brushes.Black;
                Brush background = null;
                // Keeps the entry's family and style but uses the cell-dependent size.
                Font printFont = new Font(recentChar.Font.FontFamily, _fontSize, recentChar.Font.Style);
                // Invalid styling takes precedence, so an invalid selected entry is never drawn
                // highlighted.
                if (!IsValidCharacter(recentChar))
                {
                    brush = Brushes.Gray;
                    background = Brushes.LightGray;
                }
                else if (x == _selectedRecentCharIndex && _hasFocus)
                {
                    brush = Brushes.White;
                    background = Brushes.Blue;
                }
                // Mirrors getRecentCharacterAtIndex. The substituted display font is used at its
                // own size, not _fontSize.
                if (!symbol && !recentChar.IsSymbolFont)
                {
                    if (_characterMapControl.ContainsCharacter(recentChar.Character))
                    {
                        printFont = _characterMapControl.DisplayFont;
                    }
                }
                
                if (background != null)
                {
                    // Inset by one pixel so the fill does not cover the grid lines.
                    pen.FillRectangle(background, new Rectangle(drawRectangle.X + x * _itemWidth + 1, drawRectangle.Y+ 1, _itemWidth -1, _itemHeight-2));
                }

                int character = recentChar.Character;
                // Codes 0x00–0x1F are drawn as their Unicode Control Pictures glyphs, e.g. 0x0A
                // becomes 0x240A, always in Lucida Sans Unicode.
                if (character <= 0x001F)
                {
                    pen.DrawString(Char.ConvertFromUtf32(character + 0x2400), new Font("Lucida Sans Unicode", _fontSize), brush, new Rectangle(drawRectangle.X + x * _itemWidth,
												   drawRectangle.Y, _itemWidth, _itemHeight), format);
                }
                else
                {
                    // hack. shouldn't really be handling the shy character specially.
                    if (character == 0x00AD)
                    {
                        character = 0x002D;
                    }
                    pen.DrawString(Char.ConvertFromUtf32(character), printFont, brush, new Rectangle(drawRectangle.X + x * _itemWidth,
													   drawRectangle.Y, _itemWidth, _itemHeight), format);                
                }
				x++;
			}
		}

        /// <summary>
        /// Merges pending queued characters first, then returns a read-only wrapper over the live
        /// list, which reflects later changes.
        /// </summary>
        public ReadOnlyCollection<RecentCharacter> MRU  
        {
            get
            {
                ApplyCharactersInQueue();
                return _recentChars.AsReadOnly();
            }
        }

        /// <summary>
        /// Marking Left and Right as input keys makes them reach KeyDown instead of being used for
        /// focus navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Right || keyData == Keys.Left)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }
    
        private void characteMapControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; left clicks are handled by MouseClick.
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show(this, e.X, e.Y);
            }

        }

        private void RecentCharacterControl_Resize(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void restoreToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateDefaultMRU();
        }

        /// <summary>
        /// Example: with 32-pixel cells, a click at X = 70 maps to column 70 / 32 = 2.
        /// </summary>
        private void RecentCharacterControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (clickedInRectangle(e.X, e.Y, drawRectangle))
            {
                int x = (e.X - drawRectangle.X) / (_itemWidth);
                if (x < _recentChars.Count && IsValidCharacter(_recentChars[x]))
                {
                    //ignore clicks on characters that are not valid in the current mode
                    _selectedRecentCharIndex = x;
                }
                // UserSelect is raised and the strip repainted even when the click hit an invalid
                // entry or an empty cell, leaving the selection unchanged.
                notifyUserAndRefresh();
            }

        }

        /// <summary>
        /// Uses the same hit-test as a click but goes through getRecentCharacterAtIndex, so invalid
        /// entries give null and font substitution applies. The selection is not changed.
        /// </summary>
        internal RecentCharacter getCharacterForDoubleClick(MouseEventArgs e)
        {
            if (clickedInRectangle(e.X, e.Y, drawRectangle))
            {
                int x = (e.X - drawRectangle.X) / (_itemWidth);
                if (x < _recentChars.Count )
                {
                    return getRecentCharacterAtIndex(x);
                }    
            }
            return null;
        }

        /// <summary>
        /// Listeners are told first, then the strip repaints with the new highlight.
        /// </summary>
        private void notifyUserAndRefresh()
        {
            if (UserSelectHandler != null)
                UserSelectHandler(this, new EventArgs());
            this.Refresh();
        }

        /// <summary>
        /// Custom accessors simply add to or remove from the private delegate list.
        /// </summary>
        public event EventHandler UserSelect
        {
            add
            {
                UserSelectHandler += value;
            }
            remove
            {
                UserSelectHandler -= value;
                
            }
        }

        /// <summary>
        /// Arrows act only while the owner has set HasFocus.
        /// </summary>
        private void RecentCharacterControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {

                if (_hasFocus && _selectedRecentCharIndex > 0)
                {
                    moveSelectionLeft();
                }
            }
            else if (e.KeyCode == Keys.Right)
            {
                
                // Right stops at the last visible column and at the last stored entry.
                if (_hasFocus && _selectedRecentCharIndex != (_numCols - 1) && _selectedRecentCharIndex < (_recentChars.Count - 1))
                {
                    moveSelectionRight();
                }
            }
        }

        /// <summary>
        /// Decides only by AllowedControlCharacters. All allows everything, AllExceptNull rejects
        /// only code 0, and None rejects 0x00–0x1F and 0x7F. Any other case returns true.
        /// </summary>
        private bool IsValidControlCharacter(RecentCharacter character)
        {
            switch (_allowedControlCharacters)
            {
                case SymbolForm.AllowedControlCharactersEnum.All:
                    return true;

                case SymbolForm.AllowedControlCharactersEnum.AllExceptNull:
                    if (character.Character == 0)
                    {
                        return false;
                    }
                    return true;

                case SymbolForm.AllowedControlCharactersEnum.None:
                    if (character.Character < ' ' && character.Character >= 0 || character.Character == 0x7f)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Control codes (0x00–0x1F and 0x7F) are judged only by the control-character rule and
        /// bypass the ReadOnly and SymbolsOnly checks. Other codes must pass the read-only test
        /// when ReadOnly is on and must use a symbol font when SymbolsOnly is on.
        /// </summary>
        private bool IsValidCharacter(RecentCharacter character)
        {
            if ((character.Character < ' ' && character.Character >= 0) ||
                  (character.Character == 0x7f))
            {
                return IsValidControlCharacter(character);
            }
            
                if (_readOnly && !isValidReadOnlyCharacter(character))
                {
                    return false;

                }

                if (_symbolsOnly && !UnicodeUtility.IsSymbolFont(character.Font))
                {
                    return false;
                }
            
            return true;
        }

        /// <summary>
        /// With a symbol display font, the entry's font family name must match it exactly.
        /// Otherwise the entry must use a non-symbol font, appear in the map, and pass the
        /// control-character rule.
        /// </summary>
        private bool isValidReadOnlyCharacter(RecentCharacter character)
        {
            bool displayFontIsSymbol = UnicodeUtility.IsSymbolFont(_characterMapControl.DisplayFont);
            if (displayFontIsSymbol)
            {
                if (!character.Font.FontFamily.Name.Equals(_characterMapControl.DisplayFont.FontFamily.Name))
                {
                    return false;
                }
            }
            else
            {
                if (UnicodeUtility.IsSymbolFont(character.Font) || !_characterMapControl.ContainsCharacter(character.Character) || !IsValidControlCharacter(character))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// In any filtered mode, scans left for the nearest valid entry; if none exists, the
        /// selection stays and no notification fires.
        /// </summary>
        private void moveSelectionLeft()
        {
            if ( _readOnly || _symbolsOnly || _allowedControlCharacters != SymbolForm.AllowedControlCharactersEnum.All)
            {
                for (int decr = _selectedRecentCharIndex - 1; decr >= 0; decr--)
                {
                    if (IsValidCharacter(_recentChars[decr]))
                    {
                        _selectedRecentCharIndex = decr;
                        notifyUserAndRefresh();
                        break;
                    }
                }
            }
            else
            {
                // With no filter active, every entry is valid, so a plain step is enough; callers
                // check that the index is above 0.
                _selectedRecentCharIndex--;
                notifyUserAndRefresh();
            }
        }

        /// <summary>
        /// Scans only when ReadOnly or SymbolsOnly is on, looking rightward within the bounds in
        /// the loop for the first valid entry. If none is found, the selection stays and no
        /// notification fires.
        /// </summary>
        private void moveSelectionRight()
        {
            if (_readOnly || _symbolsOnly)
            {
                for (int incr = _selectedRecentCharIndex + 1; incr < _numCols && (incr < _recentChars.Count - 1); incr++)
                {
                    if (IsValidCharacter(_recentChars[incr]))
                    {
                        _selectedRecentCharIndex = incr;
                        notifyUserAndRefresh();
                        break;
                    }
                }
            }
            else
            {
                // A plain step; callers check the column and list bounds first.
                _selectedRecentCharIndex++;
                notifyUserAndRefresh();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToDefaultsToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(169, 26);
            // 
            // restoreToDefaultsToolStripMenuItem
            // 
            this.restoreToDefaultsToolStripMenuItem.Name = "restoreToDefaultsToolStripMenuItem";
            this.restoreToDefaultsToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.restoreToDefaultsToolStripMenuItem.Text = "Restore to Defaults";
            this.restoreToDefaultsToolStripMenuItem.Click += new System.EventHandler(this.restoreToDefaultsToolStripMenuItem_Click);
            // 
            // RecentCharacterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "RecentCharacterControl";
            this.Size = new System.Drawing.Size(377, 60);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RecentCharacterControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RecentCharacterControl_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.characteMapControl_MouseDown);
            this.Resize += new System.EventHandler(this.RecentCharacterControl_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RecentCharacterControl_KeyDown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
