using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Backs the database up to a file or tape device (SQL Server's BACKUP DATABASE).
	/// </summary>
	public class DbBackupCommand : BaseDbCommand
	{
		public DbBackupCommand()
			: base(string.Empty)
		{
		}

		public string DeviceName { get; set; }
		public bool IsDifferential { get; set; }
		public bool IsTape { get; set; }

		/// <summary>
		/// Each backup goes to its own file, the device name with the date and time added.
		/// </summary>
		public bool FileSerialized { get; set; }

		public string TargetName
		{
			get
			{
				if (!FileSerialized || IsTape)
					return DeviceName;
				string ext = System.IO.Path.GetExtension(DeviceName);
				return DeviceName.Substring(0, DeviceName.Length - ext.Length) + DateTime.Now.ToString("_yyyyMMdd_HHmmss") + ext;
			}
		}

		public override bool Execute()
		{
			string sql = "BACKUP DATABASE [" + DatabaseName.Replace("]", "]]") + "] TO " + (IsTape ? "TAPE" : "DISK") + " = @device"
				+ (IsDifferential ? " WITH DIFFERENTIAL" : string.Empty);
			return MaintenanceStatement.Run(CommandConnectionString, sql, TargetName);
		}
	}
}
