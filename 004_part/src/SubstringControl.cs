/*
 * Renders a format's substrings as labelled rows and writes edited values back into the same
 * array. Page_Load and UpdateFormatData both refresh the substring count from m_formatData, which
 * HasSubstrings reports. Both act only when there are substrings and the Config in application
 * state enables them. Names starting with "x" get no row on load but are still passed through the
 * update.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class SubstringControl : PanelControl
{
    private int m_nNumSubStrings;
    private string m_errorURL;

    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.HtmlControls.HtmlTable tblSubStrings;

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
        // Substrings and SubstringNames are indexed together, so they must have the same length.
        m_nNumSubStrings = m_formatData.Substrings.Length;


        if (m_nNumSubStrings > 0 && config.UseSubstrings)
        {
            for (int i = 0; i < m_nNumSubStrings; i++)
            {
                // For names {"Title","xKey"} one row is added, yet the count stays 2.
                if(!m_formatData.SubstringNames[i].StartsWith("x"))
                    AddLabelledTextToTable(tblSubStrings, m_formatData.SubstringNames[i], m_formatData.Substrings[i]);
            }
            
            AddMobileSpacer();

            Visible = true;
        }
        else
        {
            Visible = false;
        }

    }

    public bool HasSubstrings
    {
        get
        {

            // False until Page_Load or UpdateFormatData has set the count, and true even when
            // substrings are disabled in Config.
            return m_nNumSubStrings > 0;
        }

    }
    public override void UpdateFormatData()
    {
        Config config = (Config)Application["Config"];

        m_nNumSubStrings = m_formatData.Substrings.Length;

        if (m_nNumSubStrings > 0 && config.UseSubstrings)
        {
            for (int i = 0; i < m_nNumSubStrings; i++)
            {
                string o = UpdateDataIfInput(m_formatData.Substrings[i], m_formatData.SubstringNames[i]);
                m_formatData.Substrings[i] = o;
            }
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
