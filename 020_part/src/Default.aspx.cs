/*
 * Prepares the data-entry page on load. It reads the shared Config from application state to size
 * the process pool passed to Common, sets the localized page title, passes a mobile-or-BlackBerry
 * flag to Common with the admin link controls, and fills the version label.
 */
using System;
public class _Default : CulturePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
    protected BTDataEntryControl dataEntry;
    protected System.Web.UI.WebControls.Label lblVersion;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        // The cast throws InvalidCastException if the context's profile is not a DefaultProfile.
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.Globals ApplicationInstance
    {
        get { return (ASP.Globals)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Config config = (Config)Application["Config"];
        // A missing Config entry yields zero processes instead of a null dereference.
        int numProcesses = config == null ? 0 : config.NumBtProcesses;
        Common.InitializeBarTenderProcesses(Response, Session, Application, numProcesses);

        Title = Resources.resource.DataEntryPageTitle;
        // Request.UserAgent can be null when the client sends no header.
        Common.HideSiteAdministrationLink(form1, divAdmin, Request.Browser.IsMobileDevice || (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry")));
        Common.SetVersion(lblVersion);
    }
   
}
