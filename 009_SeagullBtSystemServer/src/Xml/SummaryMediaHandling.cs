using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class SummaryMediaHandling
	{
		public string Action { get; set; }
		public string Occurrence { get; set; }
		public string DataItemType { get; set; }
		public string DataItemName { get; set; }
		public bool IgnoreCase { get; set; }
		public string NumberLabels { get; set; }
	}
}
