using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class SummaryPerformance
	{
		public bool AllowFormatCaching { get; set; }
		public bool AllowGraphicsCaching { get; set; }
		public bool AllowSerialization { get; set; }
		public bool AllowStaticGraphics { get; set; }
		public bool AllowStaticObjects { get; set; }
		public bool AllowVariableDataOptimization { get; set; }
		public bool WarnWhenUsingTrueTypeFonts { get; set; }
	}
}
