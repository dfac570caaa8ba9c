using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Part of the engine's XML script and response documents.
	/// </summary>
	[Serializable]
	public class FlaggedObjectType
	{
		public enum ObjectFlagType
		{
			ImageBlobSupressed
		}

		public string Name { get; set; }
		public FlaggedObjectType.ObjectFlagType Message { get; set; }
	}
}
