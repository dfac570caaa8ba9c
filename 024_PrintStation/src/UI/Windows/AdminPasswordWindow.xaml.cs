using PrintStation.Support;
using System.Windows;

namespace PrintStation.UI.Windows
{
    /// <summary>Dialog window to enter an administration password.</summary>
    public partial class AdminPasswordWindow : Window
    {
        /// <summary>Password to validate.</summary>
        private string _password;

        /// <summary>Password entry constructor.</summary>
        /// <param name="password">The password to validate.</param>
        public AdminPasswordWindow(string password)
        {
            InitializeComponent();

            // The expected password is supplied by the caller rather than read here, so the caller
            // decides which value unlocks the dialog.
            _password = password;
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
            // Check that the password is correct.
            if (_textPassword.Password != _password)
            {
                // On a mismatch the dialog stays open with the field cleared. Only a matching
                // entry sets DialogResult to true.
                string caption = Localize.GetString("Control_MainWindowTitle");
                MessageBox.Show(Localize.GetString("Message_IncorrectPassword"), caption);
                _textPassword.Password = "";
                _textPassword.Focus();
                return;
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
        }
    }
}
