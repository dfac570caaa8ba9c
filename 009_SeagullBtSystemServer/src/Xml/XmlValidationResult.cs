using System;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Whether a logged print job can be reprinted, with the objects that would print differently.
	/// </summary>
	[Serializable]
	[XmlRoot("ValidationResult")]
	public class XmlValidationResult : XmlDocumentBase<XmlValidationResult>
	{
		public bool ReprintAllowed { get; set; }
		public bool FormatBlobInDatabase { get; set; }
		public bool HasLabelData { get; set; }
		public bool EnforceValidation { get; set; }
		[XmlElement("FlaggedObject")] public FlaggedObjectType[] FlaggedObjects { get; set; }
	}
}
