/*
 * Managed entry points that native printing code calls to pass print job details to the data
 * service. Raw GUIDs and UTF-16 string pointers are converted first, StartPrintJobMonitor packs
 * the job into an XML element and sends it, and CompleteLogging reports the end of a job's data.
 * Neither call does anything when no BtPrintJob interface is present, and both swallow every
 * exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Seagull.BtSystem;

internal unsafe partial class SMsgDataServices
{
  /// <summary>
  /// Reinterprets the native GUID's 16 bytes as a System.Guid, which relies on the two structs
  /// sharing the same layout.
  /// </summary>
  static Guid ToGuid(_GUID guid) => *(Guid*)&guid;

  /// <summary>
  /// A null pointer gives null, which XElement writes as an empty element. Otherwise the string is
  /// read up to its first null character.
  /// </summary>
  static string Text(char* s) => s == null ? null : Marshal.PtrToStringUni(new IntPtr(s));

  /// <summary>
  /// Tells the print job log that all of the job's data has been sent; failures are swallowed as in LogLabelImage.
  /// </summary>
  static public void CompleteLogging(_GUID printJobGuid)
  {
    try
    {
      SDSInterfaceHelper.BtPrintJob?.CompleteLogging(ToGuid(printJobGuid), null);
    }
    catch (Exception)
    {
    }
  }

  /// <summary>
  /// Asks the data service to follow the spooled job and log its progress.
  /// </summary>
  static public void StartPrintJobMonitor(long originalPrintId, _GUID printJobGuid, char* printerName, char* realPrinterName, char* hostName, char* portName, char* modelName, char* printerComment, int spoolerId, _GUID formatGuid, char* formatPath, uint formatChecksum, char* dataServicesXml, bool bPrintToFile, char* printToFileFilename, bool bSendFormat)
  {
    // Booleans are written as lowercase "true" or "false". The checksum is cast to int, so a value
    // above int.MaxValue appears negative: 4294967295 becomes -1.
    XElement xml = new XElement("StartPrintJobMonitor",
      new XElement("PrintJobGuid", ToGuid(printJobGuid)),
      new XElement("OriginalPrintId", originalPrintId),
      new XElement("SpoolerId", spoolerId),
      new XElement("PrinterName", Text(printerName)),
      new XElement("RealPrinterName", Text(realPrinterName)),
      new XElement("HostName", Text(hostName)),
      new XElement("PortName", Text(portName)),
      new XElement("ModelName", Text(modelName)),
      new XElement("PrinterComment", Text(printerComment)),
      new XElement("FormatGuid", ToGuid(formatGuid)),
      new XElement("FormatPath", Text(formatPath)),
      new XElement("FormatChecksum", (int)formatChecksum),
      new XElement("DataServicesXml", Text(dataServicesXml)),
      new XElement("PrintToFile", bPrintToFile ? "true" : "false"),
      new XElement("PrintToFileFilename", Text(printToFileFilename)),
      new XElement("SendFormat", bSendFormat ? "true" : "false"));
    try
    {
      // Any exception is caught and dropped, so a failure to start the monitor does not reach the
      // native caller.
      SDSInterfaceHelper.BtPrintJob?.StartPrintJobMonitor(xml.ToString(), null);
    }
    catch (Exception)
    {
    }
  }
}
