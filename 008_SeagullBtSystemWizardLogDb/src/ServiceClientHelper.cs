using System;
using System.Data;
using System.Data.Common;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Support;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Client
{
	/// <summary>
	/// The wizard's side of the system database service: reads the service's options document
	/// (database connection string, settings, maintenance), changes it and submits it back, and
	/// tests database connections through the data access's provider.
	/// </summary>
	public class ServiceClientHelper
	{
		/// <summary>The schema version that SpGetDBVersion of Database\CreateDB.sql reports.</summary>
		public const int SchemaVersion = 1;

		private XmlDataService m_options;

		public ServiceClientHelper()
		{
			Host = new Peer(Utils.LocalMachineName);
		}

		public Peer Host { get; set; }
		public ServerStatelessConnection DataServiceConnection { get; set; }
		public string ConnectionStr { get; private set; }

		public DataServiceSettings Settings
		{
			get { return m_options == null ? null : m_options.Settings; }
		}

		public bool SystemDbIsSetup
		{
			get { return Settings != null && Settings.SystemDbIsSetup; }
		}

		/// <summary>Connects to the service on Host (IPC on this machine) and reads its options.</summary>
		public bool Connect()
		{
			if (DataServiceConnection == null)
			{
				DataServiceConnection = new ServerStatelessConnection(Host);
				if (MsSqlSearcher.IsLocalServer(Host.Name))
					DataServiceConnection.ConnectLocal();
				else
					DataServiceConnection.Connect();
			}

			string xml = DataServiceConnection.GetDataServiceOptions(false, -1, true);
			if (string.IsNullOrEmpty(xml))
				return false;

			m_options = XmlDataService.Deserialize(xml);
			if (m_options.Settings == null)
				m_options.Settings = new DataServiceSettings();
			if (m_options.Database == null)
				m_options.Database = new DataServiceDatabase();
			if (m_options.Maintenance == null)
				m_options.Maintenance = new DataServiceMaintenance();
			return true;
		}

		public bool MaintenanceEnabled
		{
			get { return m_options != null && m_options.Maintenance.Enable; }
			set
			{
				m_options.Maintenance.Enable = value;
				m_options.Maintenance.EnableSpecified = true;
			}
		}

		public object GetTask(int index)
		{
			DataServiceMaintenanceTasksTask[] tasks = m_options == null ? null : m_options.Maintenance.Tasks;
			return (tasks != null && index < tasks.Length) ? tasks[index] : null;
		}

		public bool SetTask(int index, DataServiceMaintenanceTasksTask task)
		{
			DataServiceMaintenanceTasksTask[] tasks = m_options.Maintenance.Tasks ?? new DataServiceMaintenanceTasksTask[0];
			if (tasks.Length <= index)
				Array.Resize(ref tasks, index + 1);
			tasks[index] = task;
			m_options.Maintenance.Tasks = tasks;
			return true;
		}

		/// <summary>The purge task a new maintenance plan starts with: records older than 30 days.</summary>
		public DataServiceMaintenanceTasksTask GetDefaultMaintenanceTask()
		{
			DataServiceMaintenanceTasksTask task = new DataServiceMaintenanceTasksTask();
			task.Name = "Purge";
			task.OlderThan = 30;
			task.OlderThanSpecified = true;
			task.PeriodUnit = PeriodUnitType.Day;
			task.PeriodUnitSpecified = true;
			return task;
		}

		public string GetConnectionString()
		{
			DataServiceDatabaseConnectionString cs = m_options == null ? null : m_options.Database.ConnectionString;
			return cs == null ? null : cs.Value;
		}

		/// <summary>
		/// Gives the service the database's connection string; the service switches to that
		/// database at once.
		/// </summary>
		public bool SetConnectionString(string connectionString)
		{
			ConnectionStr = connectionString;
			m_options.Database.ConnectionString = new DataServiceDatabaseConnectionString();
			m_options.Database.ConnectionString.Value = connectionString;
			return SubmitServiceProperties();
		}

		/// <summary>"True" when a connection opens, else the error's text.</summary>
		public string TestDatabaseConnection(string connectionString)
		{
			try
			{
				using (DbConnection connection = OpenConnection(connectionString))
					return bool.TrueString;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Whether the service can open its database; bConnected is false when the service
		/// itself could not be reached.
		/// </summary>
		public bool TestDbAccess(string connectionString, out bool bConnected)
		{
			bConnected = false;
			try
			{
				ISystemData systemData = DataServiceConnection.DataServices.GetSystemData();
				if (systemData == null)
					return false;
				bConnected = true;
				string error = null;
				return systemData.CanConnect(ref error, connectionString);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public int ExpectedSchemaVersion()
		{
			return SchemaVersion;
		}

		/// <summary>True when the database's SpGetDBVersion reports an older schema than this wizard's.</summary>
		public bool IsDbUpgradeRequired(string connectionString)
		{
			try
			{
				using (DbConnection connection = OpenConnection(connectionString))
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "SpGetDBVersion";
					DbParameter version = command.CreateParameter();
					version.ParameterName = "@Version";
					version.DbType = DbType.Int32;
					version.Direction = ParameterDirection.Output;
					DbParameter description = command.CreateParameter();
					description.ParameterName = "@DbDescription";
					description.DbType = DbType.String;
					description.Size = 100;
					description.Direction = ParameterDirection.Output;
					command.Parameters.Add(version);
					command.Parameters.Add(description);
					command.ExecuteNonQuery();
					return version.Value != null && version.Value != DBNull.Value && Convert.ToInt32(version.Value) < SchemaVersion;
				}
			}
			catch (DbException)
			{
				return false;
			}
		}

		/// <summary>Sends the options document back to the service, which saves it.</summary>
		public bool SubmitServiceProperties()
		{
			if (Settings.SystemDbIsSetup)
				Settings.SystemDbIsSetupSpecified = true;
			IServerProperties properties = DataServiceConnection.DataServices.GetProperties();
			if (properties == null)
				return false;
			properties.SetSettings(XmlDataService.Serialize(m_options));
			return true;
		}

		private static DbConnection OpenConnection(string connectionString)
		{
			DbConnection connection = EntityFactory.DbFactory.CreateConnection();
			connection.ConnectionString = connectionString;
			connection.Open();
			return connection;
		}
	}
}
