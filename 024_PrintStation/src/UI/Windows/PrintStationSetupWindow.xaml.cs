using PrintStation.Support;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrintStation.UI.Windows
{
    /// <summary>Setup window.</summary>
    public partial class PrintStationSetupWindow : Window
    {
        /// <summary>Option tab selections.</summary>
        public enum OptionsTab
        {
            General,
            Regional,
            DocumentCaching
	    }

        /// <summary>User application data.</summary>
        private AppData _appData;

        /// <summary>Whether the window's position has been checked.</summary>
        private bool _positionChecked = false;

        /// <summary>Initialization constructor.</summary>
        /// <param name="tab">The initial tab to display.</param>
        /// <param name="appData">The user application data.</param>
        public PrintStationSetupWindow(OptionsTab tab, AppData appData)
        {
            InitializeComponent();

            // Save the parameters to class fields.
            _appData = appData;

            // Set panel's data contexts to application data.
            _panelGeneralOptions.AppData = _appData;
            _panelRegionalSettings.AppData = _appData;
            _panelDocumentCaching.AppData = _appData;

            // Show the initial tab.
            CurrentTab = tab;
        }

        /// <summary>Gets the currently display options tab.</summary>
        public OptionsTab CurrentTab
        {
            // Falls back to General when the selection matches none of the three tabs, for example
            // when nothing is selected yet.
            get
            {
                // Determine the currently displayed tab.
                if (_tabControl.SelectedItem == _generalOptionsTab)
                    return OptionsTab.General;
                else if (_tabControl.SelectedItem == _documentCachingTab)
                    return OptionsTab.DocumentCaching;
                else if (_tabControl.SelectedItem == _regionalSettingsTab)
                    return OptionsTab.Regional;

                // Set the general options tab as the default setting.
                return OptionsTab.General;
            }
            set
            {
                OptionsTab tab = value;

                // Determine the currently displayed tab.
                switch (tab)
                {
                    case OptionsTab.General:
                        // Show general tab.
                        _tabControl.SelectedItem = _generalOptionsTab;
                        // Layout is forced so the newly selected tab's content is in the visual
                        // tree before its first item is given focus.
                        this.UpdateLayout();
                        _panelGeneralOptions.SetFocusFirstItem();
                        break;

                    case OptionsTab.DocumentCaching:
                        // Show document caching tab.
                        _tabControl.SelectedItem = _documentCachingTab;
                        this.UpdateLayout();
                        _panelDocumentCaching.SetFocusFirstItem();
                        break;

                    case OptionsTab.Regional:
                        // Show regional tab.
                        _tabControl.SelectedItem = _regionalSettingsTab;
                        this.UpdateLayout();
                        _panelRegionalSettings.SetFocusFirstItem();
                        break;
                }
            }
        }

        /// <summary>Gets whether the document cache needs to be reloaded.</summary>
        public bool RequiresDocumentCacheReload
        {
            // True if either the caching options were modified or the General tab's folder
            // changed, since either can make the cached documents out of date.
            get { return (_panelDocumentCaching.IsModified || _panelGeneralOptions.HasFolderLocationChanged); }
        }

        /// <summary>Called when the Cancel button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Save the currently displayed selection.
            _appData.LastSetupTab = CurrentTab;

            // Close the window.
            DialogResult = false;
            Close();
        }

        /// <summary>Called when the OK button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Check that the folder entered on the General tab is valid.
            string folderLocation = _panelGeneralOptions.FolderLocation;
            // The folder is validated before anything is written, so an invalid folder leaves
            // every tab's settings unsaved and the dialog open.
            if (!Directory.Exists(folderLocation))
            {
                // Select the General tab.
                CurrentTab = OptionsTab.General;
                // Focus is set after switching tabs, because the CurrentTab setter moves focus to
                // the tab's first item.
                _panelGeneralOptions.SetFolderControlFocus();

                // Show error message.
                string format = Localize.GetString("Message_InvalidFolder");
                string message = string.Format(format, folderLocation);
                string caption = Localize.GetString("Control_MainWindowTitle");
                MessageBox.Show(this, message, caption);
                return;
            }

            // The finally block restores the arrow cursor even if a WriteSettings or Save call
            // throws. The exception then propagates, DialogResult stays unset and the window stays
            // open.
            try
            {
                // Check if language changed.
                if (_panelRegionalSettings.LanguageChanged)
                {
                    // This message is shown before any setting is written and before the wait
                    // cursor is set.
                    string format = Localize.GetString("Message_RestartRequired");
                    string message = string.Format(format, folderLocation);
                    string caption = Localize.GetString("Control_MainWindowTitle");
                    MessageBox.Show(this, message, caption);
                }

                // Set the wait cursor while the settings are being saved.
                Cursor = Cursors.Wait;

                // Save the fields on the General tab.
                _panelGeneralOptions.WriteSettings();

                // Save the fields on the Document Caching tab.
                _panelDocumentCaching.WriteSettings();

                // Save the fields on the Regional tab.
                _panelRegionalSettings.WriteSettings();

                // Save the currently displayed selection.
                _appData.LastSetupTab = CurrentTab;

                // Write user application data to the settings file.
                _appData.Save();
            }
            finally
            {
                // Restore the cursor after the settings are saved.
                Cursor = Cursors.Arrow;
            }

            // Close the window.
            DialogResult = true;
            Close();
        }

        /// <summary>Called when the Help button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            HelpUtility.ShowHelp("PrintStationSetupForm");
        }

        /// <summary>Called after the quantity tabs are loaded.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Get reference to source tab controls.
            TabControl tabs = sender as TabControl;

            // Find maximum height and width of all tabs.
            double maxHeight = 0.0;
            double maxWidth = 0.0;
            // Every tab's content is measured and then all are fixed to the largest width and
            // height, so the dialog does not resize when switching tabs. Content that is not a
            // UIElement is skipped in both passes.
            foreach (TabItem tabItem in tabs.Items)
            {
                UIElement tabContent = tabItem.Content as UIElement;
                if (tabContent != null)
                {
                    // An unconstrained measure yields each panel's natural size, including tabs
                    // that have not been shown yet.
                    tabContent.Measure(new Size(double.MaxValue, double.MaxValue));
                    if (tabContent.DesiredSize.Height > maxHeight)
                        maxHeight = tabContent.DesiredSize.Height;
                    if (tabContent.DesiredSize.Width > maxWidth)
                        maxWidth = tabContent.DesiredSize.Width;
                }
            }

            // Set all tabs to maximum height and width.
            foreach (TabItem tabItem in tabs.Items)
            {
                FrameworkElement tabContent = tabItem.Content as FrameworkElement;
                if (tabContent != null)
                {
                    // Height, MinHeight and MaxHeight are set together to pin the size, so later
                    // layout passes cannot stretch or shrink a tab.
                    tabContent.Height = maxHeight;
                    tabContent.MaxHeight = maxHeight;
                    tabContent.MinHeight = maxHeight;

                    tabContent.Width = maxWidth;
                    tabContent.MaxWidth = maxWidth;
                    tabContent.MinWidth = maxWidth;
                }
            }

            // Select the last tab that was displayed in a previous setup session.
            CurrentTab = _appData.LastSetupTab;
        }

        /// <summary>Called when the window is activated.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void Window_Activated(object sender, EventArgs e)
        {
            // If not already set, check that the window is on screen and move it if necessary.
            if (_positionChecked == false)
            {
                // This runs only on the first activation, so later activations do not move a
                // window the operator has repositioned.
                WindowUtility.KeepWindowOnScreen(this);
                _positionChecked = true;
            }
        }
    }
}
