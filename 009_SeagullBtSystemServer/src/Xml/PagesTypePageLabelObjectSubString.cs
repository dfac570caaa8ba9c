using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PagesTypePageLabelObjectSubString
	{
		public int Position { get; set; }
		public string Sharename { get; set; }
		public PagesTypePageLabelObjectSubStringType Type { get; set; }
		public PagesTypePageLabelObjectSubStringValue Value { get; set; }
	}
}
