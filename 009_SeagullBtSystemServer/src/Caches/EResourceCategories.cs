/*
 * Numbers the StringResources categories upward from Severity = 1, and each plain member is one
 * more than the one before it.
 */
namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Categories of the StringResources table.
	/// </summary>
	public enum EResourceCategories
	{
		Severity = 1,
		Categories,
		MessageResponses,
		MediaHandling,
		ObjectPrintMethods,
		ObjectParentTypes,
		ObjectTypes,
		ObjectSubStringType,
		LicenseCheckReasons,
		SecurityEvents,
		SeverityId,
		CategoryId,
		/// <summary>
		/// These are aliases: ObjectType shares the value of ObjectTypes, which is 7.
		/// </summary>
		ObjectType = ObjectTypes,
		SubStringType = ObjectSubStringType
	}
}
