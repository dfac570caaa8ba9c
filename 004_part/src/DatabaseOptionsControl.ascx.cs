/*
 * A panel control for a format's database options. On load it either adds the mobile spacer or
 * hides the quantity section. UpdateFormatData copies the record range and the use-database
 * checkbox into m_formatData, but only when the format has databases and the configuration enables
 * database options.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class DatabaseOptionsControl : PanelControl
{
    private String m_errorURL;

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
    
    public String ErrorURL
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

        // Both Page_Load and UpdateFormatData repeat this same test, so the inputs they read are
        // the inputs that were shown.
        if (m_formatData.NumDatabases > 0 && config.UseDatabaseOptions)
        {
            AddMobileSpacer();
        }
        else
        {
            // Only the quantity div is hidden here; the control itself stays visible.
            divQuantityControl.Visible = false;
        }
    }

    override public void UpdateFormatData()
    {
        Config config = (Config)Application["Config"];

        if (m_formatData.NumDatabases > 0 && config.UseDatabaseOptions)
        {
            // Handle Record Range UpdateFormatData_SelectRecordsAtPrint
            if (m_formatData.SelectRecordsAtPrint) // Uses a RECORD RANGE
                m_formatData.RecordRange = this.txtRecordRange.Value;
            else
            {
                this.txtRecordRange.Visible = false;
                this.lblRecordRange.Visible = false;
            }
            
            // Handle Use Database Check UpdateFormatData_UseDatabase
            m_formatData.UseDatabase = chkUseDatabase.Checked;
        }

    }
}
