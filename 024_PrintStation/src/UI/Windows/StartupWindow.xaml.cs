using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Library.Graphics;
using PrintStation.Support;
using System.IO;

namespace PrintStation.UI.Windows
{
    /// <summary>
    /// Interaction logic for StartupWindow.xaml
    /// </summary>
    public partial class StartupWindow : UserControl  
    {
        #region Public Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="owner">
        /// Owner grid control.
        /// </param>
        public StartupWindow(Grid owner)
        {
            //
            // Required to initialize variables
            //
            InitializeComponent();

            //
            // Save the owner for when we want to show the window.
            //
            _owner = owner;
        }


        #endregion

        #region Public Properties
     
        /// <summary>
        /// Gets or sets the site location
        /// </summary>
        public string SiteLocation
        {
            // The path is held only by the embedded panel, so this property adds no state of its
            // own and reads back whatever the panel currently shows.
            set { _startupPanel.SiteLocation = value; }
            get { return _startupPanel.SiteLocation; }
        }

        #endregion

        #region Private Events Handlers

        ///////////////////////////////////////////////////////////////////
        //
        // The "OK" button was clicked.
        //
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            //
            // Validate the Site Location.
            //
            if (!Directory.Exists(this.SiteLocation))
            {
                // A missing folder keeps the window open: no event is raised and focus returns to
                // the location field so the user can correct it. An empty or null path also fails
                // Directory.Exists and lands here.
                string msg = Localize.GetString("Message_InvalidFolder");
                string msg1 = String.Format(msg, this.SiteLocation);
                string caption = Localize.GetString("Control_MainWindowTitle");
                MessageBox.Show(msg1, caption);
                _startupPanel.SetLocationFocus();
                return;
            }

            //
            // Hide the startup window.
            //
            Hide();

            //
            // Raise an event to indicate the OK button was clicked.
            //
            RaiseEvent(new RoutedEventArgs(OKButtonClickEvent));
        }


        ///////////////////////////////////////////////////////////////////
        //
        // The "EXIT" button was clicked.
        //
        private void ButtonExit_Click(object sender, RoutedEventArgs e)
        {
            //
            // Hide the startup window.
            //
            Hide();

            //
            // Raise an event to indicate the EXIT button was clicked.
            //
            RaiseEvent(new RoutedEventArgs(ExitButtonClickEvent));
        }


        ///////////////////////////////////////////////////////////////////
        //
        // Perform any operations after the Window is loaded.
        //
        private void StartupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Opacity and visibility are reset before the fade so a window that was hidden earlier
            // becomes visible again when loaded.
            this.Opacity = 1.0;
            this.Visibility = Visibility.Visible;

            //
            // Perform the effect.
            //
            FadeInEffect effect = new FadeInEffect(1.0);
            effect.Start(this);
        }


        #endregion

        #region Public Methods

        ///////////////////////////////////////////////////////////////////
        // 
        // Adds this control to the owner grid
        //
        public void Show()
        {
            // Show only adds the control to the owner grid and never removes it, so calling it
            // twice adds the same control twice, which WPF rejects because a visual has one
            // parent.
            _owner.Children.Add(this);
        }


        ///////////////////////////////////////////////////////////////////
        // 
        // Sets the visibility of a control to Collapsed
        //
        public void Hide()
        {
            // Hide collapses the control but leaves it in the owner grid, so it can be made
            // visible again without being re-added.
            Visibility = Visibility.Collapsed;
        }


        #endregion
        #region Public Events

        //
        //  Event: OnExitButtonClick
        //
        public static readonly RoutedEvent ExitButtonClickEvent = EventManager.RegisterRoutedEvent(
            "ExitButtonClick",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(StartupWindow));

        /// <summary>
        /// Event generated when the Exit button is clicked
        /// </summary>
        public event RoutedEventHandler ExitButtonClick
        {
            // The event is routed and bubbles, so handlers may also be attached on any ancestor of
            // this control in the owner grid.
            add { AddHandler(ExitButtonClickEvent, value); }
            remove { RemoveHandler(ExitButtonClickEvent, value); }
        }


        //
        //  Event: OnOKButtonClick
        //
        public static readonly RoutedEvent OKButtonClickEvent = EventManager.RegisterRoutedEvent(
            "OKButtonClick",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(StartupWindow));

        /// <summary>
        /// Event generated when the OK button is clicked
        /// </summary>
        public event RoutedEventHandler OKButtonClick
        {
            // OK is raised only after the site folder check passes and the window is hidden, so
            // handlers can rely on SiteLocation naming an existing directory at that moment.
            add { AddHandler(OKButtonClickEvent, value); }
            remove { RemoveHandler(OKButtonClickEvent, value); }
        }


        #endregion

        #region Private Data Fields

        // Owner of this window.
        private Grid _owner = null;

        #endregion

    }
}
