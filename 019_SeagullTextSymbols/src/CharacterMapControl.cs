/*
 * Shows a font's characters as a grid of square cells with a vertical scroll bar, highlights one
 * selected cell, and raises UserSelect when the user moves the selection. Setting DisplayFont
 * fetches the font's Unicode ranges from UnicodeUtility, rebuilds the character list minus the
 * excluded ranges, and lays the grid out again. The selection is stored as a row and column inside
 * the visible window plus _startRow, the first visible grid row, so the character index is
 * (_startRow + row) * _numCols + col. Keyboard, mouse, wheel and scroll bar handlers keep these
 * three values and vs.Value in step, while UpdateView sizes the grid and scroll range and Paint
 * draws from them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Seagull.Text.Symbols
{
	/// <summary>
	/// The character map control.
	/// </summary>
	public class CharacterMapControl : UserControl
	{
		/// <summary>
		/// Owns the timer, so Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One-shot deferred repaint: starting it causes a single Refresh on the next tick, after
		/// which the tick handler stops it.
		/// </summary>
		private System.Windows.Forms.Timer updateViewTimer;
		private const int SCROLL_WIDTH = 20;
		/// <summary>
		/// Visible grid size, recomputed by UpdateView from the client size; the column count is at
		/// least 1, but the row count can be 0 on a very short control.
		/// </summary>
		private int _numCols;
		private int _numRows;
		/// <summary>
		/// Selected row and column are relative to the visible window, not to the whole grid.
		/// </summary>
		private int _selectedCol = 0;
		private int _selectedRow = 0;
		/// <summary>
		/// Absolute index of the first visible grid row; handlers set it together with vs.Value.
		/// </summary>
		private int _startRow;
		/// <summary>
		/// When false, SelectedCharacterValue returns -1 and no cell is highlighted; this flag is
		/// separate from the WinForms Focused state.
		/// </summary>
		private bool _hasFocus;

		/// <summary>
		/// Null until a display font is set, so CreateCharacterSet needs SetDisplayFont to have run
		/// first.
		/// </summary>
		private List<UnicodeUtility.FontRange> _fontRange;
		/// <summary>
		/// Cell size and font size move in pairs set by CellSize: 32/16, 64/32 or 96/48.
		/// </summary>
		private int _fontSize = 16;
		private int _itemHeight = 32;
		private int _itemWidth = 32;
		private System.Drawing.Font _displayFont;
		private List<UnicodeUtility.FontRange> _excludeFontRanges = new List<UnicodeUtility.FontRange>();
		/// <summary>
		/// Code points in grid order; list index i sits at absolute row i / _numCols and column i %
		/// _numCols.
		/// </summary>
		private List<int> _characters = new List<int>();
		private List<RecentCharacter> _recentChars = new List<RecentCharacter>();
		/// <summary>
		/// Grid area in client coordinates, offset 3 px from the corner, its size an exact multiple
		/// of the cell size.
		/// </summary>
		private Rectangle _characterMapRect = new Rectangle();
		private VScrollBar vs;

		/// <summary>
		/// The scroll bar is created with an empty range before layout runs; the constructor then
		/// excludes 0x00–0x1F and 0xF000–0xF0FF from every character set, and starts with the
		/// selection visible.
		/// </summary>
		public CharacterMapControl()
		{
			vs = new VScrollBar();
			vs.Parent = this;
			vs.Visible = true;
			vs.SmallChange = 1;
			vs.LargeChange = 1;
			vs.Minimum = 0;
			vs.Maximum = 0;
			vs.Scroll += new ScrollEventHandler(this.vs_Scroll);
			
			this.InitializeComponent();
			this.MouseWheel += new MouseEventHandler(this.characterMapControl_MouseWheel);

			UnicodeUtility.FontRange excludeRange = new UnicodeUtility.FontRange();

            excludeRange.Low = 0x0;
			excludeRange.High = 0x1f;
			_excludeFontRanges.Add(excludeRange);

            excludeRange = new UnicodeUtility.FontRange();
			excludeRange.Low = 0xF000;
			excludeRange.High = 0xF0FF;
			_excludeFontRanges.Add(excludeRange);

			_hasFocus = true;
		}

		/// <summary>
		/// The stored font takes the family and style of the given font but the size from
		/// _fontSize, so the glyph size follows CellSize.
		/// </summary>
		public Font DisplayFont
		{
			get
			{
				return _displayFont;
			}
			set
			{
				SetDisplayFont(value);
			}
		}

		/// <summary>
		/// The setter falls back to index 0 for a value not in the list, raises UserSelect through
		/// SetSelectedCharacterIndex, and leaves the repaint to the timer.
		/// </summary>
		public int SelectedCharacterValue
		{
			get
			{
				if(_hasFocus)
				{
					int index = GetCharacterIndex(_selectedRow, _selectedCol);
					if (index < 0)
					{
						return -1;
					}
					if (index < _characters.Count)
					{
						return _characters[index];
					}
				}
				return -1;
			}
			set
			{
				int index = _characters.IndexOf(value);
				if (index != -1)
				{
					SetSelectedCharacterIndex(index);
				}
				else
				{
					SetSelectedCharacterIndex(0);
				}

				this.updateViewTimer.Start();
				
			}
		}

		/// <summary>
		/// Only 32, 64 and 96 change the sizes. The absolute index is read before UpdateView
		/// because a new column count remaps row and column; e.g. index 23 is row 2, col 3 with 10
		/// columns but row 4, col 3 with 5. It is then restored without raising UserSelect.
		/// </summary>
		public int CellSize
		{
			get
			{
				return _itemHeight;
			}
			set
			{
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
				
				if (_displayFont != null)
				{
					_displayFont = new Font(_displayFont.FontFamily, _fontSize, _displayFont.Style);
				}
				
				int index = GetCharacterIndex(_selectedRow, _selectedCol);
				
				UpdateView();

				if (index >= 0)
				{
					SetSelectedCharacterIndex(index, false);
				}
			}
		}

		/// <summary>
		/// Returns null when nothing is selected; otherwise pairs the code point with the current
		/// display font.
		/// </summary>
		public RecentCharacter GetSelectedCharacter()
		{
			RecentCharacter retVal = null;

			if(_hasFocus && SelectedCharacterValue != -1)
			{
				retVal = new RecentCharacter(SelectedCharacterValue, this.DisplayFont);
			}

			return retVal;
		}

		public bool HasFocus
		{
			get
			{
				return _hasFocus;
			}
			set
			{
				_hasFocus = value;
			}
		}

		/// <summary>
		/// Index and value are captured first because both refer to the old list. If the same code
		/// point survives it is reselected silently; if the old index is at or past the new last
		/// index, the last character is selected and UserSelect fires; otherwise the grid position
		/// is kept. The redraw is forced because cell contents change even when the grid size does
		/// not.
		/// </summary>
		private void SetDisplayFont(Font newFont)
		{
			int index = GetCharacterIndex(this._selectedRow, this._selectedCol);
			int selectedValue = this.SelectedCharacterValue;
			
			_displayFont = new Font(newFont.FontFamily, _fontSize, newFont.Style);
			_fontRange = UnicodeUtility.GetUnicodeRangesForFont(newFont);
			
			this.CreateCharacterSet();
			this._hasFocus = true;

			if (_characters.Contains(selectedValue))
			{
				SetSelectedCharacterValue(selectedValue, false);
			}
			else if(index >= _characters.Count - 1)
			{
				SetSelectedCharacterIndex(_characters.Count - 1);
			}

			UpdateView(true);
		}

		private void UpdateView()
		{
			UpdateView(false);
		}

		/// <summary>
		/// Counts columns without reserving scroll bar width and compares the rows needed with the
		/// rows that fit; e.g. 100 characters in 10 columns need 10 rows, so a height of 4 + 8*32
		/// returns true.
		/// </summary>
		private bool ShowScrollBar()
		{
			int numCols = Math.Max(1, (this.ClientSize.Width - 4) / _itemWidth);
			int numRows = (this.ClientSize.Height - 4) / _itemHeight;

			int maxRow = _characters.Count/ numCols;
			if(_characters.Count % numCols > 0)
			{
				maxRow++;
			}
		    if(maxRow <= numRows)
			{
				return false;
			}
			return true;
		

		}

		private void UpdateView(bool forceRedraw)
		{
			
			// The 4 px margin covers the 3 px offset and the border; e.g. width 344 with the bar
			// shown gives (344 - 20 - 4) / 32 = 10 columns.
			_numCols = Math.Max(1, (this.ClientSize.Width - (ShowScrollBar() ? SCROLL_WIDTH : 0) - 4 ) / _itemWidth);
			_numRows = (this.ClientSize.Height - 4) / _itemHeight;
			
			// Layout and repaint are skipped when the grid's pixel size is unchanged, unless
			// forced.
			bool sizeChanged = _characterMapRect.Width != _itemWidth * _numCols || 
				!(_characterMapRect.Height == _itemHeight * _numRows);
			
			if(sizeChanged || forceRedraw)
			{
				_characterMapRect = new Rectangle(3, 3, _itemWidth * _numCols, _itemHeight * _numRows);
			
				if(ShowScrollBar())
				{
					vs.Visible = true;
					vs.Bounds = 
						new Rectangle(_characterMapRect.Width + 3, 3, 
						SCROLL_WIDTH, _characterMapRect.Height);

					// Maximum becomes the last row index, ceil(count / cols) - 1; e.g. 95
					// characters in 10 columns gives 8, raised to 9 by the remainder. With
					// LargeChange equal to the visible rows, the largest reachable Value is
					// Maximum - LargeChange + 1, which puts the last row at the bottom.
					vs.Maximum = _characters.Count / _numCols - 1;

					if(_characters.Count % _numCols != 0)
					{
						vs.Maximum += 1;
					}
					vs.LargeChange = _numRows;
				}
				else
				{
					// Hiding the bar resets its range and position to zero.
					vs.Visible = false;
					vs.Value = 0;
					vs.Maximum = 0;

				}
			
				this.Refresh();
			}
		}

		/// <summary>
		/// Raises UserSelect, then repaints at once; the keyboard handler uses it after each move.
		/// </summary>
		private void NotifyUserAndRefresh()
		{
			if(UserSelect != null)
			{
				UserSelect(this, new EventArgs());
			}

			this.Refresh();
		}

		/// <summary>
		/// Walks cells row-major from the given list index. Grid lines are drawn once: each
		/// horizontal line at the start of its row, each vertical line across the full height
		/// during the first row. Cells are inset 1 px to leave the lines visible, and cells past
		/// the list end are filled dark gray.
		/// </summary>
		private void DrawCharacterMap(Graphics pen, Rectangle drawingArea, int index)
		{
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;
			Brush foreBrush = Brushes.Black;
			Brush backBrush = new SolidBrush(BackColor);
					
			int charIndex = index;

			for(int i=0;i<_numRows;i++)
			{
				if (i != 0)
				{
					pen.DrawLine(Pens.Black, drawingArea.X, drawingArea.Y + i * _itemHeight, drawingArea.X + drawingArea.Width, drawingArea.Y + i * _itemHeight);
				}
				for(int j=0;j<_numCols;j++)
				{
					if (i == 0)
                    {
						if (j != 0)
                        {
							pen.DrawLine(Pens.Black, drawingArea.X + j * _itemWidth, drawingArea.Y, drawingArea.X + j * _itemWidth, drawingArea.Y + drawingArea.Height);
						}
					}
					Rectangle tmpRect = new Rectangle(drawingArea.X + j * _itemWidth + 1, drawingArea.Y + i * _itemHeight + 1, _itemWidth - 1, _itemHeight - 1);

					if(charIndex < _characters.Count)
					{
						Brush fg = foreBrush;
						Brush bg = backBrush;

						// Highlighting compares window-relative positions, matching how
						// _selectedRow and _selectedCol are stored.
						if(_hasFocus && _selectedRow == i && _selectedCol == j)
						{
							fg = Brushes.White;
							bg = Brushes.DodgerBlue;
						}

						
						int value = _characters[charIndex];
						// Code point 173 is drawn as code point 45; only the glyph changes, and
						// the list and SelectedCharacterValue still hold 173.
						if (value == 173)
                        {
							value = 45;
						}


						pen.FillRectangle(bg, tmpRect);
						pen.DrawString(Char.ConvertFromUtf32(value), this._displayFont, fg, tmpRect, strFormat);
					}
					else
					{
						pen.FillRectangle(Brushes.DarkGray, tmpRect);
					}
					charIndex ++;
				}
			}
		}

		/// <summary>
		/// Both range bounds are inclusive.
		/// </summary>
		private bool InExcludeRanges(int value)
		{
			foreach (UnicodeUtility.FontRange excludeRange in _excludeFontRanges)
			{
				if (value >= excludeRange.Low && value <= excludeRange.High)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Integer division maps the pixel to a cell, e.g. x = 70 with X = 3 and 32 px cells gives
		/// column 2; the result is an absolute list index, or -1 past the end of the list.
		/// </summary>
		public int GetCharacterIndexAtPoint(int x, int y)
		{
			int col = (x - _characterMapRect.X) / _itemWidth;
			int row = (y - _characterMapRect.Y) / _itemHeight;
			int index = (_startRow * _numCols) + (row * _numCols) + col;
			if(index < _characters.Count)
			{
				return(index);
			}
			return -1;
		}

		/// <summary>
		/// Without this, arrow keys would move focus between controls instead of reaching the
		/// KeyDown handler.
		/// </summary>
		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{

			if (keyData == Keys.Right || keyData == Keys.Left || 
				keyData == Keys.Up || keyData == Keys.Down)
				return true;
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Grid order follows the order of the ranges returned for the font. For a symbol font, a
		/// missing space (0x20) is inserted at the front, which shifts every other index by one.
		/// </summary>
		private void CreateCharacterSet()
		{
			_characters.Clear();
			foreach (UnicodeUtility.FontRange range in _fontRange)
			{
				for (ushort i = range.Low; i <= range.High; i++ )
				{
					if (InExcludeRanges(i))
					{
					    continue;
					}
					_characters.Add(i);
				}
			}

			if (UnicodeUtility.IsSymbolFont(_displayFont) && !_characters.Contains(0x20))
			{
				_characters.Insert(0, 0x20);
			}

		}
		/// <summary>
		/// Does nothing when the value is absent; when present it selects without raising
		/// UserSelect.
		/// </summary>
		public void SetSelectedCharacterValue(int value, bool notifyUser)
		{
			if(_characters.Contains(value))
			{
				SetSelectedCharacterIndex(_characters.IndexOf(value),false);
			}
		}

		private void SetSelectedCharacterIndex(int index)
		{
			SetSelectedCharacterIndex(index, true);
		}

		/// <summary>
		/// Converts an absolute index to window coordinates without repainting. If its row lies in
		/// the last page, the view scrolls to the last page and the row is found within it; e.g.
		/// Maximum 9, LargeChange 8, 10 columns and index 95 give start row 2, row 7, col 5.
		/// Otherwise the row is scrolled to the top, e.g. index 15 gives start row 1, row 0, col 5.
		/// </summary>
		private void SetSelectedCharacterIndex(int index, bool notifyUser)
		{
			int indexRow = index/_numCols;
			int rem = 0;
			
			if(indexRow > vs.Maximum - vs.LargeChange)
            {
				// item is off screen so move scrollbar 

				if(vs.Visible)
				{

					vs.Value = vs.Maximum - vs.LargeChange + 1;
					_startRow = vs.Maximum - vs.LargeChange + 1;
				}
				rem = index - (_startRow * _numCols);
				_selectedRow = rem/_numCols;
				_selectedCol = rem % _numCols;
			}
			else
			{
				// simply set item to current window

				if(vs.Visible)
				{

					vs.Value = indexRow;
			
					_startRow = indexRow;
				}
				rem = index - (_startRow * _numCols);
				_selectedRow = 0;
				_selectedCol = rem % _numCols;
			}

			if(notifyUser && UserSelect != null)
			{
				UserSelect(this, new EventArgs());
			}

		}
			
		/// <summary>
		/// Can exceed the list length; callers check against _characters.Count.
		/// </summary>
		private int GetCharacterIndex(int row, int col)
		{
			return(_startRow + row) * _numCols + col;
		}

		/// <summary>
		/// Edges are inclusive on all four sides.
		/// </summary>
		private bool ClickedInRectangle(int x, int y, Rectangle rec)
		{
			return (x >= rec.X && x <= rec.X+rec.Width && y >= rec.Y && y <= rec.Y+rec.Height);
		}

		/// <summary>
		/// Each branch either moves the selection within the window or, at an edge, scrolls one row
		/// by changing vs.Value and _startRow together, then notifies and repaints. Keys that
		/// cannot move do nothing. Left at column 0 wraps to the end of the row above, and Right at
		/// the last column wraps to the start of the next row.
		/// </summary>
		private void characterMapControl_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Left)
			{
				if(_hasFocus)
				{
					if(_selectedCol > 0)
					{
						_selectedCol--;
						NotifyUserAndRefresh();
						return;
					}
					else if(_selectedCol == 0)
					{
						//if at top and _startrow = 0 do not do anythig

						if(_selectedRow > 0)
						{
							// move column to end and row up
							_selectedCol = _numCols - 1;
							_selectedRow--;
							NotifyUserAndRefresh();
							return;
						}
						else
						{
							if(vs.Visible && vs.Value > 0)
							{
								//we are at top so scroll up
								_selectedCol = _numCols - 1;
								vs.Value = vs.Value - 1;
								_startRow--;
								NotifyUserAndRefresh();
								return;
							}
						}
					}
				}
			}
			else if (e.KeyCode == Keys.Right)
			{
				if(_hasFocus)
				{
					if( (_selectedCol < _numCols-1) && (GetCharacterIndex(_selectedRow, _selectedCol) < _characters.Count-1) )
					{
						_selectedCol++;
						NotifyUserAndRefresh();
						return;
					}
						
					else if(_selectedCol == _numCols - 1) 
					{
												
						if(_selectedRow < (_numRows - 1))
						{
						    _selectedCol = 0;
							_selectedRow++;
							NotifyUserAndRefresh();
							return;
						}
						else
						{
							if(vs.Visible && vs.Value < vs.Maximum)
							{
								_selectedCol = 0;
								vs.Value = vs.Value + 1;
								_startRow++;
								NotifyUserAndRefresh();
								return;
							}
						}
					}
				}
			}
		
			else if(e.KeyCode == Keys.Up)
			{
				if(_hasFocus)
				{
					if(_selectedRow > 0)
					{
						_selectedRow--;
						NotifyUserAndRefresh();
						return;
					}
					else
					{
						if(vs.Visible && vs.Value > 0)
						{
							vs.Value = vs.Value - 1;
							_startRow--;
							NotifyUserAndRefresh();
							return;
						}
					}
				}
			}
			else if( e.KeyCode == Keys.Down)
			{
				// Down moves only when a character exists directly below.
				if(_hasFocus && (GetCharacterIndex(_selectedRow + 1, _selectedCol) <= _characters.Count -1) )
				{

					if(_selectedRow < _numRows - 1)
					{
						_selectedRow++;
					}
					else if(vs.Visible && vs.Value < vs.Maximum)
					{
						vs.Value = vs.Value + 1;
						_startRow++;
					}

					NotifyUserAndRefresh();
						
					return;

				}
			}
			else if(e.KeyCode == Keys.Home)
			{
				if(_hasFocus)
				{
					// Home and End go through SetSelectedCharacterIndex, which also scrolls the
					// target into view.
					SetSelectedCharacterIndex(0);
					return;
				}	
			}
			else if(e.KeyCode == Keys.End)
			{
				if(_hasFocus)
				{
					SetSelectedCharacterIndex(_characters.Count -1);
					return;
				}
			}
			else if(e.KeyCode == Keys.PageUp)
			{
				if(_hasFocus && vs.Visible)
				{
					// Pages up by the visible row count, clamped at row 0, and keeps the
					// window-relative cell, so the selection moves a page; nothing happens when
					// already at the top.
					int newStartRow = _startRow - _numRows;
					if(newStartRow < 0)
					{
						if(_startRow > 0)
						{
							newStartRow = 0;
						}
						else
						{
							return;
						}
					}
					int newIndex = (newStartRow + _selectedRow) * _numCols + _selectedCol;
					if(newIndex < 0)
					{
						return;
					}

					vs.Value = newStartRow;
					_startRow = newStartRow;
					NotifyUserAndRefresh();
					return;
				}
			}
			else if(e.KeyCode == Keys.PageDown)
			{
				if(_hasFocus && vs.Visible)
				{
					// Clamps to Maximum - (_numRows - 1), the last full page; e.g. Maximum 9 and 8
					// rows allow a start row of at most 2. It aborts if the kept cell would fall
					// past the list end.
					int newStartRow = _startRow + _numRows;
					if(newStartRow > (vs.Maximum - (_numRows - 1)) )
					{
						if(_startRow < (vs.Maximum - (_numRows - 1)))
						{
							newStartRow = vs.Maximum - (_numRows - 1);
						}
						else
						{
							return;
						}
					}
					int newIndex = (newStartRow + _selectedRow) * _numCols + _selectedCol;
					if(newIndex >= _characters.Count)
					{
						return;
					}

					vs.Value = newStartRow;
					_startRow = newStartRow;
					NotifyUserAndRefresh();
					return;
				}
			}
			
		}
		/// <summary>
		/// EndScroll is ignored. The control takes focus so arrow keys work after dragging the bar.
		/// The selected row shifts opposite to the scroll so the same character stays selected
		/// while visible; e.g. row 3 with a scroll from 0 to 2 becomes row 1. Rows that leave the
		/// window are clamped to its top or bottom edge.
		/// </summary>
		private void vs_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			if(e.Type == ScrollEventType.EndScroll)
			{
				return;
			}

			if(!this.Focused)
			{
				this.Focus();
			}

			if(_selectedRow >= 0 && _selectedRow < _numRows)
			{
				int dc = e.NewValue - e.OldValue;
				int endCell = _selectedRow - dc;
				if(endCell < 0)
				{
					_selectedRow = 0;
				}
				else if(endCell > _numRows - 1)
				{
					_selectedRow = _numRows - 1;
				}
				else
				{
					_selectedRow = endCell;
				}
				_startRow = e.NewValue;
			}

			if(UserSelect != null)
			{
				UserSelect(this, new EventArgs());
			}

			updateViewTimer.Start();
		}

		/// <summary>
		/// Each 120-unit wheel step scrolls one row, with a positive delta scrolling up, and the
		/// selected row shifts the other way. The move is applied only when the new value stays
		/// within Minimum to Maximum - (_numRows - 1).
		/// </summary>
		private void characterMapControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			if(vs.Visible)
			{
				
				int nextValue = vs.Value - e.Delta / 120;
				if(nextValue >= vs.Minimum && nextValue <= (vs.Maximum - (this._numRows - 1 )))
				{
					vs.Value = nextValue;
					int endCell = _selectedRow + e.Delta / 120;
					if(endCell < 0)
					{
						_selectedRow = 0;
					}
					else if(endCell > _numRows - 1)
					{
						_selectedRow = _numRows - 1;
					}
					else
					{
						_selectedRow = endCell;
					}
					_startRow = nextValue;
			
					this.Refresh();
					if(UserSelect != null)
					{
						UserSelect(this, new EventArgs());
					}
				}
			}

		}

        override protected void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CharacterMapControl));
			this.updateViewTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// updateViewTimer
			// 
			this.updateViewTimer.Tick += new System.EventHandler(this.updateViewTimer_Tick);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Name = "CharacterMapControl";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.characterMapControl_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.characterMapControl_MouseClick);
			this.Resize += new System.EventHandler(this.characterMapControl_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.characterMapControl_KeyDown);
			this.ResumeLayout(false);
		}
		
		#endregion

		/// <summary>
		/// When all rows fit, _startRow resets to 0. The start index is capped so the window does
		/// not pass the last row; e.g. 95 characters, 10 columns and 8 rows cap it at 20.
		/// </summary>
		private void characterMapControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			
			g.FillRectangle(Brushes.White, _characterMapRect);
			g.DrawRectangle(new Pen(SystemColors.InactiveCaption, 1), _characterMapRect);
			if (_characters.Count > 0)
            {
				int maxRow = _characters.Count/_numCols;
				if(_characters.Count % _numCols > 0)
				{
					maxRow++;
				}
				if(maxRow < _numRows)
				{
					_startRow = 0;
				}
				int startIndex = _startRow * _numCols;
				if(startIndex > 0 && startIndex > maxRow * _numCols - _numRows * _numCols)
				{
					startIndex = (maxRow * _numCols) - (_numRows * _numCols);
				}
				this.DrawCharacterMap(g, _characterMapRect, startIndex);
  
			}
		}

		/// <summary>
		/// The absolute index is saved before UpdateView changes the column count, then reselected,
		/// which raises UserSelect.
		/// </summary>
		private void characterMapControl_Resize(object sender, System.EventArgs e)
		{
		    int index = GetCharacterIndex(_selectedRow, _selectedCol);
		    UpdateView();
			SetSelectedCharacterIndex(index);
		}

		private void updateViewTimer_Tick(object sender, System.EventArgs e)
		{
			this.Refresh();
			this.updateViewTimer.Stop();
		}
		
		/// <summary>
		/// Linear search over the current character list.
		/// </summary>
		internal bool ContainsCharacter(int character)
		{
			return(this._characters.Contains(character));
		}
		
		/// <summary>
		/// The click marks the selection as shown and repaints either way, but changes the cell and
		/// raises UserSelect only when the cell holds a character.
		/// </summary>
		private void characterMapControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.ClickedInRectangle(e.X, e.Y, this._characterMapRect))
			{
				_hasFocus = true;
				int col = (e.X - _characterMapRect.X) / _itemWidth;
				int row = (e.Y - _characterMapRect.Y) / _itemHeight;
				if(GetCharacterIndex(row, col) <= _characters.Count -1)
				{
					_selectedCol = col;
					_selectedRow = row;

					if (UserSelect != null)
					{
						this.UserSelect(this, new EventArgs());
					}
				}
				this.Refresh();
			}
		}

		/// <summary>
		/// Raised after keyboard, mouse, wheel and scroll selection changes, and by
		/// SetSelectedCharacterIndex when asked to notify.
		/// </summary>
		public event System.EventHandler UserSelect;

		/// <summary>
		/// Same hit test and selection logic as a single click.
		/// </summary>
		private void characterMapControl_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( (e.X >= _characterMapRect.X && e.X <= _characterMapRect.X + _characterMapRect.Width) &&
				(e.Y >= _characterMapRect.Y && e.Y <= _characterMapRect.Y + _characterMapRect.Height) )
			{

				_hasFocus = true;
				int col = (e.X - _characterMapRect.X) / _itemWidth;
				int row = (e.Y - _characterMapRect.Y) / _itemHeight;
				if(GetCharacterIndex(row, col) <= _characters.Count -1)
				{
					_selectedCol = col;
					_selectedRow = row;

					if (UserSelect != null)
					{
						this.UserSelect(this, new EventArgs());
					}
				}
				this.Refresh();
			}
		}
		
		/// <summary>
		/// Defers the repaint to the timer instead of refreshing at once.
		/// </summary>
		public void RefreshView()
		{
			updateViewTimer.Start();
		}
		
	}
}
