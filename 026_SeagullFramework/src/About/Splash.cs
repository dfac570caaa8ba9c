namespace Seagull.Framework.About
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.Globalization;

    using Seagull.Framework.About.Controller;

    using Image = System.Drawing.Image;
    using Resources = Seagull.Framework.Resources.About;

    /// <summary>
    /// This class is central to getting the splash screen functioning.
    /// It initiates a thread that will create the form necessary to
    /// execute the splash.
    /// </summary>
    public class Splash : AboutBase
    {
        #region private members

        /// <summary>
        /// Set only through Instance. Splash objects built with new are not stored here.
        /// </summary>
        private static Splash _instance;

        #endregion

        #region constructor

        /// <summary>
        /// Preferred constructer
        /// </summary>
        public Splash()
        {
            // The base constructor has already created the controller, so Initialize can forward
            // settings to it.
            Initialize(null);
        }

        /// <summary>
        /// Calls the Splash and sets the culture that will be used
        /// to display the string resources from the resource files.
        /// </summary>
        /// <param name="culture">
        /// Specify the culture to use with the splash
        /// </param>
        public Splash(CultureInfo culture)
        {
            Initialize(culture);
        }

        #endregion

        #region public properties
        /// <summary>
        /// Set if the splash screen is to close when the
        /// user clicks on the splash screen.
        /// </summary>
        public bool CloseOnClick
        {
            set { Controller.SetProperty("CloseOnClick", value); }
        }

        /// <summary>
        /// Set if the splash screen is to close when it is deactivated.
        /// </summary>
        public bool CloseOnDeactivate
        {
            set { Controller.SetProperty("CloseOnDeactivate", value); }
        }

        /// <summary>
        /// Set or get the loading message place holder.
        /// </summary>
        public string LoadingProgressText
        {
            set { Controller.SetProperty("LoadingProgressText", value); }
        }

        /// <summary>
        /// Set the color that the separator line will be drawn
        /// </summary>
        public Color SeparatorColor
        {
            set { Controller.SetProperty("SeparatorColor", value); }
        }

        /// <summary>
        /// Set the timer for the splash screen in ms.
        /// </summary>
        public int ShowSplashForXMilliseconds
        {
            set { Controller.SetProperty("ShowSplashForXMilliseconds", value); }
        }

        /// <summary>
        /// Set if the copyright template will be shown below the logo?
        /// </summary>
        public bool ShowCopyright
        {
            set { Controller.SetProperty("ShowCopyright", value); }
        }


        /// <summary>
        /// Set if the separator line will be shown when drawing the
        /// splash screen.
        /// </summary>
        public bool ShowSeparator
        {
            set { Controller.SetProperty("ShowSeparator", value); }
        }

        /// <summary>
        /// Set or get the Splash Title if you are not using the collector.
        /// </summary>
        public string TitleTemplateSplash
        {
            set { Controller.SetProperty("TitleTemplateSplash", value); }
        }

        /// <summary>
        /// Set the transparent color being used to set what color will
        /// be transparent when drawing the splash screen.
        /// </summary>
        public Color TransparentColor
        {
            set { Controller.SetProperty("TransparentColor", value); }
        }

        /// <summary>
        /// Gets the current instance of the splash.
        /// </summary>
        public static Splash Instance
        {
            // The culture comes from whichever thread first reads Instance.
            get { return _instance ?? (_instance = new Splash(Thread.CurrentThread.CurrentUICulture)); }
        }
        #endregion
        #region public methods

        /// <summary>
        /// Collects the information automatically for the splash from 
        /// the interal and/or external settings and displays them for you.
        /// </summary>
        public void CollectData()
        {
            // Reads "<executable path>.Splash.config" and asks for the short edition name.
            CollectData("Splash.config", true);
        }


        /// <summary>
        /// Closes the splash form and sets the main form stay in focus.
        /// </summary>
        /// <param name="mainForm">
        /// The form that is to stay in focus after the splash is closed.
        /// </param>
        public void Close(Form mainForm)
        {
            // This calls the controller directly instead of the base Close, so _isClosed is not
            // set here.
            Controller.Close();

            if (mainForm != null)
            {
                // by setting the top most property to true, it immediately brings
                // the main form in focus, which may end up covered by 
                // other processes that are open.
                Boolean curTop = mainForm.TopMost;
                // Setting TopMost true and then restoring the saved value raises the form while
                // keeping its own setting.
                mainForm.TopMost = true;
                mainForm.TopMost = curTop;

                // set the form focus after closing the splash screen, that way,
                // it stays the focused form for the start of the action
                mainForm.BringToFront();

                // set the main form's window state to minimized and then 
                // back to the set window state.  This makes the main form
                // move to the top and get the focus.
                FormWindowState fws = mainForm.WindowState;
                // Minimizing and then restoring the saved state brings the form to the top with
                // focus.
                mainForm.WindowState = FormWindowState.Minimized;
                mainForm.WindowState = fws;
            }
        }
        #endregion

        #region private methods

        private void Initialize(CultureInfo culture)
        {
            Controller.SetProperty("DisposeOnClose", true);

            TitleForeColor = Color.Black;
            TextForeColor = Color.Black;
            LoadingProgressText = Resources.IdsLoading;
            CloseOnDeactivate = true;
            CloseOnClick = true;
            ShowCopyright = true;
            ShowSeparator = true;
            // Shows for 3000 ms, which is 3 seconds.
            ShowSplashForXMilliseconds = 3000;
            TransparentColor = Color.FromArgb(255, 255, 240);

            FadeEnable = true;
            // Fading stays on except in Remote Desktop sessions. All defaults are set before the
            // form thread starts, so the new form begins with them.
            if (SystemInformation.TerminalServerSession)
            {
                FadeEnable = false;
            }

            // set the start position of the form
            CenterOnScreen();

            // start the form creation thread
            Controller.StartFormInThread(FormIDs.Splash, culture);
        }
        #endregion
    }
}
