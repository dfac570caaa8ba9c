using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class PrintersPrintersListPrinter
	{
		public string Name { get; set; }
		public string Model { get; set; }
		public string Port { get; set; }
		public string Comment { get; set; }
		public string Location { get; set; }
	}
}
