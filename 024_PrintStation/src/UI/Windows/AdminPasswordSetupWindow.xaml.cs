using PrintStation.Support;
using System;
using System.Windows;

namespace PrintStation.UI.Windows
{
    /// <summary>Dialog window to define an administration password.</summary>
    public partial class AdminPasswordSetupWindow : Window
    {
        // User application data.
        private AppData _appData = null;

        /// <summary>Password entry constructor.</summary>
        /// <param name="appData">The user application data.</param>
        public AdminPasswordSetupWindow(AppData appData)
        {
            InitializeComponent();

            // When a password exists, the new and confirm fields start disabled until the old
            // password is typed correctly.
            _appData = appData;

            // Disable the old password if not set.
            if (String.IsNullOrEmpty(_appData.AdminPassword))
                _textOldPassword.IsEnabled = false;
            else
                DisableNewPasswordIfNoOldInput();
        }

        /// <summary>Called when the Cancel button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Close the window.
            DialogResult = false;
            Close();
        }

        /// <summary>Called when the OK button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Check that the old password is correct.
            if (_textOldPassword.Password != _appData.AdminPassword)
            {
                string caption = Localize.GetString("Control_MainWindowTitle");
                MessageBox.Show(Localize.GetString("Message_OldPasswordIncorrect"), caption);
                // The wrong entry is cleared and refocused so the operator can retry without
                // reopening the dialog.
                _textOldPassword.Password = "";
                _textOldPassword.Focus();
                return;
            }

            // Check that the new passwords are equal.
            if (_textNewPassword.Password != _textConfirmNewPassword.Password)
            {
                string caption = Localize.GetString("Control_MainWindowTitle");
                MessageBox.Show(Localize.GetString("Message_PasswordsDontMatch"), caption);
                // Both new fields are cleared so the pair must be retyped together; focus goes to
                // the first of them.
                _textNewPassword.Password = "";
                _textNewPassword.Focus();
                _textConfirmNewPassword.Password = "";
                return;
            }

            // Save the new password.
            _appData.AdminPassword = _textNewPassword.Password;

            // Close the window.
            DialogResult = true;
            Close();
        }

        /// <summary>Called when the Help button is clicked.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            HelpUtility.ShowHelp("AdministrationPasswordSetupForm");
        }

        /// <summary>Called when the text of the old password field changes.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void OldPassword_TextChanged(object sender, RoutedEventArgs e)
        {
            // This is re-evaluated on every change, so the new fields are enabled only while the
            // old entry exactly matches the stored password.
            DisableNewPasswordIfNoOldInput();
        }

        /// <summary>Called when the window is loaded.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Provides access to event arguments.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus follows the constructor's enabling. It goes to the old field when that field
            // is enabled, otherwise to the new field if that one is enabled.
            if (_textOldPassword.IsEnabled)
                _textOldPassword.Focus();
            else if (_textNewPassword.IsEnabled)
                _textNewPassword.Focus();
        }

        /// <summary>If there is no old password input, disable the new and confirm fields.</summary>
        private void DisableNewPasswordIfNoOldInput()
        {
            // Empty input disables the new fields without comparing against the stored password.
            if (String.IsNullOrEmpty(_textOldPassword.Password))
                EnableNewConfirmedPasswords(false);
            else
                EnableNewConfirmedPasswords(_textOldPassword.Password == _appData.AdminPassword);
        }

        /// <summary>Sets the new password and confirm fields to enabled or disabled.</summary>
        /// <param name="enable">Enables or disables the new and confirm controls.</param>
        private void EnableNewConfirmedPasswords(bool enable)
        {
            // The labels are disabled along with their fields so they appear greyed out together.
            _textNewPasswordLabel.IsEnabled = enable;
            _textConfirmPasswordLabel.IsEnabled = enable;
            _textNewPassword.IsEnabled = enable;
            _textConfirmNewPassword.IsEnabled = enable;
        }
    }
}
