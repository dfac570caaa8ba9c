/*
 * Asks on first run for the folder of the site's documents, which can be typed or chosen with a
 * folder browser; SiteLocation reads or sets the text. FolderPicker wraps the Windows Forms folder
 * dialog and is also used by the General tab of the setup window.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrintStation.UI.Windows
{
    /// <summary>The first-run prompt for the folder of the site's documents.</summary>
    public class StartupPanel : UserControl
    {
        private readonly TextBox _textLocation = new TextBox { MinWidth = 320 };

        public StartupPanel()
        {
            Button browse = new Button { Content = "Browse...", Margin = new Thickness(4, 0, 0, 0) };
            // A cancelled dialog yields null, so the typed text is kept.
            browse.Click += (sender, e) => SiteLocation = FolderPicker.Pick(SiteLocation) ?? SiteLocation;
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(_textLocation);
            row.Children.Add(browse);
            StackPanel panel = new StackPanel { Margin = new Thickness(16), VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
            panel.Children.Add(new TextBlock { Text = "Choose the folder that holds the documents to print:", Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(row);
            Content = panel;
        }

        public string SiteLocation
        {
            get { return _textLocation.Text; }
            // Null becomes an empty string, so the getter never returns null.
            set { _textLocation.Text = value ?? string.Empty; }
        }

        public void SetLocationFocus()
        {
            // Selecting the text lets the user's typing replace it.
            _textLocation.Focus();
            _textLocation.SelectAll();
        }
    }

    /// <summary>The folder browser dialog of the setup and startup panels.</summary>
    internal static class FolderPicker
    {
        /// <summary>The chosen folder, or null when the dialog is cancelled.</summary>
        public static string Pick(string folder)
        {
            // The dialog opens at the given folder, and the using block disposes it on both
            // outcomes.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = folder })
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
        }
    }
}
