/*
 * Wraps one EntityConnection and its DbCommand: callers set Name, parameters and command type,
 * then call Execute or Exists. The command text is taken from ProviderName only inside Execute, so
 * Name can change until then. Exists runs a separate catalog query on the same connection, passing
 * the provider name as a parameter.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Runs one stored procedure (or, with SqlCommandType Text, one statement) on its own
	/// connection. Off SQL Server the owner and brackets are dropped from the name.
	/// </summary>
	public class DbStoredProcedure : IDisposable
	{
		private EntityConnection m_connection;
		private DbCommand m_command;

		public DbStoredProcedure(string connectionString, bool bReusable)
			: this(connectionString, bReusable, true)
		{
		}

		public DbStoredProcedure(string connectionString, bool bReusable, bool bTestDbVersion)
		{
			// A null or empty connection string falls back to EntityFactory.ConnectionString.
			m_connection = EntityFactory.CreateConnection(string.IsNullOrEmpty(connectionString) ? EntityFactory.ConnectionString : connectionString, bTestDbVersion);
			m_command = m_connection.Command;
			// Stored procedure is the default; setting SqlCommandType to Text runs Name as a
			// statement and makes ProviderName return it unchanged.
			m_command.CommandType = CommandType.StoredProcedure;
		}

		public string Name { get; set; }

		public int Timeout
		{
			get { return m_command.CommandTimeout; }
			set { m_command.CommandTimeout = value; }
		}

		public CommandType SqlCommandType
		{
			get { return m_command.CommandType; }
			set { m_command.CommandType = value; }
		}

		public DbParameterCollection Parameters
		{
			get { return m_command.Parameters; }
		}

		public DbParameter CreateParameter(string name, ParameterDirection direction)
		{
			DbParameter p = m_command.CreateParameter();
			p.ParameterName = name;
			p.Direction = direction;
			return p;
		}

		/// <summary>
		/// The procedure name as the provider expects it.
		/// </summary>
		public string ProviderName
		{
			get
			{
				if (EntityFactory.IsSQLServerProvider || SqlCommandType != CommandType.StoredProcedure)
					return Name;
				// For example "[dbo].[GetIds]" becomes "dbo.GetIds", then only the text after the
				// last dot, "GetIds", is returned.
				string name = Name.Replace("[", string.Empty).Replace("]", string.Empty);
				int dot = name.LastIndexOf('.');
				return dot >= 0 ? name.Substring(dot + 1) : name;
			}
		}

		public int Execute()
		{
			m_connection.Open();
			m_command.CommandText = ProviderName;
			return m_command.ExecuteNonQuery();
		}

		/// <summary>
		/// True when the database holds a procedure of this name.
		/// </summary>
		public bool Exists()
		{
			m_connection.Open();
			using (DbCommand cmd = m_connection.DbConnection.CreateCommand())
			{
				DbParameter p = cmd.CreateParameter();
				p.ParameterName = "@name";
				p.Value = ProviderName;
				cmd.Parameters.Add(p);
				cmd.CommandText = EntityFactory.IsSQLServerProvider
					? "SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(@name) AND type = 'P'"
					: "SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = @name";
				// Convert.ToInt32 accepts the count whatever integer type the provider returns.
				return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
			}
		}

		public void Dispose()
		{
			if (m_connection != null)
			{
				// Nulling the field makes a second Dispose do nothing.
				m_connection.Dispose();
				m_connection = null;
			}
		}
	}
}
