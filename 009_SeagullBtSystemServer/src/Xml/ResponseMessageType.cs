using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResponseMessageType
	{
		public int Id { get; set; }
		public string Severity { get; set; }
		public string Category { get; set; }
		public string MessageResponse { get; set; }
		public Guid Guid { get; set; }
		public string Text { get; set; }
	}
}
