namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// What a classifier found out about one database of a server.
	/// </summary>
	public class DbCharacteristic
	{
		public DbCharacteristic(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
		public int NumTables { get; set; }
		public int BtVersion { get; set; }
		public DbAccessRights Rights { get; set; }
		public DbAccessFlags AccessFlags { get; set; }

		public bool CanConnect
		{
			get { return Rights != DbAccessRights.None; }
		}
	}
}
