using Seagull.BtSystem.Interfaces;
using System;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Entities and connections are created through static members that share one provider factory
	/// and one SQL assistant per process.
	/// </summary>
	public class EntityFactory
	{
		private const string cnSqlServerProvider = "System.Data.SqlClient";
		private const string cnOracleProvider = "System.Data.OracleClient";

		private static string m_sProviderName = cnSqlServerProvider;
		private static DbProviderFactory m_dbFactory;
		private static ISqlAssistant m_iSqlAssistant;
		private static string m_sPreviousConnection = string.Empty;
		private static object m_prevConnectionLock = new object();

		/// <summary>
		/// Singleton pattern
		/// </summary>		
		public static EntityFactory Instance
		{
			get { return m_Instance; }
		}
		private static readonly EntityFactory m_Instance = null;

		/// <summary>
		/// Static initialization
		/// </summary>
		static EntityFactory()
		{
			// Initialize Singleton.
			m_Instance = new EntityFactory();
			// The static constructor always selects the SQL Server factory and assistant, so
			// callers that never set ProviderName get SQL Server.
			m_dbFactory = DbProviderFactories.GetFactory(m_sProviderName);  // default
			InitializeSqlAssistant();
		}

		#region BlueTrackSettings

		public static string ProviderName
		{
			get { return m_sProviderName; }
			set
			{
				// Setting the current name again returns before GetFactory, so nothing is
				// reloaded.
				if (value == m_sProviderName)
				{
					return;
				}
				// Only a non-null factory replaces the current provider; the assistant is rebuilt
				// either way.
				DbProviderFactory dbFactory = DbProviderFactories.GetFactory(value);
				if (dbFactory != null)
				{
					m_sProviderName = value;
					m_dbFactory = dbFactory;
				}
				InitializeSqlAssistant();
			}
		}

		public static string ConnectionString
		{
			get
			{
				return DbProviderProperties.Instance.ConnectionString;
			}
		}


		public static System.Data.Common.DbProviderFactory DbFactory
		{
			get
			{
				return m_dbFactory;
			}
		}

		public static ISqlAssistant SqlAssistant
		{
			get
			{
				return m_iSqlAssistant;
			}
		}

		public static bool IsSQLServerProvider
		{
			get
			{
				return m_sProviderName == cnSqlServerProvider;
			}
		}
		#endregion

		#region EntityConnectionManagement 

		/// <summary>
		/// Instantiate a strongly typed EntityConnection object, optionally reusable.
		/// Database connection is not opened upon creation, instead, it will be open
		/// in time it is used.
		/// </summary>
		/// <param name="bReusable">flags if the smart connection can be reused. A reusable connection means that it is 
		/// caching with a life span of 10 seconds after last use and thus can save time 
		/// by bypassing the CreateConnectionObject and Open methods of the DbProvider.</param>
		public static EntityConnection CreateConnection(bool bReusable)
		{
			// A timeout of -1 keeps whatever connection timeout the connection string already
			// carries.
			return EntityFactory.CreateConnection(EntityFactory.ConnectionString, -1, bReusable, true);
		}

		/// <summary>
		/// Instantiate a strongly typed EntityConnection object, optionally reusable.
		/// Database connection is not opened upon creation, instead, it will be open
		/// in time it is used.
		/// </summary>
		/// <param name="bReusable">flags if the smart connection can be reused. A reusable connection means that it is 
		/// caching with a life span of 10 seconds after last use and thus can save time 
		/// by bypassing the CreateConnectionObject and Open methods of the DbProvider.</param>
		/// <param name="timeout">Set the length of time (in seconds) to wait for a connection
		/// to the server before terminating the attempt and generating an error.</param>
		public static EntityConnection CreateConnection(bool bReusable, int timeout)
		{
			return EntityFactory.CreateConnection(EntityFactory.ConnectionString, timeout, bReusable, true);
		}

		/// <summary>
		/// Instantiate a strongly typed EntityConnection object, optionally reusable.
		/// Database connection is not opened upon creation, instead, it will be open
		/// in time it is used.
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="bTestDbVersion">Flags if the connection should determine if it is compatible with
		/// with the software version by verifying the version number stored in the database.</param>
		public static EntityConnection CreateConnection(string connectionString, bool bTestDbVersion)
		{
			// Connections created from an explicit connection string are never reusable.
			return EntityFactory.CreateConnection(connectionString, -1, false, bTestDbVersion);
		}

		/// <summary>
		/// Instantiate a strongly typed EntityConnection object, optionally reusable.
		/// Database connection is not opened upon creation, instead, it will be open
		/// in time it is used.
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="timeout">Set the length of time (in seconds) to wait for a connection
		/// to the server before terminating the attempt and generating an error.</param>
		/// <param name="bReusable">flags if the smart connection can be reused. A reusable connection means that it is 
		/// caching with a life span of 10 seconds after last use and thus can save time 
		/// by bypassing the CreateConnectionObject and Open methods of the DbProvider.</param>
		/// <param name="bTestDbVersion">Flags if the connection should determine if it is compatible with
		/// with the software version by verifying the version number stored in the database.</param>
		/// <exception cref="InvalidOperationException when database is not compatible with software version."/>
		/// <exception cref="ArgumentException - invalid connection string or invalid timeout value."/>
		public static EntityConnection CreateConnection(string connectionString, int timeout, bool bReusable, bool bTestDbVersion)
		{
			// The connection is built here but not opened; the entity or caller opens it when
			// needed.
			EntityConnection connection = new EntityConnection(EntityFactory.CreateDbConnection(connectionString, timeout), bReusable);
			if (connection != null)
			{
				connection.TestSchemaVersion = bTestDbVersion;
				// Do not open connection.  It will be open by the object or client as needed.
			}
			return connection;
		}

		/// <summary>
		/// Create a strongly typed data entity object.
		/// </summary>
		/// <param name="connection">strongly typed EntityConnection, must not be null.</param>
		/// <exception cref="ArgumentNullException"/>
		/// <exception cref="InvalidOperationException - The Type parameter does not map to an interface and does not have a public, parameterless constructor."/>
		/// <exception cref="ArgumentException - TypeOfObjectToCreate is null."/>
		/// <exception cref="TargetInvocationException - The constructor being called throws an exception."/>
		/// <exception cref="MissingMethodException - No matching public constructor was found."/>
		/// <exception cref="MemberAccessException - The type that is specified for TypeOfObjectToCreate is a ReflectionOnly type."/>
		/// <exception cref="NotSupportedException - TypeOfObjectToCreate is a TypeBuilder."/>
		/// <exception cref="TypeLoadException - TypeOfObjectToCreate is an open generic type (that is, the ContainsGenericParameters property returns true).-or-TypeOfObjectToCreate is an unsupported type."/>
		/// <exception cref="EntityException - connection was closed when a new connection was needed to perform the request."/>
		public static T CreateEntity<T>(EntityConnection connection) where T : IDataEntity, new()
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}

			T obj = new T();
			IDataEntity ent = obj as IDataEntity;
			if (ent != null)
			{
				ent.SqlAssistant = EntityFactory.m_iSqlAssistant;
				EntityConnection con = connection;
				// The null check above has already thrown for a null connection, so this fallback
				// is never reached.
				if (con == null)
				{
					con = EntityFactory.CreateConnection(false);
				}
				ent.Connection = con;
			}
			return obj;
		}

		public static void ClearConnectionPool()
		{
			// Pool clearing applies only to the SQL Server client; with any other provider this
			// does nothing.
			if (EntityFactory.IsSQLServerProvider)
			{
				System.Data.SqlClient.SqlConnection.ClearAllPools();
			}
		}

		#endregion

		#region BlueTrackSpecific

		/// <summary>
		/// Create a Provider independent data connection object.
		/// </summary>
		/// <exception cref="ArgumentException in connectionString is malformed"/>
		/// <exception cref="ArgumentException in connection"/>
		protected static DbConnection CreateDbConnection(string connectionString, int timeout)
		{
			// The connection comes from whichever provider factory is current when this runs.
			DbConnection connection = EntityFactory.m_dbFactory.CreateConnection();
			try
			{
				// Only a timeout other than -1 is written into the string, through the provider's
				// builder so the other keys are kept.
				if (timeout != -1)
				{
					System.Data.Common.DbConnectionStringBuilder connectionStringBuilder = EntityFactory.m_dbFactory.CreateConnectionStringBuilder();
					connectionStringBuilder.ConnectionString = connectionString;
					connectionStringBuilder["Connection Timeout"] = timeout;
					connectionString = connectionStringBuilder.ConnectionString;
				}
				connection.ConnectionString = connectionString;
			}
			catch (Exception ex)
			{
				// Any failure to parse or apply the string is rethrown as EntityException, with
				// the string in the message and the cause as inner exception.
				throw new EntityException("Invalid Connection String: " + connectionString, ex);
			}
			return connection;
		}

		/// <summary>
		/// Based on the provider, instantiate a provider specific assistant object.
		/// </summary>
		protected static void InitializeSqlAssistant()
		{
			// Both branches create SqlAssistantSql, so every provider gets the same assistant.
			if (EntityFactory.m_sProviderName == EntityFactory.cnSqlServerProvider)
			{
				EntityFactory.m_iSqlAssistant = new SqlAssistantSql();
			}
			else
			{
				EntityFactory.m_iSqlAssistant = new SqlAssistantSql();
			}
		}

		#endregion
	}
}
