using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Provides support for using the Print Client.
/// </summary>
public class PrintClientSupport
{
	private PrintClientSupport() {}

	/// <summary>
	/// Gets the Print Client type to use.
	/// </summary>
	/// <param name="config">
	/// The server configuration.
	/// </param>
	/// <param name="request">
	/// The request that may contains the requested Print Client type.
	/// </param>
	/// <returns>
	/// The enum Print Client type to use.
	/// </returns>
	public static PrintClientType GetPrintClientType(Config config, HttpRequest request)
	{
		PrintClientType printClientType = PrintClientType.None;
		if (config != null)
		{
			printClientType = config.PrintClient;
			// Auto prefers ActiveX over Java. If the browser supports neither, the result stays
			// Auto.
			if (printClientType == PrintClientType.Auto)
			{
				if (request.Browser.ActiveXControls)
				{
					printClientType = PrintClientType.ActiveX;
				}
				else if (request.Browser.JavaApplets)
				{
					printClientType = PrintClientType.PureJava;
				}
			}
		}
		return printClientType;
	}

	/// <summary>
	/// Returns if the request from the client supports the Print Client.
	/// </summary>
	/// <param name="request">
	/// The request made by the client.
	/// </param>
	/// <param name="printClientType">
	/// The type of the Print Client to check.
	/// </param>
	/// <returns>
	/// True if the Print Client is supported; otherwise false.
	/// </returns>
	public static bool SupportsPrintClient(HttpRequest request, PrintClientType printClientType)
	{
		// check eEcmaScriptVersion
		if (request.Browser.EcmaScriptVersion.Major < 1)
		{
			return false;
		}
		// check if it is a mobile device
		else if (request.Browser.IsMobileDevice)
		{
			return false;
		}
		switch (printClientType)
		{
			case PrintClientType.ActiveX:
				return request.Browser.ActiveXControls;
			case PrintClientType.PureJava:
				return request.Browser.JavaApplets;
			default:
				return false;
		}
	}

	/// <summary>
	/// Creates the Print Cient control.
	/// </summary>
	/// <param name="printClientType">
	/// The type of the Print Client to create.
	/// </param>
	/// <param name="placeHolder">
	/// The place holder on which to create the Print Client.
	/// </param>
	/// <param name="serverPath">
	/// The path to the server.
	/// </param>
	public static void CreatePrintClientControl(PrintClientType printClientType, PlaceHolder placeHolder, String serverPath)
	{
		switch (printClientType)
		{
			case PrintClientType.ActiveX:
				// The hidden object tag loads the ActiveX print client from its cab with the given
				// version.
				placeHolder.Controls.Add(new LiteralControl("<object id='BarTenderPrintClientWPS.Printers' "
					+ "classid='CLSID:A96A3A78-9C20-4e7b-AFD0-A47CCD2F7A71' "
					+ "codebase='./BarTenderWebClientRuntime/BarTenderPrintClientWPS.cab#Version=1,12,0,0' "
					+ " width='0' height='0' style='visibility:hidden;'></object>"));
				break;
			case PrintClientType.PureJava:
				// The container is left empty here, for the Java applet to be inserted into.
				string html = "<div id='appletContainer' style='visibility:hidden;'></div>";
				placeHolder.Controls.Add(new LiteralControl(html));
				break;
		}
	}
}
public enum PrintMethod
{
    None,
    Client,
    Client_PDF,
    Server_Asynchronous,
    Server_Synchronous,
};

public enum PrintClientType
{
    Auto,
    ActiveX,
    PureJava,
    None,
};
