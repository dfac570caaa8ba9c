using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Framework.About.Library;
using Seagull.Framework.Integration.About;

namespace Seagull.Framework.About.Presentation
{
	public class SplashRtfForm : AboutBaseForm
	{
		#region Constructors

		#pragma warning disable 109
        new private System.ComponentModel.IContainer components;
		#pragma warning restore 109
		private PictureBox ProgressImage;
		private Label LoadingLabel;
		private PictureBox GraphicImage;
		private RichTextBoxEx RtfControl;
		private TransparentPictureBox LogoImage;
		private Timer AutoCloseTimer;

		private Image _defaultImage;
		/// <summary>
		/// Last non-null image passed to SetGraphicImage, shown again when the support method is
		/// Custom.
		/// </summary>
		private Image _customImage;
		private bool _closeOnDeactivate;
		private bool _closeOnClick;
		private Color _textForeColor = Color.Black;
		/// <summary>
		/// Milliseconds counted so far by AutoCloseTimer; it grows by the timer interval on each
		/// tick and is reset to 0 after the close request.
		/// </summary>
		private int _showSplashForTimeCount;
		/// <summary>
		/// Display time before auto-close; 0 disables auto-close.
		/// </summary>
		private int _showSplashForXMilliseconds;
		private Color _applicationTitleColor = Color.FromArgb(53, 106, 122);
		private float _applicationTitleFontSize = 9;
		private bool _showSeparator;
		private bool _showCopyright;
		private Color _separatorColor = Color.LightGray;
		private string _applicationTitle = "BarTender";
		/// <summary>
		/// Format string that receives edition, the version resource word and version as {0}, {1}
		/// and {2}. The default uses only {1} and {2}, so with a word W and version 1.0 it yields
		/// "(W 1.0)" and drops the edition.
		/// </summary>
		private string _applicationTitleTemplate = "({1} {2})";
		private string _applicationSubTitle = Resources.About.IdsDefaultSubTitle;
		private string _edition = String.Empty;
		private string _version = String.Empty;
		private string _copyright = String.Empty;
		/// <summary>
		/// True while the BottomOfImage layout should centre the logo under the progress image. An
		/// explicit LogoImageX or LogoImageY other than -1 clears it, and loading a new logo sets
		/// it again.
		/// </summary>
		private bool _isLogoImageAutoPlaced = true;

		public SplashRtfForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Don't draw the standard frame
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.None;

			// Store the default image
			_defaultImage = GraphicImage.Image;

			// Actually turn on the auto sizing.
			RtfControl.AutoSize = true;

			// Once the text has been formatted, record the initial size of the text panel
			// and set it back to this size ie. not auto-sized.
			TextPanelWidth = RtfControl.Width;
			TextPanelHeight = RtfControl.Height;

			// start the processing time timer
			AutoCloseTimer.Interval = 100;
			// Ticks every 100 ms from construction. If ShowSplashForXMilliseconds is still 0 at
			// the first tick, the timer stops for good, so that property must be set before then
			// to take effect.
			AutoCloseTimer.Start();
		}

		#endregion

		#region Private Methods

		#region Designer generated code
    	
