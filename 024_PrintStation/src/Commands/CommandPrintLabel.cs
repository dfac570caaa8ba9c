using System.Windows;
using System.Windows.Controls;
using PrintStation.Controls.LabelBrowser;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Support;

namespace PrintStation.Commands
{
    /// <summary>Prints a selected label.</summary>
    public class CommandPrintLabel : IBrowserCommand
    {
        /// <summary>Print wizard panel container.</summary>
        private Grid _ownerGrid;

        /// <summary>The label browser control.</summary>
        private LabelBrowser _labelBrowser;

        /// <summary>User application data.</summary>
        private AppData _appData;

        /// <summary>The command handling the printing.</summary>
        private CommandPrintLabel_PrintWizard _printWizardCommand;

        /// <summary>Initialization constructor.</summary>
        /// <param name="appData">The user application data.</param>
        /// <param name="ownerGrid">Print wizard panel container.</param>
        /// <param name="labelBrowser">The label browser control.</param>
        public CommandPrintLabel(AppData appData, Grid ownerGrid, LabelBrowser labelBrowser)
        {
            _appData = appData;
            _ownerGrid = ownerGrid;
            _labelBrowser = labelBrowser;
        }

        /// <summary>Executes the command with a specified browser item.</summary>
        /// <param name="browserItem">The browser item to execute the command with.</param>
        /// <returns>Returns whether or not the command was successfully executed.</returns>
        public bool Execute(BrowserItem browserItem)
        {
            // Only accept file browser items.
            if (browserItem != null)
            {
                // If the browser item can be printed, start the command
                if (browserItem.IsPrintable)
                {
                    // Determine whether to show the full or instant print wizard.
                    CommandPrintLabel_PrintWizard.WizardMode mode;
                    // The mode is read from AppData on every call, so a settings change applies to
                    // the next print without recreating the wizard command.
                    if (_appData.SiteShowPrintWizard)
                        mode = CommandPrintLabel_PrintWizard.WizardMode.Full;
                    else
                        mode = CommandPrintLabel_PrintWizard.WizardMode.InstantPrint;

                    // Execute the print wizard command.
                    if (_printWizardCommand == null)
                        _printWizardCommand = new CommandPrintLabel_PrintWizard(_appData, _ownerGrid, _labelBrowser);
                    // The wizard command is created on first use and reused on later calls. Only
                    // its Mode is refreshed before each run.
                    _printWizardCommand.Mode = mode;
                    _printWizardCommand.Execute(browserItem);
                }
                else
                {
                    string message = Localize.GetString("Message_LabelNotPrintable");
                    string caption = Localize.GetString("Control_MainWindowTitle");
                    MessageBox.Show(message, caption);
                }
            }
            // True on every path, including a null item and a non-printable one.
            return true;
        }
    }
}
