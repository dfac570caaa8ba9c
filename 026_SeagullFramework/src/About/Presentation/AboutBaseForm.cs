using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Seagull.Framework.About.Presentation
{
	/// <summary>
	/// Base for About and splash forms; other threads set its options by name through SetProperty,
	/// which runs the change on the UI thread.
	/// </summary>
	public class AboutBaseForm : Form, IControllerForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer _timer;

		private bool _disposeOnClose;
		private bool _fade;
		private bool _isVisible;
		
		#region uninitialised private members
		//FadeIn or FadeOut.
		private FadeMode _fadeMode;
		// Image display method.  Default (from a file), none or use a custom panel to display.
		private GraphicSupportMethods _graphicSupportMethod;
		// Text Panel layout method.  At the bottom of an image, at the right of an image or location supplied by the caller.
		private TextPanelLayoutMethods _textPanelLayoutMethod;
		// Text Panel height and width
		private int _textPanelWidth;
		private int _textPanelHeight;
		#endregion

		private double _fadeInIncrement = 0.1;
		private double _fadeOutIncrement = 0.1;
		private int _fadeFrametimeMilliseconds = 20;
		private Point _textPanelLocation = new Point();
		// Form placement, for 'CenterParent' setting.
		private Point _parentCenter = Point.Empty;
		
		// Determine whether the form has been scaled
		private double _dpiScaleFactorX = 1.0;
		private double _dpiScaleFactorY = 1.0;
		private float _dpiX = 96.0f;
		private float _dpiY = 96.0f;
		
		// Cache the scaling, because it may not always be available.
		private bool _isScaleFactorCached = false;
		
		private const double MinFadeIncrement = 0.01;
		
		/// <summary/>
		public AboutBaseForm() 
		{
			this.InitializeComponent();
			Application.EnableVisualStyles();
		}

		#region Protected properties

		/// <summary>
		/// Indicates which graphic support method to use: 
		/// display file resource, no display, or 
		/// display custom implementation.
		/// </summary>
		protected GraphicSupportMethods GraphicSupportMethod
		{
			get {return _graphicSupportMethod;}
		}
		
		/// <summary>
		/// Indicates where the textPanel should be placed on the form.  At the 
		/// bottom of an image, at the right of an image, or a custom location.
		/// </summary>
		protected TextPanelLayoutMethods LayoutMethod
		{
			get {return _textPanelLayoutMethod;}
		}
		
		/// <summary>
		/// A custom text panel location, specified using a property from the 
		/// caller.
		/// </summary>
		protected Point TextPanelLocation
		{
			get {return _textPanelLocation;}
		}
		
		/// <summary>
		/// Width of the text panel.
		/// </summary>
		protected int TextPanelWidth
		{
			get {return _textPanelWidth;}
			set	{_textPanelWidth = value;}
		}
		
		/// <summary>
		/// Height of the text panel.
		/// </summary>
		protected int TextPanelHeight
		{
			get {return _textPanelHeight;}
			set	{_textPanelHeight = value;}
		}
		
		/// <summary>
		/// Return whether the screen has been scale, which means that the system was using large fonts.
		/// </summary>
		protected bool IsScaled
		{
			get
			{
				CacheScaleFactor();
				return (_dpiScaleFactorX != 1.0 || _dpiScaleFactorY != 1.0);
			}
		}
		
		/// <summary>
		/// Return whether the vertical screen scale is at most 125 percent.
		/// </summary>
		protected bool IsScaledSmall
		{
			get
			{
				CacheScaleFactor();
				return  _dpiScaleFactorY <= 1.25;
			}
		}
		
		protected float DpiX
		{
			get
			{
				CacheScaleFactor();
				return _dpiX;
			}
		}
		
		protected float DpiY
		{
			get
			{
				CacheScaleFactor();
				return _dpiY;
			}
		}
		
		#endregion
		
		#region IControllerForm Implementation
		
		private delegate void DelegateSetPropertyCollection(PropertyCollection propertyCollection);
		private delegate void DelegateSetProperty(string name, object value);

		/// <summary>
		/// Accept a collection of properties for setting values on the Form.
		/// </summary>
		/// <param name="propertyCollection"></param>
		public void SetProperty(PropertyCollection propertyCollection)
		{
			if (!base.IsDisposed)
			{
				if (this.InvokeRequired)
				{
					// Unlike the single-pair overload, a collection that arrives before the window
					// handle exists is dropped without being applied.
					if (IsHandleCreated)
					{
						// Avoid race conditions by confirming that the window handle was created before continuing processing.
						DelegateSetPropertyCollection method = new DelegateSetPropertyCollection(SetPropertySafe);
						Invoke(method, new object[] {propertyCollection});
					}
				}
				else 
				{
					SetPropertySafe(propertyCollection);
				}
			}
		}
		
		/// <summary>
		/// Accept a single name-value pair for setting values on the Form.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public void SetProperty(string name, object value)
		{
			if (!base.IsDisposed)
			{
				if (this.InvokeRequired)
				{
					DelegateSetProperty method = new DelegateSetProperty(SetPropertySafe);
					Invoke(method, new object[] {name, value});
				}
				else 
				{
					SetPropertySafe(name, value);
				}
			}
		}
				
		/// <summary>
		/// Return instance of self.  Cast it back to the Form to be able to access 
        /// its methods.
		/// </summary>
		public Form Form
		{
			get
			{
				return this;
			}
		}
		// -----------------------  End Controller part  -------------------------

		#endregion
		
		#region Virtual support methods
		
		/// <summary>
		/// Unpack a PropertyCollection into name/value pairs, which get passed 
        /// to SetProperty() as usual.
		/// </summary>
		/// <param name="propertyCollection"></param>
		protected virtual void SetPropertySafe(PropertyCollection propertyCollection)
		{
			string propertyName;
			object propertyValue;

			// PropertyCollection is a Hashtable, so the order of pairs is not defined;
			// "FadeEnable" may be applied after "Show" in the same collection.
			foreach (object key in propertyCollection.Keys)
			{
				propertyName = key.ToString();

				propertyValue = propertyCollection[propertyName];
				SetPropertySafe(propertyName, propertyValue);
			}
		}
		
		/// <summary>
		/// Set up the form for the caller's request.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		protected virtual void SetPropertySafe(string name, object value)
		{
			// Every failure, including a value of the wrong boxed type, is caught below and only
			// written to debug output, so the setting stays unchanged.
			try
			{
				switch (name)
				{
					case "CenterOnScreen":
						bool centerOnScreen = (bool)value;
						// False leaves StartPosition as it was rather than resetting it.
						if (centerOnScreen == true)
						{
							StartPosition = FormStartPosition.CenterScreen;
						}
						break;
					case "CenterOnOwner":
						// The point is the owner's centre in screen coordinates; PlaceForm uses it
						// when the form is shown.
						_parentCenter = (Point)value;
						StartPosition = FormStartPosition.CenterParent;
						break;
					case "Close":
						CloseForm();
						break;
					case "Culture":
						CultureInfo cultureInfo = value as CultureInfo;
						if (cultureInfo != null)
						{
							// This runs on the UI thread, so it changes that thread's UI culture,
							// which IsAsianLanguage and later resource lookups read.
							Thread.CurrentThread.CurrentUICulture = cultureInfo;
						}
						break;
					case "DisposeOnClose":
						_disposeOnClose = (bool)value;
						break;
					case "Dispose":
						base.Dispose();
						break;
					case "FadeEnable":
						_fade = (bool)value;
						// Opacity drops to 0 even when the value is false; ShowForm without fading
						// sets it back to 1.0.
						this.Opacity = 0;
						break;
					case "FadeInIncrement":
						// The floor keeps the fade moving. At 0.1 per tick and 20 ms, a fade-in
						// takes about 10 ticks, or 200 ms.
						_fadeInIncrement = Math.Max((double)value, MinFadeIncrement);
						break;
					case "FadeOutIncrement":
						_fadeOutIncrement = Math.Max((double)value, MinFadeIncrement);
						break;
					case "FadeFrametime":
						// Timer.Interval must be positive, so 1 ms is the minimum.
						_fadeFrametimeMilliseconds = Math.Max((int)value, 1);
						break;
					case "Layout":
						LayoutFormControls();
						break;
					case "Show":
						bool bShow = (bool)value; 
						// Layout first so the derived form has its final size before PlaceForm
						// centres it by Width and Height.
						LayoutFormControls();
						ShowForm(bShow); 
						break;
					case "TextPanelLayoutMethod":
						_textPanelLayoutMethod = (TextPanelLayoutMethods)value;
						break;
					case "TextPanelX":
						// _textPanelLocation is a field, so changing X on the Point struct updates
						// the stored value.
						_textPanelLocation.X = (int)value;
						break;
					case "TextPanelY":
						_textPanelLocation.Y = (int)value;
						break;
					case "TextPanelWidth":
						_textPanelWidth = (int)value;
						break;
					case "TextPanelHeight":
						_textPanelHeight = (int)value;
						break;
					case "TopMost":
						TopMost = (bool)value;
						break;
					default:
						OnSetProperty(name, value);
						break;
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Set Property Exception. Property: " + name + ", Reason: " + ex.Message);
			}
		}

		/// <summary>
		/// Gets called for properties that aren't processed in the base class.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="value"></param>
		protected virtual void OnSetProperty(string propertyName, object value)
		{
		}

		/// <summary>
		/// The base class called us to give the derived controls a chance to adjust 
        /// their layout to account for user settings already received, as well as for
        /// a change in display configuration (eg current display could have been 
        /// re-sized).
		/// </summary>
		protected virtual void OnLayoutControls()
		{
		}
		
		/// <summary>
		/// Override window clean-up when form closes.  We need to check for self-destruct and also make 
        /// sure the timer is gone.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed (e);

			// This follows base.OnFormClosed so FormClosed handlers still see an undisposed form.
			if (_disposeOnClose == true)
			{
				base.Dispose();
			}
		}
		
		#endregion
		
		#region Private Methods		
		/// <summary>
		/// Completely lay-out the form according to user wishes.  Lot's of calls outside of simple
        /// placement of controls, because layout depends on image size and available space.  Don't 
        /// want to call a refresh - window already running otherwise.
		/// </summary>
		protected void LayoutFormControls()
		{
			if (!IsDisposed)
			{
				OnLayoutControls();
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Adjust the window opacity according to how far through the fade-in we are.  
        /// Happens on an interval controlled by the timer.
		/// </summary>
		/// <param name="sender">Interval timer.</param>
		/// <param name="e">Event arguments.</param>
		private void Timer_Tick(object sender, EventArgs e)
		{
			switch(_fadeMode)
			{
				case FadeMode.FadeIn:
					// Form.Opacity is clamped to 1.0, so an overshooting step still ends the fade
					// on the next tick.
					if (Opacity < 1.0)
					{
						Opacity += _fadeInIncrement;
					}
					else
					{
						_timer.Stop();
					}
					break;
				case FadeMode.FadeOut:
					if (Opacity > 0.0)
					{
						Opacity -= _fadeOutIncrement;
					}
					else
					{
						// Fade-out ends here: hide, stop ticking, then Close, which may dispose
						// the form when DisposeOnClose is set.
						this.Hide();
						_timer.Stop();
						Close();
					}
					break;
			}
		}
		
		/// <summary>
		/// Find a file located in the same directory as the currently-running executable.  We use
        /// this to locate a .jpg resource and for now, it must reside in the same directory as the
        /// main executable because the main .exe is the process that is always executed.  
		/// </summary>
		/// <param name="filename">Search filter.</param>
		/// <returns></returns>
		protected string GetFilenameWithPath(string filename)
		{
			try
			{
				// A name with a folder part is returned as given. A bare name like "splash.jpg" is
				// resolved against the entry executable's folder.
				string imageFilePath = Path.GetDirectoryName(filename);
				
				if (string.IsNullOrEmpty(imageFilePath))
				{
					Assembly entry = Assembly.GetEntryAssembly();
					string location = Path.GetDirectoryName(entry.Location);

					return Path.Combine(location, filename);
				}
				else
				{
					return filename;
				}
			}
			catch
			{
				// A bad path or a missing entry assembly lands here, and the input is returned
				// unchanged.
				return filename;
			}
			
		}
		
		/// <summary>
		/// Encapsulate the method to close the form.
		/// </summary>
		protected void CloseForm()
		{
			ShowForm(false);
			// With fading on, Close happens in Timer_Tick once opacity reaches 0.
			if (_fade == false)
			{
				Close();
			}
		}

		/// <summary>
		/// Return whether this form has an Asian culture.  Fonts may need different rendering when 
        /// viewing Asian languages because the characters can get larger and therefore
        /// run-on to the default control size.
		/// </summary>
		/// <returns>True if an Asian culture.</returns>
		protected bool IsAsianLanguage()
		{
			// Two-letter codes cover every region, so zh-TW and zh-CN both match.
			switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "zh":		//Chinese
				case "ja":		//Japanese
				case "ko":		//Korean
				case "th":		//Thai
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Scale an X value according to current system DPI.
		/// </summary>
		/// <param name="x">x-coordinate to be scaled.</param>
		protected int ScaleX(int x)
		{
			CacheScaleFactor();
			// The result is truncated: 10 at 120 DPI is 12.5, which becomes 12.
			return (int)(x * _dpiScaleFactorX);
		}
		
		/// <summary>
		/// Scale an Y value according to current system DPI.
		/// </summary>
		/// <param name="y">y-coordinate to be scaled.</param>
		protected int ScaleY(int y)
		{
			CacheScaleFactor();
			return (int)(y * _dpiScaleFactorY);
		}
		
		/// <summary>
		/// Find out how big a measured string should be given a size and emSize in an on-screen format.
		/// </summary>
		/// <param name="measureString">The string to measure.</param>
		/// <param name="fontFamilyName">The typeface name for the string.</param>
		/// <param name="emSize">The font size in pixels (not scaled).</param>
		/// <param name="maxWidth">The maximum width in pixels (not scaled).</param>
		/// <returns>A SizeF object with dimensions required to render this string.</returns>
		protected SizeF GetTextHeight(string measureString, string fontFamilyName, float emSize, int maxWidth)
		{
			using (Graphics g = this.CreateGraphics())
			{
				Font font = new Font(fontFamilyName, emSize);
				return g.MeasureString(measureString, font , maxWidth);
			}
		}
		
		/// <summary>
		/// Calculate what scale factor to apply to positions and sizes.
		/// </summary>
		private void CacheScaleFactor()
		{
			// Measured once; a later DPI change is not picked up. CreateGraphics needs the window
			// handle, so the first call creates it if needed.
			if (_isScaleFactorCached == false)
			{
				using (Graphics g = this.CreateGraphics())
				{
					_dpiX = g.DpiX;
					_dpiY = g.DpiY;
					// Example: 120 DPI gives 1.25, so IsScaledSmall is still true; 144 DPI gives
					// 1.5.
					_dpiScaleFactorX = g.DpiX / 96.0;
					_dpiScaleFactorY = g.DpiY / 96.0;
					_isScaleFactorCached = true;
				}
			}
		}
		
		/// <summary>
		/// Either show the Form, or start the fade-out timer so it gets closed.
		/// </summary>
		/// <param name="bShow">True to show form and false to close it.</param>
		private void ShowForm(bool bShow)
		{
			if (bShow)
			{
				// Position and paint before Show so the window does not first appear at its old
				// place.
				PlaceForm(StartPosition);
				Refresh();
				base.Show();
			}

			// When hiding with fading, the form stays visible until the fade-out finishes, though
			// _isVisible is already false.
			if (_fade)
			{
				// Set the timer interval.
				_timer.Interval = _fadeFrametimeMilliseconds;

				// Set fade mode, then start timer rolling.
				_fadeMode = (bShow ? FadeMode.FadeIn : FadeMode.FadeOut);
				_timer.Start();
			}
			else
			{
				// Don't fade, just make it and ensure it's opaque and closed.
				Opacity = 1.0;
				if (bShow == false)
				{
					this.Hide();
				}
			}
			_isVisible = bShow;
		}

		/// <summary>
		/// Center this form on the parent window or on the primary screen of the computer.
		/// </summary>
		/// <param name="startPosition">Location where this form should be.</param>
		private void PlaceForm(FormStartPosition startPosition)
		{
			switch (startPosition)
			{
				case FormStartPosition.CenterScreen:
					// Example: a working area 1920 wide and a form 400 wide give Left 760.
					this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
					this.Top  = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
					break;
				case FormStartPosition.CenterParent:
					// Example: centre (800, 600) and a 400 x 300 form give Left 600, Top 450.
					this.Left = _parentCenter.X - (this.Width / 2);
					this.Top  = _parentCenter.Y - (this.Height / 2);
					break;
			}
		}
		#endregion

		#region Enumerations
		/// <summary>
		/// Display styles.  The two elements apply to different methods of dealing with layout.
		/// </summary>
		private enum FormStyles
		{
			/// <summary>
			/// Normal Form:  Border, icon label in title bar, etc.
			/// </summary>
			StyleForm,
			
			/// <summary>
			/// Plain window, no border and not movable.
			/// </summary>
			StyleSplash
		}
		
		/// <summary>
		/// Which way Timer_Tick moves Opacity; ShowForm sets it before starting the timer.
		/// </summary>
		private enum FadeMode 
		{
			/// <summary>
			/// FadeIn always happens first when the window is re-displayed.
			/// </summary>
			FadeIn,
			/// <summary>
			/// FadeOut when the window goes away.
			/// </summary>
			FadeOut
		};
		
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns _timer, so disposing it stops any fade still running.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBaseForm));
			this._timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			this._timer.Tick += new System.EventHandler(this.Timer_Tick);
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AboutBaseForm";
			this.ResumeLayout(false);
		}
	}

}
