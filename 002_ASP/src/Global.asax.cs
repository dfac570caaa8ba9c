/*
 * Handles application and session lifecycle events for an ASP.NET site that prints through
 * BarTender. On application start it records the server path and creates the shared Distiller in
 * Common. On application end it disposes that Distiller and closes the BtPool. A session start
 * that finds no loaded Config reads config.xml into Application state, starts the BarTender
 * processes and preloads previews. Each session end releases an admin lock held by that session
 * and deletes stale generated files from the session folder.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using Resources;

using Seagull.BarTender.Print;

namespace ASP
{
    public class Globals : System.Web.HttpApplication
    {

        void Application_Start(object sender, EventArgs e)
        {
            // Session_End builds the session folder path from this stored value.
            Application["ServerPath"] = Server.MapPath("./");
            Common.PDFDistiller = new Distiller();
        }

        void Application_End(object sender, EventArgs e)
        {
            Common.PDFDistiller.Dispose();
            Common.PDFDistiller = null;
            // BtPool is only created during Session_Start, so it may still be null here.
            if (Common.BtPool != null) { Common.BtPool.Close(); Common.BtPool = null; }

            // Forcing a collection and waiting for finalizers lets the objects released above
            // finish their cleanup before the application stops.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        void Application_Error(object sender, EventArgs e)
        {
            // Code that runs when an unhandled error occurs
        }

        void Session_Start(object sender, EventArgs e)
        {
            //  attempt to load config
            Config Config = (Config)Application["Config"];

            // An existing Config that failed to load is reused, so a later session retries reading
            // config.xml.
            if ((Config == null) || (!Config.IsLoaded))
            {
                String ServerPath = Server.MapPath("./");

                if (Config == null) { Config = new Config(); }
                String ErrorString = Config.Read(ServerPath + "config.xml");
                Application["Config"] = Config;                
                // An empty string from Read means success; any other text is kept in Application
                // state.
                if (ErrorString != "") { Application["ErrorString"] = ErrorString; }

                //  create btpool
                int Processes = Config.NumBtProcesses;
                // If the processes cannot start, the error is stored for this session only and
                // previews are skipped.
                if (Common.InitializeBarTenderProcesses(Response, Session, Application, Processes))
                {
                    //  preload sample documents
                    try
                    {
                        // A missing resource folder is ignored; any other failure sets the
                        // application error and redirects to Error.aspx.
                        String sResourcePath = ServerPath + Config.ResourceFolder;
                        Common.LoadPreviews(Common.BtPool, sResourcePath, Config, false);
                    }
                    catch (System.IO.DirectoryNotFoundException) { }
                    catch
                    {
                        Application["ErrorString"] = resource.Error_BarTender;
                        Response.Redirect(@".\Error.aspx");
                        return;
                    }
                }
                else { Session["ErrorString"] = resource.Error_BarTender_UnableToRun; }

            }

            // This step is skipped when the preview load redirects above.
            Session["nPreviewNum"] = 0;
        }

        void Session_End(object sender, EventArgs e)
        {
            //  unlock admin page in case it is locked by this user
            Object AdminLocked = Application["ADMIN_LOCKED"];
            // ADMIN_LOCKED holds the SessionID of the locking session, so only the end of that
            // session clears it.
            if ((AdminLocked != null) && (AdminLocked.ToString() == Session.SessionID)) { Application["ADMIN_LOCKED"] = null; }

            //  delete expired files
            try
            {
                // If Config is absent or any file step throws, the empty catch below ends cleanup
                // quietly.
                Config Config = (Config)Application["Config"];

                String SessionFileSearch = Application["ServerPath"] + Config.SessionFolder;

                String[] aDeleteFiles = { "*.prn", "*.ps", "*.pdf", "*.gif", "*.jpg" };
                foreach (String DeleteFile in aDeleteFiles)
                {
                    // Substring(1) drops the asterisk, so "*.pdf" becomes ".pdf", matched
                    // case-insensitively at the end of each path.
                    String[] SessionFiles = Array.FindAll(System.IO.Directory.GetFiles(SessionFileSearch), f => f.EndsWith(DeleteFile.Substring(1), StringComparison.OrdinalIgnoreCase));
                    foreach (String SessionFile in SessionFiles)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(SessionFile);

                        // Files whose names contain this SessionID are always deleted; others only
                        // once their last access is older than the timeout. For example, with a
                        // 20-minute timeout, a file accessed 25 minutes ago is removed.
                        if (!SessionFile.Contains(Session.SessionID))
                            if (!(fi.LastAccessTime.AddMinutes(Session.Timeout) < DateTime.Now))
                                continue;  //  Skip the .Delete in this case
                        System.IO.File.Delete(fi.FullName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
