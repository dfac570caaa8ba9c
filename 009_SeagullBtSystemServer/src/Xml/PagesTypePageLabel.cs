using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PagesTypePageLabel
	{
		[XmlElement("Object")] public PagesTypePageLabelObject[] Items { get; set; }
		public bool Back { get; set; }
		public bool IdenticalCopy { get; set; }
		public int JobPosition { get; set; }
		public int Position { get; set; }
		public string TemplateName { get; set; }
	}
}
