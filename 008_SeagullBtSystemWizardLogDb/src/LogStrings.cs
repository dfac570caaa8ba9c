/*
 * Fixed English texts for the wizard's log file. The ones with placeholders are string.Format
 * templates and need one argument per placeholder.
 */
namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>Texts of the wizard's log file.</summary>
	internal static class LogStrings
	{
		public const string IDS_CONNECTING = "Connecting to {0}...";
		public const string IDS_CONNECTION_STRING = "Connection string: {0}";
		public const string IDS_DATABASE_SCHEMA_CREATED = "The database was created; creating its tables and procedures.";
		public const string IDS_DATABASE_SCHEMA_NOT_CREATED = "The database schema was not created.";
		/// <summary>
		/// The database's version comes first and the wizard's second.
		/// </summary>
		public const string IDS_DATABASE_VERSION_IS_NEWER = "No upgrade: the database version {0} is not older than the version {1} this wizard expects.";
		/// <summary>
		/// Plain names without placeholders, meant to fill the {0} of texts such as
		/// IDS_SETTING_UP_SERVICE_DATABASE.
		/// </summary>
		public const string IDS_DATASERVICE_NAME = "system database service";
		/// <summary>
		/// Four arguments: a count, a kind, a server and a total. For example, 2, "system
		/// database", "srv" and 5 give "Found 2 system database(s) on srv among 5 database(s)."
		/// </summary>
		public const string IDS_FOUND_DATABASES_IN_DATABASES = "Found {0} {1}(s) on {2} among {3} database(s).";
		public const string IDS_INSTALLING_LOCAL_INSTANCE = "Installing a local database server instance on {0}.";
		public const string IDS_IS_CONNECTED = "Connected to the {0} on {1}.";
		public const string IDS_IS_NOT_CONNECTED = "Not connected to {0}: {1}";
		public const string IDS_LAUNCHING = "Launching {0} {1}";
		public const string IDS_MAINTENANCE_DISABLED = "Maintenance is disabled.";
		public const string IDS_MAINTENANCE_ENABLED = "Maintenance is enabled.";
		public const string IDS_MAINTENANCE_HAS_ACTIONS = "The maintenance task has {0} action(s).";
		public const string IDS_MAINTENANCE_HAS_TASKS = "Maintenance has {0} task(s).";
		public const string IDS_NAVIGATE_TO = "Opening {0}";
		public const string IDS_NO_CONNECT_INFO = "The service has no system database set up yet.";
		public const string IDS_REMOTE_DATABASE_EDITION_CHECK = "Remote databases are not supported by an expired trial.";
		public const string IDS_SEARCHING_EXISTING_DATABASE = "Searching for an existing {0}...";
		public const string IDS_SERVICE_CLIENT_IS_DISCONNECTED = "Disconnected from the {0}.";
		public const string IDS_SERVICE_IS_ACCESS = "Testing the service's access to the database...";
		public const string IDS_SERVICE_IS_CONFIGURED = "The {0} is configured.";
		public const string IDS_SETTING_UP_SERVICE_DATABASE = "Setting up the {0}...";
		public const string IDS_SET_DBNAME = "Database name: {0}";
		public const string IDS_SET_INSTANCE_NAME = "Instance name: {0}";
		public const string IDS_SUBMITTING_TO_SERVICE = "Submitting the settings to the {0}...";
		public const string IDS_SYSTEM_DATABASE = "system database";
		public const string IDS_TESTDB_CONNECTED = "Connected to the database server {0}.";
		public const string IDS_USING_DATABASE_SCRIPT_FROM = "Using the database script {0}";
		/// <summary>
		/// The arguments are reversed from IDS_DATABASE_VERSION_IS_NEWER: the wizard's version
		/// comes first and the database's second.
		/// </summary>
		public const string IDS_WIZARD_VERSION_IS_NEWER = "Upgrade needed: this wizard expects version {0}, the database has {1}.";
		/// <summary>
		/// The first and last script line of the failing block, then the error text.
		/// </summary>
		public const string IDS_SCRIPT_ERROR = "Script lines {0}-{1}: {2}";
	}
}
