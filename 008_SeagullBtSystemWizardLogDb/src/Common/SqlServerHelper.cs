using System;
using System.Data.Common;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Wizard.LogDb.Common
{
	/// <summary>
	/// Connections and commands of the database scripts, made through the data access's
	/// provider (EntityFactory.ProviderName).
	/// </summary>
	internal static class SqlServerHelper
	{
		/// <summary>An open connection and a command on it (in a transaction when asked); null on failure.</summary>
		public static DbConnection PrepareConnection(string connectionString, bool bTransactional, out DbCommand command)
		{
			command = null;
			DbConnection connection = null;
			try
			{
				connection = EntityFactory.DbFactory.CreateConnection();
				connection.ConnectionString = connectionString;
				connection.Open();
				command = connection.CreateCommand();
				command.CommandTimeout = 0;
				if (bTransactional)
					command.Transaction = connection.BeginTransaction();
				return connection;
			}
			catch (Exception e)
			{
				Logger.Instance.Error(BtStrings.IDS_ERROR_MESSAGE, e.Message);
				if (connection != null)
					connection.Dispose();
				command = null;
				return null;
			}
		}

		/// <summary>Runs the command; a database error is logged with the script lines it came from.</summary>
		public static bool ExecuteDBCommand(DbCommand command, int startLine, int endLine)
		{
			try
			{
				command.ExecuteNonQuery();
				return true;
			}
			catch (DbException e)
			{
				Logger.Instance.Error(string.Format(LogStrings.IDS_SCRIPT_ERROR, startLine, endLine, e.Message));
				return false;
			}
		}

		public static void CleanupConnection(DbConnection connection, DbCommand command, bool bCommit)
		{
			if (command != null)
			{
				if (command.Transaction != null)
				{
					if (bCommit)
						command.Transaction.Commit();
					else
						command.Transaction.Rollback();
				}
				command.Dispose();
			}
			if (connection != null)
				connection.Dispose();
		}

		/// <summary>The connection string with its password masked.</summary>
		public static string HidePassword(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			if (builder.ContainsKey("password"))
				builder["password"] = "*****";
			return builder.ConnectionString;
		}

		/// <summary>Whether the database server installer can run on this operating system.</summary>
		public static bool IsOSCompatible(out string sIncompatibleOs)
		{
			sIncompatibleOs = Environment.OSVersion.VersionString;
			return Environment.OSVersion.Platform == PlatformID.Win32NT;
		}
	}
}
