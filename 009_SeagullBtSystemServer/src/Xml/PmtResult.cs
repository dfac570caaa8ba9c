using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The outcome of one request or print job, with its messages.
	/// </summary>
	[Serializable]
	[XmlRoot("Result")]
	public class PmtResult : XmlDocumentBase<PmtResult>
	{
		[XmlAttribute] public bool Success { get; set; }
		[XmlAttribute] public int Id { get; set; }
		[XmlIgnore] public bool IdSpecified { get; set; }
		[XmlElement("Message")] public PmtMessage[] Messages { get; set; }
	}
}
