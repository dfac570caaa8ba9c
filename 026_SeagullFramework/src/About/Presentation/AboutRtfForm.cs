/*
 * Builds an About dialog whose body is rich text generated from stored property values, and sizes
 * the window around that text and an optional graphic. Callers pass values through OnSetProperty,
 * which mostly just stores them; only the title, back colour and images change the form at once.
 * Each OnLayoutControls pass rebuilds the whole text with FormatRtfText and then positions the
 * text panel, graphic, logo and buttons according to LayoutMethod, so a property takes effect in
 * the text only after the next layout pass. OnPaint draws the graphic itself at scaled size, and
 * the copy button puts both the RTF and a plain-text summary of the same fields on the clipboard.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Framework.About.Library;
using Seagull.Framework.Integration.About;
using Seagull.Framework.Resources;
using Seagull.Framework.Utility;

namespace Seagull.Framework.About.Presentation
{
	using About = Seagull.Framework.Resources.About;

	/// <summary>
	/// This class is the BarTender custom About dialog.
	/// </summary>
	public class AboutRtfForm : AboutBaseForm
	{

		#region Type Definitions

		private enum TableTypes
		{
			Application,
			Activation
		};

		#endregion Type Definitions

		#region Member Variables

		private IContainer components;
		private PictureBox GraphicImage;
		private Button OKButton;
		private RichTextBoxEx RtfControl;
		private Button CopyToClipboardButton;
		/// <summary>
		/// Caption pattern rather than final text: SetFormTitle passes it to String.Format with
		/// _applicationTitle as argument {0}.
		/// </summary>
		private string _dialogTitle = String.Empty;
		private string _licenseAgreementURL = String.Empty;
		private string _licenseAgreementHelpFilePath = String.Empty;
		private ToolTip toolTip;
		private Panel ButtonPanel;
		private Color _textForeColor = Color.Black;
		private Color _applicationTitleColor = Color.Black;
		private float _applicationTitleFontSize = 9.0f;
		/// <summary>
		/// Captures the designer's graphic so that the Default support method can restore it after
		/// it has been replaced or cleared.
		/// </summary>
		private Image _defaultImage;
		/// <summary>
		/// Holds the last non-null image given to SetGraphicImage; the Custom support method
		/// reapplies it.
		/// </summary>
		private Image _customImage;
		private Color _separatorColor = Color.LightGray;
		private Color _licensedRegionForeColor = Color.Black;
		private bool _licensedRegionBold;
		private Button LicenseAgreementButton;
		private TransparentPictureBox LogoImage;
		/// <summary>
		/// Stays true until LogoImageX or LogoImageY sets a coordinate other than -1; only a new
		/// logo image sets it back to true. While true, the RightOfImage layout places the logo
		/// below the license warning text.
		/// </summary>
		private bool _isLogoImageAutoPlaced = true;
		private string _applicationTitle = "BarTender";
		private string _applicationSubTitle = About.IdsDefaultSubTitle;
		private string _edition = String.Empty;
		private string _version = String.Empty;
		private string _buildNumber = String.Empty;
		private string _operatingSystem = String.Empty;
		private string _trialDays = String.Empty;
		private string _activationStatus = String.Empty;
		private string _supportNumber = String.Empty;
		private string _licensedRegion = String.Empty;
		private string _copyright = String.Empty;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Public constructor.
		/// </summary>
		public AboutRtfForm()
		{
			InitializeComponent();

			ControlBox = true;
			FormBorderStyle = FormBorderStyle.FixedDialog;

			RtfControl.AutoSize = true;
			// Must run before any property can replace GraphicImage.Image, or the designer image
			// would be lost to the Default method.
			_defaultImage = GraphicImage.Image;
			// The designer size becomes the text panel size that every layout pass reapplies to
			// RtfControl.
			TextPanelWidth = RtfControl.Width;
			TextPanelHeight = RtfControl.Height;

			// The designer caption is kept as the format pattern for the title.
			_dialogTitle = Text;
			SetFormTitle(_dialogTitle);

			toolTip = new ToolTip();
			toolTip.SetToolTip(CopyToClipboardButton, About.IdsCopyAboutInfoToClipboard);

			// Form always starts with 'None' as the Graphic Image Support Method.
			GraphicImage.Hide();
		}
		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Called when a Property has been set. Override this if you want to contruct
		/// the output a different way.
		/// </summary>
		/// <param name="name">Property name</param>
		/// <param name="value">Requested property value</param>
		protected override void OnSetProperty(string name, object value)
		{
			// Each value is cast straight to the type its name expects. A wrong type throws,
			// except in the image cases, where the try blocks ignore the exception and leave the
			// current image in place. Names not listed here are ignored.
			switch (name)
			{
				case "ActivationStatus":
					_activationStatus = (string)value;
					break;
				case "BackColor":
					BackColor = (Color)value;
					// The text control gets the same colour so the text area blends into the form.
					RtfControl.BackColor = BackColor;
					break;
				case "BuildNumber":
					_buildNumber = (string)value;
					break;
				case "Copyright":
					_copyright = (string)value;
					break;
				case "DialogTitle":
					_dialogTitle = (string)value;
					SetFormTitle(_dialogTitle);
					break;
				case "Edition":
					_edition = (string)value;
					break;
				case "GraphicImage":
					try
					{
						Image image = (Image)value;
						SetGraphicImage(image);
					}
					catch {}
					break;
				case "GraphicImageFilename":
					try
					{
						string filename = (string)value;
						string fileWithPath = GetFilenameWithPath(filename);
						// The file name is resolved with GetFilenameWithPath first; if it is
						// missing or unreadable, the exception is swallowed and the graphic is
						// left unchanged.
						SetGraphicImage(new Bitmap(fileWithPath));
					}
					catch {}
					break;
				case "GraphicImageSupportMethod":
					SetGraphicSupportMethod((GraphicSupportMethods)value);
					break;
				case "HideLicenseAgreement":
					// The value means hide, so visibility is its inverse.
					LicenseAgreementButton.Visible = !(bool)value;
					break;
				case "LogoImage":
					try
					{
						LogoImage.Image = (Image)value;
						LogoImage.Visible = (LogoImage.Image != null);
						_isLogoImageAutoPlaced = true;
					}
					catch {}
					break;
				case "LogoImageFilename":
					try
					{
						string filename = (string)value;
						if (String.IsNullOrEmpty(filename))
						{
							LogoImage.Image = null;
						}
						else
						{
							string fileWithPath = GetFilenameWithPath(filename);
							Bitmap image = new Bitmap(fileWithPath);
							// The pixel at (1,1) is taken as the background colour and made
							// transparent; an image smaller than 2x2 throws here, and that is
							// caught below.
							image.MakeTransparent(image.GetPixel(1, 1));
							LogoImage.Image = image;
							_isLogoImageAutoPlaced = true;

							// On scaled displays the logo box is enlarged by the scale factors and
							// the bitmap stretched to fill it.
							if (IsScaled)
							{
								LogoImage.Width = ScaleX(LogoImage.Width);
								LogoImage.Height = ScaleY(LogoImage.Height);
								LogoImage.SizeMode = PictureBoxSizeMode.StretchImage;
							}
						}
						// An empty file name clears the logo and hides the box, but it does not
						// reset automatic placement.
						LogoImage.Visible = (LogoImage.Image != null);
					}
					catch { }
					break;
				case "LogoImageX":
					LogoImage.Left = (int)value;
					// -1 keeps automatic placement; any other X pins the logo and turns off auto
					// placement for later layouts.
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
				case "LicenseAgreementURL":
					_licenseAgreementURL = (string)value;
					break;
				case "LicenseAgreementHelpFilePath":
					_licenseAgreementHelpFilePath = (string)value;
					break;
				case "LicensedRegion":
					_licensedRegion = (string)value;
					break;
				case "LicensedRegionForeColor":
					_licensedRegionForeColor = (Color)value;
					break;
				case "LicensedRegionBold":
					_licensedRegionBold = (bool)value;
					break;
				case "OperatingSystem":
					_operatingSystem = (string)value;
					break;
				case "SubTitle":
					_applicationSubTitle = (string)value;
					break;
				case "TextForeColor":
					_textForeColor = (Color)value;
					break;
				case "Title":
					_applicationTitle = (string)value;
					// The caption is reformatted because the stored pattern may embed the
					// application title as {0}.
					SetFormTitle(_dialogTitle);
					break;
				case "TitleFontSize":
					_applicationTitleFontSize = (float)value;
					break;
				case "TitleForeColor":
					_applicationTitleColor = (Color)value;
					break;
				case "TrialDays":
					_trialDays = (string)value;
					break;
				case "SeparatorColor":
					_separatorColor = (Color)value;
					break;
				case "SupportNumber":
					_supportNumber = (string)value;
					break;
				case "Version":
					_version = (string)value;
					break;
			}
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Called to update the control layout.
		/// </summary>
		protected override void OnLayoutControls()
		{
			// The text is rebuilt first so the control's content, and the position of the license
			// warning found below, match the current properties.
			FormatRtfText();

			Size imageSize = new Size();
			if (GraphicImage.Image != null)
			{
				// The graphic size is in scaled pixels and stays 0x0 when there is no graphic, so
				// the layouts then reduce to the text panel alone.
				imageSize.Width = ScaleX(GraphicImage.Image.Width);
				imageSize.Height = ScaleY(GraphicImage.Image.Height);
			}

			Size clientSize = new Size();
			const int autoSpacing = 5;

			RtfControl.Width = TextPanelWidth;
			RtfControl.Height = TextPanelHeight;
			
			clientSize.Width = Math.Max(imageSize.Width, RtfControl.Width);
			clientSize.Height = Math.Max(imageSize.Height, RtfControl.Height);

			// Estimates the side border width as half the difference between outer and client
			// width. For example, a Width of 416 and a client width of 400 give 8.
			int titleBarSpace = (Width - ClientSize.Width) / 2;
			// What remains of the non-client height after both borders is the caption bar. For
			// example, a Height of 339, a client height of 300 and borders of 8 give 339-300-16 =
			// 23.
			int horizontalBorders = Height - ClientSize.Height - (2 * titleBarSpace);

			switch (LayoutMethod)
			{
				case TextPanelLayoutMethods.Custom:
					RtfControl.Left = TextPanelLocation.X;
					RtfControl.Top = TextPanelLocation.Y;

					if (GraphicImage.Image != null)
					{
						GraphicImage.Top = 0;
						GraphicImage.Left = 0;
					}

					// The client area is made as large as the bigger of the graphic and the text
					// panel, with the borders and caption added back.
					Width = clientSize.Width + (2 * titleBarSpace);
					Height = clientSize.Height + horizontalBorders + (2 * titleBarSpace);

					ButtonPanel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
					ButtonPanel.Left = RtfControl.Left;
					break;

				case TextPanelLayoutMethods.RightOfImage:
					RtfControl.Left = imageSize.Width + autoSpacing;
					RtfControl.Top = autoSpacing;

					if (GraphicImage.Image != null)
					{
						GraphicImage.Top = 0;
						GraphicImage.Left = 0;
					}

					Height = clientSize.Height + horizontalBorders + (2 * titleBarSpace);

					const int verticalScrollBarWidth = 8;

					// The width adds the text panel, the graphic, both borders, the gap and 8
					// pixels reserved for a vertical scroll bar.
					Width = RtfControl.Width + imageSize.Width + (2 * titleBarSpace) + autoSpacing + verticalScrollBarWidth;

					ButtonPanel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
					ButtonPanel.Left = RtfControl.Left;

					if ((LogoImage.Image != null) && _isLogoImageAutoPlaced)
					{
						string searchFor = About.IdsLicenseWarning;
						// Find selects the match, so the selection is cleared right away; -1 means
						// the warning is absent, and the logo then keeps its current Top.
						int textLocation = RtfControl.Find(searchFor);
						RtfControl.DeselectAll();

						if (textLocation != -1)
						{
							SizeF textSize = GetTextHeight(searchFor, "Microsoft Sans Serif", GetSmallFontSize(), RtfControl.Width);
							Point pixelLocation = RtfControl.GetPositionFromCharIndex(textLocation);
							// Places the logo one and a half text heights below the pixel row
							// where the warning starts.
							LogoImage.Top = pixelLocation.Y + (int)(textSize.Height * 1.5f);
						}

						LogoImage.Left = RtfControl.Left + ((RtfControl.Width - LogoImage.Width) / 2);
						// The form is regrown to fit the logo's bottom edge, the button panel, the
						// caption bar, an 8-pixel margin and the borders, but it never becomes
						// shorter than the graphic.
						int height = LogoImage.Bottom + ButtonPanel.Height + horizontalBorders + ScaleY(8) + (2 * ScaleY(titleBarSpace));
						Height = Math.Max(imageSize.Height, height);
					}
					break;

				case TextPanelLayoutMethods.BottomOfImage:
					const int buttonTopMargin = 8;
					// The graphic, gap, text panel and OK button are stacked vertically, so the
					// height is their sum plus the borders.
					Height = RtfControl.Height + imageSize.Height + autoSpacing + horizontalBorders +
						(2 * titleBarSpace) + OKButton.Height + buttonTopMargin;
					Width = clientSize.Width + (2 * titleBarSpace);
					// Reads ClientSize after Width has been set, so the text is centred in the new
					// client width; Math.Max keeps it from starting off-screen.
					RtfControl.Left = Math.Max(0, (ClientSize.Width / 2) - (RtfControl.Width / 2));
					RtfControl.Top = imageSize.Height + autoSpacing;
					// The width is reduced after centring, so the panel is slightly left of true
					// centre.
					RtfControl.Width -= 8;

					if (GraphicImage.Image != null)
					{
						GraphicImage.Top = 0;
						GraphicImage.Left = Math.Max(0, (ClientSize.Width / 2) - (imageSize.Width / 2));
					}

					// OKButton is CancelButton and AcceptButton
					ButtonPanel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
					ButtonPanel.Left = 8;
					break;
			}

			RtfControl.Invalidate();
		}

		/// <summary>
		/// Called to draw the Form window.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// The picture box is hidden in the constructor and no code here shows it, so this is
			// where the graphic becomes visible, at its ScaleX/ScaleY size and at the position set
			// by the layout.
			if (GraphicImage.Image == null) return;

			Graphics g = e.Graphics;
			int width = ScaleX(GraphicImage.Image.Width);
			int height = ScaleY(GraphicImage.Image.Height);
			g.DrawImage(GraphicImage.Image, GraphicImage.Left, GraphicImage.Top, width, height);
		}

		#endregion Protected Methods

		#region Event Handlers

		/// <summary>
		/// OKButton event handler.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event Arguments</param>
		private void OKButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// LicenseAgreementButton event handler.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event Arguments</param>
		private void LicenseAgreementButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				// The topic opens only when both the help file path and the topic URL are set, and
				// the path is assigned to HelpUtility before ShowTopic uses it.
				if (!String.IsNullOrEmpty(_licenseAgreementHelpFilePath))
				{
					HelpUtility.HelpPath = _licenseAgreementHelpFilePath;

					if (!(String.IsNullOrEmpty(_licenseAgreementURL)))
					{
						HelpUtility.ShowTopic(this, _licenseAgreementURL);
					}
				}
			}
			finally
			{
				// Restored in finally so a failing help call does not leave the wait cursor
				// showing.
				Cursor = Cursors.Arrow;
			}
		}

		/// <summary>
		/// Handles CopyToClipboardButton click event.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event Arguments</param>
		private void CopyToClipboardButton_Click(object sender, EventArgs e)
		{
			DataObject dataObject = new DataObject();

			if (RtfControl.Rtf.Length > 0)
			{
				dataObject.SetData(DataFormats.Rtf, RtfControl.Rtf);
			}

			if (RtfControl.Text.Length > 0)
			{
				string text = String.Empty;

				ClipboardWriteLine(ref text, (String.IsNullOrEmpty(_applicationTitle)) ? "BarTender" : _applicationTitle);
				ClipboardWriteLine(ref text, _applicationSubTitle);
				ClipboardWriteLine(ref text, About.IdsEdition, _edition);
				ClipboardWriteLine(ref text, About.IdsVersion, _version);
				ClipboardWriteLine(ref text, About.IdsBuildNumber, _buildNumber);
				ClipboardWriteLine(ref text, About.IdsTrialDays, _trialDays);
				ClipboardWriteLine(ref text, About.IdsActivationStatus, _activationStatus);
				ClipboardWriteLine(ref text, About.IdsSupportNumber, _supportNumber);
				ClipboardWriteLine(ref text, _licensedRegion);

				dataObject.SetData(DataFormats.Text, true, text);
			}

			// The second argument keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(dataObject, true);
		}

		#endregion Event Handlers

		#region Private Methods

		/// <summary>
		/// Sets the title of the Form.
		/// </summary>
		/// <param name="text">Text to display</param>
		private void SetFormTitle(string text)
		{
			try
			{
				// A pattern that String.Format rejects, such as one with an unmatched brace, is
				// swallowed and leaves the previous caption in place.
				Text = String.Format(text, _applicationTitle);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the Form's GraphicImage based on the specified support Method.
		/// </summary>
		/// <param name="method">Method type</param>
		private void SetGraphicSupportMethod(GraphicSupportMethods method)
		{
			switch (method)
			{
				// Default reuses the image captured in the constructor; Custom reuses the last
				// non-null image given to SetGraphicImage.
				case GraphicSupportMethods.Default:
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

		/// <summary>
		/// Sets the Form's GraphicImage.
		/// </summary>
		/// <param name="image">Image object</param>
		private void SetGraphicImage(Image image)
		{
			if (image != null)
			{
				// Any non-null image, including the default one, also becomes _customImage, so
				// Custom later brings back whichever image was set most recently.
				GraphicImage.Image = image;
				_customImage = image;
			}
			else
			{
				GraphicImage.Image = null;
				GraphicImage.Hide();
			}
		}

		/// <summary>
		/// Writes text to the clipboard.
		/// </summary>
		/// <param name="clipboardText">Buffer object</param>
		/// <param name="text">Text to write</param>
		private void ClipboardWriteLine(ref string clipboardText, string text)
		{
			// Only the empty string is skipped; each other value becomes a line ending in CRLF.
			if (text != String.Empty)
			{
				clipboardText += text + "\r\n";
			}
		}

		/// <summary>
		/// Writes property name/value pair to the clipboard.
		/// </summary>
		/// <param name="clipboardText">Buffer object</param>
		/// <param name="text1">Property text</param>
		/// <param name="text2">Value text</param>
		private void ClipboardWriteLine(ref string clipboardText, string text1, string text2)
		{
			// The label is written only when its value is non-empty; a label "L" with value "V"
			// appends "L V" followed by CRLF.
			if (text2 != String.Empty)
			{
				clipboardText += text1 + " " + text2 + "\r\n";
			}
		}

		/// <summary>
		/// Formats the control contents.
		/// </summary>
		private void FormatRtfText()
		{
			const int autoSpacing = 5;
			bool isAsian = IsAsianLanguage();
			float smallFontSize = GetSmallFontSize();

			// For Asian UI languages the © sign is written as "(c)".
			string copyright = (isAsian) ? _copyright.Replace("©", "(c)") : _copyright;
			RtfWriter writer = new RtfWriter(RtfControl);
			Font boldHeaderFont = new Font("Tahoma", _applicationTitleFontSize, FontStyle.Bold);
			Font regularNormalFont = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Regular);
			Font boldNormalFont = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Bold);
			Font underlineSmallFont = new Font("Microsoft Sans Serif", 6.0F, FontStyle.Underline);
			Font regularSmallFont = new Font("Microsoft Sans Serif", smallFontSize, FontStyle.Regular);
			// An underlined run of 400 spaces in the small font draws a horizontal rule across the
			// panel.
			string separator = new String(' ', 400) + "\r\n\r\n";

			// The content is cleared so each layout pass starts from an empty control instead of
			// appending to the last one.
			RtfControl.Clear();
			writer.Write("{0} \r\n", _applicationTitle, boldHeaderFont, _applicationTitleColor, autoSpacing);
			writer.Write("{0} \r\n", _applicationSubTitle, regularNormalFont, _textForeColor, autoSpacing);
			writer.Write("{0}", separator, underlineSmallFont, _separatorColor, autoSpacing);

			NameValueCollection applicationCol = new NameValueCollection();

			// AddProperty drops empty values, so the table has rows only for fields that are set.
			AddProperty(applicationCol, About.IdsEdition, _edition);
			AddProperty(applicationCol, About.IdsVersion, _version);
			AddProperty(applicationCol, About.IdsBuildNumber, _buildNumber);
			AddProperty(applicationCol, About.IdsOperatingSystem, _operatingSystem);

			writer.WriteTable(applicationCol, regularNormalFont, _textForeColor, autoSpacing, true);

			// The operating system is not checked here, so when it is the only value in the table,
			// no separator follows it.
			if ((_edition != String.Empty) || (_version != String.Empty) || (_buildNumber != String.Empty))
			{
				writer.Write("{0}", separator, underlineSmallFont, _separatorColor, autoSpacing);
			}

			NameValueCollection activationCol = new NameValueCollection();

			AddProperty(activationCol, About.IdsTrialDays, _trialDays);
			AddProperty(activationCol, About.IdsActivationStatus, _activationStatus);
			AddProperty(activationCol, About.IdsSupportNumber, _supportNumber);

			writer.WriteTable(activationCol, regularNormalFont, _textForeColor, autoSpacing, true);
			// The licensed region line, with its blank lines, is written even when the region is
			// empty.
			writer.Write("\r\n{0}\r\n", _licensedRegion, (_licensedRegionBold ? boldNormalFont : regularNormalFont), _licensedRegionForeColor, autoSpacing);

			if ((_trialDays != String.Empty) || (_activationStatus != String.Empty) || (_supportNumber != String.Empty) || (_licensedRegion != String.Empty))
			{
				writer.Write("{0}", separator, underlineSmallFont, _separatorColor, autoSpacing);
			}
			writer.Write("{0}\r\n\r\n", copyright, regularNormalFont, _textForeColor, autoSpacing);
			writer.Write("{0}\r\n", About.IdsOtherCopyrights, regularSmallFont, _textForeColor, autoSpacing);
			writer.Write("{0}", separator, underlineSmallFont, _separatorColor, autoSpacing);
			writer.Write("{0} ", About.IdsLicenseWarning, regularSmallFont, _textForeColor, autoSpacing);

			// Moves the caret to the start so the control shows the top of the text.
			RtfControl.Select(0, 0);
		}

		/// <summary>
		/// Adds specified information to a NameValueCollection.
		/// </summary>
		/// <param name="properties">Object to add to</param>
		/// <param name="name">Property name</param>
		/// <param name="value">Property value</param>
		private void AddProperty(NameValueCollection properties, string name, string value)
		{
			if (!String.IsNullOrEmpty(value))
			{
				properties.Add(name, value);
			}
		}

		/// <summary>
		/// Determines small font size.
		/// </summary>
		/// <returns>Small font size</returns>
		private float GetSmallFontSize()
		{
			// Returns 7 points normally and 8.5 points for Asian languages, which also sets the
			// height used to place the logo.
			bool isAsian = IsAsianLanguage();

			if (!isAsian)
				return 7.0f;

			return 8.5f;
		}

		#endregion Private Methods

		#region Component Designer Generated Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on explicit disposal, not from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		///  Required method for Designer support - 
		///  do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutRtfForm));
			GraphicImage = new PictureBox();
			RtfControl = new RichTextBoxEx();
			OKButton = new Button();
			CopyToClipboardButton = new Button();
			ButtonPanel = new Panel();
			LicenseAgreementButton = new Button();
			LogoImage = new TransparentPictureBox();
			((ISupportInitialize)(GraphicImage)).BeginInit();
			ButtonPanel.SuspendLayout();
			((ISupportInitialize)(LogoImage)).BeginInit();
			SuspendLayout();
			//
			// GraphicImage
			// 
			resources.ApplyResources(GraphicImage, "GraphicImage");
			GraphicImage.Name = "GraphicImage";
			GraphicImage.TabStop = false;
			// 
			// RtfControl
			// 
			RtfControl.BackColor = Color.White;
			RtfControl.BorderStyle = BorderStyle.None;
			RtfControl.Cursor = Cursors.Arrow;
			resources.ApplyResources(RtfControl, "RtfControl");
			RtfControl.ForeColor = Color.Black;
			RtfControl.HideSelection = false;
			RtfControl.Name = "RtfControl";
			RtfControl.ReadOnly = true;
			// 
			// OKButton
			// 
			resources.ApplyResources(OKButton, "OKButton");
			OKButton.DialogResult = DialogResult.Cancel;
			OKButton.Name = "OKButton";
			OKButton.UseVisualStyleBackColor = true;
			OKButton.Click += new EventHandler(OKButton_Click);
			//
			// CopyToClipboardButton
			//
			resources.ApplyResources(CopyToClipboardButton, "CopyToClipboardButton");
			CopyToClipboardButton.BackColor = Color.Transparent;
			CopyToClipboardButton.FlatAppearance.BorderSize = 0;
			CopyToClipboardButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			CopyToClipboardButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			CopyToClipboardButton.Name = "CopyToClipboardButton";
			CopyToClipboardButton.UseVisualStyleBackColor = false;
			CopyToClipboardButton.Click += new EventHandler(CopyToClipboardButton_Click);
			//
			// ButtonPanel
			//
			resources.ApplyResources(ButtonPanel, "ButtonPanel");
			ButtonPanel.BackColor = Color.Transparent;
			ButtonPanel.Controls.Add(LicenseAgreementButton);
			ButtonPanel.Controls.Add(CopyToClipboardButton);
			ButtonPanel.Name = "ButtonPanel";
			//
			// LicenseAgreementButton
			//
			resources.ApplyResources(LicenseAgreementButton, "LicenseAgreementButton");
			LicenseAgreementButton.Name = "LicenseAgreementButton";
			LicenseAgreementButton.UseVisualStyleBackColor = true;
			LicenseAgreementButton.Click += new EventHandler(LicenseAgreementButton_Click);
			// 
			// LogoImage
			// 
			LogoImage.BackColor = Color.Transparent;
			resources.ApplyResources(LogoImage, "LogoImage");
			LogoImage.Name = "LogoImage";
			LogoImage.TabStop = false;
			// 
			// AboutRtfForm
			// 
			AcceptButton = OKButton;
			resources.ApplyResources(this, "$this");
			BackColor = Color.White;
			CancelButton = OKButton;
			Controls.Add(LogoImage);
			Controls.Add(ButtonPanel);
			Controls.Add(OKButton);
			Controls.Add(GraphicImage);
			Controls.Add(RtfControl);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AboutRtfForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			TransparencyKey = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			((ISupportInitialize)(GraphicImage)).EndInit();
			ButtonPanel.ResumeLayout(false);
			ButtonPanel.PerformLayout();
			((ISupportInitialize)(LogoImage)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
