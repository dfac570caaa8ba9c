using System;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Table rights a user holds on a database.
	/// </summary>
	[Flags]
	public enum DbAccessFlags
	{
		None = 0,
		Select = 1,
		Insert = 2,
		Update = 4,
		Delete = 8,
		Execute = 16,
		FullAccess = Select | Insert | Update | Delete | Execute,
		FullControl = FullAccess | 32
	}
}
