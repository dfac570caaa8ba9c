/*
 * Renders a format's graphic prompt screen and writes the posted answers back into m_formatData.
 * Page_Load passes the prompt XML through fixPrompts, which stores each input's default value and
 * renames its NAME to "promptControl" plus its position. It then turns the result into HTML with
 * an XSL sheet and sizes the panel from the background width. UpdateFormatData reads the form
 * fields with the same numbering, in the same document order, and maps each posted value back to
 * the original prompt name. Both methods select inputs with the same XPath union, which keeps the
 * indexes aligned.
 */
using System;
using System.IO;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Xsl;
using System.Text;
using System.Xml.XPath;
using System.Globalization;


public partial class PromptControl : PanelControl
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

        // This is a fallback width. For graphic prompts it is replaced below with the width taken
        // from the XML.
        divPrompt.Style.Add("Width", "500px");

        if (config.UseGraphicPrompt)
        {
            String xslPath = Server.MapPath("XSL\\");
            String xmlString = "";
          
            xmlString = m_formatData.PromptString;
            // Defaults are stored in m_formatData here, before rendering, so unanswered prompts
            // already hold their initial values.
            xmlString = fixPrompts(xmlString);
            
            // bLoaded is set before the empty check, so HasPrompt then just returns Visible, which
            // becomes false for an empty prompt string.
            bLoaded = true;
            if (String.IsNullOrEmpty(xmlString))
            {
                Visible = false;
                return;
            }
            
            TextReader textReader = new StringReader(xmlString);

            XmlReader xmlReader = XmlReader.Create(textReader);

            // Then apply the transform to the XML document
            XslCompiledTransform xslt = new XslCompiledTransform();

            try
            {
                // Mobile devices and BlackBerry user agents get a separate sheet. A request
                // without a User-Agent header leaves UserAgent null, which counts as not
                // BlackBerry.
                if (Request.Browser.IsMobileDevice || (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry")))
                {
                    // Mobile devices and BlackBerry agents use mobilePrompt.xsl. All other
                    // browsers use prompt.xsl from the same XSL folder.
                    xslt.Load(xslPath + "\\" + "mobilePrompt.xsl");
                }
                else
                {
                    xslt.Load(xslPath + "\\" + "prompt.xsl");
                }
            }
            catch
            {
                Session["ErrorString"] = Resources.resource.Error_XSL_Missing;
                // Response.Redirect ends the request, so the transform below never runs with an
                // unloaded sheet.
                Response.Redirect(ErrorURL);
            }

            StringBuilder outputString = new StringBuilder();
            XmlWriterSettings settings = xslt.OutputSettings.Clone();
            // The writer is not allowed to reject characters that are invalid in XML, so such text
            // in the prompts still reaches the page.
            settings.CheckCharacters = false;

            XmlWriter output_writer = XmlWriter.Create(outputString, settings);

            xslt.Transform(xmlReader, output_writer);
            String transform = outputString.ToString();

            // The transform output goes into the page as raw markup, and its form fields carry the
            // renamed promptControlN names.
            xmlSpot.Controls.Add(new LiteralControl(transform));

            XmlDocument xml = new XmlDocument();//Create an XML object
            // The original prompt string is parsed again, not the renamed copy, only to read the
            // background width. No resolver is set, so external resources are not fetched.
            xml.XmlResolver = null;
            xml.LoadXml(xmlString);

            XmlNodeList xmlNode = xml.SelectNodes("PROMPTSCREEN/BACKGROUND/DIMENSION/WIDTH");
            String sWidth = xmlNode.Item(0).InnerText;
                
            CultureInfo ci = new CultureInfo("en-US");
            // Parsing with en-US fixes the decimal point, and 34 px is added. For example, WIDTH
            // "466.5" gives "500.5px".
            double dWidth = Double.Parse(sWidth, ci) + 34;
            divPrompt.Style.Add("width", ""+dWidth.ToString(ci) + "px");

            AddMobileSpacer();
        }
        else
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Before Page_Load runs, HasPrompt decides visibility from whether PromptString is non-empty.
    /// Afterwards it reports the visibility Page_Load chose.
    /// </summary>
    private Boolean bLoaded = false;
    public Boolean HasPrompt
    {
        get
        {
            if (!bLoaded)
            {
                Visible = (m_formatData.PromptString != "");
            }
            return Visible;
        }
    }

    public override void UpdateFormatData()
    {
        Config config = (Config)Application["Config"];

        String currXML = m_formatData.PromptString;

        // Answers are read only on a request with form data when graphic prompts are on. Without
        // prompt XML, nothing changes.
        if (Request.Form.Count > 0 && config.UseGraphicPrompt && currXML != null && currXML != "")
        {
            int i = 0;
            XmlDocument xml = new XmlDocument();//Create an XML object
            xml.XmlResolver = null;
            StringReader strReader = new StringReader(currXML);

            xml.Load(strReader);

            // Because this XPath union matches fixPrompts, the Nth node here is the one renamed to
            // "promptControl" + N for the form.
            XmlNodeList nodes = xml.SelectNodes("//EDITBOX | //LISTBOX | //DROPDOWN | //RADIOBUTTONGROUP | //CHECKBOX");

            foreach (XmlNode node in nodes)
            {
                String type = node.Name;
                
                XmlNode nameNode = node.SelectSingleNode(".//NAME");
                String name = nameNode.InnerText;
                
                // i advances for every node, including ones with no posted value, so later indexes
                // stay aligned.
                String controlName = "promptControl" + i++;

                String current_data = Request.Form.Get(controlName);


                // Checkboxes are handled even without a posted value, because browsers send
                // nothing for an unchecked box.
                if (current_data != null || type == "CHECKBOX")
                {
                    switch (type)
                    {
                        // Edit boxes and radio groups store the posted text unchanged.
                        case "EDITBOX":
                        case "RADIOBUTTONGROUP":
                            
                            break;
                        case "LISTBOX":
                        case "DROPDOWN":
                            // The posted text is matched against LIST_ITEM, and that item's
                            // LIST_ITEM_VALUE is stored. If there is no value node, the displayed
                            // text is kept.
                            String xpath = String.Format(".//LIST_ITEMS[LIST_ITEM={0}]", QuoteXPathLiteral(current_data));
                            XmlNode currItemXML = node.SelectSingleNode(xpath);
                            XmlNode valueText = currItemXML.SelectSingleNode(".//LIST_ITEM_VALUE");
                    
                            if (valueText == null)
                                break;

                            current_data = valueText.InnerText;
                            break;
                        case "CHECKBOX":
                            XmlNode recordValue = null;

                            // A posted "on" means checked, and the format's CHECKED_VALUE is
                            // stored in its place.
                            if (current_data == "on")
                            {
                                recordValue = node.SelectSingleNode(".//CHECKED_VALUE");
                                current_data = recordValue.InnerText;
                                break;
                            }

                            // No posted value means unchecked, so UNCHECKED_VALUE is stored. Any
                            // other posted text is kept as it is.
                            if (current_data == null)
                            {
                                recordValue = node.SelectSingleNode(".//UNCHECKED_VALUE");
                                current_data = recordValue.InnerText;
                            }

                            break;
                    }
                }


                // Values are stored under the original NAME from PromptString, not under the form
                // field name.
                if (current_data != null)
                {
                    m_formatData.SetPrompt(name, current_data);
                }
            }

        }
    }

    /// <summary>
    /// Builds an XPath string literal for any text. "abc" becomes 'abc', and text with a single
    /// quote uses double quotes instead.
    /// </summary>
    private static String QuoteXPathLiteral(String value)
    {
        if (!value.Contains("'"))
            return "'" + value + "'";

        if (!value.Contains("\""))
            return "\"" + value + "\"";

        // When both quote types appear, the text is split at each single quote and rejoined with
        // concat. For example, a'b"c becomes concat('a', "'", 'b"c').
        return "concat('" + value.Replace("'", "', \"'\", '") + "')";
    }

    /// <summary>
    /// Returns the prompt XML with each input's NAME replaced by its form field name. As a side
    /// effect it stores each input's initial value in m_formatData. Null or empty input is returned
    /// unchanged.
    /// </summary>
    private String fixPrompts(String xmlString)
    {
        if (xmlString != null && xmlString != "")
        {
            int i = 0;
            XmlDocument xml = new XmlDocument();//Create an XML object
            xml.XmlResolver = null;
            StringReader strReader = new StringReader(xmlString);

            xml.Load(strReader);

            XmlNodeList nodes = xml.SelectNodes("//EDITBOX | //LISTBOX | //DROPDOWN | //RADIOBUTTONGROUP | //CHECKBOX");

            foreach (XmlNode node in nodes)
            {               
                // Here NAME, TEXT and the checkbox values are read as direct children of the input
                // node.
                XmlNode nameNode = node.SelectSingleNode("NAME");
                String name = nameNode.InnerText;
                XmlNode value = null;

                // A checkbox's initial value depends on whether SELECTED is exactly "TRUE". Other
                // inputs use their TEXT.
                if (node.Name == "CHECKBOX")
                {
                    XmlNode selected = node.SelectSingleNode("SELECTED");

                    if (selected.InnerText == "TRUE")
                    {
                        value = node.SelectSingleNode("CHECKED_VALUE");
                    }
                    else
                    {
                        value = node.SelectSingleNode("UNCHECKED_VALUE");
                    }
                }
                else
                {
                    value = node.SelectSingleNode("TEXT");
                }

                // An input without a value node gets no stored default, but it is still renamed
                // and counted.
                if (value != null)
                {
                    String currentValue = value.InnerText;
                    m_formatData.SetPrompt(name, currentValue);
                }

                // The renaming happens after the original name has been used to store the default,
                // so the default goes under the real prompt name.
                String controlName = "promptControl" + i++;
                nameNode.InnerText = controlName;
            }

            xml.PreserveWhitespace = true;
            TextWriter tw = new StringWriter();
            xml.Save(tw);

            return tw.ToString();
        }

        return xmlString;
    }
}
