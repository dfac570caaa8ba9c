/*
 * Lists the configured text databases in a panel and resolves each database entry to the file name
 * or path that will be used, reporting any file that does not exist. Page_Load hides the panel
 * when there are no text databases or the Config held in application state turns them off.
 * UpdateFormatData overwrites m_formatData.TextDatabases in place, so after it runs each entry
 * holds its resolved form.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class TextDatabaseControl : PanelControl
{
    private string m_errorURL;

    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.HtmlControls.HtmlTable tblDatabase;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divDB;

    public string ErrorURL
    {
        get
        {
            return m_errorURL;
        }
        set
        {
            m_errorURL = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Config config = (Config)Application["Config"];

        //Hide the Database Panel if there are no text databases or the config hides it.
        if (m_formatData.TextDatabases.Length == 0 || !config.UseTextDatabase)
        {
            divDB.Visible = false;
            return;
        }
        
        AddMobileSpacer();
    }

    public override void UpdateFormatData()
    {
        Config config = (Config)Application["Config"];
        string resourceFolder = Server.MapPath(config.ResourceFolder);

        for (int i = 0; i < m_formatData.TextDatabases.Length; i++)
        {
            string textDatabase = UpdateDataIfInput(m_formatData.TextDatabases[i], m_formatData.TextDatabaseNames[i]);

            string path = textDatabase;
            string filename = Path.GetFileName(textDatabase);
            // The folder and file name are joined by plain string concatenation, so this is only a
            // valid path when resourceFolder ends with a directory separator.
            string resourcePath = resourceFolder + filename;

            // Relative entries, entries already inside the resource folder, and entries that
            // UpdateDataIfInput changed are cut down to their file name and resolved under the
            // resource folder. For example, a stored, unchanged rooted path outside that folder
            // stays whole, while "sub\a.txt" becomes "a.txt".
            if (!Path.IsPathRooted(textDatabase) || resourcePath == path || textDatabase != m_formatData.TextDatabases[i])
            {
                path = resourcePath;
                textDatabase = filename;
            }
            else
            {
                //We allow for configured paths outside the resource folder and don't chop them off. This could be another independent folder.
                textDatabase = path;
            }

            if (!File.Exists(path))
            {
                // A missing file is still written back and listed below, so the error sits
                // alongside the row.
                SetPrintError(Resources.resource.Error_BadTextDatabase + textDatabase, false);
            }

            m_formatData.TextDatabases[i] = textDatabase; 
            AddLabelledTextToTable(tblDatabase, m_formatData.TextDatabaseNames[i], textDatabase);
        }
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
