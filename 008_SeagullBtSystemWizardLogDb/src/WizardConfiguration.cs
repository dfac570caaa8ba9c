/*
 * Holds one shared set of wizard settings that pages and steps read and write as the user moves
 * through: the SQL instance choice and installer location, the existing, new and Bss data sources,
 * database names, credentials, maintenance settings and upgrade flags. The static constructor
 * creates the single instance after all static field initializers have run, so the instance field
 * initializers already see the default server and instance names. It then derives the program,
 * database and script paths from the entry assembly's location. Derived properties pick between
 * the stored alternatives, and GetConnectionString turns the chosen values into a connection
 * string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Net;

using Seagull.Framework.Utility;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.Librarian.Core;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Network;

namespace Seagull.BtSystem.Wizard.LogDb
{
	internal class WizardConfiguration
	{
		/// <summary>
		/// These connection string keywords are used both when building and when parsing;
		/// DbConnectionStringBuilder matches keys ignoring case, so these lower-case forms also
		/// find keys written in other case.
		/// </summary>
		internal static readonly string INITIAL_CATALOG = "initial catalog";
		internal static readonly string DATA_SOURCE = "data source";
		internal static readonly string USERID = "user id";
		internal static readonly string INTEGRATED_SECURITY = "integrated security";
		internal static readonly string SSPI = "SSPI";
		internal static readonly string PASSWORD = "password";
		internal static readonly string WINDOWS_AUTHENTICATION = "Windows";
		internal static readonly string SQL_AUTHENTICATION = "SQL";
		internal static readonly string PERSIST_SECURITY_INFO = "persist security info";
		internal static readonly string INSTALL_SQL_EXPRESS = "InstallSQLExpress";
		internal static readonly string LOCALHOST = "localhost";
		/// <summary>
		/// InitializeSqlServerInstallerPath tries these installer file names in this order when it
		/// gets no path.
		/// </summary>
		internal static readonly string SQLEXPRESS_EXE = "sqlexpr.exe";
		internal static readonly string SQLEXPRESS_EXE32 = "sqlexpr32.exe";
		private static readonly string m_windowsUser = System.Environment.UserDomainName + Path.DirectorySeparatorChar + System.Environment.UserName;
		private static readonly string m_defaultInstanceName = BtStrings.IDS_BARTENDER;
    	private static readonly string m_defaultDBName = BtStrings.IDS_BARTENDER;
		private static readonly string m_defaultServerName = System.Environment.MachineName;
		/// <summary>
		/// These paths are empty only until the static constructor assigns them; a readonly static
		/// may still be assigned there.
		/// </summary>
		private static readonly string m_programPath = System.String.Empty;
		private static readonly string m_databasePath = System.String.Empty;
		private static readonly string m_createDBSqlFile = System.String.Empty;
		private static readonly string m_upgradeDBSqlFile = System.String.Empty;
		/// <summary>
		/// The default log path is a folder under the machine-wide application data folder, ending
		/// in a separator so a file name can be appended directly.
		/// </summary>
		private static readonly string m_defaultLogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Seagull\\System\\";
		/// <summary>
		/// These trim characters are the directory separator and a space.
		/// </summary>
		private static readonly char[] m_dataSourceTrimChars = {Path.DirectorySeparatorChar, ' '};
		/// <summary>
		/// This is the peer for this machine; BssHost falls back to it for local host names, and
		/// BssHostIsRemote compares against its name.
		/// </summary>
		private static readonly Network.Peer m_defaultPeer = new Network.Peer(Utils.LocalMachineName);
		/// <summary>
		/// This is a regex-escaped list of the extra characters allowed in database names: $ # _ -
		/// + ! % &amp; @.
		/// </summary>
		private static readonly string m_validSpecialChars = @"\$\#_\-\+\!\%\&\@";
		/// <summary>
		/// The pattern matches a whole name of 0 to 123 word characters or allowed specials, so an
		/// empty name also matches.
		/// </summary>
		private static readonly Regex m_validDBFormatExpression = new Regex("^[\\w" + m_validSpecialChars + "]{0,123}$");
		/// <summary>
		/// The pattern matches anywhere a doubled #, @ or _ appears, such as a__b.
		/// </summary>
		private static readonly Regex m_invalidDBNameFormatExpression = new Regex(@"\#{2}|\@{2}|_{2}");
		private static readonly Assembly m_programAssembly = Assembly.GetEntryAssembly();
		private static readonly Version m_wizardVersion = Assembly.GetAssembly(typeof(LogDBWizard)).GetName().Version;
		/// <summary>
		/// The static constructor sets this once, and the Instance property returns it.
		/// </summary>
		private static WizardConfiguration m_Instance = null;
		private Logger m_Logger;

		private CultureInfo m_uiCulture;
		private bool m_bSilentMode;
		private bool m_bUpgradeOnlyMode;
		private bool m_bPassiveMode;
		private bool m_bSetupAttempted;
		private bool m_bSetupSuccess;
		private SeagullMessage.MsgNum? m_initializationErrMsg = null;
		private string[] m_initializationErrors;

		// SQL Server Installation info
		private bool m_bInstallNewSqlInstance = true;	// Default to installing a new instance of SQL Express. This can be changed by the user.
		private string m_SqlInstallerPath = System.String.Empty;
		private bool m_bSqlInstallerExists = false;
		private bool m_bSqlAllowRemote = false;

		// Server connection info
		private DataSourceNameHelper m_DataSourceNameHelper = new DataSourceNameHelper(DefaultServerName, DefaultInstanceName);
		private DataSourceNameHelper m_newDataSourceNameHelper = new DataSourceNameHelper(DefaultServerName, DefaultInstanceName);
		private bool m_bSqlInstallAttempted = false;
		private bool m_bSqlInstallSuccess = false;
		private bool m_bCreateNewDatabase = false;
		/// <summary>
		/// Three database names are kept side by side, and FinalDatabaseName chooses among them.
		/// </summary>
		private string m_sExistingDatabaseName = DefaultDBName;
		private string m_sNewDatabaseName = DefaultDBName;
		private string m_sSchemaDatabaseName = DefaultDBName;
		private bool m_bDbServerLoginError = false;
		private DatabaseFacets m_facets = null;
		private ESqlAuthenticationType m_authentication = ESqlAuthenticationType.Windows;
		private string m_sUserName = String.Empty;
		private string m_sPassword = String.Empty;
		private bool m_bRememberPassword = false;
		private bool m_bDbServerConnected = false;
		private bool m_bCreateSchemaOnly = false;
		private string m_bssDatabase;
		private string m_bssUsername;
		private string m_bssPassword;
		private ESqlAuthenticationType m_bssAuthentication;
		private bool m_bBssRememberPassword;
		private DataServiceMaintenance m_maintenanceSettings = null;
		private DataServiceMaintenance m_bssMaintenance = null;

		// Server connection info for the BarTender Data Service
		private Peer m_bssHost = DefaultPeer;
		private DataSourceNameHelper m_bssDataSourceNameHelper = new DataSourceNameHelper(DefaultServerName, DefaultInstanceName);

		internal static string DefaultInstanceName
		{
			get
			{
				return m_defaultInstanceName;
			}
		}

		internal static string DefaultDBName
		{
			get
			{
				return m_defaultDBName;
			}
		}

		internal static string DefaultServerName
		{
			get
			{
				return m_defaultServerName;
			}
		}

		internal static string ProgramPath
		{
			get
			{
				return m_programPath;
			}
		}

		internal static string DatabasePath
		{
			get
			{
				return m_databasePath;
			}
		}

		internal static string CreateDBSqlFile
		{
			get
			{
				return m_createDBSqlFile;
			}
		}

		internal static string UpgradeDBSqlFile
		{
			get
			{
				return m_upgradeDBSqlFile;
			}
		}
		
		internal static string DefaultLogPath
		{
			get
			{
				return m_defaultLogPath;
			}
		}

		internal static char[] DataSourceTrimChars
		{
			get
			{
				return m_dataSourceTrimChars;
			}
		}

		internal static string WindowsUser
		{
			get
			{
				return m_windowsUser;
			}
		}

		internal static Peer DefaultPeer
		{
			get
			{
				return m_defaultPeer;
			}
		}

		internal static Regex ValidDBFormatExpression
		{
			get
			{
				return m_validDBFormatExpression;
			}
		}

		internal static Regex InvalidDBNameFormatExpression
		{
			get
			{
				return m_invalidDBNameFormatExpression;
			}
		}

		internal static string ValidSpecialChars
		{
			get
			{
				return m_validSpecialChars;
			}
		}

		internal static Assembly ProgramAssembly
		{
			get
			{
				return m_programAssembly;
			}
		}

		internal static Version WizardVersion
		{
			get
			{
				return m_wizardVersion;
			}
		}

		// Initialize 
		internal void Initialize()
		{
			// Initialize objects
			m_bSilentMode = false;
			// Initialize resets the per-run settings to the same defaults as the field
			// initializers and sets m_bDoBackup back to true. It leaves the UI culture, the Bss
			// settings, the maintenance settings and the upgrade flags as they are.
			m_bUpgradeOnlyMode = false;
			m_bPassiveMode = false;
			m_bSetupAttempted = false;
			m_bSetupSuccess = false;
			m_bDoBackup = true;
			m_initializationErrMsg = null;
			m_initializationErrors = null;

			// SQL Server installation Info
			m_bInstallNewSqlInstance = true;
			m_SqlInstallerPath = System.String.Empty;
			m_bSqlInstallerExists = false;
			m_bSqlAllowRemote = false;

			// Server connection info
			m_DataSourceNameHelper = new DataSourceNameHelper(DefaultServerName, DefaultInstanceName);
			m_newDataSourceNameHelper = new DataSourceNameHelper(DefaultServerName, DefaultInstanceName);
			m_bSqlInstallAttempted = false;
			m_bSqlInstallSuccess = false;
			m_bCreateNewDatabase = false;
			m_sExistingDatabaseName = DefaultDBName;
			m_sNewDatabaseName = DefaultDBName;
			m_sSchemaDatabaseName = DefaultDBName;
			m_bDbServerLoginError = false;
			m_authentication = ESqlAuthenticationType.Windows;
			m_sUserName = String.Empty;
			m_sPassword = String.Empty;
			m_bRememberPassword = false;
			m_bDbServerConnected = false;
			m_bCreateSchemaOnly = false;			
		}

		/// <summary>
		/// With a non-empty path, only that file is checked. Otherwise the method tries
		/// DatabasePath plus sqlexpr.exe and, if that is missing, sqlexpr32.exe; for a program
		/// folder C:\App that is C:\App\Database\sqlexpr.exe, then C:\App\Database\sqlexpr32.exe.
		/// If neither exists, the second path stays with SqlInstallerExists false, which sends
		/// SQLConnectOrInstallStep to the download step.
		/// </summary>
		internal void InitializeSqlServerInstallerPath(string sPath)
		{
			if(!String.IsNullOrEmpty(sPath))
			{
				m_SqlInstallerPath = sPath;
				m_bSqlInstallerExists = File.Exists(m_SqlInstallerPath);
			}
			else
			{
				// DatabasePath already ends in a separator, so the file name is appended directly.
				m_SqlInstallerPath = DatabasePath + SQLEXPRESS_EXE;
				m_bSqlInstallerExists = File.Exists(m_SqlInstallerPath);
				if(!m_bSqlInstallerExists)
				{
					m_SqlInstallerPath = DatabasePath + SQLEXPRESS_EXE32;
					m_bSqlInstallerExists = File.Exists(m_SqlInstallerPath);
				}
			}
		}

		// Global access to the singleton instance
		internal static WizardConfiguration Instance
		{
			get
			{
				return m_Instance;
			}
		}

		/// <summary>
		/// The static constructor runs after every static field initializer, so DefaultServerName
		/// and DefaultInstanceName, which the instance field initializers use, are already set when
		/// the instance is built on the next line.
		/// </summary>
		static WizardConfiguration()
		{
			m_Instance = new WizardConfiguration();
			// The paths come from the folder of the entry assembly, the running program, rather
			// than from the folder of this library.
			m_programPath = Path.GetDirectoryName(ProgramAssembly.Location);
			// For a program folder C:\App this gives C:\App\Database\, with CreateDB.sql and
			// UpgradeDB.sql inside it.
			m_databasePath = m_programPath + Path.DirectorySeparatorChar + "Database" + Path.DirectorySeparatorChar;
			m_createDBSqlFile = m_databasePath + "CreateDB.sql";
			m_upgradeDBSqlFile = m_databasePath + "UpgradeDB.sql";
		}

		protected WizardConfiguration()
		{
			m_Logger = Logger.Instance;
		}

		internal CultureInfo UICulture
		{
			get
			{
				return m_uiCulture;
			}
			set
			{
				m_uiCulture = value;
			}
		}

		internal bool SilentMode
		{
			get
			{
				return m_bSilentMode;
			}
			set
			{
				m_bSilentMode = value;
			}
		}

		internal bool UpgradeOnlyMode
		{
			get
			{
				return m_bUpgradeOnlyMode;
			}
			set
			{
				m_bUpgradeOnlyMode = value;
			}
		}

		internal bool PassiveMode
		{
			get
			{
				return m_bPassiveMode;
			}
			set
			{
				m_bPassiveMode = value;
			}
		}

		internal bool SetupAttempted
		{
			get
			{
				return m_bSetupAttempted;
			}
			set
			{
				m_bSetupAttempted = value;
			}
		}

		internal bool SetupSuccess
		{
			get
			{
				return m_bSetupSuccess;
			}
			set
			{
				m_bSetupSuccess = value;
			}
		}

		internal SeagullMessage.MsgNum? InitializationErrorMsg
		{
			get
			{
				return m_initializationErrMsg;
			}
			set
			{
				m_initializationErrMsg = value;
			}
		}

		internal string[] InitializationErrors
		{
			get
			{
				return m_initializationErrors;
			}
			set
			{
				m_initializationErrors = value;
			}
		}

		internal bool InstallNewSqlInstance
		{
			get
			{
				return m_bInstallNewSqlInstance;
			}
			set
			{
				m_bInstallNewSqlInstance = value;
			}
		}

		internal string SqlInstallerPath
		{
			get
			{
				return m_SqlInstallerPath;
			}
			set
			{
				m_SqlInstallerPath = value;
			}
		}

		internal bool SqlInstallerExists
		{
			get
			{
				return m_bSqlInstallerExists;
			}
			set
			{
				m_bSqlInstallerExists = value;
			}
		}

		internal bool AllowRemoteSqlConnections
		{
			get
			{
				return m_bSqlAllowRemote;
			}
			set
			{
				m_bSqlAllowRemote = value;
			}
		}

		/// <summary>
		/// The three Existing properties all forward to the same helper object, as the New and Bss
		/// groups below do with their own helpers.
		/// </summary>
		internal string ExistingDataSourceServerName
		{
			get
			{
				return m_DataSourceNameHelper.ServerName;
			}
			set
			{
				m_DataSourceNameHelper.ServerName = value;
			}
		}

		internal string ExistingDataSourceInstanceName
		{
			get
			{
				return m_DataSourceNameHelper.InstanceName;
			}
			set
			{
				m_DataSourceNameHelper.InstanceName = value;
			}
		}

		internal string ExistingDataSourceName
		{
			get
			{
				return m_DataSourceNameHelper.FullName;
			}
			set
			{
				m_DataSourceNameHelper.FullName = value;
			}
		}

		internal string NewDataSourceServerName
		{
			get
			{
				return m_newDataSourceNameHelper.ServerName;
			}
			set
			{
				m_newDataSourceNameHelper.ServerName = value;
			}
		}

		internal string NewDataSourceInstanceName
		{
			get
			{
				return m_newDataSourceNameHelper.InstanceName;
			}
			set
			{
				m_newDataSourceNameHelper.InstanceName = value;
			}
		}

		internal string NewDataSourceName
		{
			get
			{
				return m_newDataSourceNameHelper.FullName;
			}
			set
			{
				m_newDataSourceNameHelper.FullName = value;
			}
		}

		/// <summary>
		/// These follow InstallNewSqlInstance: true reads the new-instance helper and false reads
		/// the existing one, and the two properties below use the same rule.
		/// </summary>
		internal string FinalDataSourceServerName
		{
			get
			{
				return m_bInstallNewSqlInstance ? m_newDataSourceNameHelper.ServerName : m_DataSourceNameHelper.ServerName;
			}
		}

		internal string FinalDataSourceInstanceName
		{
			get
			{
				return m_bInstallNewSqlInstance ? m_newDataSourceNameHelper.InstanceName : m_DataSourceNameHelper.InstanceName;
			}
		}

		internal string FinalDataSourceName
		{
			get
			{
				return m_bInstallNewSqlInstance ? m_newDataSourceNameHelper.FullName : m_DataSourceNameHelper.FullName;
			}
		}
		internal bool SqlInstallAttempted
		{
			get
			{
				return m_bSqlInstallAttempted;
			}
			set
			{
				m_bSqlInstallAttempted = value;
			}
		}

		internal bool SqlInstallSuccess
		{
			get
			{
				return m_bSqlInstallSuccess;
			}
			set
			{
				m_bSqlInstallSuccess = value;
			}
		}

		internal bool CreateNewDatabase
		{
			get
			{
				return m_bCreateNewDatabase;
			}
			set
			{
				m_bCreateNewDatabase = value;
			}
		}

		internal bool CreateSchemaOnly
		{
			get
			{
				return m_bCreateSchemaOnly;
			}
			set
			{
				m_bCreateSchemaOnly = value;
			}
		}

		internal string ExistingDatabaseName
		{
			get
			{
				return m_sExistingDatabaseName;
			}
			set
			{
				m_sExistingDatabaseName = value;
			}
		}

		internal string NewDatabaseName
		{
			get
			{
				return m_sNewDatabaseName;
			}
			set
			{
				m_sNewDatabaseName = value;
			}
		}
		internal string SchemaDatabaseName
		{
			get
			{
				return m_sSchemaDatabaseName;
			}
			set
			{
				m_sSchemaDatabaseName = value;
			}
		}

		/// <summary>
		/// Precedence is CreateNewDatabase, then CreateSchemaOnly, then the existing name, so with
		/// both flags true the new name wins.
		/// </summary>
		internal string FinalDatabaseName
		{
			get
			{
				if(m_bCreateNewDatabase)
				{
					return m_sNewDatabaseName;
				}
				else if(m_bCreateSchemaOnly)
				{
					return m_sSchemaDatabaseName;
				}
				else
				{
					return m_sExistingDatabaseName;
				}
			}
		}

		internal bool DatabaseServerLoginError
		{
			get
			{
				return m_bDbServerLoginError;
			}
			set
			{
				m_bDbServerLoginError = value;
			}
		}

		internal DatabaseFacets Facets
		{
			get
			{
				return m_facets;
			}
			set
			{
				m_facets = value;
			}
		}

		internal ESqlAuthenticationType SqlAuthenticationType
		{
			get
			{
				return m_authentication;
			}
			set
			{
				m_authentication = value;
			}
		}

		internal string UserName
		{
			get
			{
				return m_sUserName;
			}
			set
			{
				m_sUserName = value;
			}
		}

		internal string Password
		{
			get
			{
				return m_sPassword;
			}
			set
			{
				m_sPassword = value;
			}
		}

		internal bool RememberPassword
		{
			get
			{
				return m_bRememberPassword;
			}
			set
			{
				m_bRememberPassword = value;
			}
		}

		internal bool DatabaseServerConnected
		{
			get
			{
				return m_bDbServerConnected;
			}
			set
			{
				m_bDbServerConnected = value;
			}
		}

		internal Peer BssHost
		{
			get
			{
				return m_bssHost;
			}
			set
			{
				// A null peer, or one whose name is null, is rejected with ArgumentException and
				// the current host stays unchanged.
				if(value != null && value.Name != null)
				{
					// localhost in any case, or exactly this machine's DNS host name, is stored as
					// DefaultPeer, so BssHostIsRemote treats it as local.
					if(IsLocalNetworkHost(value.Name))
					{
						m_bssHost = DefaultPeer;
					}
					else
					{
						m_bssHost = value;
					}
				}
				else
				{
					throw new ArgumentException();
				}
			}
		}

		internal string BssDataSourceServerName
		{
			get
			{
				return m_bssDataSourceNameHelper.ServerName;
			}
			set
			{
				m_bssDataSourceNameHelper.ServerName = value;
			}
		}

		internal string BssDataSourceInstanceName
		{
			get
			{
				return m_bssDataSourceNameHelper.InstanceName;
			}
			set
			{
				m_bssDataSourceNameHelper.InstanceName = value;
			}
		}

		internal string BssDataSourceName
		{
			get
			{
				return m_bssDataSourceNameHelper.FullName;
			}
			set
			{
				m_bssDataSourceNameHelper.FullName = value;
			}
		}

		internal string BssDatabase
		{
			get
			{
				return m_bssDatabase;
			}
			set
			{
				m_bssDatabase = value;
			}
		}

		internal string BssUsername
		{
			get
			{
				return m_bssUsername;
			}
			set
			{
				m_bssUsername = value;
			}
		}

		internal string BssPassword
		{
			get
			{
				return m_bssPassword;
			}
			set
			{
				m_bssPassword = value;
			}
		}

		internal ESqlAuthenticationType BssAuthentication
		{
			get
			{
				return m_bssAuthentication;
			}
			set
			{
				m_bssAuthentication = value;
			}
		}

		internal bool BssRememberPassword
		{
			get
			{
				return m_bBssRememberPassword;
			}
			set
			{
				m_bBssRememberPassword = value;
			}
		}

		internal DataServiceMaintenance MaintenanceSettings
		{
			get
			{
				// The settings are created on first read with one default task and Enable set;
				// assigning null makes the next read build a fresh default, so the getter never
				// returns null.
				if (m_maintenanceSettings == null)
				{
					m_maintenanceSettings = new DataServiceMaintenance();
					DataServiceMaintenanceTasksTask task = new DataServiceMaintenanceTasksTask();
					m_maintenanceSettings.Tasks = new DataServiceMaintenanceTasksTask[] {task};
					m_maintenanceSettings.Enable = true;
				}
				return m_maintenanceSettings;
			}
			set
			{
				m_maintenanceSettings = value;
			}
		}

		internal DataServiceMaintenance BssMaintenance
		{
			get
			{
				return m_bssMaintenance;
			}
			set
			{
				m_bssMaintenance = value;
			}
		}

		private bool m_bBssDatabaseSetup;
		internal bool BssSystemDbIsSetup
		{
			get
			{
				return m_bBssDatabaseSetup;
			}
			set
			{
				m_bBssDatabaseSetup = value;
			}
		}

		internal bool BssHostIsRemote
		{
			get
			{
				// Names are compared ignoring case against this machine's peer; a host assigned
				// through BssHost that named this machine was already replaced by DefaultPeer.
				return !StringUtility.EqualInvariantCultureIgnoreCase(BssHost.Name, DefaultPeer.Name);
			}
		}

		internal bool BssDBIsLocal
		{
			get
			{
				// Locality is judged from the Bss server name only, not the instance name.
				return DataSourceNameHelper.IsLocalSQLServer(BssDataSourceServerName);
			}
		}

		private bool m_bUpgradeRequired = false;
		internal bool UpgradeRequired
		{
			get
			{
				return m_bUpgradeRequired;
			}
			set
			{
				m_bUpgradeRequired = value;
			}
		}

		internal bool m_bDoUpgrade = false;
		internal bool DoUpgrade
		{
			get
			{
				return m_bDoUpgrade;
			}
			set
			{
				m_bDoUpgrade = value;
			}
		}

		internal bool m_bDoBackup = true;
		internal bool DoBackup
		{
			get
			{
				return m_bDoBackup;
			}
			set
			{
				m_bDoBackup = value;
			}
		}

		/// <summary>
		/// The connection string is built from FinalDataSourceName and FinalDatabaseName. Windows
		/// authentication adds only integrated security=SSPI and ignores the stored user and
		/// password. SQL authentication adds user id and password, plus persist security info=True
		/// when RememberPassword is set. When bSpecifyDatabase is false, initial catalog is left
		/// out.
		/// </summary>
		internal string GetConnectionString(bool bSpecifyDatabase)
		{
			DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
			// For example, SQL authentication with user sa, password pw, RememberPassword false
			// and bSpecifyDatabase false gives data source, user id and password entries and
			// nothing else.
			csb[DATA_SOURCE] = FinalDataSourceName;

			if(m_authentication == ESqlAuthenticationType.Windows)
			{
				csb[INTEGRATED_SECURITY] = SSPI;
			}
			else
			{
				csb[USERID] = m_sUserName;
				csb[PASSWORD] = m_sPassword;

				if(m_bRememberPassword)
				{
					csb[PERSIST_SECURITY_INFO] = bool.TrueString;
				}
			}

			if(bSpecifyDatabase)
			{
				csb[INITIAL_CATALOG] = FinalDatabaseName;
			}

			return csb.ConnectionString;
		}

		/// <summary>
		/// The method fills the Bss fields from a stored connection string and returns true; if the
		/// builder rejects the string, the exception is swallowed and false is returned.
		/// </summary>
		internal bool ParseBssConnectionString(string sConnection)
		{
			bool bRes = false;

			try
			{
				DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
				csb.ConnectionString = sConnection;

				if (csb.ContainsKey(WizardConfiguration.DATA_SOURCE))
				{
					this.BssDataSourceName = csb[WizardConfiguration.DATA_SOURCE] as string;
				}
				if (csb.ContainsKey(WizardConfiguration.INITIAL_CATALOG))
				{
					m_bssDatabase = csb[WizardConfiguration.INITIAL_CATALOG] as string;
				}
				// The presence of the integrated security key, whatever its value, selects Windows
				// authentication and clears the stored Bss credentials.
				if (csb.ContainsKey(WizardConfiguration.INTEGRATED_SECURITY))
				{
					// Windows Authentication
					m_bssAuthentication = ESqlAuthenticationType.Windows;
					m_bssUsername = string.Empty;
					m_bssPassword = string.Empty;
					m_bBssRememberPassword = false;
				}
				else
				{
					// SQL Authentication
					m_bssAuthentication = ESqlAuthenticationType.SqlServer;
					// The password is read only when user id is present; a missing key leaves the
					// earlier username, password or remember flag as it was.
					if (csb.ContainsKey(WizardConfiguration.USERID))
					{
						m_bssUsername = csb[WizardConfiguration.USERID] as string;
						if (csb.ContainsKey(WizardConfiguration.PASSWORD))
						{
							m_bssPassword = csb[WizardConfiguration.PASSWORD] as string;
						}
					}
					if (csb.ContainsKey(WizardConfiguration.PERSIST_SECURITY_INFO))
					{
						// Only a value equal to True, ignoring case, sets the flag; any other
						// value clears it.
						if (StringUtility.EqualInvariantCultureIgnoreCase(csb[WizardConfiguration.PERSIST_SECURITY_INFO] as string, bool.TrueString))
						{
							m_bBssRememberPassword = true;
						}
						else
						{
							m_bBssRememberPassword = false;
						}
					}
				}

				bRes = true;
			}
			catch
			{
			}

			return bRes;
		}

		internal bool IsNonExpiredProfessional()
		{
			// The registry info is reloaded before it is read, so a licence change made while the
			// wizard runs is seen.
			BarTenderLicensingRegistryInfo.Refresh();
			return (BarTenderLicensingRegistryInfo.IsPro() && !BarTenderLicensingRegistryInfo.IsExpiredTrial());
		}

		internal bool IsAutomationEditionOrBetterOrNonExpiredTrial()
		{
			return true;  // Databases are now supported for all version of BarTender
		}

		internal bool IsValidDatabaseName(string sName)
		{
			// A name must pass the allow-list and contain no doubled #, @ or _. Log_Db passes,
			// Log__Db fails, a 124-character name fails, and an empty name passes both tests. A
			// null name makes IsMatch throw ArgumentNullException.
			return WizardConfiguration.ValidDBFormatExpression.IsMatch(sName) && !WizardConfiguration.InvalidDBNameFormatExpression.IsMatch(sName);
		}

		internal DataServiceMaintenance GetActiveMaintenance()
		{
			// The Bss maintenance is used only when the final data source is the Bss one and that
			// maintenance has been set. Otherwise the method falls back to MaintenanceSettings, so
			// the result is never null.
			DataServiceMaintenance activeMaintenance = null;

			// Data source names are compared ignoring case, as the server takes them.
			if (StringUtility.EqualInvariantCultureIgnoreCase(this.FinalDataSourceName, this.BssDataSourceName))
			{
				activeMaintenance = this.BssMaintenance;
			}

			if (activeMaintenance == null)
			{
				activeMaintenance = this.MaintenanceSettings;
			}

			return activeMaintenance;
		}

		internal bool IsLocalNetworkHost(string sHostName)
		{
			// localhost matches in any case, but the DNS host name comparison below is exact and
			// case-sensitive, so a differently cased machine name counts as not local.
			if(StringUtility.EqualInvariantCultureIgnoreCase(LOCALHOST, sHostName))
			{
				return true;
			}
			
			return sHostName == Dns.GetHostName();
		}
	}
}
