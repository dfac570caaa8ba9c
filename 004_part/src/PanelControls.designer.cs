public partial class PromptControl
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divPrompt;
    protected System.Web.UI.WebControls.PlaceHolder xmlSpot;
}

public partial class QueryPromptsControl
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divQueryPrompts;
    protected System.Web.UI.WebControls.PlaceHolder xmlSpot;
}

public partial class DatabaseOptionsControl
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divQuantityControl;
    protected System.Web.UI.HtmlControls.HtmlInputText txtRecordRange;
    protected System.Web.UI.WebControls.Label lblRecordRange;
    protected System.Web.UI.WebControls.CheckBox chkUseDatabase;
}

public partial class CopyControlPanel
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divCopyControl, divNumCopies, divNumSerializedCopies;
    protected System.Web.UI.HtmlControls.HtmlInputText txtNumCopies, txtNumSerializedCopies;
}

public partial class PreviewControl
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divImgPreview;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnMin, btnUpdate;
    protected System.Web.UI.HtmlControls.HtmlImage imgPreview;
}

public partial class PrintOptionsControl
{
    protected System.Web.UI.WebControls.Panel _printOptionsControlPanel;
    protected System.Web.UI.WebControls.DropDownList _printerPortList, _printerQueueList;
    protected System.Web.UI.HtmlControls.HtmlTableRow _printerPortRow, _printerQueueRow;
}
