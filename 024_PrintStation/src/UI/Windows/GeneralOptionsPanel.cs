/*
 * Edits the setup window's general options on an AppData object in two steps: assigning AppData
 * copies its values into the controls, and WriteSettings copies the control values back into the
 * same object. Nothing reaches AppData before WriteSettings runs, so a caller can drop the edits
 * by not calling it. WriteSettings also records whether the site folder was changed, which a
 * caller can read afterwards through HasFolderLocationChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
    /// <summary>The General tab of the setup window: site folder, title, printing and full screen options.</summary>
    public class GeneralOptionsPanel : UserControl
    {
        private readonly TextBox _textFolder = new TextBox { MinWidth = 280 };
        private readonly CheckBox _overrideTitle = new CheckBox { Content = "Use this title:" };
        private readonly TextBox _textTitle = new TextBox { MinWidth = 200 };
        private readonly TextBox _textDefaultPrinter = new TextBox { MinWidth = 200 };
        private readonly CheckBox _showPrintWizard = new CheckBox { Content = "Show the print dialog" };
        private readonly CheckBox _allowPrinterSelection = new CheckBox { Content = "Allow printer selection" };
        private readonly CheckBox _singleClick = new CheckBox { Content = "Print with a single click" };
        private readonly CheckBox _fullScreenAtStartup = new CheckBox { Content = "Start in full screen" };
        private readonly CheckBox _toolbarInFullScreen = new CheckBox { Content = "Show the toolbar in full screen" };
        private readonly CheckBox _passwordToExitFullScreen = new CheckBox { Content = "Require the administration password to leave full screen" };
        private readonly CheckBox _showSplash = new CheckBox { Content = "Show the splash screen" };
        /// <summary>
        /// Lists every value of the enum, so any stored level can be selected.
        /// </summary>
        private readonly ComboBox _severityLevel = new ComboBox { ItemsSource = Enum.GetValues(typeof(AppData.SeverityLevel)), MinWidth = 160 };
        /// <summary>
        /// Held from the AppData setter so that WriteSettings writes into the same object; null
        /// until then.
        /// </summary>
        private AppData _appData;

        public GeneralOptionsPanel()
        {
            Button browse = new Button { Content = "Browse...", Margin = new Thickness(4, 0, 0, 0) };
            // A cancelled dialog returns null, so the typed folder stays as it was.
            browse.Click += (sender, e) => FolderLocation = FolderPicker.Pick(FolderLocation) ?? FolderLocation;
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(Row("Folder:", _textFolder, browse));
            // With no label, the check box takes the label's place in front of the title box.
            panel.Children.Add(Row(null, _overrideTitle, _textTitle));
            panel.Children.Add(Row("Default printer:", _textDefaultPrinter));
            panel.Children.Add(Row("Messages shown:", _severityLevel));
            // The check boxes stack one per row with a small top gap; their order here is their
            // order on screen.
            foreach (CheckBox box in new[] { _showPrintWizard, _allowPrinterSelection, _singleClick, _fullScreenAtStartup, _toolbarInFullScreen, _passwordToExitFullScreen, _showSplash })
            {
                box.Margin = new Thickness(0, 4, 0, 0);
                panel.Children.Add(box);
            }
            Content = panel;
        }

        /// <summary>Sets the settings shown and written by the panel.</summary>
        public AppData AppData
        {
            set
            {
                // The value must not be null, because every following line reads from it.
                _appData = value;
                _textFolder.Text = _appData.SiteFolder;
                _overrideTitle.IsChecked = _appData.OverrideDefaultTitle;
                _textTitle.Text = _appData.SiteTitle;
                _textDefaultPrinter.Text = _appData.SiteDefaultPrinter;
                _severityLevel.SelectedItem = _appData.MessageSeverityLevel;
                _showPrintWizard.IsChecked = _appData.SiteShowPrintWizard;
                _allowPrinterSelection.IsChecked = _appData.AllowPrinterSelection;
                // Any click method other than SingleClick shows as unchecked and is written back
                // as DoubleClick.
                _singleClick.IsChecked = _appData.ClickPrintMethod == AppData.ClickMethod.SingleClick;
                _fullScreenAtStartup.IsChecked = _appData.ShowFullScreenAtStartup;
                _toolbarInFullScreen.IsChecked = _appData.ShowToolbarInFullScreen;
                _passwordToExitFullScreen.IsChecked = _appData.RequireAdminPasswordToExitFullscreen;
                _showSplash.IsChecked = _appData.ShowSplash;
            }
        }

        public string FolderLocation
        {
            get { return _textFolder.Text; }
            set { _textFolder.Text = value; }
        }

        /// <summary>True once WriteSettings has stored a folder other than the one shown at first.</summary>
        public bool HasFolderLocationChanged { get; private set; }

        public void SetFocusFirstItem() { _textFolder.Focus(); }

        public void SetFolderControlFocus()
        {
            _textFolder.Focus();
            _textFolder.SelectAll();
        }

        public void WriteSettings()
        {
            // Before AppData is set there is nothing to write, and HasFolderLocationChanged keeps
            // its last value.
            if (_appData == null)
                return;
            // Compared before SiteFolder is overwritten; if done afterwards it would always be
            // false. Case is ignored, so "C:\Labels" against "c:\labels" counts as unchanged. Each
            // call recomputes the flag, so a second call without edits resets it to false.
            HasFolderLocationChanged = !string.Equals(_appData.SiteFolder, FolderLocation, StringComparison.OrdinalIgnoreCase);
            _appData.SiteFolder = FolderLocation;
            // IsChecked is a nullable bool, and "== true" turns an unchecked or undetermined box
            // into false.
            _appData.OverrideDefaultTitle = _overrideTitle.IsChecked == true;
            _appData.SiteTitle = _textTitle.Text;
            _appData.SiteDefaultPrinter = _textDefaultPrinter.Text;
            // With no selection, the stored level is left as it was.
            if (_severityLevel.SelectedItem != null)
                _appData.MessageSeverityLevel = (AppData.SeverityLevel)_severityLevel.SelectedItem;
            _appData.SiteShowPrintWizard = _showPrintWizard.IsChecked == true;
            _appData.AllowPrinterSelection = _allowPrinterSelection.IsChecked == true;
            _appData.ClickPrintMethod = (_singleClick.IsChecked == true) ? AppData.ClickMethod.SingleClick : AppData.ClickMethod.DoubleClick;
            _appData.ShowFullScreenAtStartup = _fullScreenAtStartup.IsChecked == true;
            _appData.ShowToolbarInFullScreen = _toolbarInFullScreen.IsChecked == true;
            _appData.RequireAdminPasswordToExitFullscreen = _passwordToExitFullScreen.IsChecked == true;
            _appData.ShowSplash = _showSplash.IsChecked == true;
        }

        /// <summary>
        /// A null label leaves the row to its controls alone; otherwise the label gets a minimum
        /// width of 110 so that the controls of labelled rows line up.
        /// </summary>
        private static StackPanel Row(string label, params FrameworkElement[] controls)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 0) };
            if (label != null)
                row.Children.Add(new Label { Content = label, MinWidth = 110 });
            foreach (FrameworkElement control in controls)
                row.Children.Add(control);
            return row;
        }
    }
}
