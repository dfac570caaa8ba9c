/*
 * Releases the application-wide admin lock when this page loads, but only if the current session
 * holds it. The lock is an Application entry that stores a session ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

public partial class AdminLogoff : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Object o = Application["ADMIN_LOCKED"];

        // If another session holds the lock, it stays in place, so one session's logoff cannot
        // free another's lock.
        if (o != null && o.ToString() == Session.SessionID)
        {
            Application["ADMIN_LOCKED"] = null;
        }
    }

 /// <summary>
 /// This typed view casts the context profile and throws if its runtime type differs.
 /// </summary>
 new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

 new protected ASP.Globals ApplicationInstance
    {
        get
        {
            return (ASP.Globals)this.Context.ApplicationInstance;
        }
    }
}
