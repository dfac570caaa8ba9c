/*
 * Binds the shared Id, Text and SecondaryKey columns to PmStrings.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class PmStringsEntity : StringTableEntity
	{
		public PmStringsEntity() : base("PmStrings")
		{
		}
	}
}
