using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class ResponseCommandPrintPrintData
	{
		public ResponseCommandPrintPrintDataSummary Summary { get; set; }
		public PagesType Pages { get; set; }
	}
}
