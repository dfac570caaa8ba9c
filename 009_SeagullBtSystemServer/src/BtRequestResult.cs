using System;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// What the engine returned for an XML script request: its response document and messages.
	/// </summary>
	[Serializable]
	public class BtRequestResult
	{
		public string Response { get; set; }
		public PmtMessage[] Messages { get; set; }
	}
}
