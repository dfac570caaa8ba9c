using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;

namespace Seagull.BtSystem.DataAccess.SqlClient
{
	/// <summary>
	/// This is the delegate to notify errors encountered when retrieving the databases.
	/// </summary>
	/// <param name="errornum">error number</param>
	/// <param name="message">provides informational message to supplement the error</param>
	public delegate void ErrorMessageDelegate(int errornum, string message);

	/// <summary>
	/// This class retrieves the characteristics of the BlueTrack databases found
	/// on a server and stores them in a DatabaseFacets object.
	/// It does not retrieve the detailed attributes of the database (i.e., that is only
	/// done when the DB is loaded).
	/// </summary>
	public class SqlClassifier
	{
		#region Private and Protected Members

		/// <summary>
		/// IS_SRVROLEMEMBER returns 1 for member, 0 for non-member, and NULL for an unknown role.
		/// </summary>
		private static readonly string CreateRightsSql = "SELECT IS_SRVROLEMEMBER('dbCreator')";

		private static readonly string SysAdminSql = "SELECT IS_SRVROLEMEMBER('sysadmin')";

		// exclude master (1), tempdb (2), model (3), msdb (4)
		private static readonly string ListUserDatabasesSql = "SELECT [Name] FROM sys.sysdatabases WHERE [dbid] > 4";

		/// <summary>
		/// "dbName" is replaced with an escaped database name before the query runs.
		/// </summary>
		private static readonly string CountTablesSql = "SELECT COUNT(*) FROM [dbName].INFORMATION_SCHEMA.TABLES";

		private const string GetDbVersion01Format = "[{0}].[dbo].[sp_GetDBVersion]";
		private const string GetDbVersion02Format = "[{0}].[dbo].[SpGetDBVersion]";

		/// <summary>
		/// The USE switches the command's database, so later commands on this connection run in the
		/// last tested database.
		/// </summary>
		private static readonly string TestUserRolesSql = @"use [dbName] SELECT IS_ROLEMEMBER('db_owner') as IsOwner";
		private static readonly string TestUserRightsSql = @"SELECT HAS_PERMS_BY_NAME('dbName', 'DATABASE', 'DELETE')  as HasDelete,
                                                         HAS_PERMS_BY_NAME('dbName', 'DATABASE', 'EXECUTE') as HasExecute,
                                                         HAS_PERMS_BY_NAME('dbName', 'DATABASE', 'INSERT')  as HasInsert,
                                                         HAS_PERMS_BY_NAME('dbName', 'DATABASE', 'SELECT')  as HasSelect,   
                                                         HAS_PERMS_BY_NAME('dbName', 'DATABASE', 'UPDATE')  as HasUpdate";

		/// <summary>
		/// A DbException with this code makes ClassifyAll return true without raising an error
		/// event.
		/// </summary>
		private static int E_FAIL = unchecked((int)0x80004005);
		private static int E_ACCESS = 916;
		/// <summary>
		/// Table-count failures at or below this severity drop only that database; higher ones
		/// abort the scan.
		/// </summary>
		private static int MAX_RECOVERABLE_CLASS = 16;

		private const int ERR_INCOMPATIBLE_BT_VERSION = 1052;
		private const int ERR_CONNECTION_CANT_BE_MADE = 1053;
		private const int ERR_INVALID_SYNTAX_SQL = 1054;
		private const int ERR_FATAL = 1055;
		private const int ERR_MENU = 1056;
		private const int ERR_UNKNOWN_DATABASE = 1147;

		/// <summary>
		/// Ordinals follow the column order of TestUserRightsSql; reorder both together.
		/// </summary>
		private enum RightsColumn
		{
			Delete = 0,
			Execute,
			Insert,
			Select,
			Update
		};
		#endregion

		#region Notifications


		/// <summary>
		/// Event to notify BlueTrack DB characteristics retrieval error
		/// </summary>
		public event ErrorMessageDelegate OnError;

		/// <summary>
		/// Forward error notification messages to the subscribers.
		/// </summary>
		/// <param name="errornum">error number</param>
		/// <param name="message">add'l message or empty string if none</param>
		private void PropagateError(int errornum, string message)
		{
			if (OnError != null)
				OnError(errornum, message);
		}

		#endregion


		#region Public Interface

		/// <summary>
		/// This constructor specifies the database instance to look into.
		/// </summary>
		/// <param name="connectionString">The database instance to use.</param>
		public SqlClassifier(string connectionString)		
		{
			_connectionString = connectionString;
		}

