/*
 * One object on a printed label as the engine's XML reports it: its values in several forms, an
 * optional file and properties, and its SubString parts.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PagesTypePageLabelObject
	{
		public string Name { get; set; }
		public string Type { get; set; }
		public string Subtype { get; set; }
		public string DatasourceValue { get; set; }
		public string HumanReadableValue { get; set; }
		public string HexEncodedValue { get; set; }
		public string MergedValue { get; set; }
		public string HashKey { get; set; }
		public PagesTypePageLabelObjectFile File { get; set; }
		public ObjectPropertiesType Properties { get; set; }
		/// <summary>
		/// Each SubString element maps to one array entry, with no wrapping element around them.
		/// </summary>
		[XmlElement("SubString")] public PagesTypePageLabelObjectSubString[] Items { get; set; }
	}
}
