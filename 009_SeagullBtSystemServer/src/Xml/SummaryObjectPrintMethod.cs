using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class SummaryObjectPrintMethod
	{
		public string Boxes { get; set; }
		public string Ellipses { get; set; }
		public string Lines { get; set; }
		public string TrueTypeText { get; set; }
		public string Unsupported1DBarCodes { get; set; }
		public string Unsupported2DBarCodes { get; set; }
	}
}
