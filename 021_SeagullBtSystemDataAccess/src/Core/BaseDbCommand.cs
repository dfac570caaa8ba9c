namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A maintenance command run through one stored procedure or statement.
	/// </summary>
	public abstract class BaseDbCommand
	{
		private string m_procedureName;
		private string m_connectionString;

		protected BaseDbCommand(string procedureName)
		{
			m_procedureName = procedureName;
		}

		public string ProcedureName
		{
			get { return m_procedureName; }
		}

		/// <summary>
		/// The connection string used; the system database's when none is assigned.
		/// </summary>
		public string CommandConnectionString
		{
			get { return string.IsNullOrEmpty(m_connectionString) ? EntityFactory.ConnectionString : m_connectionString; }
		}

		public string DatabaseName { get; set; }

		/// <summary>
		/// Uses this connection string; the database it names becomes DatabaseName.
		/// </summary>
		public void AssignConnectionString(string connectionString)
		{
			m_connectionString = connectionString;
			if (string.IsNullOrEmpty(connectionString))
				return;
			string name = DbProviderProperties.DatabaseNameOf(connectionString);
			if (name != null)
				DatabaseName = name;
		}

		protected void InitializeProcedure(DbStoredProcedure proc)
		{
			proc.Name = m_procedureName;
		}

		public abstract bool Execute();
	}
}
