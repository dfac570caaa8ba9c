using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PagesTypePage
	{
		[XmlElement("Label")] public PagesTypePageLabel[] Items { get; set; }
		public int LabelFormatPageNumber { get; set; }
		public int PrintedPageNumber { get; set; }
		public PagesTypePageMediaHandlingAction MediaHandlingAction { get; set; }
		[XmlIgnore] public bool MediaHandlingActionSpecified { get; set; }
	}
}
