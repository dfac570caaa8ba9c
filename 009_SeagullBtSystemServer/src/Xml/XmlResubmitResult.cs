using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The outcome of a reprint request and of each reprinted job.
	/// </summary>
	[Serializable]
	[XmlRoot("ResubmitResult")]
	public class XmlResubmitResult : XmlDocumentBase<XmlResubmitResult>
	{
		public PmtResult Request { get; set; }
		[XmlElement("Job")] public PmtResult[] Jobs { get; set; }
	}
}
