using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.UI.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>Last page of the print wizard: starts the print when shown and shows its status.</summary>
    public class PrintingPage : PrintWizardPageItem
    {
        /// <summary>Raised when the page is shown: the owner starts printing.</summary>
        public event EventHandler StartPrinting;
        public event EventHandler CancelPrinting;

        private readonly LabelFormatPreviewPanel _labelFormatPreviewPanel = new LabelFormatPreviewPanel();
        private readonly PrintingPanel _printingPanel = new PrintingPanel();

        public PrintingPage()
        {
            Button cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            cancel.Click += (sender, e) => { if (CancelPrinting != null) CancelPrinting(this, EventArgs.Empty); };
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(_labelFormatPreviewPanel);
            panel.Children.Add(_printingPanel);
            panel.Children.Add(cancel);
            Content = panel;
        }

        public string StatusMessage
        {
            set { _printingPanel.StatusMessage = value; }
        }

        public object PreviewImageDataContext
        {
            set { _labelFormatPreviewPanel.DataContext = value; }
        }

        /// <summary>Set to true when the print has finished: the status controls are hidden.</summary>
        public bool PrintingIsDone
        {
            set
            {
                if (value)
                    _printingPanel.Stop();
            }
        }

        public override void PageEntered()
        {
            _printingPanel.Start();
            if (StartPrinting != null)
                StartPrinting(this, EventArgs.Empty);
        }
    }
}
