using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResponseCommandExportPreview
	{
		[XmlElement("Message")] public ResponseMessageType[] Messages { get; set; }
		[XmlElement("Image")] public ResponseCommandExportPreviewImage[] Items { get; set; }
	}
}
