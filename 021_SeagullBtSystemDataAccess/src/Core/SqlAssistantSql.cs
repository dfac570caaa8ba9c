using System.Collections.Generic;
using Seagull.BtSystem.Interfaces;
using System.Linq;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// SQL text for the entity statements. Plain identifiers and @parameters serve SQL Server and
	/// MariaDB alike; only the new-identity query and the lock clause differ by provider.
	/// </summary>
	public class SqlAssistantSql : ISqlAssistant
	{
		public string ParameterName(string column)
		{
			return "@" + column;
		}

		/// <summary>
		/// The name quoted for the provider, so names such as Blob stay identifiers.
		/// </summary>
		public string QuoteName(string name)
		{
			return EntityFactory.IsSQLServerProvider ? "[" + name + "]" : "`" + name + "`";
		}

		private string Names(IEnumerable<string> columns)
		{
			return string.Join(", ", columns.Select(QuoteName));
		}

		private string Where(IList<string> where)
		{
			if (where == null || where.Count == 0)
				return string.Empty;
			return " WHERE " + string.Join(" AND ", where.Select(c => QuoteName(c) + " = " + ParameterName(c)));
		}

		public string Select(string table, IList<string> columns, IList<string> where, bool bUseLock)
		{
			bool bSqlServer = EntityFactory.IsSQLServerProvider;
			return "SELECT " + Names(columns) + " FROM " + table
				+ (bUseLock && bSqlServer ? " WITH (UPDLOCK)" : string.Empty)
				+ Where(where);
		}

		public string Insert(string table, IList<string> columns)
		{
			string identity = EntityFactory.IsSQLServerProvider ? "SELECT CAST(SCOPE_IDENTITY() AS int)" : "SELECT LAST_INSERT_ID()";
			string values = columns.Count == 0
				? (EntityFactory.IsSQLServerProvider ? " DEFAULT VALUES" : " () VALUES ()")
				: " (" + Names(columns) + ") VALUES (" + string.Join(", ", columns.Select(ParameterName)) + ")";
			return "INSERT INTO " + table + values + "; " + identity;
		}

		public string Update(string table, IList<string> columns, IList<string> where)
		{
			return "UPDATE " + table + " SET " + string.Join(", ", columns.Select(c => QuoteName(c) + " = " + ParameterName(c))) + Where(where);
		}

		public string Delete(string table, IList<string> where)
		{
			return "DELETE FROM " + table + Where(where);
		}
	}
}
