using System;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// What the user can do on a server, worked out from the database facets.
	/// </summary>
	[Flags]
	public enum UserOptions
	{
		None = 0,
		CreateDatabase = 1,
		UseExisting = 2,
		Upgrade = 4
	}
}
