using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// A print response of the engine: the application that printed and each command with its print jobs, as logged by the service.
	/// </summary>
	[Serializable]
	[XmlRoot("Response")]
	public class XmlResponse : XmlDocumentBase<XmlResponse>
	{
		public string AppName { get; set; }
		public string AppVersion { get; set; }
		public int AppVersionId { get; set; }
		public int AppVersionMajor { get; set; }
		public int AppVersionMinor { get; set; }
		public int AppVersionBuild { get; set; }
		public int AppInstancePid { get; set; }
		public Guid AppInstanceGuid { get; set; }
		public string User { get; set; }
		[XmlElement("Message")] public ResponseMessageType[] Messages { get; set; }
		[XmlElement("Command")] public ResponseCommand[] Commands { get; set; }
	}
}
