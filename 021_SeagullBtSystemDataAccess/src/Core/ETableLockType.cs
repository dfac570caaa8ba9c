/*
 * Lock kinds for entity lookups; Undefined is StringIdCache.Find's default.
 */
namespace Seagull.BtSystem.DataAccess
{
	public enum ETableLockType
	{
		Undefined,
		None,
		Read,
		Write
	}
}
