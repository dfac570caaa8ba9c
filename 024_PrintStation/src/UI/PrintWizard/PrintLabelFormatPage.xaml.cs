/*
 * Print wizard page that shows the printer choice, the copy counts and a label preview, passing
 * values through to its child panels instead of storing them itself. Setting a copy count to zero
 * hides that count's field, and each change to a hide flag makes the page work out again whether
 * the quantity panel shows and which grid row takes the spare height. Print checks both counts
 * before asking the wizard for the next page, and entering the page raises Initialize so the owner
 * can fill in the fields.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using PrintStation.UI.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for PrintLabelFormatPage.xaml
    /// </summary>
    public partial class PrintLabelFormatPage : PrintWizardPageItem
    {
        /// <summary>
        /// Raised from PageEntered on every entry to the page, not just the first, so handlers
        /// should expect repeated calls.
        /// </summary>
        public event EventHandler Initialize;

        public PrintLabelFormatPage()
        {
            InitializeComponent();
        }

        public string PrinterName
        {
            get { return _printerPanel.PrinterName; }
            set { _printerPanel.PrinterName = value; }
        }

        public bool IsPrinterSelectionEnabled
        {
            get { return _printerPanel.EnablePrinterSelect; }

            set { _printerPanel.EnablePrinterSelect = value;  }
        }

        public int IdenticalCopies
        {
            get { return _quantityPanel.IdenticalCopies; }
            set 
            { 
                _quantityPanel.IdenticalCopies = value;
                // Zero means the count does not apply: e.g. 0 hides the identical-copies field and
                // 5 shows it, and going through HideIdenticalCopies also redoes the panel layout.
                if (value == 0)
                    HideIdenticalCopies = true;
				else
					HideIdenticalCopies = false;
           }
        }

        public bool HideIdenticalCopies
        {
            get { return _quantityPanel.HideIdenticalCopies; }
            set 
            { 
                _quantityPanel.HideIdenticalCopies = value;
                HideOrShowQuantityPanel();
            }
        }

        public int SerializedCopies
        {
            get { return _quantityPanel.SerializedCopies; }
            set 
            { 
                _quantityPanel.SerializedCopies = value;
                // Same rule as IdenticalCopies: zero hides the serialized-copies field, and any
                // other value shows it.
                if (value == 0)
                    HideSerializedCopies = true;
                else
                    HideSerializedCopies = false;
            }
        }

        public bool HideSerializedCopies
        {
            get { return _quantityPanel.HideSerializedCopies; }
            set 
            { 
                _quantityPanel.HideSerializedCopies = value;
                HideOrShowQuantityPanel();
            }
        }

        public void HideOrShowQuantityPanel()
        {
            // The quantity panel collapses only when both fields are hidden; the star-sized row
            // then moves to the printer panel so it takes the freed height, otherwise the printer
            // row shrinks to its content and the quantity row gets the rest.
            if (HideSerializedCopies && HideIdenticalCopies)
            {
                _quantityPanel.Visibility = Visibility.Collapsed;
                _printPanelRow.Height = new GridLength(1, GridUnitType.Star);
                _quantityPanelRow.Height = GridLength.Auto;

            }
            else
            {
                _quantityPanel.Visibility = Visibility.Visible;
                _printPanelRow.Height = GridLength.Auto;
                _quantityPanelRow.Height = new GridLength(1, GridUnitType.Star);
            }
        }

        public object PreviewImageDataContext
        {
            set { _labelFormatPreviewPanel.DataContext = value; }
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // Both checks run before any return, so each invalid field gets a focus call; if both
            // fail, focus ends on the serialized field because it is asked for last.
            bool validPageNotFound = false;

            if (!_quantityPanel.IsIdenticalCopiesValid())
            {
                _quantityPanel.FocusIdenticalCopies();
                validPageNotFound = true;
            }

            if (!_quantityPanel.IsSerializedCopiesValid())
            {
                _quantityPanel.FocusSerializedCopies();
                validPageNotFound = true;
            }

            if (validPageNotFound)
            {
                string message = Localize.GetString("Message_InvalidCopiesNumber");
                string title = Localize.GetString("Control_MainWindowTitle");
                MessageBox.Show(Application.Current.MainWindow, message, title);
                return;
            }
            // IPrintWizard must be assigned before Print or Cancel is clicked, since both handlers
            // call it directly.
            this.IPrintWizard.NextPage();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.IPrintWizard.Cancel();
        }

        public override void PageEntered()
        {
            if (this.Initialize != null)
            {
                Initialize(this, new EventArgs());
            }
        }
    }
}
