/*
 * Lays out the command file wizard's first page: a bold header, a label format preview, a wrapping
 * description and a right-aligned pair of Run and Cancel buttons. Run advances the wizard and
 * Cancel cancels it. The header and description start with default text that the setters replace,
 * while the Run button has no caption until RunButtonDescription is set.
 */
using System.Windows;
using System.Windows.Controls;
using PrintStation.UI.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>First page of the command file wizard: names the file and runs it on request.</summary>
    public class RunCommandFilePage : PrintWizardPageItem
    {
        private readonly LabelFormatPreviewPanel _labelFormatPreviewPanel = new LabelFormatPreviewPanel();
        private readonly TextBlock _header = new TextBlock { Text = "Run Command File", FontWeight = FontWeights.Bold, Margin = new Thickness(0, 4, 0, 4) };
        private readonly TextBlock _description = new TextBlock { Text = "Runs the commands of the XML command file.", TextWrapping = TextWrapping.Wrap };
        private readonly Button _buttonRun = new Button { MinWidth = 75, Margin = new Thickness(4) };

        public RunCommandFilePage()
        {
            // The page runs nothing itself; moving on to the next page is what carries the run
            // forward.
            _buttonRun.Click += (sender, e) => NextPage();
            Button cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4) };
            cancel.Click += (sender, e) => Cancel();
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(_buttonRun);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(_header);
            panel.Children.Add(_labelFormatPreviewPanel);
            panel.Children.Add(_description);
            panel.Children.Add(buttons);
            Content = panel;
        }

        public string HeaderText { set { _header.Text = value; } }
        public string DescriptionText { set { _description.Text = value; } }
        public string RunButtonDescription { set { _buttonRun.Content = value; } }

        /// <summary>
        /// Handed to the preview panel as its binding source; the page reads nothing from it.
        /// </summary>
        public object PreviewImageDataContext
        {
            set { _labelFormatPreviewPanel.DataContext = value; }
        }
    }
}
