/*
 * One print job's entry in a response: its GUID, name, completion and status, messages and print
 * data.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResponseCommandPrint
	{
		public Guid GUID { get; set; }
		public string JobName { get; set; }
		public bool JobCompleted { get; set; }
		/// <summary>
		/// Controls whether JobCompleted appears in the XML; while it is false, the value is left
		/// out.
		/// </summary>
		[XmlIgnore] public bool JobCompletedSpecified { get; set; }
		public string JobLastStatus { get; set; }
		[XmlElement("JobStatus")] public ResponseCommandPrintJobStatus JobStatusElement { get; set; }
		[XmlElement("Message")] public ResponseMessageType[] Messages { get; set; }
		public ResponseCommandPrintPrintData PrintData { get; set; }
	}
}
