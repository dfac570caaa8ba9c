/*
 * Binds the shared Id, Text and SecondaryKey columns to PmInvItemStrings.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class PmInvItemStringsEntity : StringTableEntity
	{
		public PmInvItemStringsEntity() : base("PmInvItemStrings")
		{
		}
	}
}
