/*
 * Answers small background form posts with plain text, handling exactly one request kind per post.
 * The kinds are checked in fixed precedence: printers with models, printers without models, a
 * compatible-model lookup, then a print-status check. The first three use a PrinterList cached in
 * session, so printer data set by one post is available to later ones. The status check reports
 * whether a per-key session flag was set and then clears it, so a second poll for the same key
 * answers False.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class printers : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Clears anything already buffered before the reply text is written.
        Response.Clear();

        string clientPrinterString = Request.Form.Get("clientPrinterString");
        string clientPrinterStringWithoutModels = Request.Form.Get("clientPrinterStringWithoutModels");
        string canPrintSessionKey = Request.Form.Get("canPrint");
        string findCompatibleModelNameFromPrinterName = Request.Form.Get("findCompatibleModelNameFromPrinterName");

        if (clientPrinterString != null)
        {
            try
            {
                Config config = (Config)Application["Config"];

                PrinterList printerList = GetPrinterList();
                printerList.SetClientPrintersWithModels(clientPrinterString, config);

                Response.Write(printerList.GetClientPrinterString());
            }
            catch
            {
                Response.Write("");
            }
            return;
        }

        if (clientPrinterStringWithoutModels != null)
        {
            try
            {
                Config config = (Config)Application["Config"];

                PrinterList printerList = GetPrinterList();
                printerList.SetClientPrintersWithoutModels(clientPrinterStringWithoutModels, config);

                Response.Write(printerList.GetClientPrinterString());
            }
            catch
            {
                Response.Write("");
            }
            return;
        }

        // Unlike the two branches above, this lookup has no try/catch, so an exception here
        // propagates.
        if (findCompatibleModelNameFromPrinterName != null)
        {
            Config config = (Config)Application["Config"];
            PrinterList printerList = GetPrinterList();

            string printers = Request.Form.Get("printers");

            Response.Write(printerList.FindMatchingFriendlyName(findCompatibleModelNameFromPrinterName, printers, config));

            return;
        }

        if (canPrintSessionKey != null) // sends web print status back
        {
            // Writes "True" or "False"; the flag is then cleared so each status is reported once.
            Response.Write(Session["Print" + canPrintSessionKey] != null);
            Session["Print" + canPrintSessionKey] = null;
        }
    }

    /// <summary>
    /// Builds and caches a PrinterList on the first call of a session; returns null when neither
    /// the session nor the application configuration supplies one.
    /// </summary>
    private PrinterList GetPrinterList()
    {
        PrinterList printerList = (PrinterList)Session["PrinterList"];

        if (printerList == null)
        {
            Config config = (Config)Application["Config"];

            if (config != null)
            {
                printerList = new PrinterList(config);
                Session["PrinterList"] = printerList;
            }
        }

        return printerList;
    }
}
