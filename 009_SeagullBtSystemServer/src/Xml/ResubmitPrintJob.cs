using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResubmitPrintJob
	{
		public int Id { get; set; }
		public string Printer { get; set; }
		[XmlElement("Label")] public ResubmitPrintJobLabelsLabel[] Labels { get; set; }
	}
}
