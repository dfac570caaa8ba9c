namespace Seagull.Framework.About
{
    #region using

    using System;
    using System.Windows.Forms;

    using Seagull.Framework.About.Controller;

    using Image = System.Drawing.Image;
    using Color = System.Drawing.Color;
    using Point = System.Drawing.Point;
    using Resources = Seagull.Framework.Resources.About;

    using System.Windows.Forms.VisualStyles;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Class to provide basic information for about boxes
    /// and splash screens.
    /// </summary>
    public class AboutBase
    {
        #region protected members

        /// <summary>
        /// The controller that handles creating the graphics about
        /// box window.
        /// </summary>
        protected FormController _controller;

        /// <summary>
        /// Holds the current ICollector object.
        /// </summary>
        private ICollector _collector;

        /// <summary>
        /// Set only by Close and cleared only by Show, so Close reaches the controller at most once
        /// per Show.
        /// </summary>
        private bool _isClosed = false;
        private string _copyright = String.Empty;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// Create the Controller that will be used
        /// to create the form's or display on which
        /// draws the about box information.
        /// </summary>
        public AboutBase()
        {
            // Every setter below forwards to this controller, so it must exist before any setter
            // runs. Derived constructors rely on it already being set.
            Controller = new FormController();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Set the backcolor for the Glow Panel.
        /// </summary>
        public Color BackColor
        {
            // The setters are write-only and pass the value under a string key. The compiler does
            // not check the key, so a misspelling goes unnoticed.
            set { Controller.SetProperty("BackColor", value); }
        }

        /// <summary>
        /// Gets or sets the collector that gathers the about box data.
        /// </summary>
        public ICollector Collector
        {
            get { return _collector; }
            // If this is still null when CollectData runs, a default AboutCollector with a
            // registry license is created and kept.
            set { _collector = value; }
        }

        /// <summary>
        /// Set the copyright text.
        /// </summary>
        public string Copyright
        {
            set
            {
                _copyright = value;
                // The value is kept in a field as well as being forwarded to the controller.
                Controller.SetProperty("Copyright", value);
            }
        }

        /// <summary>
        /// Sets the culture in which to show the form's resource strings.
        /// </summary>
        public CultureInfo Culture
        {
            set { Controller.SetProperty("Culture", value); }
        }

        /// <summary>
        /// Set or get the edition like standard or professional.
        /// </summary>
        public string Edition
        {
            set { Controller.SetProperty("Edition", value); }
        }

        /// <summary>
        /// If true Fading is done for Glow behaviour.
        /// </summary>
        public bool FadeEnable
        {
            set { Controller.SetProperty("FadeEnable", value); }
        }

        /// <summary>
        /// The increment the fade is increased.
        /// </summary>
        public double FadeInIncrement
        {
            set { Controller.SetProperty("FadeInIncrement", value); }
        }

        /// <summary>
        /// The increment the fade is decreased.
        /// </summary>
        public double FadeOutIncrement
        {
            set { Controller.SetProperty("FadeOutIncrement", value); }
        }

        /// <summary>
        /// The ms of the interval tick.
        /// </summary>
        public int FadeFrametime
        {
            set { Controller.SetProperty("FadeFrametime", value); }
        }

        /// <summary>
        /// Sets the graphic image as a bitmap object.
        /// The user may supply a bitmap image and the supportmethod.
        /// </summary>
        public Image GraphicImage
        {
            set { Controller.SetProperty("GraphicImage", value); }
        }

        /// <summary>
        /// Sets the graphic image as a filename placing the filename into
        /// a property in the controller so that the form can recieve
        /// it asynchronously.
        /// The user may supply a filename to an image in any of the
        /// standard image file formats (gif, jpg, bmp, etc).
        /// </summary>
        public string GraphicImageFilename
        {
            set { Controller.SetProperty("GraphicImageFilename", value); }
        }

        /// <summary>
        /// Sets the graphic image support method which tells how to scale
        /// or templete the image that has been supplied.
        /// </summary>
        public GraphicSupportMethods GraphicImageSupportMethod
        {
            set { Controller.SetProperty("GraphicImageSupportMethod", value); }
        }

        /// <summary>
        /// Set the Logo of the form
        /// </summary>
        public Image LogoImage
        {
            set { Controller.SetProperty("LogoImage", value); }
        }

        /// <summary>
        /// Sets the Logo Image as a filename placing the filename into
        /// a property in the controller so that the form can recieve
        /// it asynchronously.
        /// </summary>
        public string LogoImageFilename
        {
            set { Controller.SetProperty("LogoImageFilename", value); }
        }

        /// <summary>
        /// Sets the logo image screen x,y position.
        /// </summary>
        public Point LogoImageLocation
        {
            set
            {
                // The point is sent as two separate keys, X first and then Y.
                Controller.SetProperty("LogoImageX", value.X);
                Controller.SetProperty("LogoImageY", value.Y);
            }
        }

        /// <summary>
        /// Set or get the SubTitle text.
        /// </summary>
        public string SubTitle
        {
            set { Controller.SetProperty("SubTitle", value); }
        }

        /// <summary>
        /// Set the default color used to draw text
        /// </summary>
        public Color TextForeColor
        {
            set { Controller.SetProperty("TextForeColor", value); }
        }

        /// <summary>
        /// Set the layout method of the text panel.
        /// </summary>
        public TextPanelLayoutMethods TextPanelLayoutMethod
        {
            set { Controller.SetProperty("TextPanelLayoutMethod", value); }
        }

        /// <summary>
        /// Sets the text panel's screen x,y position.
        /// </summary>
        public Point TextPanelLocation
        {
            set
            {
                // As with LogoImageLocation, X and Y are sent as two separate keys.
                Controller.SetProperty("TextPanelX", value.X);
                Controller.SetProperty("TextPanelY", value.Y);
            }
        }

        /// <summary>
        /// Sets the width of the text panel.
        /// </summary>
        public int TextPanelWidth
        {
            set { Controller.SetProperty("TextPanelWidth", value); }
        }

        /// <summary>
        /// Sets the height of the text panel.
        /// </summary>
        public int TextPanelHeight
        {
            set { Controller.SetProperty("TextPanelHeight", value); }
        }


        /// <summary>
        /// Set or get the title panel text with
        /// valid standard and custom substitutions.
        /// </summary>
        public string Title
        {
            set { Controller.SetProperty("Title", value); }
        }

        /// <summary>
        /// Set the font size of the title.
        /// </summary>
        public float TitleFontSize
        {
            set { Controller.SetProperty("TitleFontSize", value); }
        }

        /// <summary>
        /// Set the color used to draw the Title text
        /// </summary>
        public Color TitleForeColor
        {
            set { Controller.SetProperty("TitleForeColor", value); }
        }


        /// <summary>
        /// Set if the window form is to be rendered above all other windows.
        /// </summary>
        public bool TopMost
        {
            set { Controller.SetProperty("TopMost", value); }
        }

        /// <summary>
        /// Set or get the version string
        /// </summary>
        public string Version
        {
            set { Controller.SetProperty("Version", value); }
        }

        /// <summary>
        /// Get
        /// Get the Controller that is handling
        /// form creation and interaction.
        /// Set
        /// Set the Controller instance that is handling
        /// form creation and interaction.
        /// </summary>
        protected FormController Controller
        {
            get { return _controller; }
            // Only the constructor assigns this, but subclasses can still write the protected
            // field directly.
            private set { _controller = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Show the splash screen.
        /// </summary>
        public void Show()
        {
            Controller.SetProperty("Show", true);
            // Clearing the flag lets a later Close reach the controller again.
            _isClosed = false;
        }

        /// <summary>
        /// Set the flag for Visible to False.
        /// </summary>
        public void Hide()
        {
            // Hide leaves _isClosed unchanged, so a later Close still closes the controller.
            Controller.SetProperty("Show", false);
        }

        /// <summary>
        /// Center the splash screen on screen.
        /// </summary>
        public void CenterOnScreen()
        {
            Controller.SetProperty("CenterOnScreen", true);
        }

        /// <summary>
        /// Center the splash screen on the owner parent form.
        /// </summary>
        /// <param name="parentForm">The Owner form.</param>
        public void CenterOnOwner(Form parentForm)
        {
            // parentForm must not be null. Its bounds are read directly.
            Point newpos = new Point();
            // The value sent is the owner's centre point, not a top-left corner. For example, with
            // Left 100 and Width 801 the result is 100 + 400 = 500, because integer division drops
            // the half pixel. Top 50 and Height 600 give a Y of 350.
            newpos.X = parentForm.Left + (parentForm.Width / 2);
            newpos.Y = parentForm.Top + (parentForm.Height / 2);
            Controller.SetProperty("CenterOnOwner", newpos);
        }

        /// <summary>
        /// Center the splash screen on the parent from's
        /// x,y, width, and height.
        /// </summary>
        /// <param name="left">The left side of the parent form bounds.</param>
        /// <param name="top">The top of the parent form bounds.</param>
        /// <param name="width">The width of the parent form bounds.</param>
        /// <param name="height">The height of the parent form bounds.</param>
        public void CenterOnOwner(int left, int top, int width, int height)
        {
            // This uses the same centre calculation as the Form overload, applied to raw bounds.
            Point newpos = new Point();
            newpos.X = left + (width / 2);
            newpos.Y = top + (height / 2);
            Controller.SetProperty("CenterOnOwner", newpos);
        }

        /// <summary>
        /// Close the splash screen.
        /// </summary>
        public virtual void Close()
        {
            // Repeated calls do nothing until Show is called again.
            if (!_isClosed)
            {
                Controller.Close();
                _isClosed = true;
            }
        }

        /// <summary>
        /// Calls the layout method.
        /// </summary>
        public void Layout()
        {
            Controller.SetProperty("Layout", true);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Collects the about data from the settings file next to the
        /// executable and passes it to the controller.
        /// </summary>
        protected void CollectData(string configFilename, bool showShortEditionName)
        {
            // Any exception from collecting or laying out is discarded. Values set before the
            // failing step stay in effect.
            try
            {
                // The default collector is created once. Later calls reuse it and overwrite its
                // path and edition flag.
                if (Collector == null)
                {
                    Collector = new AboutCollector();
                    Collector.License = new Seagull.Framework.License.RegistryLicense();
                }

                // set the config root
                #region ExecutablePath Block

                // Get the path to the executable file that is being executed.
                string filename = Application.ExecutablePath;
                // Get the full filename
                string configfilepath = System.IO.Path.GetFullPath(filename);
                // Append the config file name to the end and this gives the full path name to the config file  
                configfilepath += ("." + configFilename);

                #endregion

                // The settings file is the full executable path plus a dot and the given name. For
                // example, C:\App\Tool.exe with "Splash.config" gives
                // C:\App\Tool.exe.Splash.config.
                Collector.SettingsFilePath = configfilepath;

                Collector.ShowShortEditionName = showShortEditionName;

                // The path and the edition flag must be set before CollectData reads them. Layout
                // runs afterwards so that it uses the collected values.
                Controller.SetProperty(Collector.CollectData());
                Layout();
            }
            catch
            {
            }
        }

        #endregion
    }
}
