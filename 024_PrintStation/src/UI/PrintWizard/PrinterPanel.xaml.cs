/*
 * User control for picking a printer from a shared printer-name list resource and showing the
 * selected printer's port. The constructor refreshes that list and binds the panel to itself
 * before the port is first looked up. Each selection change updates the port text, and once the
 * control has loaded it also queues a set-printer task on the shared task manager. The load flag
 * keeps selections made while the control is still being set up from changing the printer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using PrintStation.Tasks;
using Seagull.BarTender.PrintServer;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for PrinterPanel.xaml
    /// </summary>
    public partial class PrinterPanel : UserControl
    {
        #region Dependency Properties
        /// <summary>
        /// Holds the chosen printer name, starting as an empty string, and is the name used both
        /// for the port lookup and for the set-printer task.
        /// </summary>
        public static readonly DependencyProperty PrinterNameProperty =
            DependencyProperty.Register("PrinterName", typeof(System.String), typeof(PrinterPanel),
                                        new FrameworkPropertyMetadata(""));

        public string PrinterName {
            get { return (string)GetValue(PrinterNameProperty); }

            set { try { SetValue(PrinterNameProperty, value); }
                catch {} } // force local value, fails to TwoWay binding error on new doc type.
        }

        public static readonly DependencyProperty EnablePrinterSelectProperty =
            DependencyProperty.Register("EnablePrinterSelect", typeof(System.Boolean), typeof(PrinterPanel),
                                        new FrameworkPropertyMetadata(true));

        public bool EnablePrinterSelect
        {
            get { return (bool)GetValue(EnablePrinterSelectProperty); }

            set { SetValue(EnablePrinterSelectProperty, value); }
        }

        public static readonly DependencyProperty PortProperty =
            DependencyProperty.Register("PortName", typeof(System.String), typeof(PrinterPanel),
                                        new FrameworkPropertyMetadata(""));

        public string Port
        {
            get { return (string)GetValue(PortProperty); }

            private set { SetValue(PortProperty, value); }
        }
        #endregion

        /// <summary>
        /// Stays false until the Loaded event fires, so selection changes during construction and
        /// initial binding only refresh the port text.
        /// </summary>
        bool _panelLoaded = false;

        public PrinterPanel()
        {
            InitializeComponent();

            _printerPanel.DataContext = this;

            // The resource must be registered under this key before the control is built, since a
            // missing key yields null here and the Refresh call would then fail.
            PrinterNameList printerNameList = (PrinterNameList)System.Windows.Application.Current.Resources["PrinterNameListResource"];
            printerNameList.Refresh();

            // UpdatePrinterPort checks for null, so this call does nothing if the list has no
            // PrinterNameList as its source yet.
            UpdatePrinterPort();
        }

        private void UpdatePrinterPort()
        {
            if (_textPrinterPort != null)
            {
                // The port is looked up through the list's current ItemsSource, and any other
                // source type leaves the port text unchanged.
                var printerNameList = _listPrinter.ItemsSource as PrinterNameList; 
                           
                if (printerNameList != null)
                    _textPrinterPort.Text = printerNameList.GetPort(this.PrinterName);
            }
        }

        private void ListPrinter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdatePrinterPort();

            if (_panelLoaded) // need to change printer when user selects in UI, and not when form opens, because form opens can change default printer prematurely. This particularly affects RFID settings pages for users that do not change printer that frequently.
            {
                // If no task manager instance exists, the printer change is not queued and the
                // selection only affects this panel.
                BtTask_SetPrinter btTask = new BtTask_SetPrinter(PrinterName);
                var taskManager = TaskManagerSingleton.GetInstance();
                if (taskManager != null)
                    taskManager.TaskQueue.QueueTask(btTask);
            }
        }

        private void PrinterPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _listPrinter.Focus();
            _panelLoaded = true;
        }
    }
}
