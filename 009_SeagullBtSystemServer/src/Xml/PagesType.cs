using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PagesType
	{
		[XmlElement("Page")] public PagesTypePage[] Items { get; set; }
		public bool MediaHandling { get; set; }
		public int TotalLabels { get; set; }
		public int TotalPages { get; set; }
	}
}
