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
		Upgrade = 4,
		/// <summary>No usable database and no right to create one.</summary>
		UnAuthorized = 8,
		/// <summary>No database of the system yet; the user can create one.</summary>
		RequiredToCreateDatabase = 16,
		DatabaseNotExists = 32,
		/// <summary>Databases exist but none the user can use; the user can create one.</summary>
		CurrentUserCanCreateDatabase = 64
	}
}
