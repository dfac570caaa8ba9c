/*
 * A reprint request: the format, printer, job name and the pages to print again.
 */
using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class RequestCommandReprint
	{
		public FormatForReprintType Format { get; set; }
		public PrintSetupBasicType PrintSetup { get; set; }
		public string JobName { get; set; }
		public PagesType Pages { get; set; }
		public bool WaitForJobToComplete { get; set; }
		/// <summary>
		/// With XmlSerializer, each Specified flag decides whether its value is written and is set
		/// when that element is read, so a false value can be told apart from a missing one.
		/// </summary>
		[XmlIgnore] public bool WaitForJobToCompleteSpecified { get; set; }
		public bool ReturnPrintData { get; set; }
		[XmlIgnore] public bool ReturnPrintDataSpecified { get; set; }
	}
}
