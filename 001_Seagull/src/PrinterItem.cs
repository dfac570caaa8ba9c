using System;

/// <summary>
/// PrinterItem class - represents a printer item
/// </summary>
public class PrinterItem
{
	private bool _bIsValid;
	private PrintMethod _printMethod;
	private string _printerName = string.Empty;
	private string _serverPrinter = string.Empty;

	public PrinterItem(string sPrinterItem)
	{
		Parse(sPrinterItem);
    }

    public bool IsValid
    {
        get { return (_bIsValid); }
        private set { _bIsValid = value; }
    }

    public string PrinterName
    {
        get { return (_printerName); }
        private set { _printerName = value; }
    }

    public PrintMethod PrintMethod
    {
        get { return (_printMethod); }
        private set { _printMethod = value; }
    }

    public string ServerPrinter
    {
        get { return (_serverPrinter); }
        private set { _serverPrinter = value; }
    }

    public bool PrintToPort
    {
        // Only the exact lower-case text "port" counts; "Port" gives false.
        get { return (ServerPrinter == "port" ? true : false ); }
    }

    /// <summary>
    /// Parse a "printer item" string into its three constituent parts.
    /// Each item is in the format "printer name\nprint method\nserver printer\n"
    /// where print method can be "client", "pdf", "synch", or "asynch"
    /// and server printer can be a queue name or "port".
    /// The server printer information is optional, and if not available,
    /// is replaced by an empty string.
    /// </summary>
    /// <param name="sPrinterItem">Printer item.</param>
    private void Parse(string sPrinterItem)
    {
        string[] items;
        string methodItem;

        // Split never returns null or an empty array, so this check never fails; a string without
        // line feeds gives one item holding the whole string.
        items = sPrinterItem.Split(new char[] {'\n'});  // Split by line feed

        if ((!(items != null) || (!(items.Length > 0))))
        {
            IsValid = false;
            return;
        }

        PrinterName = items[0].Trim();

        // A name with no second line, such as "Zebra", is invalid even though the name itself was
        // read.
        if (string.IsNullOrEmpty(PrinterName) || (items.Length < 2))
        {
            IsValid = false;
            return;
        }

        methodItem = items[1].Trim(); 

        if (string.IsNullOrEmpty (methodItem)) 
        {
            IsValid = false;
            return;
        }

        PrintMethod = PrintMethod.None;

        // Matching ignores case, so "PDF" and "Pdf" both give Client_PDF; any other word leaves
        // None but the item is still marked valid.
        switch (methodItem.ToLower())
        {
            case "client":
                PrintMethod = PrintMethod.Client;
                break;

            case "pdf":
                PrintMethod = PrintMethod.Client_PDF;
                break;

            case "asynch":
                PrintMethod = PrintMethod.Server_Asynchronous;
                break;

            case "synch":
                PrintMethod = PrintMethod.Server_Synchronous;
                break;

            default:
                PrintMethod = PrintMethod.None;
                break;
        }

        ServerPrinter = string.Empty;

        // With the trailing line feed, "P\nclient\n" splits into three items and the third is
        // empty, so ServerPrinter stays empty.
        if (items.Length > 2 && items [2] != null)
        {
            // optional printer to print client requests on
            ServerPrinter = items [2].Trim();
        }
        
        IsValid = true;
    }
}
