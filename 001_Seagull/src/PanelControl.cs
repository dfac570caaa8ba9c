using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Base for page panels. It holds the current FormatData and reports at most one print error and
/// one info message to its subscribers.
/// </summary>
public class PanelControl : UserControl
{
    private bool m_bDisablePrint;
    
    private string m_sError = "";

    public delegate void PrintErrorDelegate(string sError, bool bDisablePrint);

    private PrintErrorDelegate m_printErrorHandler;

    private string m_sInfo = "";

    public delegate void PrintInfoDelegate(string sInfo);

    protected FormatData m_formatData;
    private PrintInfoDelegate m_printInfoHandler;
    public PanelControl()
    {
    }

    public virtual void UpdateFormatData()
    {
    }

    public FormatData CurrentFormatData
    {
        get
        {
            return m_formatData;
        }
        set
        {
            // Assigning data always runs UpdateFormatData so that derived panels rebuild from the
            // new value.
            m_formatData = value;
            UpdateFormatData();
        }
    }

    /// <summary>
    /// The first error is always stored. A later error replaces it only when it is the first one to
    /// disable printing. Once printing is disabled it stays disabled.
    /// </summary>
    public void SetPrintError(string sError, bool bDisablePrint)
    {
        //Only update if already set
        if ((m_bDisablePrint == false && bDisablePrint == true)
            || m_sError == "")
        {
            m_sError = sError;
            m_bDisablePrint =
                m_bDisablePrint | bDisablePrint;
            if (m_printErrorHandler != null)
            {
                // Handlers receive the flag passed in, not the accumulated m_bDisablePrint.
                m_printErrorHandler(m_sError, bDisablePrint);
            }
        }
    }

    public event PrintErrorDelegate PrintErrorChanged
    {

        // Synchronized locks the instance, so concurrent add and remove calls cannot drop a
        // handler.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            m_printErrorHandler = (PrintErrorDelegate)System.Delegate.Combine(m_printErrorHandler, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            m_printErrorHandler = (PrintErrorDelegate)System.Delegate.Remove(m_printErrorHandler, value);
        }
    }

    public void SetPrintInfo(string sInfo)
    {
        // Only the first info message is kept. Setting "" leaves the slot open for a later
        // message.
        if (m_sInfo == "")
        {
            m_sInfo = sInfo;
            if (m_printInfoHandler != null)
            {
                m_printInfoHandler(sInfo);
            }
        }
    }

    public event PrintInfoDelegate PrintInfoChanged
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            m_printInfoHandler = (PrintInfoDelegate)System.Delegate.Combine(m_printInfoHandler, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            m_printInfoHandler = (PrintInfoDelegate)System.Delegate.Remove(m_printInfoHandler, value);
        }
    }

    protected System.Web.UI.WebControls.Label MakeLabel(string sLabelText, bool bBold)
    {
        System.Web.UI.WebControls.Label oLabel = new System.Web.UI.WebControls.Label();
        oLabel.Text = sLabelText;
        oLabel.Font.Bold = bBold;
        return oLabel;
    }

    /// <summary>
    /// Builds one row: a label cell and a raw input cell. The input's id and name are sName
    /// exactly, so its posted value is read back by that key. The returned literal is not a server
    /// control with view state.
    /// </summary>
    protected System.Web.UI.Control AddLabelledTextToTable(System.Web.UI.HtmlControls.HtmlTable table, string sName, string sValue)
    {
        HtmlTableRow newRow = new HtmlTableRow();

        HtmlTableCell newCell = new HtmlTableCell();

        string sLabel = sName;
        // "Name" becomes "Name:", and "Name:" is left as it is.
        if (!sLabel.EndsWith(":"))
        {
            sLabel = sLabel + ":";
        }
        System.Web.UI.WebControls.Label oLabel = MakeLabel(sLabel, false);
        newCell.Controls.Add(oLabel);
        newRow.Cells.Add(newCell);

        // Only the value is attribute-encoded. sName is written into the markup as given.
        LiteralControl inputBox = new LiteralControl("<input id='" + sName + "' name='" + sName + "' class='InputBox' value='" + HttpUtility.HtmlAttributeEncode(sValue) + "'/>");
        newCell = new HtmlTableCell();
        newCell.Controls.Add(inputBox);
        newRow.Controls.Add(newCell);

        table.Rows.Add(newRow);
        return inputBox;
    }

    /// <summary>
    /// Given the current value for a string, and the name of a control, return the possibly updated value for the string, from the Request object
    /// </summary>
    /// <param name="current">String</param>
    /// <param name="controlName">Name of control</param>
    /// <returns>Possibly updated string</returns>
    protected string UpdateDataIfInput(string current, string controlName)
    {
        //Skip out if no input
        if (Request.ContentLength == 0)
        {
            // An empty request body, such as a plain GET, keeps the current value.
            return current;
        }

        //Get the value 
        string sResult = Request.Form.Get(controlName);
        //Null if not found - use current 
        if (sResult == null)
        {
            return current;
        }

        return sResult;
    }

    /// <summary>
    /// Given the current value for an int, and the name of a control, return the possibly updated value for the int, from the Request object
    /// </summary>
    /// <param name="current">Int</param>
    /// <param name="controlName">Name of control</param>
    /// <returns>Possibly updated int</returns>
    protected int UpdateDataIfInputInt(int current, string controlName)
    {
        //Skip out if no input
        if (Request.ContentLength == 0)
        {
            return current;
        }

        //Get the value 
        string sResult = Request.Form.Get(this.UniqueID + "$" + controlName);
        // The form key used here is UniqueID + "$" + controlName, unlike UpdateDataIfInput, which
        // looks up controlName as given.
        int iResult = 0;
        //Null if not found - use current 
        if (sResult == null)
        {
            return current;
        }
        try
        {
            // Non-numeric or out-of-range text, such as "abc" or "99999999999", falls back to
            // current instead of throwing.
            iResult = int.Parse(sResult);
        }
        catch (Exception)
        {
            return current;
        }

        return iResult;
    }

    /// <summary>
    /// I go in top of page HTML as a global spacer
    /// </summary>
    protected void AddMobileSpacer()
    {
        // A null user agent is skipped. The spacer is added only for agents containing
        // "BlackBerry".
        if (Request.UserAgent != null && Request.UserAgent.Contains("BlackBerry"))
        {
            this.Controls.Add(new LiteralControl("<div><br /><br /></div>"));
        }
    }
}
