/*
 * Shows a printer drop-down and a print button, and turns a print postback into one of four print
 * paths. Page_Load uses config and the request's browser data to decide which routes to offer. It
 * registers client scripts, fills lstPrinter with newline-separated "name\nmethod\nthird" values,
 * and checks the result. BtnPrint_Click parses the posted value, remembers it in a per-format
 * cookie, and then does one of three things: submits a server print task to the shared pool,
 * prints to a file whose text reaches client script through hfPrinterCode, or prints PostScript
 * and converts it to PDF. RefreshPrinterList must run first because it sets m_config and fills
 * Session["PrinterList"], which the later helpers read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Text;

using BarTenderPrintClientWPS;
using ACRODISTXLib;

using Seagull.BtPool;

public partial class PrintingControl : PanelControl
{
    #region Printing Event

    public delegate void OnPrintingCompleteHandler(object sender, EventArgs e);
    /// <summary>
    /// Raised at the end of BtnPrint_Click once the switch finishes, even when a print error was
    /// reported through SetPrintError. The early returns for cancel, invalid selection, failed
    /// option validation, missing config or an empty server printer name skip it.
    /// </summary>
    public event OnPrintingCompleteHandler EventPrintComplete;

    #endregion

    #region Page Load

    /// <summary>
    /// Works in a fixed order: work out the capability flags, register client script, pick the
    /// remembered printer, fill the list (first load or forced), validate it, then expose message
    /// strings to script. The list filling and validation read flags computed earlier in the
    /// method, so the order matters.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
	{
		// These hidden fields are how script and server talk: hfPrintButtonPressed feeds
		// IsPrintButtonPressed, and hfPrintLicense and hfPrinterCode carry the license in and the
		// print file text out.
		Common.CreateJavaScriptControlName(Page, GetType(), this.hfPrinterCode);
		Common.CreateJavaScriptControlName(Page, GetType(), this.hfPrintLicense);        
        Common.CreateJavaScriptControlName(Page, GetType(), this.hfUnknown);
        Common.CreateJavaScriptControlName(Page, GetType(), this.hfPrintButtonPressed);
        Common.CreateJavaScriptControlName(Page, GetType(), this.hfLastPrintQueue);

        hfUnknown.Value = Resources.resource.PortUnknown;

        // This is the first call in the request, so it also loads m_config from
        // Application["Config"]; every m_config read below depends on it having run.
        PrinterList printerList = this.RefreshPrinterList();

        // These parameters control what we show on the form.
        PrintClientType printClientType = PrintClientSupport.GetPrintClientType(m_config, Request);

        bool bCanActiveXPrint = (printClientType == PrintClientType.ActiveX && Request.Browser.ActiveXControls == true);

        bool bCanJavaPrint = (printClientType == PrintClientType.PureJava && Request.Browser.JavaApplets == true);

        bool bIsMobileDevice = Request.Browser.IsMobileDevice || (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"));

        // Chrome only counts when the user agent lacks "Win". A Chrome agent naming a Mac sets
        // this true and blocks client printing, while Chrome on Windows leaves it false.
        bool bIsChrome = Request.UserAgent != null && Request.UserAgent.Contains("Chrome") && Request.UserAgent.Contains("Win") == false;
        bool bIsOpera  = Request.UserAgent != null && Request.UserAgent.Contains("Opera");

		bool hasClientPrinters = m_config.HasClientModelsEnabled;
		// True when config reports no client printers. In that case it forces canClientPrint on
		// and makes the list refill on every postback.
		bool forceShowClientPrinters = !m_config.HasClientPrinters;

		bool bIsClientPrintingEnabled = m_config.IsClientPrintEnabled && (hasClientPrinters || forceShowClientPrinters);
        bool bCanDirectToPort = m_config.IsDirectPortEnabled && (hasClientPrinters || forceShowClientPrinters);
		bool bCanPDF = m_config.IsPDFEnabled;
	
        // The ternary yields true when the condition holds and otherwise falls back to
        // forceShowClientPrinters. For example, an ActiveX-capable desktop browser with client
        // printing enabled gives true; the same setup in Opera gives false unless
        // forceShowClientPrinters is set.
        bool canClientPrint = (bCanActiveXPrint || bCanJavaPrint) && (
            !bIsMobileDevice && !bIsOpera && !bIsChrome && (bIsClientPrintingEnabled || bCanDirectToPort || bCanPDF)) ? 
            true : forceShowClientPrinters;

        // Read once here, so a CancelPrinting call later in the request does not change the script
        // built below.
        bool bPrintPressed = IsPrintButtonPressed;

		canClientPrint = canClientPrint || forceShowClientPrinters;

		#region Client Print Initialization

        Common.CreateJavaScriptControlName(Page, GetType(), this.lstPrinter);
		Common.CreateJavaScriptControlName(Page, GetType(), this.hfRuntimeDownloadFailed);
		Common.CreateJavaScriptControlName(Page, GetType(), this._printOptionsControl.PrinterQueueControl);
		Common.CreateJavaScriptControlName(Page, GetType(), this._printOptionsControl.PrinterPortControl);
		Common.CreateJavaScriptControlName(Page, GetType(), this._printOptionsControl.Panel);
		Common.CreateJavaScriptControlName(Page, GetType(), this._printOptionsControl.PrinterPortRow);
		Common.CreateJavaScriptControlName(Page, GetType(), this._printOptionsControl.PrinterQueueRow);
        
        // The common script is included on every branch because both branches attach handlers such
        // as OnPrinterChange and getElement that it must supply.
        Page.ClientScript.RegisterClientScriptInclude(GetType(), "IncludeClientPrintCommon", "./javascript/ClientPrintCommon.js");
        
        if (canClientPrint)
		{
			StringBuilder startupScript = new StringBuilder();
            
            if (printClientType == PrintClientType.ActiveX)
            {
                Page.ClientScript.RegisterClientScriptInclude(GetType(), "IncludeClientPrintActiveX", "./javascript/ClientPrintActiveX.js");
            }
            else if (printClientType == PrintClientType.PureJava)
            {
                Page.ClientScript.RegisterClientScriptInclude(GetType(), "IncludeClientPrintJava", "./javascript/ClientPrintJava.js");
            }

            // The startup script calls OnPageLoad and declares OnPageRun. OnPageRun's body is
            // appended step by step below and its brace is closed by the "}\n" appended later.
            startupScript.Append("OnPageLoad();\nfunction OnPageRun() {");

            // bool.ToString gives "True" or "False"; ToLower turns it into a JavaScript literal,
            // for example OnGetClientPrinters(true);.
            string getClientPrinters = String.Format("OnGetClientPrinters({0});", bIsClientPrintingEnabled.ToString().ToLower());
            startupScript.Append(getClientPrinters);

            string printerChangeScript = String.Format("OnPrinterChange(getElement(lstPrinterId).value,{0}, true);", 
                bCanActiveXPrint.ToString().ToLower());
            // The printer-change handler receives the ActiveX capability as a literal so the
            // script knows which client runtime is active.
            lstPrinter.Attributes.Add("onChange", printerChangeScript);

            string changeCookieScript = String.Format("OnShowHideTcpPanel(getElement(_printerPortListId));");
            _printOptionsControl.PrinterPortControl.Attributes.Add("onChange", changeCookieScript);

            startupScript.Append("OnPageGetClientPorts();");

            if (Page.IsPostBack)
            {
                // OnPagePrint is supplied later in the request by BtnPrint_Click: either the real
                // call registered by PrintToClient or the empty stub. Only a print-button postback
                // adds this call.
                if (bPrintPressed){ startupScript.Append("OnPagePrint();"); }
            }
                
			startupScript.Append("}\n");
			Page.ClientScript.RegisterStartupScript(this.GetType(), "OnPageLoad", startupScript.ToString(), true);
		}
		else if (canClientPrint && hfRuntimeDownloadFailed.Value == "true")
		{
			SetPrintError(Resources.resource.Error_RuntimeDownloadFailed, false);
		}
		else
		{
			// No client printing is possible, so the options panel is hidden and the change
			// handler is always given false for the ActiveX flag.
			_printOptionsControl.Visible = false;
            string printerChangeScript = String.Format("OnPrinterChange(getElement(lstPrinterId).value, false, true);");
            lstPrinter.Attributes.Add("onChange", printerChangeScript);

			Page.ClientScript.RegisterStartupScript(this.GetType(), "OnPageLoad", "OnPageLoad();", true);
		}

		#endregion

        //Figure out what printer to use.
        if (String.IsNullOrEmpty(m_formatPrinter))
        {
            // DeterminePrinter fills m_formatPrinter from the posted selection, then the cookie,
            // then the format's printer, then the list default.
            DeterminePrinter();
        }

		// hfLastPrinter is seeded only when this is not a print postback, so the client script can
		// reselect the remembered entry.
		if (!bPrintPressed && !String.IsNullOrEmpty(m_formatPrinter))
		{
			Common.CreateJavaScriptControlName(Page, GetType(), this.hfLastPrinter);
			hfLastPrinter.Value = m_formatPrinter;

			//Detect the last printer queue used for direct printing
			if (canClientPrint && printClientType == PrintClientType.PureJava)
			{
				// Only the Java client restores the last queue. The value comes from the options
				// control's queue cookie and is written only when non-empty.
				Common.CreateJavaScriptControlName(Page, GetType(), this.hfLastPrintQueue);
				string printerQueue = _printOptionsControl.QueueCookie;
                if(!String.IsNullOrEmpty(printerQueue))
                    hfLastPrintQueue.Value = _printOptionsControl.QueueCookie;
			}
		}

		//Only fill the list when the page is first loaded, or we have to enable more printers/models.
		if (!Page.IsPostBack || forceShowClientPrinters)
		{
			// Cleared first because a forced refill on postback would otherwise append duplicates
			// to the items restored from view state.
			lstPrinter.Items.Clear();
			
			bool bAddServerPrinters = m_config.IsServerPrintEnabled;
            bool bAddDirectPrinters = canClientPrint && bCanDirectToPort;
            bool bAddClientPrinters = canClientPrint && bIsClientPrintingEnabled && printClientType == PrintClientType.PureJava;
            bool bAddDistillerPrinter = canClientPrint && bIsClientPrintingEnabled;
            // PDF entries are not counted in nSourcesEnabled below, so on its own the PDF entry
            // never causes suffixes.
            bool bAddPDFPrinters = m_config.IsPDFEnabled && !bIsMobileDevice;
            
            bool bNeedSuffix = false;
            int nSourcesEnabled = 0;

            if (bAddServerPrinters) { nSourcesEnabled++; }
            if (bAddDirectPrinters) { nSourcesEnabled++; }
            // Client models and the distiller printer count as one source. For example, server
            // plus direct-to-port gives 2, so both groups get their resource suffix to tell
            // identical names apart.
            if (bAddClientPrinters || bAddDistillerPrinter) { nSourcesEnabled++; }

            if (nSourcesEnabled >= 2)
            {
                bNeedSuffix = true;

                //Note - at this point, we know we have at least two enabled, but in fact 
                //could have server enabled, and distill printer enabled, but Client printers list could be empty.
                if (!bAddDirectPrinters && !bAddClientPrinters && !bAddDistillerPrinter) { bNeedSuffix = false; }
            }

            if (bAddServerPrinters)
            {
                PrinterListControl_FillWithServerPrinter(m_config, printerList, bNeedSuffix);
            }

            if (bAddDirectPrinters)
            {
                PrinterListControl_FillDirectToPortPrinters(m_config, bNeedSuffix);
            }

            if (bAddClientPrinters)
			{
				PrinterListControl_FillWithClientModels(m_config);
			}

			if (bAddPDFPrinters)
			{
				PrinterListControl_FillWithAdobePDF(m_config, printerList, m_formatPrinter);
			}
		}

		// Runs after the fill so that lstPrinter.Items.Count reflects what was just added.
		ValidatePrintingControl(m_config, canClientPrint, printerList);

		// Each resource string is made available to client script under the given key, so script
		// messages match the server's localized text.
		Common.CreateJavaScriptResourceString(Page, GetType(), "PrintSpooled", Resources.resource.PrintSpooled);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_SpoolFailed", Resources.resource.Error_SpoolFailed);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_BlankPrintFile", Resources.resource.Error_BlankPrintFile);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoPrinterQueuesFound", Resources.resource.Error_NoPrinterQueuesFound);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoPrintersEnabledOrFound", Resources.resource.Error_NoPrintersEnabledOrFound);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoClientPrintersFound", Resources.resource.Error_NoClientPrintersFound);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_NoClientPortsFound", Resources.resource.Error_NoClientPortsFound);
		Common.CreateJavaScriptResourceString(Page, GetType(), "Error_InternetPrintingDisabledActiveX", Resources.resource.Error_InternetPrintingDisabledActiveX);
        Common.CreateJavaScriptResourceString(Page, GetType(), "Error_InternetPrintingDisabledJava", Resources.resource.Error_InternetPrintingDisabledJava);
        Common.CreateJavaScriptResourceString(Page, GetType(), "InstallJava", Resources.resource.InstallJava);
		Common.CreateJavaScriptResourceString(Page, GetType(), "SelectQueue", Resources.resource.SelectQueue);
		Common.CreateJavaScriptResourceString(Page, GetType(), "SelectPrinterQueue", Resources.resource.SelectPrinterQueue);
        // Stored as "True" or "False" from bool.ToString for the script to read.
        hfPrintConfirmation.Value = m_config.ShowPrintConfirmation.ToString();

		AddMobileSpacer();
	}

	#endregion

	#region Public Properties

	/// <summary>
	/// The next page to redirect to if printing fails.
	/// Leave at empty string for no redirect.
	/// </summary>
	public string ErrorURL
	{
		get			{ return m_errorURL;			}
		set			{ m_errorURL = value;			}
	}

	/// <summary>
	/// Returns true if the [Print] button is disabled.
	/// </summary>
	public bool DisablePrinting
	{
		// Inverted view of the button state; BtnPrint_Click refuses to print while the button is
		// disabled.
		get			{ return !this.btnPrint.Enabled; }
		set			{ this.btnPrint.Enabled = !value; }
	}

	/// <summary>
	/// The name of the BarTender format (.btw) to print with, relative to the Resources directory
	/// configured in the WPS administration section.
	/// </summary>
	public string FileName
	{
		// Appended directly to the mapped resource folder path with no separator added, so the
		// value must be a path relative to that folder.
		get			{ return m_sFileName;			}
		set			{ m_sFileName = value;			}
	}

	/// <summary>
	/// The number of copies to print.
	/// </summary>
	public int NumberOfCopies
	{
		get			{ return m_nNumCopies;			}
		set			{ m_nNumCopies = value;			}
	}

	/// <summary>
	/// The number of serialized format copies to print. Unlikely to be used in a basic application.
	/// </summary>
	public int NumberOfSerializedCopies
	{
		get			{ return m_nNumSerializedCopies;}
		set			{ m_nNumSerializedCopies = value;}
	}

	/// <summary>
	/// Returns true if [Print] was pressed and cancel printing is false.
	/// </summary>
    public bool IsPrintButtonPressed
    {
        get
        {
            // Needs the exact lowercase string "true" from client script; a CancelPrinting call
            // made earlier in the request forces false.
            return (this.hfPrintButtonPressed.Value == "true" && !this.m_cancelPrint);
        }
    }
	#endregion

	#region Global Variables
	private string m_errorURL = "";
	/// <summary>
	/// Holds a newline-encoded list value such as "Queue1\nasynch", not a bare printer name;
	/// UpdateFormatData takes the first field.
	/// </summary>
	private string m_formatPrinter = "";
	
	/// <summary>
	/// Null until RefreshPrinterList loads it from Application state.
	/// </summary>
	private Config m_config = null;

	protected string m_sFileName = "";
	protected int    m_nNumCopies = 1;
	protected int    m_nNumSerializedCopies = 0;

	/// <summary>
	/// Set only by CancelPrinting; it makes both IsPrintButtonPressed and BtnPrint_Click act as if
	/// nothing was requested.
	/// </summary>
	private bool m_cancelPrint = false;

	#endregion

	#region Print Button Event Handler

	/// <summary>
	/// Validates the posted selection, saves it to the cookie, then dispatches on PrintMethod.
	/// Every early exit registers the empty OnPagePrint so the startup script's call still
	/// resolves.
	/// </summary>
	protected void BtnPrint_Click(object sender, EventArgs e)
	{
		//The print button will be enabled, except when the user has cancelled printing.
		//This prevents users from preventing the Cancel JS from working by clicking the "Print"
		//button, which will be enabled because the user hasn't printed yet.
		if (!this.btnPrint.Enabled || m_cancelPrint) {
			// Registers the empty OnPagePrint so the OnPageRun call does not fail when no print
			// happens.
			WriteOnPagePrintStub();
			return;
		}

		//Retrieve list of printers
		String printerSettings = Request.Form.Get(lstPrinter.NamingContainer.UniqueID + "$lstPrinter");

		// PrinterItem parses the newline-encoded value written by the PrinterListControl_Fill
		// methods; an empty or malformed value is invalid.
		PrinterItem printerItem = new PrinterItem(printerSettings);
		if (!printerItem.IsValid)
		{
			SetPrintError(Resources.resource.Error_NoPrinterSelected + "<BR /><BR />", false);
			WriteOnPagePrintStub();
			return;
		}

		#region Validate Print Options Control
		string errorMessage;
        // Port and queue options are validated only for direct-to-port printing; the panel is
        // reopened on failure so the user can correct it.
        if (printerItem.PrintToPort == true)
        {
		    errorMessage = String.Empty;
		    if (!_printOptionsControl.Validate(out errorMessage))
		    {
			    _printOptionsControl.ShowPanel(true);
			    SetPrintError(errorMessage + "<BR /> <BR />", false);
			    WriteOnPagePrintStub();
			    return;
            }
		}
		#endregion

		// Read again from Application state rather than from m_config; without it nothing can be
		// mapped, so the click only registers the stub.
		Config config = (Config) Application["Config"];
		if(config == null) 
		{
			WriteOnPagePrintStub();
			return;
		}

        // Save Cookie for this format
        SaveCookie_PrinterName(printerItem);

		// Session and resource folders are mapped to physical paths so file names can be appended
		// to them.
		String sessionPath   = Server.MapPath(config.SessionFolder);
		String resourcePath  = Server.MapPath(config.ResourceFolder);

        switch (printerItem.PrintMethod)
        {
            // Both server methods wait on the pool for the PrintTaskTimeout app setting.
            // Int32.Parse throws if that setting is missing or not numeric. A false result means
            // the task did not finish in time and is reported as a print error.
            case PrintMethod.Server_Asynchronous:
                _printOptionsControl.OnPrint(false, false);
                // The async task reports through AsynchPrintTaskComplete, which on success also
                // tells the client script which printer was used.
                BtTask_AsynchServerPrint task_PrintAsynch = new BtTask_AsynchServerPrint(m_formatData, resourcePath + this.m_sFileName, printerItem.PrinterName, config);
                task_PrintAsynch.EventTaskComplete += new TaskCompleteEventHandler(AsynchPrintTaskComplete);
                int nTimeout = Int32.Parse(ConfigurationManager.AppSettings["PrintTaskTimeout"]);
                bool bPrintAsynchComplete = Common.BtPool.SubmitTaskAsyncWait(task_PrintAsynch, nTimeout);
                if (bPrintAsynchComplete == false)
                {
                    SetPrintError(Resources.resource.Error_BarTenderPrint + "<BR /> <BR />", false);
                }
                WriteOnPagePrintStub();
                break;
            case PrintMethod.Server_Synchronous:
                _printOptionsControl.OnPrint(false, false);
                BtTask_SynchServerPrint task_PrintSynch = new BtTask_SynchServerPrint(m_formatData, resourcePath + this.m_sFileName, printerItem.PrinterName, config);
                task_PrintSynch.EventTaskComplete += new TaskCompleteEventHandler(PrintTaskComplete);
                nTimeout = Int32.Parse(ConfigurationManager.AppSettings["PrintTaskTimeout"]);
                bool bPrintSynchComplete = Common.BtPool.SubmitTaskAsyncWait(task_PrintSynch, nTimeout);
                if (bPrintSynchComplete == false)
                {
                    SetPrintError(Resources.resource.Error_BarTenderPrint + "<BR /> <BR />", false);
                }
                WriteOnPagePrintStub();
                break;
            // For a port entry the list value's name is a model and the target is the chosen port;
            // for a queue entry the name is itself the client target. Either way, a server-side
            // printer is needed to render the file.
            case PrintMethod.Client:
                bool bPrintToPort = printerItem.PrintToPort;
                // Port printing resolves the server printer from the model name; otherwise it uses
                // the entry's ServerPrinter field.
                string serverPrinterName = this.GetServerPrinterName(config, bPrintToPort, bPrintToPort? printerItem.PrinterName : printerItem.ServerPrinter);
                string clientSelectorName = bPrintToPort ? _printOptionsControl.Port : printerItem.PrinterName;
                string clientPrinterName = printerItem.PrinterName;
                string clientPrinterQueueName = _printOptionsControl.Queue;
                
                // An empty name here means no server printer matches, or the print client type is
                // neither ActiveX nor Java (GetServerPrinterName then returns empty).
                if(String.IsNullOrEmpty(serverPrinterName))
                {
                    SetPrintError(Resources.resource.Error_NoPrinterSelected + "<BR /> <BR />", false);
                    WriteOnPagePrintStub();
                    return;
                }

                // Passes true for client printing and the port flag to the options control before
                // printing.
                _printOptionsControl.OnPrint(true, bPrintToPort);

                //Print the file and generate the control.
                PrintToClient(bPrintToPort, clientSelectorName, clientPrinterName, clientPrinterQueueName, serverPrinterName, config, sessionPath, resourcePath);
                break;
            case PrintMethod.Client_PDF:
                _printOptionsControl.OnPrint(true, false);
                // PDF printing resolves its server printer from the entry's ServerPrinter field,
                // which GetPDFValue sets to the distiller's friendly name.
                string serverPrinter = this.GetServerPrinterName(config, printerItem.PrintToPort, printerItem.ServerPrinter);
                PrintPDF(config, serverPrinter, sessionPath, resourcePath);
                // The stub registration comes after PrintPDF; the PDF result reaches the browser
                // through hfPDFRedirectURL.
                WriteOnPagePrintStub();
                break;
        }

        // Call printing complete event handler
        if (this.EventPrintComplete != null)
        {
            // Handlers run after the print attempt, whether or not it reported an error.
            this.EventPrintComplete(this, new EventArgs());
        }
	}

    /// <summary>
    /// Cancels the pending print operation.
    /// </summary>
    public void CancelPrinting()
    {
        // Only takes effect if called before IsPrintButtonPressed or BtnPrint_Click run in the
        // same request.
        m_cancelPrint = true;
    }

    /// <summary>
    /// Guarantees that JavaScript will always be available.
    /// </summary>
    private void WriteOnPagePrintStub()
    {
		//We don't need to print - write a stub routine for getting around the
		//lack of the print routine.
		Page.ClientScript.RegisterStartupScript(this.GetType(), "DoPrint", 
            "\nfunction OnPagePrint() { }", true);
    }
	#endregion

	#region Printer Refresh

	/// <summary>
	/// m_config is null on each new control instance, so the first call per request rebuilds the
	/// PrinterList from config and replaces Session["PrinterList"]. Later calls in the same request
	/// return that stored list.
	/// </summary>
	private PrinterList RefreshPrinterList()
	{
		if(m_config == null)
		{
			//Retrieve the local configuration object
			m_config = (Config) Application["Config"];

			//Create a PrinterList object
			PrinterList printerList = new PrinterList(m_config);

			//Save PrinterList object to Session
			Session["PrinterList"] = printerList;
		}

		return (PrinterList) Session["PrinterList"];
	}

	/// <summary>
	/// Precedence: a posted value that exactly matches a known printer, then the cookie entry for
	/// this format's fileName query value, then the format's printer, then the list default. The
	/// last two get "\nasynch" appended to match the list value form.
	/// </summary>
	private void DeterminePrinter()
	{
		PrinterList printerList = this.RefreshPrinterList();

		//Compare our previously saved list of printers against this value 
		//from the form's drop-down list. Require an exact match, case-sensitive,
		//before renewing it.

		String savedPrinterName = Request.Form.Get(lstPrinter.NamingContainer.UniqueID + "$lstPrinter");

		// A case-sensitive exact match is required, so a tampered or stale posted value falls
		// through to the cookie.
		PrinterList.PrinterInfo savedPrinter = printerList.getPrinterFromCommaDelimited(savedPrinterName);
		if (savedPrinter != null)
			m_formatPrinter = savedPrinterName;

		//If we don't already know the printer by this time, we should check the 
		//user's cookie.
		if (String.IsNullOrEmpty(m_formatPrinter))
		{
			HttpCookie cookiePrinterName = Request.Cookies["WPS_PrinterName"];
			if (cookiePrinterName != null)
			{
				// The cookie holds one subkey per format file name, written URL-encoded by
				// SaveCookie_PrinterName and decoded here.
				String strPrinterName = HttpUtility.UrlDecode(cookiePrinterName.Values[Request.QueryString.Get("fileName")]);
				if (String.IsNullOrEmpty(strPrinterName) == false)
				{
					m_formatPrinter = strPrinterName;
				}
			}
		}
        // If we still don't know the printer, we should set it from the .btw
        if (String.IsNullOrEmpty(m_formatPrinter) && m_formatData != null)
        {
            m_formatPrinter = m_formatData.PrinterName + "\n" + "asynch";
        }
		//If we still don't know, set the printer equal to the printer list DefaultPrinter.
		if (String.IsNullOrEmpty(m_formatPrinter))
		{
			m_formatPrinter = printerList.DefaultPrinter + "\n" + "asynch";
		}
	}

	/// <summary>
	/// Pushes the chosen printer into the format data. For example, "Queue1\nasynch" splits so that
	/// "Queue1" becomes PrinterName.
	/// </summary>
	public override void UpdateFormatData()
	{
		if (String.IsNullOrEmpty(m_formatPrinter)) { DeterminePrinter(); }

            string[] tmpArray = m_formatPrinter.Split('\n');
        m_formatData.PrinterName = tmpArray[0];
    }

	#endregion

	#region Server Printing

	/// <summary>
	/// Renders the format on the server into a uniquely named .prn file, reads it back into
	/// hfPrinterCode, deletes it, and registers OnPagePrint to hand the data to the browser's print
	/// client. The file name combines PrinterFile, a new GUID, the session ID and
	/// Session["nPreviewNum"], so concurrent requests never share a file.
	/// </summary>
	private void PrintToClient(bool bPrintToPort, string clientPrinterNameOrPort, string clientPrinterName, string clientPrinterQueueName, string serverPrinter,
		Config config, string sessionPath, string resourcePath)
	{
		String sPrintFileName = config.PrinterFile + "_" + Guid.NewGuid().ToString() + "_" + Session.SessionID + "_" + Session["nPreviewNum"] + ".prn";
		
		// The print license comes from hfPrintLicense, which the client script posts back with the
		// print request.
		BtTask_PrintToFile task_PrintToFile = new BtTask_PrintToFile(m_formatData, resourcePath + this.m_sFileName, serverPrinter, sessionPath + sPrintFileName, this.hfPrintLicense.Value, config);
		task_PrintToFile.EventTaskComplete += new TaskCompleteEventHandler(PrintTaskComplete);
		
		int nTimeout = Int32.Parse(ConfigurationManager.AppSettings["PrintTaskTimeout"]);
		bool bPrintToFileComplete = Common.BtPool.SubmitTaskAsyncWait(task_PrintToFile, nTimeout);

		// Task error is checked before the timeout flag so a failed render reports
		// Error_PrintFailed rather than the generic print message.
		if (task_PrintToFile.Status == BtTask.TaskError)
		{
			SetPrintError(Resources.resource.Error_PrintFailed + "<BR /> <BR />", false);
			WriteOnPagePrintStub();
			return;
		}

		if (bPrintToFileComplete == false)
		{
			SetPrintError(Resources.resource.Error_BarTenderPrint + "<BR /> <BR />", false);
			WriteOnPagePrintStub();
			return;
		}

		string sTagName = "";			
		// Records a session entry keyed "Print" plus the printer or port; the async success
		// handler sets the same kind of entry.
		Session["Print"+clientPrinterNameOrPort] = clientPrinterNameOrPort;
		try
		{
			// Read with the system default encoding so the printer data comes back in the
			// byte-to-char mapping the file was written with; the file is deleted once its text is
			// in the hidden field.
			StreamReader reader = new StreamReader(sessionPath + sPrintFileName,System.Text.Encoding.Default);
			sTagName = reader.ReadToEnd();
			reader.Close();
			this.hfPrinterCode.Value = sTagName;
			File.Delete(sessionPath + sPrintFileName);

            PrintClientType printClientType = PrintClientSupport.GetPrintClientType(config, Request);
            if (printClientType == PrintClientType.ActiveX || printClientType == PrintClientType.PureJava)
            {
                // Doubled braces escape String.Format. The four arguments are the selector, "port"
                // or "client", the printer name and the queue, each escaped for a single-quoted
                // JavaScript string.
                const string strDoPrint = "function OnPagePrint() {{OnDoClientPrint('{0}','{1}','{2}','{3}');}}\n";
                string strOutput = string.Format(strDoPrint, 
                    Common.JavascriptEscape(clientPrinterNameOrPort), 
                    bPrintToPort ? "port" : "client", 
                    Common.JavascriptEscape(clientPrinterName), 
                    Common.JavascriptEscape(clientPrinterQueueName));
                Page.ClientScript.RegisterStartupScript(this.GetType(), "DoPrint", strOutput, true);
            }
		}
		catch (FileNotFoundException)
		{
			// A missing file gets its own message. This catch must precede the general catch,
			// which would otherwise take it.
			SetPrintError(Resources.resource.Error_CantPrint + " " + Resources.resource.Error_CantPrintIssues + "<BR /><BR />", false);
			WriteOnPagePrintStub();
		}
		catch (Exception ex)
		{
			SetPrintError(Resources.resource.Error_CantPrint + " " + ex.Message + "<BR /><BR />", false);
			WriteOnPagePrintStub();
		}	
	}
	#endregion

	#region PDF Printing

	/// <summary>
	/// Renders the format to a PostScript file with a license created for the server printer,
	/// decrypts it, and converts it to PDF with the shared distiller. The PDF path is kept in
	/// session and its URL placed in hfPDFRedirectURL. The temporary .ps file is removed in the
	/// finally block on every exit from the try.
	/// </summary>
	public void PrintPDF(Config config, String serverPrinter, string sessionPath, string resourcePath)
	{
		Printer printer = new PrinterClass();

        // Passing null makes GetPDFValue use the session printer list; the result reselects the
        // PDF entry on the next render.
        string strPDFValue = GetPDFValue(null, config);
        if (!String.IsNullOrEmpty(strPDFValue))
        {
            hfLastPrinter.Value = strPDFValue;
        }

		string sPrintFileName = sessionPath + config.PrinterFile + "_" + Guid.NewGuid().ToString() + "_" + Session.SessionID + "_" + Session["nPreviewNum"] + ".ps";

		String strPrintLicense = "";
		// The license is tied to serverPrinter, which must match the printer passed to the
		// print-to-file task below.
		printer.CreatePrintToFileLicense(serverPrinter, out strPrintLicense);
		
		BtTask_PrintToFile task_PrintToFile = new BtTask_PrintToFile(m_formatData, resourcePath + this.m_sFileName, serverPrinter, sPrintFileName, strPrintLicense, config);
		task_PrintToFile.EventTaskComplete += new TaskCompleteEventHandler(PrintTaskComplete);

		int nTimeout = Int32.Parse(ConfigurationManager.AppSettings["PrintTaskTimeout"]);
		bool bPrintToFileComplete = Common.BtPool.SubmitTaskAsyncWait(task_PrintToFile, nTimeout);
		
		if (task_PrintToFile.Status == BtTask.TaskError)
		{
			SetPrintError(Resources.resource.Error_PrintFailed + "<BR /> <BR />", false);
			return;
		}

		if (bPrintToFileComplete == false)
		{
			SetPrintError(Resources.resource.Error_BarTenderPrint + "<BR /> <BR />", false);
			return;
		}

		try
		{
			//Delete previously created PDF files
			String sPDFFileName = config.PdfFile + "_" + Guid.NewGuid().ToString() + "_" + Session.SessionID + "_" + Session["nPreviewNum"] + ".pdf";
			String sPDFFilePath = sessionPath + sPDFFileName;

			// The session keeps one PDF per user: the previous file is deleted before the new one
			// is created.
			if (Session["sPDFFile"] != null) { File.Delete((String)Session["sPDFFile"]); }

			//Decrypt the print file
			if (File.Exists(sPrintFileName))
			{
				printer.DecryptPrintFile(serverPrinter, sPrintFileName);
			}
	
			// The distiller is created lazily and shared through Common. A missing instance means
			// conversion is unavailable and an error is shown.
			if (Common.PDFDistiller == null) { Common.PDFDistiller = new Distiller(); } 

			if (Common.PDFDistiller.DistillerInstance == null)
			{
				SetPrintError(Resources.resource.Error_NoAcrobat, false);
				return;
			}

			int nPDFSuccess = Common.PDFDistiller.DistillerInstance.FileToPDF(sPrintFileName, sPDFFilePath, "");
			// Return values 0 and -1 are treated as failure; the thrown message lands in the catch
			// below as a PDF conversion error.
			if (nPDFSuccess == 0 || nPDFSuccess == -1)
				throw (new Exception(Resources.resource.Error_PDFFailed));

			Session["sPDFFile"] = sPDFFilePath;

			File.Delete(sPrintFileName);

			Common.CreateJavaScriptControlName(Page, GetType(), this.hfPDFRedirectURL);

			String redirectURL = config.SessionFolder + sPDFFileName;

			//Open the PDF Viewer
			redirectURL = redirectURL.Replace("\\", "/");
			this.hfPDFRedirectURL.Value = redirectURL;
		}
		catch (Exception ex)
		{
			SetPrintError(Resources.resource.Error_PDFConversion + " " + ex.Message, false);
			return;
		}
		finally
		{
			//Delete temporary printing file
			if (File.Exists(sPrintFileName)){ File.Delete(sPrintFileName); }
		}
	}

	#endregion

	#region Task completion

        // Task completion handler
    public void PrintTaskComplete(Object sender, EventArgs e)
    {
        // Output Exception to screen
        BtTask_PrintToFile task = (BtTask_PrintToFile) sender;

        // Shows the task exception when the task did not finish OK; otherwise shows printer
        // errors, if any. Printer information is always passed to SetPrintInfo.
        if (task.Status != BtTask.TaskOK)
        {
            SetPrintError(task.BtException.Message + "<BR />" +Resources.resource.Error_PrintFailed +
                              "<BR /> <BR />", false);
        }
        else if (!string.IsNullOrEmpty(task.PrinterErrors))
        {
            SetPrintError(task.PrinterErrors + "<BR /> <BR />", false);
        }

        SetPrintInfo(task.PrinterInformation);
    }

    // Task completion handler for asynch printing
    public void AsynchPrintTaskComplete(Object sender, EventArgs e)
    {
        // Output Exception to screen
        BtTask_AsynchServerPrint task = (BtTask_AsynchServerPrint)sender;

        // Same reporting as PrintTaskComplete. In addition, a successful print records the printer
        // in session and registers OnNotifyServerPrint so the page can confirm it.
        if (task.Status != BtTask.TaskOK)
        {
            SetPrintError(task.BtException.Message + "<BR />" + Resources.resource.Error_PrintFailed +
                          "<BR /> <BR />", false);
        }
        else
        {
            if (!string.IsNullOrEmpty(task.PrinterErrors))
            {
                SetPrintError(task.PrinterErrors + "<BR /> <BR />", false);
            }
            string strPrinterNameOrPort = task.PrinterName;
            Session["Print" + strPrinterNameOrPort] = strPrinterNameOrPort;
            Page.ClientScript.RegisterStartupScript(this.GetType(), "AlertPrintSuccess", 
                "OnNotifyServerPrint(\"" + Common.JavascriptEscape(strPrinterNameOrPort) + "\");", true);
        }

        SetPrintInfo(task.PrinterInformation);
    }
    #endregion

    #region Print Option
    /// <summary>
    /// With ActiveX, a queue entry already names the server printer and only port entries need a
    /// lookup. With Java every entry is looked up. Any other client type returns an empty string,
    /// which BtnPrint_Click reports as no printer selected.
    /// </summary>
    private string GetServerPrinterName(Config config, bool bPrintToPort, string serverPrinterName)
    {
        String serverPrinter = string.Empty;
        PrintClientType printClientType = PrintClientSupport.GetPrintClientType(config, Request);
        if (printClientType == PrintClientType.ActiveX)
        {
	        serverPrinter = bPrintToPort ? GetSessionPrinterName(serverPrinterName) : serverPrinterName;
        }
        else if (printClientType == PrintClientType.PureJava)
        {
            serverPrinter = GetSessionPrinterName(serverPrinterName);
        }

        return serverPrinter;
    }

    /// <summary>
    /// Tries the regular friendly-name lookup first, then the distiller lookup; returns empty if
    /// there is no session list or neither lookup matches.
    /// </summary>
    private string GetSessionPrinterName(String modelName)
    {
    	String serverPrinter = string.Empty;
        PrinterList printerList = ((PrinterList)Session["PrinterList"]);
        if(printerList != null)
        {
            serverPrinter = printerList.GetPrinterFriendlyName(modelName);
        }
        if (string.IsNullOrEmpty(serverPrinter) && printerList != null)
        {
            serverPrinter = printerList.GetDistillerPrinterFriendlyName(modelName);
        }
        return serverPrinter;
    }

    /// <summary>
    /// Builds the value DeterminePrinter later matches against list entries. A direct-to-port
    /// choice of model M is stored as "M\nclient\nport" under the current fileName query key, and
    /// the cookie is kept for a year.
    /// </summary>
    private void SaveCookie_PrinterName(PrinterItem printerItem)
    {
        HttpCookie cookiePrinterName = Request.Cookies["WPS_PrinterName"];
        if (cookiePrinterName == null)
        {
            cookiePrinterName = new HttpCookie("WPS_PrinterName");
        }

        string strPrinterNameCookieValue = printerItem.PrinterName + "\n";

        if (printerItem.PrintMethod == PrintMethod.Client)
        {
            strPrinterNameCookieValue += "client" + "\n";
        }
        else if (printerItem.PrintMethod == PrintMethod.Client_PDF)
        {
            strPrinterNameCookieValue += "pdf";
        }
        else
        {
            strPrinterNameCookieValue += "asynch";
        }
        if (printerItem.PrintToPort)
        {
            strPrinterNameCookieValue += "port";
        }
        else
        {
            strPrinterNameCookieValue += printerItem.ServerPrinter;
        }

        cookiePrinterName.Values[Request.QueryString.Get("fileName")] = strPrinterNameCookieValue;
        cookiePrinterName.Expires = DateTime.Now.AddYears(1);

        Response.Cookies.Add(cookiePrinterName);
    }
    #endregion

    #region Fill Printer List
    /// <summary>
    /// Adds every enabled client model except the PDF drivers, with the value
    /// "model\nclient\nport". Returns whether anything was added.
    /// </summary>
    private bool PrinterListControl_FillDirectToPortPrinters(Config config, bool addSuffix)
    {
        bool bPrintersAdded = false;
        PrinterList printerList = (PrinterList)Session["PrinterList"];
		if (printerList != null)
		{
			foreach (String modelName in printerList.Models)
			{
				if (config.GetClientModelEnabled(modelName) && !IsModelAdobePDF(modelName)) 
				{
                    string strDirectSuffix = string.Empty;
                    if (addSuffix)
                    {
                        // The suffix only appears when several sources are listed, so users can
                        // tell a port entry from a server queue with the same name.
                        strDirectSuffix = " (" + Resources.resource.DirectToPort + ")";
                    }

					ListItem listItem = new ListItem(modelName + strDirectSuffix, 
                        modelName + "\n" + "client" + "\n" + "port");
					lstPrinter.Items.Add(listItem);
					bPrintersAdded = true;
				}
			}
		}
        return bPrintersAdded;
    }

	/// <summary>
	/// Adds each server printer. The print method comes from config unless its driver is one of the
	/// PDF drivers, in which case the value becomes "name\npdf\nname" so the entry goes through PDF
	/// conversion.
	/// </summary>
	private void PrinterListControl_FillWithServerPrinter(Config config, PrinterList printerList, bool addSuffix)
	{
		List<PrinterList.PrinterInfo> serverPrinters = printerList.GetServerPrinters();
		for (int nIndex = 0; nIndex < serverPrinters.Count; nIndex++)
		{
			string strPrintMethod = config.ServerPrintingMethod;
			string strFriendlyName = serverPrinters[nIndex].FriendlyName;
            string serverPrintDriver = serverPrinters[nIndex].DriverName;
			string strPDFKey = string.Empty;
            if (IsModelAdobePDF(serverPrintDriver))
			{
				strPrintMethod = "pdf";
				strPDFKey = strFriendlyName;
			}

            string strServerSuffix = string.Empty;
            if (addSuffix)
            {
                strServerSuffix = " (" + Resources.resource.StandardWindowsPrinter + ")";
            }
            string strDisplayName = strFriendlyName + strServerSuffix;

			ListItem listItem = new ListItem(strDisplayName, 
                serverPrinters[nIndex].FriendlyName + "\n" + strPrintMethod + "\n" + strPDFKey);
			lstPrinter.Items.Add(listItem);
		}
	}

	/// <summary>
	/// Lists each enabled non-PDF client model with the value "model\nclient\nmodel", so the third
	/// field names the model itself rather than "port".
	/// </summary>
	private bool PrinterListControl_FillWithClientModels(Config config)
	{
        bool bPrintersAdded = false;
        PrinterList printerList = ((PrinterList)Session["PrinterList"]);
		if (printerList != null)
		{
			foreach (String modelName in printerList.Models)
			{
				if (config.GetClientModelEnabled(modelName) && !IsModelAdobePDF(modelName)) 
				{
					ListItem listItem = new ListItem(modelName, modelName + "\n" + "client" + "\n" + modelName);
					lstPrinter.Items.Add(listItem);
                    bPrintersAdded = true;
				}
			}
		}
        return bPrintersAdded;
    }

	/// <summary>
	/// Adds a single "PDF" entry only when a distiller printer is found for the configured driver
	/// name.
	/// </summary>
	private bool PrinterListControl_FillWithAdobePDF(Config config, PrinterList printerList, String printer)
	{
        bool bPrintersAdded = false;
        String distillerPrinter = printerList.GetDistillerPrinterFriendlyName(config.AcrobatPrinterDriverName);
		if (distillerPrinter != "")
		{
            String strPDFValue = GetPDFValue(printerList, config);

            ListItem listItem = new ListItem("PDF", strPDFValue);
			lstPrinter.Items.Add(listItem);
			bPrintersAdded = true;
		}
        return bPrintersAdded;
    }

    /// <summary>
    /// Runs before render so the options control shows the fields that match the current selection:
    /// PDF, server, direct-to-port or client queue. Empty or invalid values leave the options as
    /// they are.
    /// </summary>
    protected void PrinterListControl_PreRender(object sender, EventArgs e)
    {
        DropDownList dropDownList = sender as DropDownList;
        if (dropDownList != null)
        {
            string strSelectedValue = dropDownList.SelectedValue;
            if (!String.IsNullOrEmpty(strSelectedValue))
            {
                PrinterItem printerItem = new PrinterItem(strSelectedValue);
                if(printerItem.IsValid)
                {
                    switch (printerItem.PrintMethod)
                    {
                        case PrintMethod.Client_PDF:
                            _printOptionsControl.ShowOptions(PrintOptionsControl.OptionVisibility.Client_Pdf);
                            break;
                        case PrintMethod.Server_Asynchronous:
                        case PrintMethod.Server_Synchronous:
                            _printOptionsControl.ShowOptions(PrintOptionsControl.OptionVisibility.Server);
                            break;
                        case PrintMethod.Client:
                            if (printerItem.PrintToPort)
                            {
                                _printOptionsControl.ShowOptions(PrintOptionsControl.OptionVisibility.Client_DiretToPort);
                            }
                            else
                            {
                                _printOptionsControl.ShowOptions(PrintOptionsControl.OptionVisibility.Client_Queue);
                            }
                            break;
                    }
                }
            }
        }
    }

    #endregion

    #region ValidatePrintingControl
    /// <summary>
    /// Checks run in order and the first match wins: no methods enabled, no models selected, no
    /// server printers found or selected, then an empty list when client printing is also
    /// impossible.
    /// </summary>
    private void ValidatePrintingControl(Config config, bool bCanClienPrint, PrinterList printerList)
    {
        if (!config.IsServerPrintEnabled && !config.IsDirectPortEnabled &&
                !config.IsClientPrintEnabled && !config.IsPDFEnabled
            )
        {
            SetPrintErrorAndHidePrinterList(Resources.resource.Error_AllPrintMethodsDisabled);
        }
        else if((config.IsServerPrintEnabled || config.IsClientPrintEnabled || config.IsDirectPortEnabled) 
            && (!config.HasServerModelsEnabled && !config.HasClientModelsEnabled))
        {
            SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoAdminPrintersOrModelsSelected);
        }
        else if (printerList.GetServerPrinters().Count == 0)
        {
            if (config.HasServerModelsEnabled)
            {
                SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoPrintersFoundOnServer);
            }
            else
            {
                SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoServerPrintersSelected);
            }
        }
        else if (lstPrinter.Items.Count == 0 && !bCanClienPrint)
        {
            SetPrintErrorAndHidePrinterList(Resources.resource.Error_NoPrintersFound);
        }
    }

    /// <summary>
    /// Hides the list and label and disables printing, so BtnPrint_Click will refuse any later
    /// click.
    /// </summary>
    private void SetPrintErrorAndHidePrinterList(string message)
    {
        SetPrintError("<BR />" + message + "<BR /> <BR />", true);
        lstPrinter.Visible = false;
        printerLabel.Visible = false;
        btnPrint.Enabled = false;
    }

    /// <summary>
    /// Exact, case-sensitive comparison with three fixed driver names; any other spelling is
    /// treated as a normal printer.
    /// </summary>
    private bool IsModelAdobePDF(string modelName)
    {
        return modelName == "Adobe PDF Converter" || modelName == "AdobePS Acrobat Distiller" ||
            modelName == "Adobe PDF";
    }

    /// <summary>
    /// Builds the PDF list value "distiller model\npdf\nfriendly name"; returns empty when no
    /// distiller printer is found, and callers then skip the PDF entry.
    /// </summary>
    private String GetPDFValue(PrinterList printerList, Config config)
    {
        if (printerList == null) { printerList = ((PrinterList)Session["PrinterList"]); }

        String distillerPrinter = printerList.GetDistillerPrinterFriendlyName(config.AcrobatPrinterDriverName);
        if (!String.IsNullOrEmpty(distillerPrinter)) { return "AdobePS Acrobat Distiller" + "\n" + "pdf" + "\n" + distillerPrinter; }
        return String.Empty;
    }

	#endregion
}
