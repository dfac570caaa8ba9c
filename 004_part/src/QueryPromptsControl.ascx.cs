/*
 * Shows a format's query prompts through an XSL transform and saves the entered values back into
 * m_formatData. Page_Load renders QueryPromptXML with QueryPrompts.xsl when the format has query
 * prompts and the configuration enables query strings. UpdateFormatData passes each prompt and its
 * name through UpdateDataIfInput under the same condition. HasQueryPrompts reports the count that
 * the most recent of these two calls recorded.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Xsl;



public partial class QueryPromptsControl : PanelControl
{
    /// <summary>
    /// This stays 0 until Page_Load or UpdateFormatData sets it, so HasQueryPrompts is false before
    /// either runs.
    /// </summary>
    private int m_numQueryPrompts = 0;
    private string m_errorURL;
    
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected new ASP.Globals ApplicationInstance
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
        
        // If this fails, only divQueryPrompts is hidden and the control itself stays visible.
        if (m_formatData.QueryPrompts.Length > 0 && config.UseQueryStrings)
        {
            m_numQueryPrompts = m_formatData.QueryPrompts.Length;

            // Only show QueryPompts section if there are prompts
            if (m_numQueryPrompts > 0 && config.UseQueryStrings)
            {
                String xmlString = m_formatData.QueryPromptXML;
                TextReader textReader = new StringReader(xmlString);

                XmlReader xmlReader = XmlReader.Create(textReader);

                // Then apply the transform to the XML document
                XslCompiledTransform xslt = new XslCompiledTransform();

                String xslPath = Server.MapPath("XSL\\");
                try
                {
                    // A missing or invalid sheet sends the user to ErrorURL, which ends the
                    // request.
                    xslt.Load(xslPath + "\\" + "QueryPrompts.xsl");
                }
                catch
                {
                    Session["ErrorString"] = Resources.resource.Error_XSL_Missing;
                    Response.Redirect(ErrorURL);
                }

                StringBuilder outputString = new StringBuilder();
                XmlWriterSettings settings = xslt.OutputSettings.Clone();
                settings.CheckCharacters = false;
                XmlWriter output_writer = XmlWriter.Create(outputString, settings);

                try
                {
                    // A transform failure hides the control instead of redirecting.
                    xslt.Transform(xmlReader, output_writer);
                    String thing = outputString.ToString();

                    xmlSpot.Controls.Add(new LiteralControl(thing));
                }
                catch
                {
                    Visible = false;
                }
            }
            else
            {
               Visible = false;
            }

            // The spacer is added whenever the outer test passes, even if the transform hid the
            // control.
            AddMobileSpacer();
        }
        else
        {
            divQueryPrompts.Visible = false;
        }
    }

    public override void UpdateFormatData()
    {
        Config config = (Config)Application["Config"];

        // Reload query prompts from afresh
        m_numQueryPrompts = m_formatData.QueryPrompts.Length;

        // if we have some query prompts, save them out
        if (m_numQueryPrompts > 0 && config.UseQueryStrings)
        {
            for (int i = 0; i < m_numQueryPrompts; ++i)
            {
                // QueryPrompts and QueryPromptNames are indexed together, so the two arrays must
                // be in the same order and at least as long as the count.
                m_formatData.QueryPrompts[i] = UpdateDataIfInput(m_formatData.QueryPrompts[i], m_formatData.QueryPromptNames[i]);
            }
        }
        else
        {
            // If there are no prompts or query strings are disabled, the control is hidden at save
            // time as well.
            Visible = false;
        }
    }

    public bool HasQueryPrompts
    {
        get { return m_numQueryPrompts > 0; }
    }


}
