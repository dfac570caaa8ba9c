/*
 * Carries a client's report of a starting print job to the service as an XML document, read and
 * written through the inherited static Serialize and Deserialize. It holds the job's identity, the
 * printer with its spooler data, the format used and its checksum, and the print-to-file settings.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// What a client reports when it starts a print job that the service should log.
	/// </summary>
	[Serializable]
	[XmlRoot("StartPrintJobMonitor")]
	public class XmlStartPrintJobMonitor : XmlDocumentBase<XmlStartPrintJobMonitor>
	{
		public Guid PrintJobGuid { get; set; }
		public int OriginalPrintId { get; set; }
		public int SpoolerId { get; set; }
		public string PrinterName { get; set; }
		public string RealPrinterName { get; set; }
		public string HostName { get; set; }
		public string PortName { get; set; }
		public string ModelName { get; set; }
		public string PrinterComment { get; set; }
		public Guid FormatGuid { get; set; }
		public string FormatPath { get; set; }
		public int FormatChecksum { get; set; }
		/// <summary>
		/// This is a plain string, so any XML it holds is written as escaped text rather than as
		/// nested elements.
		/// </summary>
		public string DataServicesXml { get; set; }
		public bool PrintToFile { get; set; }
		public string PrintToFileFilename { get; set; }
		public bool SendFormat { get; set; }
	}
}
