public partial class PrintingControl
{
    protected System.Web.UI.WebControls.DropDownList lstPrinter;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.WebControls.Label printerLabel;
    protected PrintOptionsControl _printOptionsControl;
    protected System.Web.UI.WebControls.HiddenField hfPrinterCode, hfPrintLicense, hfUnknown, hfPrintButtonPressed, hfLastPrintQueue, hfLastPrinter,
        hfRuntimeDownloadFailed, hfPrintConfirmation, hfPDFRedirectURL;
}