		/// <summary>
		/// This is a helper function to create a provider specific connection.
		/// </summary>
		/// <param name="connectionString">Reasonable connection string for provider</param>
		/// <exception cref="System.NullReferenceException"> is thrown if the factory is invalid or returns a bogus connection</exception>
		public static DbConnection CreateConnection(string connectionString)
		{
			// Replace the specified server string for Sql2005 machine (in particular Sql EXPRESS)
			connectionString = connectionString.Replace("localhost", "(local)");

			// We don't reuse this connection object, because we need to manipulate
			// it (especially for timeout).
			DbProviderFactory factory = EntityFactory.DbFactory;
			if (factory == null)
			{
				throw new NullReferenceException("Failed to get SQL Client");
			}

			DbConnection connection = factory.CreateConnection();
			if (connection == null)
			{
				throw new NullReferenceException("Failed to create connection");
			}
			// A malformed string throws ArgumentException, which ClassifyAll reports as
			// ERR_CONNECTION_CANT_BE_MADE.
			connection.ConnectionString = connectionString;  // may raise an exception in case of invalid string

			return connection;
		}


		public DatabaseFacets Facets
		{
			get { return _facets; }
		}

		/// <summary>
		/// Classifies all BlueTrack databases that match the classifier's criterion
		/// in the currently connected database engine.
		/// </summary>
		/// <param name="databaseName">name of the database to test</param>
		/// <returns>true if the classification completed.</returns>
		/// <exception cref="System.Data.DataException"></exception>
		public bool ClassifyAll(string databaseName)
		{
			// An empty or null name means every user database is examined.
			_databaseToTest = databaseName;

			// Facets are cleared first, so an early false return leaves them empty.
			_facets.Clear();

			if (_factory == null)
			{
				return false;
			}

			if (string.IsNullOrEmpty(_connectionString))
			{
				return false;
			}

			bool bOk = false;

			try
			{
				using (DbConnection connection = CreateConnection(_connectionString))
				{
					using (DbCommand command = connection.CreateCommand())
					{
						connection.Open();

						// Determine what kind of user access the specified db has.
						GetUserPrivileges(command);

						// List user-defined databases and count their tables
						ListDatabasesCountTables(command);

						// Request what rights the user has on the BlueTrack databases.
						GetUserDatabaseRights(command);

						// for all databases to which user has some rights, determine bluetrack
						// database version number by executing the special stored procedure that
						// returns the number as the result. Stop looking at the first version found.
						GetBtVersions(command);

						_facets.DetermineUserOptions();
						bOk = true;
					}
				}
			}
			catch (ArgumentException exceptArg)
			{
				// in CreateConnection
				PropagateError(ERR_CONNECTION_CANT_BE_MADE, exceptArg.Message);
				return false;
			}
			catch (DbException exceptDb)
			{
				// Use specific value to distinguish from normal runtime errors,
				// such as unavailable DB or SQL Server
				if (exceptDb.ErrorCode == E_FAIL)
				{
					return true;
				}

				PropagateError(ERR_INVALID_SYNTAX_SQL, exceptDb.Message);
				throw new System.Data.DataException(exceptDb.Message);
			}
			catch (System.InvalidOperationException exceptProg)
			{
				PropagateError(ERR_FATAL, exceptProg.Message);
				return false;
			}
			catch (IndexOutOfRangeException exceptMenu)
			{
				PropagateError(ERR_MENU, exceptMenu.Message);
				return false;
			}
			return bOk;
		}


		#endregion

		#region Helper Methods

		/// <summary>
		/// Escape a name to be placed between square brackets in a SQL statement.
		/// </summary>
		private static string EscapeIdentifier(string name)
		{
			return name == null ? name : name.Replace("]", "]]");
		}

		/// <summary>
		/// Escape a name to be placed between single quotes in a SQL statement.
		/// </summary>
		private static string EscapeLiteral(string name)
		{
			return name == null ? name : name.Replace("'", "''");
		}

		/// <summary>
		/// Retrieve if user has minimum rights to create a database.
		/// </summary>
		/// <param name="command"></param>
		/// <exception cref="System.Data.SqlClient.SqlException"/>
		/// <exception cref="System.InvalidOperationException"/>
		private void GetUserPrivileges(System.Data.Common.DbCommand command)
		{
			// Determine what kind of user access the specified db has.
			_facets.UserCanCreate = false;
			command.CommandType = System.Data.CommandType.Text;
			command.CommandText = SysAdminSql;
			object rightsObject = command.ExecuteScalar();
			if (rightsObject != null && rightsObject != System.DBNull.Value &&
				System.Convert.ToInt32(rightsObject) > 0)
			{
				_facets.UserIsSysAdmin = true;
				_facets.UserCanCreate = true;
			}
			else
			{
				command.CommandText = CreateRightsSql;
				rightsObject = command.ExecuteScalar();
				if (rightsObject != null && rightsObject != System.DBNull.Value &&
					System.Convert.ToInt32(rightsObject) > 0)
				{
					_facets.UserCanCreate = true;
				}
			}
		}

