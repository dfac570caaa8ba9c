using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class RequestCommandPrint
	{
		public FormatForReprintType Format { get; set; }
		public PrintSetupBasicType PrintSetup { get; set; }
		public string JobName { get; set; }
	}
}
