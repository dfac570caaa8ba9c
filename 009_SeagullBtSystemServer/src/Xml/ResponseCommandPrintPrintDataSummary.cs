/*
 * Summary of a print job's data: printer, format, counts, label size and page layout, plus nested
 * option, performance and checksum parts. PrintJobMonitorWorkItem fills only the printer, format
 * and date fields when a job starts.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResponseCommandPrintPrintDataSummary
	{
		public DateTime Date { get; set; }
		public string Printer { get; set; }
		public string PrinterModel { get; set; }
		public string PrinterHost { get; set; }
		public string PrinterPort { get; set; }
		public string PrinterComment { get; set; }
		public string FormatName { get; set; }
		public Guid FormatGuid { get; set; }
		public int FormatChecksum { get; set; }
		public string CommandLine { get; set; }
		public int NumberIdenticalCopies { get; set; }
		public int NumberSerializedLabels { get; set; }
		public int TotalLabels { get; set; }
		public int TotalPages { get; set; }
		public double LabelWidth { get; set; }
		public double LabelHeight { get; set; }
		public int PageRows { get; set; }
		public int PageColumns { get; set; }
		public LicenseServerCheckType LicenseServerCheck { get; set; }
		public SummaryPerformance Performance { get; set; }
		public SummaryMediaHandling MediaHandling { get; set; }
		public SummaryPrintSetupOptions PrintSetupOptions { get; set; }
		public SummaryObjectPrintMethod ObjectPrintMethod { get; set; }
		/// <summary>
		/// Each ObjectChecksum element maps to one array entry, with no wrapping element around
		/// them.
		/// </summary>
		[XmlElement("ObjectChecksum")] public SummaryObjectChecksum[] ObjectChecksums { get; set; }
	}
}