		/// <summary>
		/// List user-defined databases on the server and count their tables
		/// </summary>
		/// <param name="command"></param>
		/// <exception cref="System.Data.SqlClient.SqlException"/>
		/// <exception cref="System.Data.DataException"/>
		private void ListDatabasesCountTables(System.Data.Common.DbCommand command)
		{
			// User Databases
			command.CommandType = System.Data.CommandType.Text;
			command.CommandText = ListUserDatabasesSql;

			using (DbDataReader reader = command.ExecuteReader())
			{
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						string name = reader.GetString(0);

						// filter out the specific database name to test, if not empty string.
						if (string.IsNullOrEmpty(_databaseToTest) ||
							string.Compare(_databaseToTest, name, true, CultureInfo.InvariantCulture) == 0)
						{
							DbCharacteristic characteristic = new DbCharacteristic(name);
							_facets.Characteristics.Add(characteristic);				  // db name as specified by connection string.
						}
					}
				}
			}

			// For all databases found such far, count number of tables. Those with 
			// low table count can be excluded from even further examination.
			List<DbCharacteristic> dbRemoveList = new List<DbCharacteristic>();
			foreach (DbCharacteristic dbf in _facets.Characteristics)
			{
				// from MS TSQ library/system databases/master/Information_Schema :
				// Identifies the user that owns tables in the current database. Only tables 
				// are displayed in the results set. 
				// This view only shows tables that the user has permissions to view.
				// User-defined tables are displayed with table_type set to either TABLE or VIEW.
				command.CommandText = CountTablesSql.Replace("dbName", EscapeIdentifier(dbf.Name));
				try
				{
					// Returns number of tables of the specified database.
					object result = command.ExecuteScalar();
					// A null scalar leaves NumTables at its default and keeps the database.
					if (result == null)
						continue;

					int numTables = 0;
					if (int.TryParse(result.ToString(), out numTables))
						dbf.NumTables = numTables;
				}
				catch (System.Data.SqlClient.SqlException exceptSql)
				{
					// Rethrowing escapes the loop, so the removal below never runs and ClassifyAll
					// gets a DbException.
					if (exceptSql.Class > MAX_RECOVERABLE_CLASS)
						throw exceptSql;

					// retrieve user-denied database names.
					dbRemoveList.Add(dbf);
					PropagateError(ERR_UNKNOWN_DATABASE, exceptSql.Message);
				}
				catch (System.Data.DataException exceptData)
				{
					// This is raised typically if user denied access to a given database
					PropagateError(ERR_UNKNOWN_DATABASE, exceptData.Message);
				}
			}

