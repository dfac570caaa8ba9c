/*
 * Sets up the administration page on each load. It reads the shared Config from application state
 * and passes its process count to Common.InitializeBarTenderProcesses, along with the response,
 * session and application objects. It then sets the page title and version label, and shows or
 * hides the demo-mode label from an app setting.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

    public class BTAdmin : CulturePage, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.Label lblAdminTitle;
        protected System.Web.UI.WebControls.Label lblDemoMode;
        protected BTASPAdminControl adminControl;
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
            // If application state holds no Config entry, a count of 0 is passed rather than
            // dereferencing null.
            int numberOfProcesses = (config != null) ? config.NumBtProcesses : 0;
            Common.InitializeBarTenderProcesses(Response, Session, Application, numberOfProcesses);
            this.Page.Title = Resources.resource.AdminPageTitle;
            Common.SetVersion(lblVersion);
            // The label shows only when demoAdmin is exactly "on", and the comparison is
            // case-sensitive. A missing key yields null, which hides the label.
            lblDemoMode.Visible = ConfigurationManager.AppSettings["demoAdmin"] == "on";
        }
    }
