using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// One application message: the form messages are logged in and returned to clients.
	/// </summary>
	[Serializable]
	[XmlRoot("Message")]
	public class PmtMessage : XmlDocumentBase<PmtMessage>
	{
		[XmlAttribute] public string Application { get; set; }
		[XmlAttribute] public int Id { get; set; }
		[XmlAttribute] public string Server { get; set; }
		[XmlAttribute] public string Severity { get; set; }
		[XmlAttribute] public string Type { get; set; }
		[XmlAttribute] public string MessageResponse { get; set; }
		[XmlAttribute] public Guid Guid { get; set; }
		public string Text { get; set; }
	}
}
