using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The printers installed on the service's machine.
	/// </summary>
	[Serializable]
	[XmlRoot("Printers")]
	public class XmlPrinters : XmlDocumentBase<XmlPrinters>
	{
		[XmlElement("PrintersList")] public PrintersPrintersList[] PrintersList { get; set; }
	}
}