			// Removal is deferred because the collection can't change while it is being
			// enumerated.
			foreach (DbCharacteristic dbToRemove in dbRemoveList)
			{
				_facets.Characteristics.Remove(dbToRemove);
			}
		}

		/// <summary>
		/// Retrieve SQL User's rights for each found Blue-Track database.
		/// </summary>
		/// <param name="command"></param>
		/// <exception cref="System.Data.SqlClient.SqlException"/>
		private void GetUserDatabaseRights(System.Data.Common.DbCommand command)
		{
			// Returns early when no database is listed, skipping the queries.
			if (_facets.Characteristics.Count == 0)
			{
				return;
			}

			/*
			 * Query the current user's permissions for each BlueTrack database
			 */
			command.CommandType = System.Data.CommandType.Text;
			foreach (DbCharacteristic dbf in _facets.Characteristics)
			{
				// Default values before tests
				dbf.Rights = DbAccessRights.None;

				// This user can do whatever is needed on this server.
				if (_facets.UserIsSysAdmin)
				{
					dbf.Rights = DbAccessRights.FullControl;
					dbf.AccessFlags = DbAccessFlags.FullControl;
					continue;
				}

				// Determine accurate user rights for this db.
				DbAccessFlags dbAccessFlags = DbAccessFlags.None;
				try
				{
					// First see if the user has the db_owner 
					// role in this database, in which case it has full access
					command.CommandText = TestUserRolesSql.Replace("dbName", EscapeIdentifier(dbf.Name));
					using (DbDataReader reader = command.ExecuteReader())
					{
						if (reader.HasRows && reader.Read())
						{
							// Reads column 0, the only IsOwner column; the Delete ordinal is just
							// 0.
							int numRows = reader.GetInt32((int)RightsColumn.Delete);
							if (numRows > 0)
							{
								dbf.Rights = DbAccessRights.FullControl;
								dbf.AccessFlags = DbAccessFlags.FullControl;
								// Continue inside a using block still disposes the reader before
								// the next database.
								continue;
							}
						}
					}

					command.CommandText = TestUserRightsSql.Replace("dbName", EscapeLiteral(dbf.Name));
					using (DbDataReader reader = command.ExecuteReader())
					{
						if (reader.HasRows && reader.Read())
						{
							int numRows = reader.GetInt32((int)RightsColumn.Delete);
							if (numRows > 0)
							{
								dbAccessFlags |= DbAccessFlags.Delete;
							}
							numRows = reader.GetInt32((int)RightsColumn.Execute);
							if (numRows > 0)
							{
								dbAccessFlags |= DbAccessFlags.Execute;
							}
							numRows = reader.GetInt32((int)RightsColumn.Insert);
							if (numRows > 0)
							{
								dbAccessFlags |= DbAccessFlags.Insert;
							}
							numRows = reader.GetInt32((int)RightsColumn.Select);
							if (numRows > 0)
							{
								dbAccessFlags |= DbAccessFlags.Select;
							}
							numRows = reader.GetInt32((int)RightsColumn.Update);
							if (numRows > 0)
							{
								dbAccessFlags |= DbAccessFlags.Update;
							}
						}
						else
						{
							// With no rights row, AccessFlags stays unchanged and Rights stays
							// None.
							continue;
						}
					}
					dbf.AccessFlags = dbAccessFlags;
				}
				catch (System.Data.SqlClient.SqlException exceptSql)
				{
					// This is raised typically if user denied access to a given database
                    if (exceptSql.Number != E_ACCESS)
                        throw exceptSql;
				}

				// Connect is granted only when all FullAccess flags were found; sysadmin and
				// db_owner set FullControl earlier.
				if ((dbAccessFlags & DbAccessFlags.FullAccess) == DbAccessFlags.FullAccess)
				{
					dbf.Rights = DbAccessRights.Connect;
				}
			}
		}

		/// <summary>
		/// Get BlueTrack version number. 
		/// </summary>
		/// <param name="command"></param>
		/// <exception cref="System.Data.DataException"/>
		private void GetBtVersions(System.Data.Common.DbCommand command)
		{
			// _factory is the SQL client factory; null only if the provider is missing, and then
			// no versions are read.
			if (_factory == null)
			{
				return;
			}
			// There were none, no need to go further.
			if (_facets.Characteristics.Count == 0)
			{
				return;
			}
			// The two output parameters are added once and reused for every database and procedure
			// name.
			command.CommandType = System.Data.CommandType.StoredProcedure;

			DbParameter parameterKey = _factory.CreateParameter();
			DbParameter parameterDesc = _factory.CreateParameter();

			parameterKey.ParameterName = "@Version";
			parameterKey.DbType = System.Data.DbType.Int32;
			parameterKey.Direction = System.Data.ParameterDirection.Output;

			parameterDesc.ParameterName = "@DbDescription";
			parameterDesc.DbType = System.Data.DbType.String;
			parameterDesc.Size = 100;
			parameterDesc.Direction = System.Data.ParameterDirection.Output;

			command.Parameters.Add(parameterKey);
			command.Parameters.Add(parameterDesc);

			// Determine blue-track version number, if any.
			foreach (DbCharacteristic dbf in _facets.Characteristics)
			{
				// Filter out empty databases and inaccessible databases.
				if (dbf.NumTables == 0 || !dbf.CanConnect)
				{
					continue;
				}

				for (int n = 0; n < 2; n++)  // 1st attempt at the newer procedure name, then the older one
				{
					command.CommandText = n == 0 ? string.Format(GetDbVersion02Format, EscapeIdentifier(dbf.Name)) : string.Format(GetDbVersion01Format, EscapeIdentifier(dbf.Name));
					try
					{
						// run this stored proc
						command.ExecuteNonQuery();
						// A null or non-positive version goes on to the older procedure name; a
						// positive one stops the search.
						if (command.Parameters[0].Value != null && command.Parameters[0].Value != System.DBNull.Value)
						{
							// get the output variable.
							int btVersion = int.Parse(command.Parameters[0].Value.ToString());
							if (btVersion > 0)
							{
								dbf.BtVersion = btVersion;
								break;
							}
						}
					}
					catch (DbException)
					{
						// there is some problem with this blue-track database: try the next name.
					}
					catch (System.InvalidOperationException)
					{
						// if n == 0 that could be normal
						// otherwise, it's a true error, the stored proc is not present.
						if (n > 0)
						{
							// Only a failure on the older name is reported; one on the newer name
							// is expected when only the older procedure exists.
							PropagateError(ERR_INCOMPATIBLE_BT_VERSION, dbf.Name);
						}
					}
				}
			}
		}

		#endregion

		#region DATA

		/// <summary>
		/// EntityFactory's current provider factory.
		/// </summary>
		private System.Data.Common.DbProviderFactory _factory = EntityFactory.DbFactory;
		private string _connectionString;
		private DatabaseFacets _facets = new DatabaseFacets();
		private string _databaseToTest;

		#endregion

	}
}
