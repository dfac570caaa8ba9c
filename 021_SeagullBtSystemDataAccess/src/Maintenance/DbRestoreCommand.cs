namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Restores the database from a backup file (SQL Server's RESTORE DATABASE), optionally putting
	/// it back in multi-user mode.
	/// </summary>
	public class DbRestoreCommand : BaseDbCommand
	{
		public DbRestoreCommand()
			: base(string.Empty)
		{
		}

		public string DeviceName { get; set; }
		public bool ResetMultiUserMode { get; set; }

		public override bool Execute()
		{
			string name = "[" + DatabaseName.Replace("]", "]]") + "]";
			string sql = "RESTORE DATABASE " + name + " FROM DISK = @device WITH REPLACE"
				+ (ResetMultiUserMode ? "; ALTER DATABASE " + name + " SET MULTI_USER" : string.Empty);
			return MaintenanceStatement.Run(CommandConnectionString, sql, DeviceName);
		}
	}
}
