/*
 * The wizard's user-interface strings as fixed English properties. Each getter returns the same
 * literal every time. Texts with {n} placeholders are string.Format templates, used for example by
 * UpgradePage and Program.
 */
using System.Globalization;

namespace BtSystem.Wizard.LogDb.Properties
{
	/// <summary>The wizard's user-interface strings, including the messages of the database script's blocks.</summary>
	internal static class Resources
	{
		/// <summary>
		/// Only stored: none of the getters here reads it, so setting it does not change any text.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// The backup texts take the database name as {0}; IDS_BACKUP_PASSED adds the backup's
		/// destination as {1}, and IDS_BACKUP_FAILED_REASON adds the error as {1}.
		/// </summary>
		internal static string IDS_BACKING_UP_DATABASE { get { return "Backing up the database {0}..."; } }
		internal static string IDS_BACKUP_FAILED { get { return "The backup of the database {0} failed."; } }
		internal static string IDS_BACKUP_FAILED_REASON { get { return "The backup of the database {0} failed: {1}"; } }
		internal static string IDS_BACKUP_PASSED { get { return "The database {0} was backed up to {1}."; } }
		internal static string IDS_BACKUP_TIMED_OUT { get { return "The backup of the database {0} did not finish in time."; } }
		/// <summary>
		/// Program fills it with the service name and the service host's name.
		/// </summary>
		internal static string IDS_WIZARD_CANT_CONNECT { get { return "Unable to connect to the {0} on {1}. Make sure the service is running."; } }
		internal static string IDS_WIZARD_UPGRADING { get { return "Upgrading the database {0}..."; } }
		/// <summary>
		/// The script-step texts each take only the database name.
		/// </summary>
		internal static string IDS_CREATESQL_PHYSICAL_FILE { get { return "Creating the database {0}..."; } }
		internal static string IDS_CREATESQL_SELECT { get { return "Opening the database {0}..."; } }
		internal static string IDS_CREATESQL_TABLES { get { return "Creating the tables of {0}..."; } }
		internal static string IDS_CREATESQL_PROCEDURES { get { return "Creating the stored procedures of {0}..."; } }
		/// <summary>
		/// {0} is the service and {1} its host; the \n pairs give blank lines between paragraphs.
		/// </summary>
		internal static string IDS_WIZARD_WELCOME { get { return "This wizard creates or upgrades the system database and configures the {0} to use it.\n\nThe service runs on {1}.\n\nClick Next to continue."; } }
		internal static string IDS_WIZARD_SELECT_SERVER { get { return "Database Server"; } }
		internal static string IDS_WIZARD_SELECT_DB { get { return "Select the Database"; } }
		internal static string IDS_WIZARD_NEW_DB { get { return "New Database"; } }
		internal static string IDS_WIZARD_UPGRADE { get { return "Upgrade the Database"; } }
		/// <summary>
		/// UpgradePage fills it with the database name, the engine's current schema version and its
		/// expected schema version.
		/// </summary>
		internal static string IDS_WIZARD_UPGRADE_TEXT { get { return "The database {0} has version {1}; this wizard upgrades it to version {2}."; } }
		internal static string IDS_WIZARD_PROGRESS { get { return "Setting Up"; } }
		internal static string IDS_WIZARD_SUCCESS { get { return "Setup Complete"; } }
		/// <summary>
		/// Three arguments: the database, its server and the service.
		/// </summary>
		internal static string IDS_WIZARD_SUCCESS_TEXT { get { return "The database {0} on {1} is set up and the {2} uses it.\n\nClick Finish to close the wizard."; } }
		internal static string IDS_WIZARD_FAIL { get { return "Setup Failed"; } }
		/// <summary>
		/// {0} is the error text, set between blank lines.
		/// </summary>
		internal static string IDS_WIZARD_FAIL_TEXT { get { return "The system database could not be set up:\n\n{0}\n\nThe log file has the details."; } }
		internal static string IDS_WIZARD_LOGIN { get { return "Database Login"; } }
		/// <summary>
		/// Takes the database name as {0}.
		/// </summary>
		internal static string IDS_WIZARD_NO_UPGRADE_RIGHTS { get { return "Your login cannot upgrade the database {0}. Ask the database administrator to run this wizard."; } }
		internal static string IDS_WIZARD_DOWNLOAD { get { return "Download the Database Server"; } }
		internal static string IDS_WIZARD_DOWNLOAD_TEXT { get { return "The installer of the database server was not found. Download it and save it as:\n\n{0}"; } }
		internal static string IDS_WIZARD_DOWNLOAD_BUTTON { get { return "&Download..."; } }
		internal static string IDS_WIZARD_INSTALL { get { return "Install the Database Server"; } }
		/// <summary>
		/// {0} is the instance name; {1} is the second value the text names after "with".
		/// </summary>
		internal static string IDS_WIZARD_INSTALL_TEXT { get { return "Click Next to install the database server instance {0} with {1}."; } }
		internal static string IDS_WIZARD_INSTALL_FAIL_TEXT { get { return "The database server instance {0} could not be installed. The log file has the details."; } }
		/// <summary>
		/// Like the titles above it, this text has no placeholders.
		/// </summary>
		internal static string IDS_WIZARD_ERROR { get { return "Error"; } }
	}
}
