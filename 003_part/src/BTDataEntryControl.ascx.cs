/*
 * Code-behind for a user control that loads a BarTender label format named in the query string and
 * binds its data to child panels for entering data, previewing and printing. Page_Load works out
 * the resource and session folders and subscribes to the children's error and info events. It
 * checks that the requested file lies inside the resource folder, then runs
 * BtTask_UpdateFormatData jobs through Common.BtPool against a FormatData object kept in session
 * and shared with every child panel. Task failures reach the page through TaskComplete, which sets
 * hasError, and Page_Unload removes the event handlers that Page_Load added.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Web.Profile;

using Seagull.BarTender.Print;


public partial class BTDataEntryControl : UserControl {
    /// <summary>
    /// File name taken from the query string after URL decoding; it stays null when the request has
    /// no fileName parameter.
    /// </summary>
    protected string m_sFileName = "";

    /// <summary>
    /// Physical paths mapped from config.ResourceFolder and config.SessionFolder on every load; the
    /// format file path is built as ResourcePath followed by the file name.
    /// </summary>
    private string ResourcePath;
    private string SessionPath;
    private string m_errorURL;
    /// <summary>
    /// The delegate instances are kept in fields so that Page_Unload can remove the same objects
    /// that Page_Load added.
    /// </summary>
    private PanelControl.PrintErrorDelegate errorDelegate;
    private PanelControl.PrintInfoDelegate infoDelegate;
    /// <summary>
    /// Set by TaskComplete when a pool task reports a status other than TaskOK; Page_Load reads it
    /// after the second update task.
    /// </summary>
    private bool hasError;

    // Properties
    public string ErrorURL
    {
        get { return m_errorURL; }
        set { m_errorURL = value; }
    }
    
    // Handlers
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        // Sends the user back to the format selection page, resolved relative to the current URL.
        Response.Redirect(@".\BTFormatSelect.aspx");
    }
    protected void TimeoutRedirect()
    {
        // Builds the timeout message from resource strings and the session timeout in minutes; for
        // example, a Timeout of 1 picks SingleMinute and 20 picks PluralMinutes.
        Session["ErrorString"] = Resources.resource.Error_SessionTimeOut + " " +
            Resources.resource.Error_SessionTime + " " + Session.Timeout + " " +
            (Session.Timeout == 1 ? Resources.resource.SingleMinute : Resources.resource.PluralMinutes) + ".";
        Response.Redirect(ErrorURL);
    }
    public void PrintErrorChanged(string sPrintError, bool bDisablePrinting)
    {
        // The label receives the raw text, while the hidden field gets a copy with angle brackets
        // escaped for the client-side alert.
        lblPrintSelError.Text = sPrintError;

        // Pass sPrintError to Javascript alert in hidden field, since IE can't get newlines right
        // if simply printed out via <%= foo %> type expression.  Need to escape all HMTL tags.
        string sEscapedError = sPrintError;
        sEscapedError = sEscapedError.Replace("<", "&lt;");
        sEscapedError = sEscapedError.Replace(">", "&gt;");
        hfPrintSelErrorForClientSide.Value = sEscapedError;

        // A child panel can disable printing here; Page_Load turns it back on at the start of
        // every request.
        printingControl.DisablePrinting = bDisablePrinting;
    }
    public void PrintInfoChanged(string sPrintInfo)
    {
        lblPrintSelInfo.Text = sPrintInfo;

        // Pass sPrintInfo to Javascript alert in hidden field, since IE can't get newlines right
        // if simply printed out via <%= foo %> type expression.  Need to escape all HMTL tags.
        string sEscapedInfo = sPrintInfo;
        sEscapedInfo = sEscapedInfo.Replace("<", "&lt;");
        sEscapedInfo = sEscapedInfo.Replace(">", "&gt;");
        hfPrintSelInfoForClientSide.Value = sEscapedInfo;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Demo page is enabled or disabled via config file setting
        lblDemoMode.Visible = ConfigurationManager.AppSettings["demoAdmin"] == "on";

        // (The site configuration, kept in application state.)
        Config config = (Config) Application["Config"];
        // These must be set before IsInResourceFolder and File.Exists run, because both build
        // paths from ResourcePath.
        ResourcePath = Server.MapPath(config.ResourceFolder);
        SessionPath = Server.MapPath(config.SessionFolder);

        // (This is removed, in case we have an error later that causes PrintErrorChanged to not be invoked.)
        lblPrintSelError.Text = "";
        // Messages are cleared at the start of each request so that text from an earlier postback
        // does not reappear.
        hfPrintSelErrorForClientSide.Value = "";
        lblPrintSelInfo.Text = "";
        hfPrintSelInfoForClientSide.Value = "";
        printingControl.DisablePrinting = false;   // Printing normally enabled at start
        
        // (Set up event listeners for errors and informational messages.)
        errorDelegate = new PanelControl.PrintErrorDelegate(this.PrintErrorChanged);
        // textDatabaseControl only reports errors, while printingControl reports both errors and
        // info messages.
        printingControl.PrintErrorChanged += errorDelegate;
        textDatabaseControl.PrintErrorChanged += errorDelegate;

        infoDelegate = new PanelControl.PrintInfoDelegate(this.PrintInfoChanged);
        printingControl.PrintInfoChanged += infoDelegate;

        // (GET is checked before POST, because FormatData needs to be legit.)
        m_sFileName = Server.UrlDecode(Request.QueryString.Get("fileName"));
        // When fileName is absent the containment check is skipped, and the File.Exists test below
        // then receives only ResourcePath, a directory, so a first load ends on the error page.
        if (m_sFileName != null && !IsInResourceFolder(m_sFileName))
        {
            Session["ErrorString"] = string.Format(Resources.resource.Error_FormatFileNotFound,
                                                   m_sFileName);
            Response.Redirect(ErrorURL);
            return;
        }

        // Add the print client control when any kind of local printing is enabled
        string sBaseUrl = Request.Url.AbsoluteUri.Substring(0, Request.Url.AbsoluteUri.LastIndexOf("/") + 1);
        bool bPrintClientNeeded = config.IsClientPrintEnabled || config.COMPrintingEnabled ||
                                  config.LPTPrintingEnabled || config.TCPPrintingEnabled;
        PrintClientType printClientType = PrintClientSupport.GetPrintClientType(config, Request);
        // The print client control is added only when the request supports the chosen client type
        // and at least one local printing mode is enabled.
        if (PrintClientSupport.SupportsPrintClient(Request, printClientType))
        {
            if (bPrintClientNeeded)
            {
                PrintClientSupport.CreatePrintClientControl(printClientType, runtimePlaceHolder, sBaseUrl);
            }
        }

        // (Check to see if we should display the name of the LabelFormat file.)
        if (config.ShowFormatName && m_sFileName != null)
        {
            // Drops the last four characters for display; "Shipping.btw" becomes "Shipping".
            string formattedFilename = m_sFileName.Substring(0, m_sFileName.Length - 4);
            lblFileName.Text = Resources.resource.Format + ": " + formattedFilename;
        }
        else
        {
            lblFileName.Visible = false;
        }

        // (This is to get around a state bug in .NET, where a user hitting Back, rather than
        // clicking on a link from the query page, will be served an out-of-date data entry 
        // page from the cache.)
        FormatData formatData = (FormatData) Session["FormatData"];
        bool reloadFormat = false;
        // Starts a fresh FormatData on a first GET or when the session has none, so a page reached
        // through Back is rebuilt from the file rather than from stale session data.
        if (formatData == null || !Page.IsPostBack)
        {
            formatData = new FormatData();
            Session["FormatData"] = formatData;
            reloadFormat = true;
        }

        // (We want to ensure that the default state of FormatData.DataChanged is false.)
        formatData.DataChanged = false;

        BtTask_UpdateFormatData btUpdateFormatTask = null;
        // Int32.Parse throws if the BTTaskTimeout setting is missing or not numeric.
        int taskTimeOutMs = Int32.Parse(ConfigurationManager.AppSettings["BTTaskTimeout"]);
        bool success = false;
        if (!Page.IsPostBack || Session.IsNewSession || reloadFormat)
        {
            if (!File.Exists(ResourcePath + m_sFileName))
            {
                Session["ErrorString"] = string.Format(Resources.resource.Error_FormatFileNotFound,
                                                       m_sFileName);
                Response.Redirect(ErrorURL);
                return;
            }

            // This first load passes false as the last argument; the second update task below
            // passes true when a preview is wanted.
            btUpdateFormatTask = new BtTask_UpdateFormatData(formatData, ResourcePath + m_sFileName,
                                                             config, false);

            btUpdateFormatTask.EventTaskComplete += new Seagull.BtPool.TaskCompleteEventHandler(TaskComplete);
            success = Common.BtPool.SubmitTaskAsyncWait(btUpdateFormatTask, taskTimeOutMs);
            // Here only TaskError counts as a failure; the returned success flag is overwritten
            // later without being checked.
            if (btUpdateFormatTask.Status == Seagull.BtPool.BtTask.TaskError)
            {
                Session["ErrorString"] = Resources.resource.Error_BarTender;
                Response.Redirect(ErrorURL);
                return;
            }
        }

        // (This is used to set a unique filename to hold the preview.)
        Session["nPreviewNum"] = ((int) Session["nPreviewNum"]) + 1;

        // Set up event listeners for generating preview when database options change
        queryPromptsControl.CurrentFormatData = formatData;
        // Every panel shares the same session FormatData instance, so edits made by one panel are
        // visible to the others and to the update task.
        databaseOptionsControl.CurrentFormatData = formatData;
        textDatabaseControl.CurrentFormatData = formatData;
        promptControl.CurrentFormatData = formatData;
        substringControl.CurrentFormatData = formatData;
        copyControlPanel.CurrentFormatData = formatData;

        printingControl.CurrentFormatData = formatData;
        printingControl.FileName = m_sFileName;
        previewControl.CurrentFormatData = formatData;
        // Once a print finishes, the preview panel is told to refresh its images.
        printingControl.EventPrintComplete += previewControl.SetPreviewImagesListener;

        // (Temporary file name is generated here and passed to PrintPreview, since Javascript needs it.)
        formatData.NextPreviewFileName = Common.getPreviewName(config, Session, SessionPath);

        // Verify that minimums are met before printing, if Print button was pressed
        if (printingControl.IsPrintButtonPressed)
        {
            string bcType = "";
            // CheckMinimums returns null when every minimum character count is met; otherwise it
            // names the control that falls short and its barcode type.
            Minimum minimum = formatData.CheckMinimums(out bcType);
            if (minimum != null)
            {
                 this.Page.MaintainScrollPositionOnPostBack = false;
                string charMessage = string.Format(Resources.resource.Error_MinimumNotMet,
                    minimum.CharacterCount, bcType);
                // Calls the client function OnCheckMinimums with the message and the failing
                // control name; the fixed key "CheckMinimums" registers the script only once per
                // page.
                string jsMessage = string.Format("OnCheckMinimums(\"{0}\",\"{1}\");", charMessage, minimum.ControlName);
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CheckMinimums", jsMessage, true);
                // Printing is cancelled before the update task runs, so a label that fails its
                // minimums is not printed.
                printingControl.CancelPrinting();
            }
        }

        // (Always updates the format, as it needs to set the queries changed flag.) Note that when
        // the print button is pressed, we don't need to generate a new preview.  Isn't set at
        // this point in page lifecycle, unless print button has been pressed previously.)
        btUpdateFormatTask = new BtTask_UpdateFormatData(formatData, ResourcePath + m_sFileName, 
                                                         config, !printingControl.IsPrintButtonPressed);
        // This second update runs on every request and asks for a new preview only when Print was
        // not pressed.
        btUpdateFormatTask.EventTaskComplete += new Seagull.BtPool.TaskCompleteEventHandler(TaskComplete);
        success = Common.BtPool.SubmitTaskAsyncWait(btUpdateFormatTask, taskTimeOutMs);
        // A false result means the task did not succeed within taskTimeOutMs, and a generic
        // BarTender error is shown.
        if (!success)
        {
            Session["ErrorString"] = Resources.resource.Error_BarTender;
            Response.Redirect(ErrorURL);
            return;
        }
        else if (hasError)
        {
            // Printing failed
            Response.Redirect(ErrorURL);
        }

        // (References event handler in PrintPreview.aspx.cs, causing preview to be regenerated.)
        if (Page.IsPostBack)
        {
            // On a postback the preview panel is told to flash, so the user sees the regenerated
            // image.
            previewControl.flashPreview = true;
        }

        //We really need a new line at the bottom of the form for the 
        //mobile users. If we use the existing page footer tag it moves
        //the page footer, which is very undesirable.So add a paragraph break at the
        //very end of the form.  
        if (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"))
        {
            // Adds an extra paragraph break for BlackBerry user agents and hides it for all other
            // browsers.
            lblMobileSeparator.Visible = true;
            lblMobileSeparator.Text = "<p />";
        }
        else
        {
            lblMobileSeparator.Visible = false;
            lblMobileSeparator.Text = "";
        }

        // Generate the javascript so that client side Javascript can localize error messages
        Common.CreateJavaScriptResourceString(Page, this.GetType(), "Error_NoAcrobat",
                                              Resources.resource.Error_NoAcrobat);
        // Each call exposes a localized string under its key so that client-side script can show
        // it.
        Common.CreateJavaScriptResourceString(Page, this.GetType(), "Error_WebClient", 
                                              Resources.resource.Error_WebClient);
    }

    private bool IsInResourceFolder(string fileName)
    {
        // Trimming and then adding one separator makes sure "Formats2" cannot pass as inside
        // "Formats".
        string root = Path.GetFullPath(ResourcePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        // GetFullPath resolves segments such as "..", so "..\web.config" under "C:\site\Formats\"
        // becomes "C:\site\web.config" and fails the prefix test.
        string full = Path.GetFullPath(ResourcePath + fileName);
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    private void TaskComplete(object sender, EventArgs e)
    {
        // The sender is the task that just completed; its exception message is saved in
        // Session["ErrorString"] for the error page.
        BtTask_UpdateFormatData btUpdateFormatTask = (BtTask_UpdateFormatData)sender;
        if (btUpdateFormatTask.Status != Seagull.BtPool.BtTask.TaskOK)
        {
            Session["ErrorString"] = btUpdateFormatTask.BtException.Message;
            hasError = true;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Removes the handlers with the same delegate instances that Page_Load stored.
        printingControl.PrintErrorChanged -= errorDelegate;
        textDatabaseControl.PrintErrorChanged -= errorDelegate;
        printingControl.PrintInfoChanged -= infoDelegate;
    }
}
