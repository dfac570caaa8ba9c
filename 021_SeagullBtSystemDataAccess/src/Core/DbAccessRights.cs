namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// What a user may do with a database as a whole.
	/// </summary>
	public enum DbAccessRights
	{
		None,
		Connect,
		FullControl
	}
}
