/// <summary>
/// Prints the user's data to a server printer, not to a file; the page does not wait for the
/// spooler. Sync and async printing share the print of BtTask_PrintToFile, whose completion
/// handler also takes the sync task.
/// </summary>
public class BtTask_AsynchServerPrint : BtTask_PrintToFile
{
    private string m_sPrinterName;

    public BtTask_AsynchServerPrint(FormatData formatData, string sFormatName, string sPrinterName, Config config)
        : base(formatData, sFormatName, sPrinterName, null, null, config)
    {
        m_sPrinterName = sPrinterName;
    }

    public string PrinterName
    {
        get { return m_sPrinterName; }
    }
}

/// <summary>Prints the user's data to a server printer; the page reports the printer's messages.</summary>
public class BtTask_SynchServerPrint : BtTask_AsynchServerPrint
{
    public BtTask_SynchServerPrint(FormatData formatData, string sFormatName, string sPrinterName, Config config)
        : base(formatData, sFormatName, sPrinterName, config)
    {
    }
}
