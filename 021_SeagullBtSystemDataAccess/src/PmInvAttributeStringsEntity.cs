/*
 * Binds the shared Id, Text and SecondaryKey columns to PmInvAttributeStrings.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class PmInvAttributeStringsEntity : StringTableEntity
	{
		public PmInvAttributeStringsEntity() : base("PmInvAttributeStrings")
		{
		}
	}
}
