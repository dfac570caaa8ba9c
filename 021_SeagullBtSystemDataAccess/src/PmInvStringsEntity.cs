/*
 * Binds the shared Id, Text and SecondaryKey columns to PmInvStrings.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class PmInvStringsEntity : StringTableEntity
	{
		public PmInvStringsEntity() : base("PmInvStrings")
		{
		}
	}
}
