using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
    /// <summary>
    /// Interaction logic for DocumentCachingPanel.xaml
    /// </summary>
    public partial class DocumentCachingPanel : UserControl 
    {
        #region Public Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public DocumentCachingPanel()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Sets the AppData class.  WriteSettings only writes settings once this has been set.
        /// </summary>
        public AppData AppData
        {
            // Setting AppData reloads every control from it, so any unsaved edits on the panel are
            // replaced. There is no getter.
            set
            {
                _appData = value;

                //
                // Initialize our controls.
                //
                LoadSettings();
            }
        }


        #endregion

        #region Public Method


        ///////////////////////////////////////////////////////////////////
        //
        // No control on this panel takes the focus.
        //
        public void SetFocusFirstItem()
        {
        }


        ///////////////////////////////////////////////////////////////////
        //
        // Writes settings to the AppData class.
        //
        public void WriteSettings()
        {
            //
            // Init flag to indicate no modifications have been detected.
            //
            IsModified = false;

            //
            // Make sure AppData is valid
            //
            if (_appData != null)
            {
                //
                // Set Maximum Open Documents
                //
                if (_appData.OpenDocumentLimit != _maximumOpenDocuments.Value)
                {
                    // Each setting marks the panel modified only when its value really differs, so
                    // saving unchanged values leaves IsModified false.
                    _appData.OpenDocumentLimit = _maximumOpenDocuments.Value;
                    IsModified = true;
                }

                //
                // Set Close Unused Documents
                //
                if (_appData.CloseUnusedDocuments != _closeUnusedDocuments.IsChecked.GetValueOrDefault(false))
                {
                    // An indeterminate checkbox state counts as unchecked here.
                    _appData.CloseUnusedDocuments = _closeUnusedDocuments.IsChecked.GetValueOrDefault(false);
                    IsModified = true;
                }

                //
                // Set Unused Document Timeout
                //
                if (_appData.OpenDocumentIdleTime != _unusedDocumentTimeout.Value)
                {
                    _appData.OpenDocumentIdleTime = _unusedDocumentTimeout.Value;
                    IsModified = true;
                }

                //
                // Set Open Documents on Startup
                //
                if (_appData.OpenDocumentsOnStartup != _openDocumentsOnStartup.IsChecked.GetValueOrDefault(false))
                {
                    // UpdateControls forces Close Unused Documents off while this is checked, so
                    // the two are never both saved as true from this panel.
                    _appData.OpenDocumentsOnStartup = _openDocumentsOnStartup.IsChecked.GetValueOrDefault(false);
                    IsModified = true;
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns true if any settings on this panel were changed.
        /// </summary>
        public bool IsModified { get; private set; }

        #endregion

        #region Private Event Handlers

        ///////////////////////////////////////////////////////////////////
        //
        // The checkbox to open all documents on startup was clicked
        //
        private void OpenDocumentsOnStartup_Clicked(object sender, RoutedEventArgs e)
        {
            UpdateControls();
        }

        #endregion

        #region Private Methods

        ///////////////////////////////////////////////////////////////////
        //
        // Loads settings and initializes the controls on the panel.
        //
        private void LoadSettings()
        {
            // With no AppData the controls keep their defaults, but the dependency between the
            // checkboxes is still applied.
            if (_appData != null)
            {
                //
                // Initialize Maximum Open Documents control
                //
                _maximumOpenDocuments.Value = _appData.OpenDocumentLimit;

                //
                // Initialize Close Unused Documents checkbox
                //
                _closeUnusedDocuments.IsChecked = _appData.CloseUnusedDocuments;

                //
                // Initialize Document Idle Time control
                //
                _unusedDocumentTimeout.Value = _appData.OpenDocumentIdleTime;

                //
                // Initialize Open Documents on Startup checkbox
                //
                _openDocumentsOnStartup.IsChecked = _appData.OpenDocumentsOnStartup;
            }


            //
            // Update the controls contained on this panel.
            //
            UpdateControls();
        }

        ///////////////////////////////////////////////////////////////////
        //
        // Updates controls on the page if one setting influences another.
        //
        private void UpdateControls()
        {
            // Turning Open Documents on Startup off re-enables Close Unused Documents but does not
            // restore its earlier checked state.
            if (_openDocumentsOnStartup.IsChecked.GetValueOrDefault(false))
            {
                //
                // If Open Documents on Startup is enabled, then Close Unused Documents must be false.
                //
                _closeUnusedDocuments.IsChecked = false;
                _closeUnusedDocuments.IsEnabled = false;
            }
            else
            {
                _closeUnusedDocuments.IsEnabled = true;
            }
        }

        #endregion

        #region Private Data Fields

        //
        // Contains the settings of this application.
        //
        private AppData _appData = null;

        #endregion
    }
}
