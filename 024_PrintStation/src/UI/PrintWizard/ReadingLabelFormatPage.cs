using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using PrintStation.UI.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>First page of the print wizard: asks for the label format to be read and moves on once it is.</summary>
    public class ReadingLabelFormatPage : PrintWizardPageItem
    {
        /// <summary>Raised when the page is shown: the owner starts reading the label format.</summary>
        public event EventHandler ReadLabelFormat;
        public event EventHandler CancelReading;

        private readonly LabelFormatPreviewPanel _labelFormatPreviewPanel = new LabelFormatPreviewPanel();

        public ReadingLabelFormatPage()
        {
            Button cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            cancel.Click += (sender, e) => { if (CancelReading != null) CancelReading(this, EventArgs.Empty); };
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(_labelFormatPreviewPanel);
            panel.Children.Add(new Label { Content = Localize.GetString("Message_ReadingLabelFormat") });
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 16 });
            panel.Children.Add(cancel);
            Content = panel;
        }

        public object PreviewImageDataContext
        {
            set { _labelFormatPreviewPanel.DataContext = value; }
        }

        /// <summary>Set to true once the label format is read: the wizard goes to the next page.</summary>
        public bool ReadingLabelFormatIsDone
        {
            set
            {
                if (value)
                    NextPage();
            }
        }

        public override void PageEntered()
        {
            if (ReadLabelFormat != null)
                ReadLabelFormat(this, EventArgs.Empty);
        }
    }
}
