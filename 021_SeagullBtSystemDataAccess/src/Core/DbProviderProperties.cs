using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// The process-wide connection string of the system database.
	/// </summary>
	public class DbProviderProperties
	{
		private static readonly DbProviderProperties m_instance = new DbProviderProperties();
		private string m_connectionString = string.Empty;

		public static DbProviderProperties Instance
		{
			get { return m_instance; }
		}

		public string ConnectionString
		{
			get { return m_connectionString; }
			set { m_connectionString = value ?? string.Empty; }
		}

		/// <summary>
		/// The database named by the connection string ("Initial Catalog" or "Database").
		/// </summary>
		public string DatabaseName
		{
			get { return DatabaseNameOf(m_connectionString) ?? string.Empty; }
		}

		/// <summary>
		/// The database a connection string names ("Initial Catalog" or "Database"); null when it
		/// names none.
		/// </summary>
		internal static string DatabaseNameOf(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			object name;
			if (builder.TryGetValue("Initial Catalog", out name) || builder.TryGetValue("Database", out name))
				return name.ToString();
			return null;
		}
	}
}
