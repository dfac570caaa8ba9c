using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class SummaryObjectChecksum
	{
		public string Name { get; set; }
		public string Type { get; set; }
		public int Value { get; set; }
	}
}
