/*
 * Holds the print setup options of a format summary as XML-serialized values: one flag for each
 * option and, for printing to a file, the file name.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class SummaryPrintSetupOptions
	{
		public bool AutoPrintAgain { get; set; }
		public bool EnablePrinterCodeModifier { get; set; }
		public bool EnablePrompting { get; set; }
		public bool LogPrintJob { get; set; }
		public bool PrintToFile { get; set; }
		/// <summary>
		/// This name is only meaningful together with PrintToFile, and the serializer leaves a null
		/// name out of the XML.
		/// </summary>
		public string PrintToFileFilename { get; set; }
		public bool PrintOnBothSides { get; set; }
		public bool RefreshDatabases { get; set; }
		public bool ShowPrinterCode { get; set; }
	}
}