		/// <summary>
		/// Disposes the container that owns AutoCloseTimer when managed resources are released,
		/// then lets the base form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashRtfForm));
			this.ProgressImage = new System.Windows.Forms.PictureBox();
			this.LoadingLabel = new System.Windows.Forms.Label();
			this.RtfControl = new Seagull.Framework.About.Library.RichTextBoxEx();
			this.GraphicImage = new System.Windows.Forms.PictureBox();
			this.LogoImage = new Seagull.Framework.About.Library.TransparentPictureBox();
			this.AutoCloseTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ProgressImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GraphicImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LogoImage)).BeginInit();
			this.SuspendLayout();
			// 
			// ProgressImage
			// 
			this.ProgressImage.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.ProgressImage, "ProgressImage");
			this.ProgressImage.Name = "ProgressImage";
			this.ProgressImage.TabStop = false;
			// 
			// LoadingLabel
			// 
			resources.ApplyResources(this.LoadingLabel, "LoadingLabel");
			this.LoadingLabel.BackColor = System.Drawing.Color.Transparent;
			this.LoadingLabel.CausesValidation = false;
			this.LoadingLabel.ForeColor = System.Drawing.Color.Black;
			this.LoadingLabel.Name = "LoadingLabel";
			this.LoadingLabel.UseMnemonic = false;
			// 
			// RtfControl
			// 
			this.RtfControl.BackColor = System.Drawing.Color.White;
			this.RtfControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RtfControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this.RtfControl, "RtfControl");
			this.RtfControl.HideSelection = false;
			this.RtfControl.Name = "RtfControl";
			this.RtfControl.ReadOnly = true;
			this.RtfControl.TabStop = false;
			this.RtfControl.TextChanged += new System.EventHandler(this.RtfControl_TextChanged);
			// 
			// GraphicImage
			// 
			resources.ApplyResources(this.GraphicImage, "GraphicImage");
			this.GraphicImage.Name = "GraphicImage";
			this.GraphicImage.TabStop = false;
			// 
			// LogoImage
			// 
			this.LogoImage.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.LogoImage, "LogoImage");
			this.LogoImage.Name = "LogoImage";
			this.LogoImage.TabStop = false;
			// 
			// AutoCloseTimer
			// 
			this.AutoCloseTimer.Tick += new System.EventHandler(this.AutoCloseTimer_Tick);
			// 
			// SplashRtfForm
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.LogoImage);
			this.Controls.Add(this.RtfControl);
			this.Controls.Add(this.LoadingLabel);
			this.Controls.Add(this.ProgressImage);
			this.Controls.Add(this.GraphicImage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashRtfForm";
			this.Opacity = 0;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.TransparencyKey = System.Drawing.Color.Yellow;
			((System.ComponentModel.ISupportInitialize)(this.ProgressImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GraphicImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LogoImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Each name maps to a cast of value. A value of the wrong type throws from the cast,
		/// except in the image cases wrapped in try/catch. Unknown names are ignored. Most cases
		/// only store a field that takes effect at the next OnLayoutControls.
		/// </summary>
		protected override void OnSetProperty(string name, object value)
		{
			switch (name)
			{
				case "Title":
					_applicationTitle = (string)value;
					break;

				case "TitleTemplateSplash":
					_applicationTitleTemplate = (string)value;
					break;

				case "TitleForeColor":
					_applicationTitleColor = (Color)value;
					break;

				case "TitleFontSize":
					_applicationTitleFontSize = (float)value;
					break;

				case "TextForeColor":
					_textForeColor = (Color)value;
					LoadingLabel.ForeColor = _textForeColor;
					break;

				case "Edition":
					_edition = (string)value;
					break;

				case "Version":
					_version = (string)value;
					break;

				case "SubTitle":
					_applicationSubTitle = (string)value;
					break;

				case "Copyright":
					_copyright = (string)value;
					break;

				case "ShowCopyright":
					_showCopyright = (bool)value;
					break;

				case "BackColor":
					BackColor = (Color)value;
					RtfControl.BackColor = BackColor;
					break;

				case "ShowSplashForXMilliseconds":
					_showSplashForXMilliseconds = (int)value;
					break;

				case "ShowSeparator":
					_showSeparator = (bool)value;
					break;

				case "SeparatorColor":
					_separatorColor = (Color)value;
					break;

				case "LoadingProgressText":
					LoadingLabel.Text = (string)value;
					break;

				case "GraphicImage":
					try
					{
						Image image = (Image)value;
						SetGraphicImage(image);
					}
					catch
					{
						// This prevents exceptions if someone passes a bad image.
					}
					break;

				case "GraphicImageFilename":
					try
					{
						string name2 = (string)value;
						// The name is resolved through GetFilenameWithPath. A missing or
						// unreadable file throws inside Bitmap and is swallowed, which leaves the
						// current graphic in place.
						String fileName = GetFilenameWithPath(name2);
						SetGraphicImage(new Bitmap(fileName));
					}
					catch
					{
						// This prevents exceptions if someone passes a bad image.
					}
					break;

				case "GraphicImageSupportMethod":
					SetGraphicSupportMethod((GraphicSupportMethods)value);
					break;

				case "LogoImage":
					try
					{
						LogoImage.Image = (Image)value;
						// A null image hides the logo instead of leaving an empty box.
						LogoImage.Visible = (LogoImage.Image != null);
						_isLogoImageAutoPlaced = true;
					}
					catch
					{
						// This prevents exceptions if someone passes a bad image.
					}
					break;

				case "LogoImageFilename":
					try
					{
						string fileName = (string)value;
						if (String.IsNullOrEmpty(fileName))
						{
							LogoImage.Image = null;
						}
						else
						{
							String imageFileName = GetFilenameWithPath(fileName);
							Bitmap image = new Bitmap(imageFileName);
							// assume the upper left pixel denotes the transparent color
							image.MakeTransparent(image.GetPixel(1, 1));
							LogoImage.Image = image;
							_isLogoImageAutoPlaced = true;
							// When the form is scaled, the box is enlarged by ScaleX/ScaleY and
							// the image is stretched to fill it.
							if (IsScaled)
							{
								LogoImage.Width = ScaleX(LogoImage.Width);
								LogoImage.Height = ScaleY(LogoImage.Height);
								LogoImage.SizeMode = PictureBoxSizeMode.StretchImage;
							}
						}
						LogoImage.Visible = (LogoImage.Image != null);
					}
					catch
					{
						// This prevents exceptions if someone passes a bad image.
					}
					break;

				case "LogoImageX":
					LogoImage.Left = (int)value;
					// The Left value is applied in every case, but -1 keeps auto-placement on, so
					// BottomOfImage will still reposition the logo.
					if (LogoImage.Left != -1)
					{
						_isLogoImageAutoPlaced = false;
					}
					break;

				case "LogoImageY":
					LogoImage.Top = (int)value;
					if (LogoImage.Top != -1)
					{
						_isLogoImageAutoPlaced = false;
					}
					break;

				case "CloseOnDeactivate":
					_closeOnDeactivate = (bool)value;
					break;

				case "CloseOnClick":
					_closeOnClick = (bool)value;
					break;

				case "TransparentColor":
					TransparencyKey = (Color)value;
					break;
			}
		}


		protected override void OnLayoutControls()
		{
			FormatRtfText();
			if (GraphicImage != null)
			{
				const int extraspace = 4;

				// The height of the progress image plus extra space in pixels
				int maxGraphicHeight = ProgressImage.Height + extraspace;

				// Set the Size and Width of the graphic/bitmap, if it exists, to 0 if it doesn't.
				Size graphicSize = new Size();
				graphicSize.Width = (GraphicImage.Image == null) ? 0 : ScaleX(GraphicImage.Image.Width);
				graphicSize.Height = (GraphicImage.Image == null) ? 0 : ScaleY(GraphicImage.Image.Height);

				Size maxSize = new Size();
				maxSize.Width = Math.Max(graphicSize.Width, RtfControl.Width);
				// The form must fit whichever is taller: the graphic, or the text plus the
				// progress row.
				maxSize.Height = Math.Max(graphicSize.Height, (RtfControl.Height + maxGraphicHeight));

				switch (LayoutMethod)
				{
					case TextPanelLayoutMethods.Custom:
						RtfControl.Left = TextPanelLocation.X;
						RtfControl.Top = TextPanelLocation.Y;
						// HACK: Subtract 15 because removing scrollbars isn't resizing horizontally without it (but does vertically?).
						RtfControl.Width = RtfControl.Width - 15;
						ProgressImage.Left = RtfControl.Left + 7;
						ProgressImage.Top = RtfControl.Bottom;
						LoadingLabel.Left = RtfControl.Left + ProgressImage.Width + 10;
						LoadingLabel.Top = ProgressImage.Top + 2;

						Rectangle graphicRectangle = new Rectangle(0, 0, graphicSize.Width, graphicSize.Height);
						Rectangle textRectangle = new Rectangle(RtfControl.Left, RtfControl.Top, RtfControl.Width,
						                                        RtfControl.Height + maxGraphicHeight);
						// The graphic rectangle sits at the origin, so the union runs from (0,0)
						// to the far corner of the text. For example, a 200x150 graphic and text
						// at (20,160) sized 300x120 after adding the progress row give a 320x280
						// form.
						Rectangle union = Rectangle.Union(graphicRectangle, textRectangle);

						// Size the form to the union of the two
						Width = union.Width;
						Height = union.Height;

						if (GraphicImage.Image != null)
						{
							GraphicImage.Top = 0;
							GraphicImage.Left = 0;
						}
						break;
					// Example at unit scale: a 200x150 graphic, text 300 wide and 100 high, and a
					// progress image 16 high give maxSize.Height = max(150, 120) = 150. The form
					// height is then 152 and the width is 300 + 200 + 6 = 506.
					case TextPanelLayoutMethods.RightOfImage:
						RtfControl.Left = graphicSize.Width + 5;
						RtfControl.Top = 8;
						ProgressImage.Left = RtfControl.Left + 7;
						ProgressImage.Top = RtfControl.Bottom;
						LoadingLabel.Left = RtfControl.Left + ProgressImage.Width + 10;
						LoadingLabel.Top = ProgressImage.Top + 2;
						// ok, this 2 and the +2 in the graphic image calculation make a thin white border on the left and right
						Height = maxSize.Height + 2;
						Width = RtfControl.Width + graphicSize.Width + 5 + 1;
						if (GraphicImage.Image != null)
						{
							// Centres the graphic vertically. With height 152 and a graphic 150
							// high this gives max(1, 76 - 75) = 1.
							GraphicImage.Top = Math.Max(1, Height/2 
								- graphicSize.Height/2);
							GraphicImage.Left = 1;
						}
						break;
					case TextPanelLayoutMethods.BottomOfImage:
						if (GraphicImage.Image != null)
						{
							// The text panel takes the graphic's width minus 2 so it fits beneath
							// the graphic.
							RtfControl.Width = graphicSize.Width - 2;
						}
						// Centres the panel in the current client width, then shifts it 5 pixels
						// right.
						RtfControl.Left = Math.Max(1, ClientSize.Width/2 - RtfControl.Width/2) + 5;
						RtfControl.Top = graphicSize.Height + 8;
						ProgressImage.Left = RtfControl.Left + 7;
						ProgressImage.Top = RtfControl.Bottom + 4;
						LoadingLabel.Left = RtfControl.Left + ProgressImage.Width + 10;
						LoadingLabel.Top = ProgressImage.Top;
						// Only an auto-placed logo is moved. It goes 8 pixels below the progress
						// image, centred on the text panel, and the text panel grows by the logo
						// height plus 8 so the form height computed next includes it.
						if (LogoImage.Image != null && _isLogoImageAutoPlaced)
						{
							if (LogoImage.Width > RtfControl.Width)
							{
								RtfControl.Width = LogoImage.Width - 2;
							}
						    LogoImage.Left = (RtfControl.Left + (RtfControl.Width - LogoImage.Width) / 2);
						    LogoImage.Top = (ProgressImage.Bottom + 8);
							RtfControl.Height = RtfControl.Height + LogoImage.Height + 8;
						}
						// Adds the graphic, the 8-pixel gap above the text, 1 pixel and twice
						// extraspace below. For example, text 100 high and a graphic 150 high give
						// 100 + 150 + 8 + 1 + 8 = 267.
						Height = RtfControl.Height + graphicSize.Height + 8 + 1 + (2 * extraspace);
						// the 2 is so we don't get a thin horizontal line on the right of a graphic, if you remove the 2 we\
						// need to make a change to the OnPaint (draw graphic) code elsewhere in this file.
						Width = maxSize.Width + 2;
						// HACK: Subtract 15 because removing scrollbars isn't resizing horizontally without it (but does vertically?).
						RtfControl.Width = RtfControl.Width - 15;
						if (GraphicImage.Image != null)
						{
							GraphicImage.Top = 1;
							GraphicImage.Left = Math.Max(1, Width / 2 - graphicSize.Width / 2);
						}
						break;
				}
		 	}
	   }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (GraphicImage.Image != null)
			{
				Graphics g = e.Graphics;
				// The graphic is drawn at the scaled size of its image rather than the PictureBox
				// size, which matches the graphicSize used by OnLayoutControls.
				int scaledWidth = ScaleX(GraphicImage.Image.Width);
				int scaledHeight = ScaleY(GraphicImage.Image.Height);
				g.DrawImage(GraphicImage.Image, GraphicImage.Left, GraphicImage.Top, scaledWidth, scaledHeight);
			}

			// Draw a black border - it comes out looking gray but it still visibly draws a border
			Graphics graphics1 = e.Graphics;
			Rectangle rectangle1 = new Rectangle(0, 0, this.Width, this.Height);
			ControlPaint.DrawBorder(graphics1, rectangle1, Color.Black, ButtonBorderStyle.Solid);
		}

		protected override void WndProc(ref Message msg)
		{
			base.WndProc(ref msg);

			// Checked after base handling. Any of these three messages requests a close, but only
			// when CloseOnClick was set.
			if (msg.Msg == 0x0201 || msg.Msg == 0x207 || msg.Msg == 0x204)
			{
				if (_closeOnClick)
				{
					SetProperty("Close", true);
				}
			}
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (_closeOnDeactivate)
			{
				SetProperty("Close", true);
			}
		}

		void RtfControl_TextChanged(object sender, EventArgs e)
		{
			Font appTitleFont = new Font("Tahoma", _applicationTitleFontSize, FontStyle.Bold);
			Font appTitleExtraFont = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Regular);
			Font separatorFont = new Font("Microsoft Sans Serif", 6, FontStyle.Underline);
			// An empty title contributes no height.
			int appTitleHeight = (!(_applicationTitle == string.Empty)) ? TextRenderer.MeasureText("W", appTitleFont).Height : 0;
			int appTitleExtraHeight = TextRenderer.MeasureText("W", appTitleExtraFont).Height;
			int separatorHeight = TextRenderer.MeasureText(" ", separatorFont).Height;
			if (!_showSeparator)
			{
				separatorHeight = 0;
			}

			// set height of rich text control to show everything
			RichTextBox rtb = sender as RichTextBox;
			if (rtb != null)
			{
				int len = rtb.Text.Length;
				// The zero-based index of the last line, minus 1, is the count of lines sized in
				// appTitleExtraFont. For example, text ending on line index 4 gives 3.
				int lines = rtb.GetLineFromCharIndex(len) - 1;
				if (string.IsNullOrEmpty(_applicationTitle))
				{
					++lines;	// ignores _applicationTitle and separator which we don't include
				}

				// because of padding on different lines of rich edit
				int offset = 0;
				if (lines >= 5)
				{
					offset = 5;
				}

				// Example: 3 lines, a measured body height of 14, a title height of 15 and no
				// separator give 14*3 + 15 + 0 - 0 = 57. With 5 or more lines, 5 pixels are taken
				// off.
				rtb.Height = (appTitleExtraHeight * lines) + appTitleHeight + separatorHeight - offset;
			}
		}

		private void AutoCloseTimer_Tick(object sender, EventArgs e)
		{
			if (_showSplashForXMilliseconds != 0)
			{
				// With 250 ms configured, the count reads 0, 100, 200 and 300 at successive ticks.
				// The close is therefore requested on the fourth tick, about 400 ms after start.
				if (_showSplashForTimeCount >= _showSplashForXMilliseconds)
				{
					AutoCloseTimer.Stop();
					SetProperty("Close", true);
					_showSplashForTimeCount = 0;
				}
				else
				{
					_showSplashForTimeCount = _showSplashForTimeCount + AutoCloseTimer.Interval;
				}
			}
			else
			{
				// A zero duration stops the timer without closing the form.
				AutoCloseTimer.Stop();
			}
		}

		private void FormatRtfText()
		{
			RtfWriter rtf = new RtfWriter(RtfControl);

			// convert for Asian languages
			string message = IsAsianLanguage() ? _copyright.Replace("©", "(c)") : _copyright;

			Font appTitleFont = new Font("Tahoma", _applicationTitleFontSize, FontStyle.Bold);
			Font appTitleExtraFont = new Font("Tahoma", _applicationTitleFontSize, FontStyle.Regular);
			Font appExtraFont = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Regular);
			Font separatorFont = new Font("Microsoft Sans Serif", 6, FontStyle.Underline);

			// Generate 400 spaces (~13.33 inches), which the underline will end as to prevent word wrap issues
			// This will result in a 480px line at 96DPI, avoids multi-monitor logic to determine screens
			string Spacer = new string(' ', 400);

			// initialize
			RtfControl.Clear();

			// write program name and version
			rtf.Write("{0}", _applicationTitle, appTitleFont, _applicationTitleColor, 5);
			// The suffix is written only when both edition and version are set, and it is
			// formatted through _applicationTitleTemplate.
			if (!String.IsNullOrEmpty(_edition) && !String.IsNullOrEmpty(_version))
			{
				string applicationTitleSuffix = String.Format(_applicationTitleTemplate, _edition, Resources.About.IdsVersionSmall, _version);
				rtf.Write(" {0}", applicationTitleSuffix, appTitleExtraFont, _applicationTitleColor, 5);
			}
			// Ends the title line in the body font.
			rtf.Write("\r\n", " ", appExtraFont, _textForeColor, 5);

			// write SubTitle
			rtf.Write("{0}\r\n\r\n", _applicationSubTitle, appExtraFont, _textForeColor, 5);
            
			// write copyright
			if (_showCopyright)
			{
				rtf.Write("{0}\r\n", message, appExtraFont, _textForeColor, 5);
			}

			// draw a horizontal line
			if (_showSeparator)
			{
				// The underlined run of spaces serves as the separator line. Its length comes from
				// the spacer, not from the panel width.
				rtf.Write("{0}", Spacer, separatorFont, _separatorColor, 5);
			}

			// go back to the beginning
			RtfControl.Select(0, 0);
		}

		void AddProperty(System.Collections.Specialized.NameValueCollection properties, string name, string value)
		{
			// Null or empty values are skipped, so the collection only receives entries that have
			// text.
			if (!String.IsNullOrEmpty(value))
			{
				properties.Add(name, value);
			}
		}

		private void SetGraphicSupportMethod(GraphicSupportMethods method)
		{
			switch (method)
			{
				case GraphicSupportMethods.Default:
					// SetGraphicImage records any non-null image as the custom one, so choosing
					// Default also makes the default image the one Custom later restores.
					SetGraphicImage(_defaultImage);
					break;

				case GraphicSupportMethods.Custom:
					SetGraphicImage(_customImage);
					break;

				case GraphicSupportMethods.None:
					SetGraphicImage(null);
					break;
			}
		}

		private void SetGraphicImage(Image image)
		{
			// A non-null image is both shown and remembered as _customImage. Null only clears the
			// display and keeps the remembered custom image.
			if (image != null)
			{
				GraphicImage.Image = image;
				_customImage = image;
			}
			else
			{
				GraphicImage.Image = null;
			}
		}



		#endregion
	}
}
