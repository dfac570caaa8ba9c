/*
 * Lets the user pick where a client-side print goes: a direct port or a printer queue. The port
 * dropdown is rebuilt on every load from several sources: TCP locations saved in session, a TCP
 * location remembered in a cookie on first load, and generated parallel and serial port names. A
 * startup script is then registered that passes the current selection and enabled port types to
 * the browser function OnGetClientPorts. Port and Queue read the posted form fields directly
 * rather than the controls. OnPrint saves a newly typed TCP location into session and writes both
 * choices to cookies that are keyed by the "fileName" query string value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BarTender;

public partial class PrintOptionsControl : System.Web.UI.UserControl
{
    /// <summary>
    /// ShowOptions shows the port row for Client_DiretToPort and the queue row for Client_Queue,
    /// and hides the whole panel for Server and Client_Pdf.
    /// </summary>
    public enum OptionVisibility
    {
        Server,
        Client_DiretToPort,
        Client_Queue,
        Client_Pdf
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Config config = (Config)Application["Config"];

        InitializePortList(config, Request);
        InitializePrinterQueueList(config);
    }

    /// <summary>
    /// When the "newtcp" entry is posted, the value is built from the typed address and port
    /// fields; otherwise it is the posted dropdown value, or an empty string if the field was not
    /// posted.
    /// </summary>
    public string Port
    {
        get
        {
            if (IsPortAddNewAddress)
            {
                TCPLocation newLocation = new TCPLocation(NewAddress, NewPort);
                return newLocation.Value;
            }
            else
            {
                return SelectedPort;
            }
        }
    }

    /// <summary>
    /// Stored as a subkey named after the "fileName" query string value, so each file keeps its own
    /// remembered port inside the same cookie.
    /// </summary>
    public string PortCookie
    {
        get
        {
            return ReadCookieValue("WPS_DirectPort_Port");
        }

        set
        {
            SaveCookieValue("WPS_DirectPort_Port", value);
        }
    }

    public string Queue
    {
        get
        {
            return SelectedQueue;
        }
    }

    public string QueueCookie
    {
        get
        {
            return ReadCookieValue("WPS_DirectPort_Model");
        }

        set
        {
            SaveCookieValue("WPS_DirectPort_Model", value);
        }
    }

    public Control PrinterQueueControl
    {
        get
        {
            return _printerQueueList;
        }
    }

    public DropDownList PrinterPortControl
    {
        get
        {
            return _printerPortList;
        }
    }

    public Control PrinterPortRow
    {
        get
        {
            return _printerPortRow;
        }
    }

    public Control PrinterQueueRow
    {
        get
        {
            return _printerQueueRow;
        }
    }

    public Panel Panel
    {
        get
        {
            return _printOptionsControlPanel;
        }
    }

    /// <summary>
    /// For client printing to a port with "newtcp" chosen, the typed address is added to the
    /// session list and dropdown and then selected. Cookies are written in every mode, so the last
    /// queue and port are remembered even for other print types.
    /// </summary>
    public void OnPrint(bool bClientPrint, bool bPrintToPort)
    {
        string port = SelectedPort;

        if (bClientPrint)
        {
            if (bPrintToPort)
            {
                if (!string.IsNullOrEmpty(port) && port == "newtcp")
                {
                    TCPLocation newLocation = new TCPLocation(NewAddress, NewPort);

                    AddTCPLocationToPortListAndSession(newLocation);

                    port = newLocation.Value;
                }

                Common.SelectListItemByValue(PrinterPortControl, port);
            }
        }

        QueueCookie = Queue;
        PortCookie = Port;
    }

    public void ShowPanel(bool bShow)
    {
        Panel.Style.Add("display", bShow ? "" : "none");
    }

    /// <summary>
    /// Checks only apply when "newtcp" is selected. Any other selection always passes with an empty
    /// message. For example, a port of "9100" passes, while "abc" or a number beyond int range
    /// fails with the port error.
    /// </summary>
    public bool Validate(out string message)
    {
        message = string.Empty;

        if (IsPortAddNewAddress)
        {
            if (string.IsNullOrEmpty(NewAddress))
            {
                message = Resources.resource.Error_InvalidTCPNewAddress;
                return false;
            }

            if (string.IsNullOrEmpty(NewPortString))
            {
                message = Resources.resource.Error_InvalidTCPNewPort;
                return false;
            }

            // test new port to verify integer
            int newPort = 0;
            if (!int.TryParse(NewPortString, out newPort))
            {
                message = Resources.resource.Error_InvalidTCPNewPort;
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The enum has four values and the switch covers all of them, so every call sets the panel's
    /// display.
    /// </summary>
    public void ShowOptions(OptionVisibility optionVisibility)
    {
        switch (optionVisibility)
        {
            case OptionVisibility.Client_DiretToPort:
                ShowRow(_printerPortRow, true);
                ShowRow(_printerQueueRow, false);
                ShowPanel(true);
                break;
            case OptionVisibility.Client_Queue:
                ShowRow(_printerPortRow, false);
                ShowRow(_printerQueueRow, true);
                ShowPanel(true);
                break;
            case OptionVisibility.Client_Pdf:
            case OptionVisibility.Server:
                ShowPanel(false);
                break;
        }
    }

    private void InitializePrinterQueueList(Config config)
    {
        _printerQueueList.Attributes.Add("onChange", "OnPrinterQueueChange();");
    }

    /// <summary>
    /// Order matters: the list is cleared, then an optional cookie location is restored, then
    /// session locations are inserted at the top, then LPT/COM names are appended. The script is
    /// registered last with the resulting selection.
    /// </summary>
    private void InitializePortList(Config config, HttpRequest request)
    {
        bool useCOMPorts = false;

        bool bCOMPrintingEnabled = false;
        bool bTCPPrintingEnabled = false;
        bool bLPTPrintingEnabled = false;
        
        // Port maps a missing field to an empty string, so the posted field is checked first; this
        // is null only when the form has no port field (first load); an empty selection yields an
        // empty string and skips the cookie lookup below.
        string currentPort = Request.Form.Get(_printerPortList.NamingContainer.UniqueID + "$_printerPortList") == null ? null : Port;
        TCPLocation selectedLocation = null;

        if (config != null)
        {
            PrintClientType clientType = PrintClientSupport.GetPrintClientType(config, Request);
            useCOMPorts = clientType == PrintClientType.ActiveX;

            bCOMPrintingEnabled = config.COMPrintingEnabled;
            bTCPPrintingEnabled = config.TCPPrintingEnabled;
            bLPTPrintingEnabled = config.LPTPrintingEnabled;
        }

        // Clearing first means entries come only from this request's sources, not from earlier
        // view state.
        _printerPortList.Items.Clear();

        // fill TCP port list
        if (bTCPPrintingEnabled)
        {
            // get previous value 
            if (currentPort == null)
            {
                currentPort = PortCookie;
                if (currentPort != null)
                {
                    // if previous value is saved in cookie
                    string[] portValue = currentPort.Split(':');
                    // Only a cookie value whose text before the first colon is "tcp" is treated as
                    // a TCP location; other values, such as a COM port name, stay as the selection
                    // without adding an entry.
                    if (portValue.Length > 1)
                    {
                        if (portValue[0] == "tcp")
                        {
                            TCPLocation cookieLocation = TCPLocation.FromValue(currentPort);
                            if (cookieLocation != null)
                            {
                                // The location counts as selected only if it was newly added, so
                                // the session loop below can skip it and not insert it a second
                                // time.
                                if (AddTCPLocationToPortListAndSession(cookieLocation))
                                {
                                    selectedLocation = cookieLocation;
                                }
                            }
                        }
                    }
                }
            }

            // the normal scenario
            List<TCPLocation> sessionLocations = (List<TCPLocation>)Session["PortIPAddresses"];
            if (sessionLocations != null)
            {
                // Each insert goes to index 0, which reverses the order. For example, with session
                // locations [A, B] and a new cookie location C, the session becomes [A, B, C] and
                // the list ends up B, A, C.
                foreach (TCPLocation sessionLocation in sessionLocations)
                {
                    if (sessionLocation != selectedLocation)
                    {
                        AddTCPLocationToPortList(sessionLocation);
                    }
                }
            }

            // There was a wrong validation, In case new tcp port was selected.
            // So, select the new tcp port again.
            if (!string.IsNullOrEmpty(currentPort) && currentPort == "newtcp")
            {
                string message;
                
                if (!Validate(out message))
                {
                    // add new tcp port to combo box
                    TCPLocation newLocation = new TCPLocation(NewAddress, NewPort);
                    // The current port is replaced by the location's ToString text only when its
                    // Value differs from "newtcp"; otherwise "newtcp" stays as the selection
                    // passed to the script.
                    if (newLocation.Value != "newtcp")
                    {
                        currentPort = newLocation.ToString();
                    }
                }
            }

        }

        // fill parallel and serial ports port list
        if (useCOMPorts)
        {
            // Ports are listed only for non-Mac clients, and a null user agent counts as not a Mac.
            bool bIsNotMac = request.UserAgent == null || !request.UserAgent.Contains("Macintosh");
            if (bIsNotMac)
            {
                // A user agent containing "Linux" or "X11" gets device-file names; any other
                // non-Mac agent gets Windows names.
                bool bIsLinux = request.UserAgent != null && (request.UserAgent.IndexOf("Linux") != -1 || request.UserAgent.IndexOf("X11") != -1);
                string parallelFormat = string.Empty;
                string serialFormat = string.Empty;
                // Linux devices are numbered from 0 and Windows ports from 1. This gives /dev/lp0
                // to /dev/lp2 and /dev/ttyS0 to /dev/ttyS7, or LPT1: to LPT3: and COM1: to COM8:.
                int startNumber = 0; // for Linux

                if (bIsLinux)
                {
                    parallelFormat = "/dev/lp{0}";
                    serialFormat = "/dev/ttyS{0}";
                    startNumber = 0;
                }
                else
                {
                    parallelFormat = "LPT{0}:";
                    serialFormat = "COM{0}:";
                    startNumber = 1;
                }

                if (bLPTPrintingEnabled)
                {
                    for (int i = startNumber; i < startNumber + 3; i++)
                    {
                        _printerPortList.Items.Add(string.Format(parallelFormat, i));
                    }
                }

                if (bCOMPrintingEnabled)
                {
                    for (int i = startNumber; i < startNumber + 8; i++)
                    {
                        _printerPortList.Items.Add(String.Format(serialFormat, i));
                    }
                }
            }
        }

        // The browser script is needed only when some client-side, direct-port or PDF printing is
        // enabled.
        if (config != null && RequiresScript(config))
        {
            RegisterClientScript_GetClientPorts(
                currentPort,
                bTCPPrintingEnabled, Resources.resource.AddNewTCPPort,
                bCOMPrintingEnabled,
                bLPTPrintingEnabled);
        }
    }

    /// <summary>
    /// Doubled braces escape String.Format, so the output is a plain JavaScript function body. The
    /// two strings are JavaScript-encoded so quotes cannot end the literals early. The flags become
    /// the lowercase literals true or false. The true argument makes ASP.NET add the script tags,
    /// and the "GetClientPorts" key registers it once per page.
    /// </summary>
    private void RegisterClientScript_GetClientPorts(string selectedPort, bool bShowNewTCPportOption, string sNewTCPRotOptionText, bool comPrintingEnabled, bool lptPrintingEnabled)
    {
        string commands;
        commands = String.Format(
        "function OnPageGetClientPorts()"
          + " {{OnGetClientPorts(\"{0}\",\"{1}\",{2},{3},{4});}}\n",
          HttpUtility.JavaScriptStringEncode(sNewTCPRotOptionText),
          HttpUtility.JavaScriptStringEncode(selectedPort),
          bShowNewTCPportOption.ToString().ToLower(),
          comPrintingEnabled.ToString().ToLower(),
          lptPrintingEnabled.ToString().ToLower());
        Page.ClientScript.RegisterStartupScript(this.GetType(), "GetClientPorts", commands, true);
    }

    private bool RequiresScript(Config config)
    {
        return config.IsClientPrintEnabled || config.IsDirectPortEnabled || config.IsPDFEnabled;
    }

    /// <summary>
    /// Null, empty or unparsable text all yield 0; for example, "9100" gives 9100 and "x" gives 0.
    /// </summary>
    private int GetPortFromString(string sPort)
    {
        if (string.IsNullOrEmpty(sPort))
        {
            return 0;
        }

        int nPort = 0;
        int.TryParse(sPort, out nPort);
        return nPort;
    }

    /// <summary>
    /// Reuses the incoming cookie so subkeys saved for other file names are sent back along with
    /// this one, and each save pushes expiry one year ahead.
    /// </summary>
    private void SaveCookieValue(string name, string value)
    {
        HttpCookie cookie = Request.Cookies[name];

        if (cookie == null)
        {
            cookie = new HttpCookie(name);
        }

        cookie.Values[Request.QueryString.Get("fileName")] = value;

        cookie.Expires = DateTime.Now.AddYears(1); // expire after a year
        Response.Cookies.Add(cookie);
    }

    private void ShowRow(HtmlTableRow tableRow, bool bShow)
    {
        tableRow.Style.Add("display", bShow ? "" : "none");
    }

    private string ReadCookieValue(string name)
    {
        HttpCookie cookie = Request.Cookies[name];

        if (cookie != null)
        {
            // Returns null when the cookie is missing, so callers can tell "never saved" from a
            // saved value.
            return HttpUtility.UrlDecode(cookie.Values[Request.QueryString.Get("fileName")]);
        }
        return null;
    }

    /// <summary>
    /// Returns true only when the location was not already in the session list, as judged by
    /// List.Contains. The session list is created on first use, so later requests see the same
    /// entries.
    /// </summary>
    private bool AddTCPLocationToPortListAndSession(TCPLocation tcpLocation)
    {
        // avoid adding the same tcp address multiple times
        List<TCPLocation> sessionLocations = (List<TCPLocation>)Session["PortIPAddresses"];
        if (sessionLocations == null)
        {
            sessionLocations = new List<TCPLocation>();
            Session["PortIPAddresses"] = sessionLocations;
        }

        // verify new address against old address
        if (!sessionLocations.Contains(tcpLocation))
        {
            sessionLocations.Add(tcpLocation);
            AddTCPLocationToPortList(tcpLocation);
            return true;
        }
        
        return false;
    }

    private void AddTCPLocationToPortList(TCPLocation location)
    {
        _printerPortList.Items.Insert(0, new ListItem(location.Description, location.Value));
    }

    /// <summary>
    /// Yields 0 when the port field is missing or not a number; Validate is what reports those
    /// cases.
    /// </summary>
    private int NewPort
    {
        get
        {
            return GetPortFromString(NewPortString);
        }
    }

    /// <summary>
    /// Posted field names are the naming container's UniqueID, a "$" separator and the child
    /// control ID, which matches how the inputs are named in the form.
    /// </summary>
    private string NewPortString
    {
        get { return Request.Form.Get(_printerPortList.NamingContainer.UniqueID + "$_newTCPPortInput"); }
    }


    private string NewAddress
    {
        get { return Request.Form.Get(_printerPortList.NamingContainer.UniqueID + "$_newTCPAddressInput"); }
    }

    /// <summary>
    /// A missing field becomes an empty string, so callers comparing with "newtcp" never see null.
    /// </summary>
    private string SelectedPort
    {
        get 
        {
            string selectedPort = Request.Form.Get(_printerPortList.NamingContainer.UniqueID + "$_printerPortList");
            if (selectedPort == null)
            {
                return string.Empty;
            }
            return selectedPort;
        }
    }

    private string SelectedQueue
    {
        get
        {
            string selectedQueue = Request.Form.Get(_printerQueueList.NamingContainer.UniqueID + "$_printerQueueList");
            if (selectedQueue == null)
            {
                return string.Empty;
            }
            return selectedQueue;
        }
    }

    /// <summary>
    /// "newtcp" is the dropdown value for the add-new-TCP-address entry, which shows the address
    /// and port inputs.
    /// </summary>
    private bool IsPortAddNewAddress
    {
        get
        {
            string sSelectedIndex = SelectedPort;
            return (!string.IsNullOrEmpty(sSelectedIndex) && sSelectedIndex == "newtcp");
        }
    }
}
