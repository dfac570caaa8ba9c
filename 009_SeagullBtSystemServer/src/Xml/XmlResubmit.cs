using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// A reprint request: the logged print jobs (and optionally labels) to print again.
	/// </summary>
	[Serializable]
	[XmlRoot("Resubmit")]
	public class XmlResubmit : XmlDocumentBase<XmlResubmit>
	{
		[XmlElement("PrintJob")] public ResubmitPrintJob[] PrintJobs { get; set; }
		public int RepeatCount { get; set; }
		[XmlIgnore] public bool RepeatCountSpecified { get; set; }
	}
}
