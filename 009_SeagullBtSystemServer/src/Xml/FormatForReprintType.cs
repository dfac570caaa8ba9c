using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class FormatForReprintType
	{
		[XmlAttribute] public string Name { get; set; }
		[XmlText] public string Value { get; set; }
	}
}
