using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResponseCommand
	{
		[XmlElement("BtSystem")] public XmlRequestCommandDataServices DataServices { get; set; }
		[XmlElement("Print")] public ResponseCommandPrint[] Prints { get; set; }
		[XmlElement("Reprint")] public ResponseCommandPrint[] Reprints { get; set; }
		[XmlElement("ExportLabelToImage")] public ResponseCommandExportPreview[] ExportLabelToImage { get; set; }
	}
}
