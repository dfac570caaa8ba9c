/*
 * Lists the .btw files in the configured resource folder as a paged, optionally filtered gallery
 * of thumbnail links to the data entry page. Page_Load works out the page number and search filter
 * from the query string, the posted search box or Session. It then filters and sorts the file
 * names, computes the start and end index of the visible slice, and renders that slice through
 * WriteFreeLayout or WriteStaticLayout. Both layouts build each entry with
 * getHyperlinkPanelForFormat, which creates or rebuilds thumbnails on disk. WritePageNumbers adds
 * the paging links built by GetURLForPage, and the page index and filter carry over between
 * requests in Session.
 */
using System;
using System.IO;
using System.Configuration;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class BTASPFormatSelectControl: System.Web.UI.UserControl
{
    /// <summary>
    /// Physical path of the resource folder. File and thumbnail names are appended to it directly,
    /// so it relies on the mapped path ending in a separator.
    /// </summary>
    private String m_sPath;
    private String m_sDataEntryURL = null;
    private String m_errorURL;
    
    /// <summary>
    /// Zero-based page index. The "page" query value is one-based and is converted when parsed.
    /// </summary>
    private int m_pageNum = 0;
    private String m_sSearchFilter;
    /// <summary>
    /// Start is inclusive and end is exclusive. Together they bound the slice of m_sFileNames shown
    /// on this page.
    /// </summary>
    private int m_nStartFormat;
    private int m_nEndFormat;

    /// <summary>
    /// Full paths of the .btw files. After search filtering this array holds only the matches, and
    /// later it is sorted.
    /// </summary>
    private String[] m_sFileNames;

    public String DataEntryURL
    {
        get
        {
            return m_sDataEntryURL;
        }
        set
        {
            m_sDataEntryURL = value;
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
        // If Application["ErrorString"] holds more than three characters, every load of this
        // control goes to ErrorURL. Response.Redirect(string) ends the request, so nothing below
        // runs.
        if (Application["ErrorString"] != null && Application["ErrorString"].ToString().Length > 3)
        {
            Response.Redirect(ErrorURL);
            return;
        }

        // The demo label shows only when the appSetting "demoAdmin" is exactly "on". A missing key
        // yields null and hides it.
        lblDemoMode.Visible = ConfigurationManager.AppSettings["demoAdmin"] == "on";

        Config config = (Config)Application["Config"];
        m_sPath = Server.MapPath(config.ResourceFolder);

        try
        {
            // Any failure to list the folder, such as a missing directory, shows a message and
            // returns before paging or rendering.
            m_sFileNames = Directory.GetFiles(m_sPath, "*.btw");
        }
        catch (Exception)
        {
            Label label1 = new Label();
            label1.Text = Resources.resource.Error_FolderDoesntExist;
            previewPanel.Controls.Add(label1);

            return;
        }

        // A page value in the query string takes priority. Without one, the index saved in Session
        // from the last request is reused.
        String pageString = Request.QueryString.Get("page");
        if (pageString == null)
        {
            Object pageNum = Session["PageNumber"];
            if (pageNum != null)
                m_pageNum = (int)pageNum;
        }
        else
        {
            try
            {
                // For example, "?page=3" gives index 2. A value that is not a number falls back to
                // the first page.
                m_pageNum = int.Parse(pageString) - 1;
            }
            catch
            {
                m_pageNum = 0;
            }
        }

        // An empty folder returns before the search handling, so the saved search string is left
        // unchanged.
        if (m_sFileNames.Length == 0)
        {
            Label label1 = new Label();
            label1.Text = Resources.resource.Error_NoFormats;
            previewPanel.Controls.Add(label1);

            divCount.Visible = false;

            return;
        }

        // SEARCH STUFF
        if (Request.Form.Get(txtSearch.UniqueID) != null) // this basically happens when they first click 'search' - reset page to 0
        {
            // A posted search replaces any query-string or Session filter.
            m_sSearchFilter = txtSearch.Text;
            m_pageNum = 0;
        }
        else if (Request.QueryString.Get("search") != null)
        {
            // This is the filter carried by paging links built in GetURLForPage.
            m_sSearchFilter = Request.QueryString.Get("search");
        }
else if (Session["SearchString"] != null)
        {
            m_sSearchFilter = (String)Session["SearchString"];
        }

        if (m_sSearchFilter != null && m_sSearchFilter != "")
        {
            // Matching is case-insensitive and checks the file name without its extension. For
            // example, "lab" matches "Label1.btw", but "btw" matches nothing.
            txtSearch.Text = m_sSearchFilter;

            ArrayList temp = new ArrayList();
            String search = m_sSearchFilter.ToUpper();

            for (int i = 0; i < m_sFileNames.Length; i++)
            {
                String name = Path.GetFileName(m_sFileNames[i]);
                // Every name has a dot because of the "*.btw" pattern, so LastIndexOf never
                // returns -1 here.
                name = name.Substring(0, name.LastIndexOf(".")); // cut off the format too!

                if (name.ToUpper().Contains(search))
                    temp.Add(m_sFileNames[i]);
            }

            // put filtered file names into m_sFileNames
            Array.Copy(temp.ToArray(), m_sFileNames, temp.Count);
            // The matches overwrite the front of the existing array, and Resize then trims it. For
            // example, 5 files with 2 matches leave an array of length 2.
            Array.Resize(ref m_sFileNames, temp.Count);

            hlUnFilter.Visible = true;
        }
        else
        {
            hlUnFilter.Visible = false;
        }

        // An empty or null filter is saved too, which clears a previously saved search.
        Session["SearchString"] = m_sSearchFilter;
        // END SEARCH STUFF

        // Clamps to the last page. With 25 files and 10 per page the maximum index is 2, and with
        // 20 files it is 1. These checks use the filtered count, and NumPerPage must not be
        // zero.
        if (m_pageNum < 0)
            m_pageNum = 0;
        else if (m_pageNum > (m_sFileNames.Length / config.NumPerPage) && ((m_sFileNames.Length % config.NumPerPage) != 0))
            m_pageNum = (m_sFileNames.Length / config.NumPerPage);
        else if (m_pageNum > ((m_sFileNames.Length / config.NumPerPage) - 1) && ((m_sFileNames.Length % config.NumPerPage) == 0))
            m_pageNum = (m_sFileNames.Length / config.NumPerPage) - 1;

        // The clamped index is saved so a later request without a "page" value returns to the same
        // page.
        Session["PageNumber"] = m_pageNum;


        // For example, with index 2, 10 per page and 25 files, start is 20 and end is min(30, 25)
        // = 25. The labels then read 21 to 25.
        m_nStartFormat = m_pageNum * config.NumPerPage;
        m_nEndFormat = Math.Min((m_pageNum + 1) * config.NumPerPage, m_sFileNames.Length);

        if (m_sFileNames.Length == 0)
        {
            divCount.Visible = false;
        }

        // The end label needs no +1 because an exclusive zero-based end equals the one-based
        // number of the last entry shown.
        lblTotal.Text = "" + m_sFileNames.Length;
        lblStartNum.Text = "" + (m_nStartFormat + 1);
        lblEndNum.Text = "" + m_nEndFormat;

        // The slice bounds depend only on the count, so sorting here still makes each page show
        // the names in current-culture sorted order.
        Array.Sort(m_sFileNames);

        if (m_sFileNames.Length == 0)
        {
            // The user's filter is HTML-encoded before it is placed into the markup of the "no
            // formats found" message.
            previewPanel.Controls.Add(new LiteralControl(String.Format(Resources.resource.NoFormatsFound, Server.HtmlEncode(m_sSearchFilter))));
        }
        else if (config.Layout == "FREE")
        {
            // No branch matches a Layout other than "FREE" or "STATIC", so no previews are
            // rendered, but page numbers are still written.
            WriteFreeLayout();
        }
        else if (config.Layout == "STATIC")
        {
            WriteStaticLayout();
        }

        WritePageNumbers();
    }

    protected Panel getHyperlinkPanelForFormat(int index)
    {
        // The extension is dropped to form both the caption and the thumbnail name. For example,
        // "Ship.btw" uses "Ship" plus config.ImageType.
        String nodeName = Path.GetFileName(m_sFileNames[index]);
        String file = nodeName.Substring(0, nodeName.LastIndexOf("."));

        Config config = (Config)Application["Config"];

        String imageName = file + "." + config.ImageType;

        // Missing thumbnails are created on demand in the resource folder next to the format file.
        if (!File.Exists(m_sPath + imageName))
        {
            try
            {
                Common.MakeThumbnail(Common.BtPool, config, m_sFileNames[index]);
            }
            catch
            {
                Session["ErrorString"] = Resources.resource.Error_BarTender;
                // Response.Redirect ends the request, so a failed thumbnail build never reaches
                // the image load below.
                Response.Redirect(ErrorURL);
            }
        }

        HyperLink hyperLink1 = new HyperLink();

        HyperLink hyperLink2 = new HyperLink();

        // Both links point to the data entry page and pass the URL-encoded file name, including
        // its extension.
        hyperLink1.NavigateUrl = "." + "/" + DataEntryURL + "?fileName=" + Server.UrlEncode(nodeName);

        hyperLink2.NavigateUrl = hyperLink1.NavigateUrl;

        String picName = Server.HtmlEncode(imageName);
        // '#' is escaped after HTML encoding because an unescaped '#' would start a URL fragment
        // and cut off the image name.
        picName = picName.Replace("#", "%23");
        HtmlImage picture1 = new HtmlImage();
        // The last character of ResourceFolder, its trailing separator, is replaced with "/". For
        // example, "Formats\" yields "./Formats/Ship.png".
        picture1.Src = "./" + config.ResourceFolder.Substring(0, config.ResourceFolder.Length - 1) + "/" + picName;

        // The image is opened only to read its size and is disposed at once. Image.FromFile keeps
        // the file locked until disposal, which would block the File.Delete below.
        System.Drawing.Image image1 = System.Drawing.Image.FromFile(m_sPath + imageName);
        System.Drawing.SizeF dim = image1.PhysicalDimension;
        image1.Dispose();

        // With both dimensions fixed, the thumbnail is rebuilt only when it is larger than the
        // configured size in both dimensions and Common.Difference exceeds 1 for each. With one
        // dimension automatic, only the fixed dimension's Common.Difference is tested.
        if (!config.AutoHeight && !config.AutoWidth &&
             Common.Difference((int)dim.Width, config.Width) > 1 &&
             Common.Difference((int)dim.Height, config.Height) > 1 && dim.Width > config.Width && dim.Height > config.Height ||
          (!config.AutoHeight && config.AutoWidth && Common.Difference((int)dim.Height, config.Height) > 1 ||
           !config.AutoWidth && config.AutoHeight && Common.Difference((int)dim.Width, config.Width) > 1))
        {
            File.Delete(m_sPath + imageName);

            try
            {
                Common.MakeThumbnail(Common.BtPool, config, m_sFileNames[index]);
            }
            catch
            {
                Session["ErrorString"] = Resources.resource.Error_BarTender;
                Response.Redirect(ErrorURL);
            }

            // The size is read again because the rebuilt file may have different dimensions.
            image1 = System.Drawing.Image.FromFile(m_sPath + imageName);
            dim = image1.PhysicalDimension;
            image1.Dispose();
        }

        picture1.Width = (int)dim.Width;
        picture1.Height = (int)dim.Height;

        Panel containerPanel = new Panel();

        // A taller image gets a minimum height so the box can grow. Otherwise the height is fixed
        // so entries line up. For example, Height 100 gives 110px either way.
        if (picture1.Height > config.Height)
        {
            containerPanel.Style.Add("Min-Height", (config.Height + 10).ToString() + "px");
        }
        else
        {
            containerPanel.Style.Add("Height", (config.Height + 10).ToString() + "px");
        }


        if (picture1.Width > config.Width)
        {
            containerPanel.Style.Add("Min-Width", (config.Width + 10).ToString() + "px");
        }
        else
        {
            containerPanel.Style.Add("Width", (config.Width + 10).ToString() + "px");
        }

        // Zero line height and font size stop text metrics from adding space around the inline
        // image.
        containerPanel.Style.Add("line-height", "0px");
        containerPanel.Style.Add("font-size", "0px");
        containerPanel.Style.Add("display", "block");

        // The image link and the caption link are separate controls that share one URL, so both
        // the picture and the name are clickable.
        hyperLink2.Controls.Add(picture1);
        containerPanel.Controls.Add(hyperLink2);

        hyperLink1.Controls.Add(new LiteralControl("<br>" + file));

        Panel finalPanel = new Panel();

        finalPanel.Controls.Add(containerPanel);
        finalPanel.Controls.Add(hyperLink1);

        return finalPanel;
    }

    protected void WriteFreeLayout()
    {
        // Entries are simply appended one after another, so their arrangement is left to the
        // "previewImage" CSS class.
        for (int j = m_nStartFormat; j < m_nEndFormat; ++j)
        {
            Panel finalPanel = getHyperlinkPanelForFormat(j);

            Panel previewPanel2 = new Panel();
            previewPanel2.CssClass = "previewImage";
            previewPanel2.Controls.Add(finalPanel);

            this.previewPanel.Controls.Add(previewPanel2);

            // BlackBerry agents get extra empty paragraphs between entries. A missing User-Agent
            // counts as not BlackBerry.
            if (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"))
                this.previewPanel.Controls.Add(new LiteralControl("<p /><p />"));
        }
    }

    protected void WriteStaticLayout()
    {
        Config config = (Config)Application["Config"];

        // Rows are rounded up. For example, 10 per page in 3 columns gives 3 rows plus 1, so 4
        // rows.
        int numRows = config.NumPerPage / config.NumCols;
        if (config.NumPerPage % config.NumCols > 0)
            numRows++;

        int index = m_nStartFormat;

        // Rows are always added for a full page, so a short last page can leave trailing rows with
        // no cells.
        for (int j = 0; j < numRows; j++)
        {
            // Table each row
            HtmlTableRow tableRow = new HtmlTableRow();
            tableRow.VAlign = "Bottom";

            tblPreviews.Rows.Add(tableRow);

            // index continues across rows and stops at m_nEndFormat, which ends the last row
            // early.
            for (int i = 0; i < config.NumCols && index < m_nEndFormat; i++, index++)
            {
                HtmlTableCell tableCell = new HtmlTableCell();
                tableCell.Align = "bottom";

                Panel finalPanel = getHyperlinkPanelForFormat(index);

                Panel previewPanel2 = new Panel();
                previewPanel2.CssClass = "previewImage";

                previewPanel2.Controls.Add(finalPanel);

                tableCell.Controls.Add(previewPanel2);

                if (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"))
                    tableCell.Controls.Add(new LiteralControl("<p /><p />"));

                tableRow.Controls.Add(tableCell);
            }
        }
    }

    protected String GetURLForPage(int pageNum)
    {
        // Only the last path segment is kept, with its leading slash. For example,
        // "/app/Select.aspx" becomes "./Select.aspx?page=2".
        String relativePath = Request.Url.AbsolutePath;
        relativePath = relativePath.Substring(relativePath.LastIndexOf("/"));
        String getString = "." + relativePath + "?page=" + pageNum;

        // The filter is carried in the link so paging keeps the current search. Page_Load reads it
        // from the query string.
        if (m_sSearchFilter != "")
            getString += "&search=" + Server.UrlEncode(m_sSearchFilter);

        return getString;
    }

    protected HyperLink GetHyperlinkForPage(int pageNum, String sText)
    {
        HyperLink hyperLink1 = new HyperLink();

        hyperLink1.Text = sText;

        // pageNum here is the one-based query value, not the zero-based index.
        hyperLink1.NavigateUrl = GetURLForPage(pageNum);

        return hyperLink1;
    }


    protected void WritePageNumbers()
    {
        Config config = (Config)Application["Config"];

        // The page count is rounded up. For example, 25 files at 10 per page give 2 plus 1, so 3
        // pages.
        int numPages = (m_sFileNames.Length / config.NumPerPage);
        if (m_sFileNames.Length % config.NumPerPage != 0)
            numPages++;

        if (numPages > 1)
        {
            if (m_pageNum > 0)
            {
                // Passing the zero-based m_pageNum as a one-based value points to the previous
                // page. For example, index 2 produces "?page=2", which loads index 1.
                plcPageNums.Controls.Add(GetHyperlinkForPage(m_pageNum, "&laquo;" + Resources.resource.Prev));
                // The top and bottom placeholders each get their own instances, because a control
                // can belong to only one parent.
                plcPageNumsTop.Controls.Add(GetHyperlinkForPage(m_pageNum, "&laquo;" + Resources.resource.Prev));

                Label plcPageNum = new Label();
                plcPageNum.Text = " ";

                plcPageNums.Controls.Add(plcPageNum);

                plcPageNum = new Label();
                plcPageNum.Text = " ";

                plcPageNumsTop.Controls.Add(plcPageNum);
            }

            for (int i = 0; i < numPages; i++)
            {
                if (i != m_pageNum)
                {
                    // Other pages become links with one-based numbers. The current page is a label
                    // with the "current" class instead.
                    plcPageNums.Controls.Add(GetHyperlinkForPage(i + 1, "" + (i + 1)));
                    plcPageNumsTop.Controls.Add(GetHyperlinkForPage(i + 1, "" + (i + 1)));
                }
                else
                {
                    Label aLabel1 = new Label();
                    aLabel1.Text = "" + (i + 1);
                    aLabel1.CssClass = "current";
                    plcPageNums.Controls.Add(aLabel1);

                    aLabel1 = new Label();
                    aLabel1.Text = "" + (i + 1);
                    aLabel1.CssClass = "current";
                    plcPageNumsTop.Controls.Add(aLabel1);
                }

                Label label1 = new Label();
                label1.Text = " ";
                plcPageNums.Controls.Add(label1);

                Label label1b = new Label();
                label1b.Text = " ";
                plcPageNumsTop.Controls.Add(label1b);
            }

            if (m_pageNum < numPages - 1)
            {
                // m_pageNum + 2 is the next page as a one-based value. For example, index 1
                // produces "?page=3", which loads index 2.
                plcPageNums.Controls.Add(GetHyperlinkForPage(m_pageNum + 2, Resources.resource.Next + "&raquo;"));
                plcPageNumsTop.Controls.Add(GetHyperlinkForPage(m_pageNum + 2, Resources.resource.Next + "&raquo;"));
            }
        }
        else
        {
            // Only the top bar is hidden. The bottom placeholder is simply left without controls.
            divPageNumsTop.Visible = false;
        }

        String relativePath = Request.Url.AbsolutePath;
        relativePath = relativePath.Substring(relativePath.LastIndexOf("/"));
        // "page=0" parses to index -1, which Page_Load clamps to 0. The empty "search" value
        // clears the saved filter.
        hlUnFilter.NavigateUrl = "." + relativePath + "?page=0&search=";
    }

 /// <summary>
 /// These typed views of the context profile and application instance hide the base members. Each
 /// cast throws if the runtime type differs.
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
