/*
 * Wraps one open ADO.NET connection, created through a provider factory, together with at most one
 * current transaction. Entity classes describe tables through the Vault attributes and
 * VaultEntityInfo. FindAll, FindIn, Save and Delete turn those descriptions into SELECT, INSERT,
 * UPDATE and DELETE text. Each value is bound as a named parameter, and the resulting rows are
 * loaded back into entities tied to this connection. Commands pick up the transaction that is
 * current when they are created, and disposing rolls back whatever was not committed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Text;

namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// One open connection to the library database with an optional transaction; builds the SQL
    /// for the entities. Values always travel as parameters.
    /// </summary>
    internal class VaultConnection : IDisposable
    {
        /// <summary>
        /// Invariant name of the ADO.NET provider (MySqlConnector for MariaDB by default).
        /// </summary>
        public static string ProviderName = "MySqlConnector";

        /// <summary>
        /// Opened in the constructor and owned by this object; Dispose releases it.
        /// </summary>
        private DbConnection _connection;
        /// <summary>
        /// Null when no transaction is active; commands created then run without one.
        /// </summary>
        private DbTransaction _transaction;
        private string _connectionString;

        public VaultConnection(string connectionString)
        {
            _connectionString = connectionString;
            _connection = GetFactory().CreateConnection();
            _connection.ConnectionString = connectionString;
            _connection.Open();
        }

        public string ConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        /// Looks up the registered provider first. Only the default name falls back to the bundled
        /// factory; any other unregistered name rethrows.
        /// </summary>
        private static DbProviderFactory GetFactory()
        {
            try
            {
                return DbProviderFactories.GetFactory(ProviderName);
            }
            catch (ArgumentException)
            {
                // Not registered in the program's .config: the provider bundled with the library.
                if (ProviderName == "MySqlConnector")
                    return MySqlConnector.MySqlConnectorFactory.Instance;
                throw;
            }
        }

        public void BeginTransaction()
        {
            // A second call replaces the stored transaction without ending the first.
            _transaction = _connection.BeginTransaction();
        }

        public void Commit()
        {
            if (_transaction != null)
                _transaction.Commit();
            // Cleared so a second Commit or Rollback does nothing and later commands run outside a
            // transaction.
            _transaction = null;
        }

        public void Rollback()
        {
            if (_transaction != null)
                _transaction.Rollback();
            _transaction = null;
        }

        public void Dispose()
        {
            // Any work not committed before disposal is rolled back.
            Rollback();
            _connection.Dispose();
        }

        public DbCommand CreateCommand(string sql)
        {
            DbCommand command = _connection.CreateCommand();
            command.CommandText = sql;
            // The command keeps the transaction current at creation, so commands made before
            // BeginTransaction do not join it.
            command.Transaction = _transaction;
            return command;
        }

        public void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // ADO.NET needs DBNull rather than null to send SQL NULL.
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Runs a script of statements separated by ';' at line ends (the shipped schema).
        /// </summary>
        public void ExecuteScript(string script)
        {
            // Splits only on ';' at a line end, so a ';' inside a line stays in its statement;
            // blank pieces are skipped.
            foreach (string statement in script.Split(new string[] { ";\n", ";\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (statement.Trim().Length == 0)
                    continue;
                using (DbCommand command = CreateCommand(statement))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates the library tables and their fixed rows from the schema script shipped in this
        /// assembly.
        /// </summary>
        public void CreateSchema()
        {
            using (Stream stream = typeof(VaultConnection).Assembly.GetManifestResourceStream("Seagull.Librarian.Core.Schema.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                // Line endings are made uniform before the script is split.
                ExecuteScript(reader.ReadToEnd().Replace("\r\n", "\n"));
            }
        }

        public List<VaultEntity> FindAll(VaultEntity entity)
        {
            // With nothing in SelectedForWhere no WHERE is added, so every row of the table is
            // returned.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + entity.TableName);
            using (DbCommand command = CreateCommand(null))
            {
                AppendWhere(sql, command, entity);
                command.CommandText = sql.ToString();
                return Load(entity.GetType(), command);
            }
        }

        /// <summary>
        /// Rows of the entity's table whose column holds one of the ids (batched loading).
        /// </summary>
        public List<T> FindIn<T>(string field, ICollection<int> ids) where T : GenericEntity<T>, new()
        {
            List<T> list = new List<T>();
            // Returns without querying, since an empty IN () list is not valid SQL.
            if (ids.Count == 0)
                return list;

            // The instance is built only to read the table name.
            T extent = GenericEntity<T>.Create(this);
            StringBuilder sql = new StringBuilder("SELECT * FROM " + extent.TableName + " WHERE " + field + " IN (");
            using (DbCommand command = CreateCommand(null))
            {
                int i = 0;
                foreach (int id in ids)
                {
                    // For ids {5, 9, 12} this builds "field IN (@p0,@p1,@p2)" with one parameter
                    // per id.
                    sql.Append(i == 0 ? "@p0" : ",@p" + i);
                    AddParameter(command, "@p" + i, id);
                    i++;
                }
                sql.Append(")");
                command.CommandText = sql.ToString();
                foreach (VaultEntity e in Load(typeof(T), command))
                    list.Add((T)e);
            }
            return list;
        }

        public int Save(VaultEntity entity)
        {
            VaultEntityInfo info = entity.Info;
            List<PropertyInfo> columns = new List<PropertyInfo>();
            // Every mapped property except the primary key is written as a column.
            foreach (PropertyInfo p in info.FieldInfoByName.Values)
            {
                if (p != info.PrimaryKey)
                    columns.Add(p);
            }

            using (DbCommand command = CreateCommand(null))
            {
                StringBuilder sql = new StringBuilder();
                // An ID of zero or less marks a new row to insert; anything else updates the row
                // with that key.
                bool insert = entity.ID <= 0;
                if (insert)
                {
                    sql.Append("INSERT INTO " + info.TableName + " (");
                    for (int i = 0; i < columns.Count; i++)
                        sql.Append((i > 0 ? "," : "") + columns[i].Name);
                    sql.Append(") VALUES (");
                    for (int i = 0; i < columns.Count; i++)
                        sql.Append((i > 0 ? "," : "") + "@" + columns[i].Name);
                    sql.Append(")");
                }
                else
                {
                    sql.Append("UPDATE " + info.TableName + " SET ");
                    for (int i = 0; i < columns.Count; i++)
                        sql.Append((i > 0 ? "," : "") + columns[i].Name + "=@" + columns[i].Name);
                    sql.Append(" WHERE " + info.PrimaryKey.Name + "=@" + info.PrimaryKey.Name);
                    AddParameter(command, "@" + info.PrimaryKey.Name, entity.ID);
                }
                foreach (PropertyInfo p in columns)
                    AddParameter(command, "@" + p.Name, p.GetValue(entity, null));

                command.CommandText = sql.ToString();
                int rows = command.ExecuteNonQuery();

                if (insert)
                {
                    // LAST_INSERT_ID belongs to the connection, so it is read on this same
                    // connection right after the insert, and the new key is written back into the
                    // entity.
                    using (DbCommand identity = CreateCommand("SELECT LAST_INSERT_ID()"))
                    {
                        entity.ID = Convert.ToInt32(identity.ExecuteScalar());
                    }
                }
                else if (rows == 0)
                {
                    // An update that affected no rows returns IdentityNone instead of the ID.
                    return DbSupport.IdentityNone;
                }
            }

            return entity.ID;
        }

        /// <summary>
        /// Deletes the rows matching SelectedForWhere, or the entity's own row when nothing is
        /// selected; returns the number of rows deleted.
        /// </summary>
        public int Delete(VaultEntity entity)
        {
            // Adds the key to the entity's own list, where it stays after the call.
            if (entity.SelectedForWhere.Count == 0)
                entity.SelectedForWhere.Add(entity.PrimaryKey);

            StringBuilder sql = new StringBuilder("DELETE FROM " + entity.TableName);
            using (DbCommand command = CreateCommand(null))
            {
                AppendWhere(sql, command, entity);
                command.CommandText = sql.ToString();
                return command.ExecuteNonQuery();
            }
        }

        private void AppendWhere(StringBuilder sql, DbCommand command, VaultEntity entity)
        {
            for (int i = 0; i < entity.SelectedForWhere.Count; i++)
            {
                PropertyInfo p = entity.SelectedForWhere[i];
                // <=> compares NULL as a value, so an unset nullable key finds the rows without one.
                sql.Append((i == 0 ? " WHERE " : " AND ") + p.Name + " <=> @w" + i);
                AddParameter(command, "@w" + i, p.GetValue(entity, null));
            }
        }

        private List<VaultEntity> Load(Type entityType, DbCommand command)
        {
            // All rows are read into a DataTable first, so the reader is closed before any entity
            // is built or another command runs on this connection.
            DataTable table = new DataTable();
            using (DbDataReader reader = command.ExecuteReader())
            {
                table.Load(reader);
            }

            List<VaultEntity> list = new List<VaultEntity>();
            foreach (DataRow row in table.Rows)
            {
                VaultEntity entity = (VaultEntity)Activator.CreateInstance(entityType);
                // Each loaded entity is tied to this connection for later calls.
                entity.Connection = this;
                DbSupport.FillEntityFromDataRow(row, entity);
                list.Add(entity);
            }
            return list;
        }
    }
}
