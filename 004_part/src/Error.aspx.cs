/*
 * Shows the error text that earlier requests left in session and application state, then clears
 * both entries so it appears only once. The session message comes first and any application-wide
 * message is appended; if the combined text is empty a placeholder is shown. The query string can
 * hide the return link, the admin link is hidden for mobile or BlackBerry agents, and the demo
 * label follows the demoAdmin app setting.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Configuration;

public class Error : CulturePage, IRequiresSessionState 
{
    protected System.Web.UI.WebControls.HyperLink HyperLink2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label lblDemoMode;
    protected System.Web.UI.WebControls.Label lblErrorText;
    protected System.Web.UI.WebControls.HyperLink hlReturn;
    protected System.Web.UI.WebControls.Label lblVersion;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The UserAgent null check keeps Contains from being called when the header is missing.
        Common.HideSiteAdministrationLink(form1, divAdmin, (Request.Browser.IsMobileDevice || (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"))));

        this.Page.Title = Resources.resource.ErrorPageTitle;

        lblErrorText.Text = (string)Session["ErrorString"];

        if (Application["ErrorString"] != null)
        {
            lblErrorText.Text += (string)Application["ErrorString"];
        }
        
        // Text is empty here when neither state entry held a message.
        if (lblErrorText.Text.Length < 1)
        {
            lblErrorText.Text = "No Errors.";
        }

        if (Request.QueryString.Get("showLink") == "false")
        {
            hlReturn.Visible = false;
        }

        //This is important! If you don't clear these variables, an error will show up on every page for every session. 
        Application["ErrorString"] = null;
        Session["ErrorString"] = null;

        Common.SetVersion(lblVersion);

        lblDemoMode.Visible = (ConfigurationManager.AppSettings["demoAdmin"] == "on") ? true : false;
    }

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new ASP.Globals ApplicationInstance
    {
        get
        {
            return ((ASP.Globals)(this.Context.ApplicationInstance));
        }
    }
}
