public partial class BTDataEntryControl
{
    protected System.Web.UI.WebControls.Label lblDemoMode, lblFileName, lblPrintSelError, lblPrintSelInfo, lblMobileSeparator;
    protected System.Web.UI.WebControls.HiddenField hfPrintSelErrorForClientSide, hfPrintSelInfoForClientSide;
    protected System.Web.UI.WebControls.PlaceHolder runtimePlaceHolder;
    protected System.Web.UI.WebControls.Button btnReturn;
    protected PrintingControl printingControl;
    protected TextDatabaseControl textDatabaseControl;
    protected QueryPromptsControl queryPromptsControl;
    protected DatabaseOptionsControl databaseOptionsControl;
    protected PromptControl promptControl;
    protected SubstringControl substringControl;
    protected CopyControlPanel copyControlPanel;
    protected PreviewControl previewControl;
}
