public partial class BTASPFormatSelectControl
{
    protected System.Web.UI.WebControls.Label lblDemoMode, lblTotal, lblStartNum, lblEndNum;
    protected System.Web.UI.WebControls.Panel previewPanel;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divCount, divPageNumsTop;
    protected System.Web.UI.WebControls.TextBox txtSearch;
    protected System.Web.UI.WebControls.HyperLink hlUnFilter;
    protected System.Web.UI.HtmlControls.HtmlTable tblPreviews;
    protected System.Web.UI.WebControls.PlaceHolder plcPageNums, plcPageNumsTop;
}
