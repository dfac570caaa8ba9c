/*
 * Prepares the format selection page on each load, starting the same way as the admin page. It
 * reads Config from application state and passes its process count to
 * Common.InitializeBarTenderProcesses, using 0 when no Config exists. It then sets the page title,
 * tells Common.HideSiteAdministrationLink whether the client is a mobile browser, and fills the
 * version label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

    public class BTFormatSelect : CulturePage, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divAdmin;
        protected BTASPFormatSelectControl formatSelector;
        protected System.Web.UI.WebControls.Label lblVersion;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)this.Context.Profile; }
        }
        protected ASP.Globals ApplicationInstance
        {
            get { return (ASP.Globals)this.Context.ApplicationInstance; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Config config = (Config)Application["Config"];
            int numberOfProcesses = (config != null) ? config.NumBtProcesses : 0;
            Common.InitializeBarTenderProcesses(Response, Session, Application, numberOfProcesses);
            Title = Resources.resource.FormatPageTitle;
            // The flag is true when ASP.NET reports a mobile device or the user agent contains
            // "BlackBerry" (case-sensitive match). The null check stops a request with no
            // User-Agent header from throwing.
            Common.HideSiteAdministrationLink(form1, divAdmin, Request.Browser.IsMobileDevice || (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry")));
            Common.SetVersion(lblVersion);
        }
    }
