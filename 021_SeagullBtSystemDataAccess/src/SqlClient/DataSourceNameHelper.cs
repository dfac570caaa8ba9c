using System;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
	/// <summary>
	/// A SQL Server data source name: server and instance, joined as "server\instance".
	/// </summary>
	public class DataSourceNameHelper
	{
		public DataSourceNameHelper()
			: this(string.Empty, string.Empty)
		{
		}

		public DataSourceNameHelper(string serverName, string instanceName)
		{
			ServerName = serverName;
			InstanceName = instanceName;
		}

		public string ServerName { get; set; }
		public string InstanceName { get; set; }

		/// <summary>
		/// "server\instance", or the server alone without an instance; setting splits it.
		/// </summary>
		public string FullName
		{
			get { return string.IsNullOrEmpty(InstanceName) ? ServerName : ServerName + "\\" + InstanceName; }
			set
			{
				string name = value ?? string.Empty;
				int slash = name.IndexOf('\\');
				ServerName = slash < 0 ? name : name.Substring(0, slash);
				InstanceName = slash < 0 ? string.Empty : name.Substring(slash + 1);
			}
		}

		/// <summary>
		/// True when the data source is on this machine.
		/// </summary>
		public static bool IsLocalSQLServer(string dataSource)
		{
			return MsSqlSearcher.IsLocalServer(dataSource);
		}
	}
}
