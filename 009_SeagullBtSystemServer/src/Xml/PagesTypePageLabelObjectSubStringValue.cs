using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PagesTypePageLabelObjectSubStringValue
	{
		[XmlAttribute] public string Type { get; set; }
		[XmlText] public string Text { get; set; }
	}
}
