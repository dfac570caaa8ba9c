/*
 * Handles a command file chosen in the label browser by either printing it through a print wizard
 * or showing why it cannot run. The constructor only stores the app settings, owner grid and
 * browser, which Execute later passes to the wizard. Execute checks IsPrintable, picks the wizard
 * mode from the site setting and runs the wizard on the item; a non-printable item gets a
 * localized message box instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using PrintStation.Controls.LabelBrowser;
using PrintStation.Controls.LabelBrowser.Core;
using PrintStation.Support;

namespace PrintStation.Commands
{
    //
    // This command is executed when a command file is selected in the label browser.
    //
    public class CommandRunCommandFile : IBrowserCommand
    {
        public CommandRunCommandFile(AppData appData, Grid ownerGrid, LabelBrowser labelBrowser)
        {
            _appData = appData;
            _ownerGrid = ownerGrid;
            _labelBrowser = labelBrowser;
        }

        ///////////////////////////////////////////////////////////////////
        //
        // Executes the command
        //
        public bool Execute(BrowserItem browserItem)
        {
            if (browserItem != null)
            {
                //
                // Make sure the file is runable.
                //
                if (browserItem.IsPrintable)
                {
                    CommandRunCommandFile_PrintWizard.WizardMode mode;
                    if (_appData.SiteShowPrintWizard)
                        mode = CommandRunCommandFile_PrintWizard.WizardMode.Full;
                    else
                        mode = CommandRunCommandFile_PrintWizard.WizardMode.InstantPrint;

                    CommandRunCommandFile_PrintWizard wizard = new
                        CommandRunCommandFile_PrintWizard(mode, _appData, _ownerGrid, _labelBrowser);
                    wizard.Execute(browserItem);
                }
                else
                {
                    string msg = Localize.GetString("Message_CommandFileNotRunable");
                    string msg1 = Localize.GetString("Message_BtBatch");
                    string msg2 = Localize.GetString("Message_BtXmlScript");
                    // An extension of exactly "btbat" fills the message with the batch wording;
                    // every other extension, including one that differs only in case, gets the
                    // script wording.
                    string msg3 = String.Format(msg, browserItem.FileType.Extension == "btbat" ? msg1 : msg2);
                    string caption = Localize.GetString("Control_MainWindowTitle");
                    MessageBox.Show(msg3, caption);
                }
            }
            // Reports success on every path, even for a null item or a file that was not run.
            return true;
        }
        private AppData _appData;
        private Grid _ownerGrid;
        private LabelBrowser _labelBrowser;


    }
}
