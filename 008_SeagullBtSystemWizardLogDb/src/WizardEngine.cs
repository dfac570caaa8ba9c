/*
 * Drives a setup wizard for a system database. It connects to the data service through a
 * ServiceClientHelper and copies that service's maintenance and connection settings into the
 * shared WizardConfiguration. It finds local SQL instances and existing databases, then creates or
 * upgrades the database and hands the result back to the service. ConnectToBss must run before any
 * method that uses m_helper. DatabaseUpgradeRequired caches the schema versions that
 * UpgradeDatabase later reads. PerformSetup runs creation or upgrade, then ValidateDatabase, then
 * ConfigureSystemService, and Shutdown disconnects and disposes the instance searcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Seagull.Framework.Utility;

using BtSystem.Wizard.LogDb.Properties;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.Framework;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.Librarian.Core;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Single shared engine: the constructor is protected and the static constructor creates the
	/// only instance, exposed through Instance, so all wizard steps share m_helper, the cached
	/// schema versions and the instance list.
	/// </summary>
	internal class WizardEngine
	{
		#region Members

		/// <summary>
		/// Record age in days returned by GetDefaultRecordAgeDays when no helper or default
		/// maintenance task is available.
		/// </summary>
		private const int			cnDefaultRecordAge = 15;
		ServiceClientHelper			m_helper;
		/// <summary>
		/// Both versions stay 0 until DatabaseUpgradeRequired runs; UpgradeDatabase passes them to
		/// UpgradeHelper as the from and to versions.
		/// </summary>
		int							m_expectedSchemaVersion = 0;
		int							m_currentSchemaVersion = 0;
		/// <summary>
		/// Created lazily by StartSqlInstanceSearch and disposed and cleared by Shutdown.
		/// </summary>
		MsSqlSearcher				m_sqlSearcher = null;

		public int ExpectedSchemaVersion
		{
			get{return m_expectedSchemaVersion;}
		}

		public int CurrentSchemaVersion
		{
			get{return m_currentSchemaVersion;}
		}

		/// <summary>
		/// Builds a fresh helper on each call, points it at the configured host, connects, and then
		/// asks for the service options as proof of a working link. Returns true only when Connect
		/// succeeds and those options are non-null; any exception becomes false, and its message is
		/// logged.
		/// </summary>
		internal bool ConnectToBss()
		{
			string	sError = string.Empty;
			bool	bOK = false;
			bool	bConnectedToTheSame = false;

			m_Logger.Verbose(string.Format(LogStrings.IDS_CONNECTING, LogStrings.IDS_DATASERVICE_NAME));

			try
			{
				m_helper = new ServiceClientHelper();

				// When the helper's host differs from the configured one, the existing connection
				// is dropped so that Connect uses the new host.
				if (!m_helper.Host.Equals(m_config.BssHost))
				{
					m_helper.Host = m_config.BssHost;
					m_helper.DataServiceConnection = null;
					bConnectedToTheSame = false;
				}

				// A non-null connection can only remain here when the host was unchanged above,
				// because a host change sets it to null; this branch only logs.
				if (!bConnectedToTheSame && m_helper.DataServiceConnection != null)
				{
					bConnectedToTheSame = true;

					m_Logger.Verbose(string.Format(LogStrings.IDS_CONNECTING, m_config.BssHost.GetFullName()));
				}

				bOK = m_helper.Connect();

				// Check if connect succeeded by locating the service settings
				bOK = bOK && (m_helper.DataServiceConnection.GetDataServiceOptions(false, -1, true) != null);
			}
			catch (System.Exception e)
			{
				bOK = false;
				sError = e.Message;
			}

			if (bOK)
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_IS_CONNECTED, LogStrings.IDS_DATASERVICE_NAME, m_config.BssHost.GetFullName()));
			}
			else
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_IS_NOT_CONNECTED, LogStrings.IDS_DATASERVICE_NAME, sError));
			}

			return bOK;
		}

		/// <summary>
		/// Every exception is swallowed, so a call before ConnectToBss, while m_helper is still
		/// null, returns quietly instead of failing shutdown.
		/// </summary>
		internal void DisconnectFromBss()
		{
			try
			{
				if (m_helper.DataServiceConnection != null)
				{
					m_helper.DataServiceConnection.Disconnect();
				}

				m_Logger.Verbose(string.Format(LogStrings.IDS_SERVICE_CLIENT_IS_DISCONNECTED, LogStrings.IDS_DATASERVICE_NAME));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the service's first maintenance task into BssMaintenance and builds
		/// MaintenanceSettings from the default task. When the system database is set up, it also
		/// parses the stored connection string into the configuration. Returns true when there is
		/// nothing to load and false only when an exception was caught.
		/// </summary>
		internal bool LoadBssSettings()
		{
			bool bSucceeded = false;

			try
			{
				DataServiceMaintenance oMaint = new DataServiceMaintenance();
				DataServiceMaintenanceTasksTask oTask = m_helper.GetTask(0) as DataServiceMaintenanceTasksTask;

				if (oTask != null)
				{
					oMaint.Enable = m_helper.MaintenanceEnabled;
					oMaint.Tasks = new DataServiceMaintenanceTasksTask[] { oTask };
					m_config.BssMaintenance = oMaint;
				}

				// A new object keeps MaintenanceSettings from sharing the instance just stored in
				// BssMaintenance; when no task was read, oMaint was never handed out and can be
				// reused.
				if (oTask != null)
				{
					oMaint = new DataServiceMaintenance();
				}

				oTask = m_helper.GetDefaultMaintenanceTask();
				oMaint.Enable = true;
				oMaint.Tasks = new DataServiceMaintenanceTasksTask[] { oTask };
				m_config.MaintenanceSettings = oMaint;

				if (m_helper.Settings != null)
				{
					m_config.BssSystemDbIsSetup = m_helper.SystemDbIsSetup;
				}

				// No settings, or a system database that is not yet set up, is a normal state for
				// a fresh install, so this counts as success with nothing more loaded.
				if ((m_helper.Settings == null) || (m_config.BssSystemDbIsSetup == false))
				{
					m_Logger.Verbose(string.Format(LogStrings.IDS_NO_CONNECT_INFO));
					return true;
				}

				// We check if the system database is already setup
				string sConStr = m_helper.GetConnectionString();

				if (string.IsNullOrEmpty(sConStr))
				{
					return true;
				}

				// When the string parses, the wizard targets the existing server instead of
				// installing a new SQL instance.
				if (m_config.ParseBssConnectionString(sConStr))
				{
					m_config.InstallNewSqlInstance = false;
				}

				// We don't want to log the password
				m_Logger.Verbose(string.Format(LogStrings.IDS_CONNECTION_STRING, SqlServerHelper.HidePassword(sConStr)));

				string sInstance = m_config.BssDataSourceInstanceName;

				m_config.ExistingDataSourceName = m_config.BssDataSourceName;

				// An invalid database name is reported through InitializationError and is not
				// copied into ExistingDatabaseName; in passive mode that call throws, and the
				// catch below turns it into a false result.
				if (!string.IsNullOrEmpty(m_config.BssDatabase))
				{
					if (!m_config.IsValidDatabaseName(m_config.BssDatabase))
					{
						this.InitializationError(SeagullMessage.MsgNum.MSG1060, m_config.BssDatabase, BtStrings.IDS_DATASERVICE);
					}
					else
					{
						m_config.ExistingDatabaseName = m_config.BssDatabase;
					}
				}

				bSucceeded = true;
			}
			catch
			{
			}

			return bSucceeded;
		}

		/// <summary>
		/// The helper reports its test as a string: only "True", compared ignoring case, counts as
		/// connected, and any other text is logged as the reason. Visible messages are turned off
		/// around the test and then turned back on.
		/// </summary>
		internal bool TestDatabaseConnection()
		{
			m_config.DatabaseServerConnected = false;

			WizardFactory wiz = WizardFactory.Instance;

			if (wiz.Container != null)
			{
				wiz.Container.EnableVisibleMessages(false);
			}

			string sResult = m_helper.TestDatabaseConnection(m_config.GetConnectionString(false));

			m_config.DatabaseServerConnected = StringUtility.EqualInvariantCultureIgnoreCase(sResult, bool.TrueString);

			if (wiz.Container != null)
			{
				wiz.Container.EnableVisibleMessages(true);
			}

			if (m_config.DatabaseServerConnected)
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_TESTDB_CONNECTED, m_config.ExistingDataSourceName));
			}
			else
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_IS_NOT_CONNECTED, m_config.ExistingDataSourceName, sResult));
			}

			return m_config.DatabaseServerConnected;
		}

		/// <summary>
		/// Returns false when there is no helper or connection string. The decision comes from
		/// IsDbUpgradeRequired, not from comparing the two version numbers; those numbers are only
		/// logged and kept for UpgradeDatabase. The forced enumeration also refreshes
		/// m_config.Facets, which CreateFirstStep reads right after this call.
		/// </summary>
		internal bool DatabaseUpgradeRequired()
		{
			if (m_helper == null)
			{
				return false;
			}

			string sConStr = m_config.GetConnectionString(true);

			if (string.IsNullOrEmpty(sConStr))
			{
				return false;
			}

			m_expectedSchemaVersion = m_helper.ExpectedSchemaVersion();

			// Find the current version of existing database
			m_currentSchemaVersion = 0;

			try
			{
				EnumerateDatabases(true);

				// The current version stays 0 when enumeration fails, no compatible database
				// exists, or ExistingDatabaseName is not among the classified databases.
				if ((m_config.Facets != null) && (m_config.Facets.BtCompatibleCount > 0))
				{
					DbCharacteristic dbChar = m_config.Facets.FindDatabase(m_config.ExistingDatabaseName, false);

					if (dbChar != null)
					{
						m_currentSchemaVersion = dbChar.BtVersion;
					}
				}
			}
			catch
			{
			}

			// See if update is actually needed - we could be using a newer database
			// than the BtSystem version we are using
			bool bUpgradeNeeded = m_helper.IsDbUpgradeRequired(sConStr);

			if (bUpgradeNeeded)
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_WIZARD_VERSION_IS_NEWER, m_expectedSchemaVersion, m_currentSchemaVersion));
			}
			else
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_DATABASE_VERSION_IS_NEWER, m_currentSchemaVersion, m_expectedSchemaVersion));
			}

			return bUpgradeNeeded;
		}

		/// <summary>
		/// Stores the connection string on the service client, then asks the service to open the
		/// database. bConnected tells PerformSetup which message to show. It stays true when
		/// SetConnectionString fails, or when an exception is thrown before TestDbAccess runs.
		/// </summary>
		internal bool ValidateDatabase(out bool bConnected)
		{
			bool bOK = true;
			bConnected = true;

			try
			{
				// Store the new connection string with the service client
				string sConStr = m_config.GetConnectionString(true);

				bOK = m_helper.SetConnectionString(sConStr);
				m_Logger.Verbose(string.Format(LogStrings.IDS_CONNECTION_STRING, SqlServerHelper.HidePassword(sConStr)));

				// Now test to see if we can access the service with this option
				if (bOK)
				{
					m_Logger.Verbose(LogStrings.IDS_SERVICE_IS_ACCESS);
					bOK = m_helper.TestDbAccess(m_helper.ConnectionStr, out bConnected);
				}
			}
			catch
			{
				bOK = false;
			}

			return bOK;
		}

		/// <summary>
		/// Outside upgrade-only mode, maintenance is turned on only when the final server is a
		/// local SQL Server and the dialog enabled it, so a remote server always gets maintenance
		/// off. The method then marks the system database as set up on both the helper and the
		/// configuration, submits the properties, and refreshes maintenance plans. An exception is
		/// logged, advances progress by one step and returns false.
		/// </summary>
		internal bool ConfigureSystemService()
		{
			ProgressReporter pr = ProgressReporter.Instance;
			bool bOK = true;

			m_Logger.Verbose(string.Format(LogStrings.IDS_SUBMITTING_TO_SERVICE, LogStrings.IDS_DATASERVICE_NAME));

			try
			{
				if (!m_config.UpgradeOnlyMode)
				{
					DataServiceMaintenance settings = m_config.GetActiveMaintenance();
					bool bMaintOn = false;

					if (DataSourceNameHelper.IsLocalSQLServer(m_config.FinalDataSourceServerName))
					{
						// Get the ON/OFF flag from the dialog
						bMaintOn = settings.Enable;
					}

					m_helper.MaintenanceEnabled = bMaintOn;

					// Only the first task is sent, into task slot 0 of the service.
					if ((bMaintOn) && (settings.Tasks != null))
					{
						bOK = m_helper.SetTask(0, settings.Tasks[0]);
						m_Logger.Verbose(LogStrings.IDS_MAINTENANCE_ENABLED);
					}
					else
					{
						m_Logger.Verbose(LogStrings.IDS_MAINTENANCE_DISABLED);
					}

					if (settings.Tasks != null)
					{
						m_Logger.Verbose(string.Format(LogStrings.IDS_MAINTENANCE_HAS_TASKS, settings.Tasks.Length));
						if (settings.Tasks[0].Actions != null)
						{
							m_Logger.Verbose(string.Format(LogStrings.IDS_MAINTENANCE_HAS_ACTIONS, settings.Tasks[0].Actions.Length));
						}
					}
				}

				// bOK can only be false here when SetTask failed; returning now skips marking the
				// database as set up and submitting.
				if (!bOK)
				{
					return bOK;
				}

				// Now submit settings
				m_helper.Settings.SystemDbIsSetup = true;
				m_config.BssSystemDbIsSetup = true;

				bOK = m_helper.SubmitServiceProperties();
				if (bOK)
				{
					// Now refresh the maintenance plans.
					if (m_helper.MaintenanceEnabled && m_helper.DataServiceConnection != null)
					{
						Exception oEx = null;

						// Refresh errors come back through the ref parameter; they are logged but
						// do not change the result.
						m_helper.DataServiceConnection.RefreshMaintanancePlans(ref oEx);
						if (oEx != null)
						{
							m_Logger.Error(BtStrings.IDS_ERROR, oEx.Message);
						}
					}

					m_Logger.Verbose(string.Format(LogStrings.IDS_SERVICE_IS_CONFIGURED, LogStrings.IDS_DATASERVICE_NAME));
				}
			}
			catch (System.Exception e)
			{
				bOK = false;
				m_Logger.Error(BtStrings.IDS_ERROR, e.Message);
				pr.IncreaseProgressBy(1, e.Message);
			}

			return bOK;
		}

		/// <summary>
		/// -1 means not read yet; any other value is the cached age.
		/// </summary>
		private int m_recordAgeDays = -1;
		/// <summary>
		/// The fallback of 15 is not cached, so a call made before connecting does not hide the
		/// real value later. For example, a first call with m_helper null returns 15; after
		/// ConnectToBss, a default task whose OlderThan is 30 returns 30, and that value is cached.
		/// </summary>
		internal int GetDefaultRecordAgeDays()
		{
			if (m_recordAgeDays != -1)
			{
				return m_recordAgeDays;
			}

			if (m_helper == null)
			{
				return cnDefaultRecordAge;
			}

			DataServiceMaintenanceTasksTask oTask = m_helper.GetDefaultMaintenanceTask();

			if (oTask == null)
			{
				return cnDefaultRecordAge;
			}

			m_recordAgeDays = oTask.OlderThan;

			return m_recordAgeDays;
		}

		#endregion Members

		#region SQL instances

		/// <summary>
		/// Filled by OnServerDetected; the list also serves as the lock object for every access to
		/// it.
		/// </summary>
		private List<string> m_sqlInstances = new List<string>();

		/// <summary>
		/// Returns a copy made under the lock, so callers can iterate while the search keeps adding
		/// names.
		/// </summary>
		internal List<string> SqlInstances
		{
			get
			{
				List<string> l;
				lock (m_sqlInstances)
				{
					l = new List<string>(m_sqlInstances);
				}

				return l;
			}
		}

		/// <summary>
		/// Reused by OnServerDetected to turn each detected name into its full form.
		/// </summary>
		private DataSourceNameHelper m_nameHelper = new DataSourceNameHelper();

		/// <summary>
		/// True until EnumerateDatabases succeeds; callers set it true again so that the next
		/// unforced enumeration classifies again.
		/// </summary>
		private bool m_bEnumerationNeeded = true;

		internal bool EnumerationNeeded
		{
			set
			{
				m_bEnumerationNeeded = value;
			}
		}

		/// <summary>
		/// Formats the redirect address from a resource template, the installed major.minor.build
		/// version and the UI culture name, then opens it through the shell. A failure to start is
		/// ignored.
		/// </summary>
		internal void DownloadSQLExpress()
		{
			string url = string.Format(BtStrings.IDS_SQLEXPRESS_REDIRECT_URL,
				string.Format("{0}.{1}.{2}", BarTenderLicensingRegistryInfo.GetMajorVersion(), BarTenderLicensingRegistryInfo.GetMinorVersion(), BarTenderLicensingRegistryInfo.GetBuildNumber()),
				m_config.UICulture.Name);

			try
			{
				m_Logger.Verbose(string.Format(LogStrings.IDS_NAVIGATE_TO, url));
				Process.Start(url);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Checks OS compatibility first and then that the installer file exists; each failure is
		/// logged as an error and returns false.
		/// </summary>
		internal bool TestSqlPrerequisites()
		{
			string	sIncompatibleOs = string.Empty;

			m_Logger.Verbose(string.Format(LogStrings.IDS_INSTALLING_LOCAL_INSTANCE, m_config.BssHost.GetFullName()));

			// Check OS compatibility first
			if (!SqlServerHelper.IsOSCompatible(out sIncompatibleOs))
			{
				m_Logger.Error(SeagullMessage.MsgNum.MSG1063, sIncompatibleOs, BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME);
				return false;
			}

			// Check for the installer file
			if (!File.Exists(m_config.SqlInstallerPath))
			{
				m_Logger.Error(SeagullMessage.MsgNum.MSG1033, BtStrings.IDS_SQLEXPRS, m_config.NewDataSourceInstanceName, m_config.SqlInstallerPath);
				return false;
			}

			// We are all set
			return true;
		}

		internal void InstallSqlExpress()
		{
			// Quotes are removed so that the name cannot end the quoted INSTANCENAME argument
			// early; null becomes an empty name.
			string instanceName = (m_config.NewDataSourceInstanceName ?? string.Empty).Replace("\"", string.Empty);
			// Silent mode selects "/qn", otherwise "/qb", and DISABLENETWORKPROTOCOLS is 0 only
			// when remote connections are allowed. For example, instance BT, silent, remote
			// allowed gives "/qn INSTANCENAME="BT" ... DISABLENETWORKPROTOCOLS=0".
			string args = string.Format("{0} INSTANCENAME=\"{1}\" ADDLOCAL=SQL_Engine,SQL_Data_Files,SQL_Replication ADDUSERASADMIN=1 DISABLENETWORKPROTOCOLS={2}",
				m_config.SilentMode ? "/qn" : "/qb",
				instanceName,
				m_config.AllowRemoteSqlConnections ? 0 : 1);

			ProcessStartInfo psi = new ProcessStartInfo(m_config.SqlInstallerPath, args);
			Exception tcE = null;

			m_Logger.Verbose(string.Format(LogStrings.IDS_LAUNCHING, m_config.SqlInstallerPath, args));

			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;

			int retVal = AppLauncher.Start(psi, 0, out tcE);

			// A positive launcher return value causes the installer's summary log to be copied
			// into the wizard log.
			if (retVal > 0)
			{
				CaptureSqlInstallLog();
			}
		}

		/// <summary>
		/// Runs a separate local search on each call and matches the name ignoring case; an empty
		/// or null result means false.
		/// </summary>
		internal bool LocalSqlInstanceExists(string sInstanceName)
		{
			MsSqlSearcher sqlSearcher = new MsSqlSearcher();
			List<string> l = sqlSearcher.SearchLocalInstances();

			if ((l == null) || (l.Count == 0))
			{
				return false;
			}

			return !string.IsNullOrEmpty(WizardEngine.FindString(l, sInstanceName, true));
		}

		/// <summary>
		/// A second call does nothing while a searcher exists; names arrive later through
		/// OnServerDetected.
		/// </summary>
		internal void StartSqlInstanceSearch()
		{
			if (m_sqlSearcher != null)
			{
				return;
			}

			m_sqlSearcher = new MsSqlSearcher();
			m_sqlSearcher.OnServerDetected += new DelegateServerName(OnServerDetected);
			m_sqlSearcher.StartSearch();
		}

		/// <summary>
		/// Starts a search when none exists yet. Otherwise the list is cleared and the search
		/// restarted under the same lock OnServerDetected uses, so stale names are not mixed with
		/// new ones.
		/// </summary>
		internal void RefreshSqlInstanceSearch()
		{
			if (m_sqlSearcher == null)
			{
				StartSqlInstanceSearch();
				return;
			}

			lock (m_sqlInstances)
			{
				m_sqlInstances.Clear();
				m_sqlSearcher.RefreshSearch();
			}
		}

		#endregion SQL instances

		/// <summary>
		/// Returns false only for an expired trial that is not the Enterprise Automation edition,
		/// or when reading the licensing information throws.
		/// </summary>
		internal bool RemoteDatabasesSupported()
		{
			bool bSupported = true;

			try
			{
				BarTenderLicensingRegistryInfo.Refresh();

				// Remote databases are not supported with an expired trial,
				// unless this is the Enterprise Automation edition.

				if (!BarTenderLicensingRegistryInfo.IsEnterpriseAutomationEdition())
				{
					if (BarTenderLicensingRegistryInfo.IsExpiredTrial())
					{
						m_Logger.Verbose(string.Format(LogStrings.IDS_REMOTE_DATABASE_EDITION_CHECK));
						bSupported = false;
					}
				}
			}
			catch
			{
				bSupported = false;
			}

			return bSupported;
		}

		#region Database operations

		/// <summary>
		/// Skips the work when not forced, enumeration is not flagged as needed, and classified
		/// databases already exist. Otherwise it classifies every database on the server and stores
		/// the result in m_config.Facets. On a login error the previous Facets and the needed flag
		/// are kept, so the next call tries again.
		/// </summary>
		internal void EnumerateDatabases(bool bForce)
		{
			WizardFactory wf = WizardFactory.Instance;

			if (wf.Container != null)
			{
				wf.Container.EnableVisibleMessages(false);
			}

			if (!bForce)
			{
				if (!m_bEnumerationNeeded)
				{
					if ((m_config.Facets != null) && (m_config.Facets.Count > 0))
					{
						if (wf.Container != null)
						{
							wf.Container.EnableVisibleMessages(true);
						}

						return;
					}
				}
			}

			m_Logger.Verbose(string.Format(LogStrings.IDS_SEARCHING_EXISTING_DATABASE, LogStrings.IDS_SYSTEM_DATABASE));

			SqlClassifier sc = new SqlClassifier(m_config.GetConnectionString(false));

			try
			{
				sc.OnError += new ErrorMessageDelegate(ShowClassifierError);
				// A false result from ClassifyAll and a DataException both count as a login error.
				m_config.DatabaseServerLoginError = !sc.ClassifyAll(string.Empty);
			}
			catch (System.Data.DataException)
			{
				m_config.DatabaseServerLoginError = true;
			}

			if (wf.Container != null)
			{
				wf.Container.EnableVisibleMessages(true);
			}

			if (m_config.DatabaseServerLoginError)
			{
				return;
			}

			m_config.Facets = sc.Facets;
			m_bEnumerationNeeded = false;

			m_Logger.Verbose(string.Format(LogStrings.IDS_FOUND_DATABASES_IN_DATABASES,
				m_config.Facets.BtCompatibleCount, LogStrings.IDS_SYSTEM_DATABASE, m_config.ExistingDataSourceName, m_config.Facets.Count));
		}

		// Event to use for logging SQL server errors uncovered while enumerating
		// existing databases and collecting information about tables, columns, and indices.
		private void ShowClassifierError(int errornum, string message)
		{
			m_Logger.Error((SeagullMessage.MsgNum)errornum, message);
		}

		/// <summary>
		/// A missing script is reported with its full path and sets SetupSuccess false without
		/// touching the server. Otherwise the script runs with the name tokens replaced, and its
		/// result becomes SetupSuccess.
		/// </summary>
		private void CreateDatabase()
		{
			ProgressReporter pr = ProgressReporter.Instance;
			string sScript = WizardConfiguration.CreateDBSqlFile;

			m_Logger.Verbose(string.Format(LogStrings.IDS_USING_DATABASE_SCRIPT_FROM, sScript));
			if (!File.Exists(sScript))
			{
				pr.IncreaseProgressBy(1, string.Format(BtStrings.IDS_FILEMISSING, Path.GetFullPath(sScript)));
				m_config.SetupSuccess = false;

				return;
			}

			Dictionary<string, string> oTokens = new Dictionary<string, string>();
			PrepareReplacementTokens(oTokens);

			SQLScriptExecutor sqlExec = new SQLScriptExecutor();
			sqlExec.Replacements = oTokens;
			sqlExec.ConnectionString = m_config.GetConnectionString(false);
			sqlExec.SchemaOnly = m_config.CreateSchemaOnly;

			sqlExec.CountScriptBlocks(sScript);

			m_config.SetupSuccess = sqlExec.RunScript(sScript, true, true, true);
			if (!m_config.SetupSuccess)
			{
				m_Logger.Verbose(new string('=', 80));
				m_Logger.Verbose(LogStrings.IDS_DATABASE_SCHEMA_NOT_CREATED);
			}
		}

		/// <summary>
		/// Relies on the versions cached by DatabaseUpgradeRequired, which are both 0 if it never
		/// ran. The steps run in the order Initialize, optional backup, then Upgrade; the first
		/// failure stops the sequence with SetupSuccess false.
		/// </summary>
		private void UpgradeDatabase()
		{
			ProgressReporter pr = ProgressReporter.Instance;
			UpgradeHelper uh = new UpgradeHelper(m_currentSchemaVersion, m_expectedSchemaVersion);
			Dictionary<string, string> oTokens = new Dictionary<string, string>();

			PrepareReplacementTokens(oTokens);

			uh.Replacements = oTokens;
			uh.ConnectionString = m_config.GetConnectionString(false);

			m_config.SetupSuccess = uh.Initialize();
			if (!m_config.SetupSuccess)
			{
				return;
			}

			if (m_config.DoBackup)
			{
				m_config.SetupSuccess = PerformDatabaseBackup();
			}

			if (!m_config.SetupSuccess)
			{
				return;
			}

			string sMsg = string.Format(Resources.IDS_WIZARD_UPGRADING, m_config.ExistingDatabaseName);
			m_Logger.Info(sMsg);
			pr.IncreaseProgressBy(1, sMsg);

			m_config.SetupSuccess = uh.Upgrade();
		}

		/// <summary>
		/// Clearing first lets a reused dictionary be filled again, since Add throws on a duplicate
		/// key. For example, CreateSchemaOnly set to true maps "$(schemaOnly)" to "true".
		/// </summary>
		private void PrepareReplacementTokens(Dictionary<string, string> replacements)
		{
			// Calculate replacements
			replacements.Clear();

			replacements.Add("$(dbname)", m_config.FinalDatabaseName);
			replacements.Add("$(instanceName)", m_config.FinalDataSourceInstanceName);
			string schemaOnlyStr = (m_config.CreateSchemaOnly) ? "true" : "false";
			replacements.Add("$(schemaOnly)", schemaOnlyStr);

			m_Logger.Verbose(string.Format(LogStrings.IDS_SET_DBNAME, m_config.FinalDatabaseName));
			m_Logger.Verbose(string.Format(LogStrings.IDS_SET_INSTANCE_NAME, m_config.FinalDataSourceInstanceName));
			m_Logger.Verbose(new string('=', 80));
		}

		/// <summary>
		/// Starts a backup on the server, then polls it every 500 ms for at most 3,600,000 / 500 =
		/// 7200 rounds, which is one hour. A timeout returns false. Otherwise the result is
		/// backupHelper.Passed, with a message naming the backup file or the failure reason.
		/// </summary>
		private bool PerformDatabaseBackup()
		{
			ProgressReporter pr = ProgressReporter.Instance;
			bool bBackupSucceeded = false;
			BackupHelper backupHelper = new BackupHelper(m_helper);
			string sMsg = string.Format(Resources.IDS_BACKING_UP_DATABASE, m_config.ExistingDatabaseName);

			m_Logger.Info(sMsg);
			pr.IncreaseProgressBy(1, sMsg);

			// The database is currently open, we have to backup on the server
			backupHelper.ConnectionString = m_config.GetConnectionString(true);
			bBackupSucceeded = backupHelper.Execute();
			if (!bBackupSucceeded)
			{
				return bBackupSucceeded;
			}

			// We've got to wait for the backup to be completed. This slows down the wizard, but we need to know
			// if the backup succeeded.
			int sleepInterval = 500;
			int iterations = (1000 * 60 * 60) / sleepInterval;	// Wait at most one hour
			bool backupComplete = false;
			int count = 0;

			// IsComplete is checked before the round count, so a backup that finishes on the last
			// poll still counts as complete.
			while (!(backupComplete = backupHelper.IsComplete()) && count < iterations)
			{
				Thread.Sleep(sleepInterval);
				count++;
			}

			if (!backupComplete)
			{
				sMsg = string.Format(Resources.IDS_BACKUP_TIMED_OUT, m_config.ExistingDatabaseName);
				m_Logger.Info(sMsg);
				pr.IncreaseProgressBy(1, sMsg);

				return false;
			}

			bBackupSucceeded = backupHelper.Passed;

			if (bBackupSucceeded)
			{
				string sFilename = Path.GetFileName(backupHelper.BackupFile);
				sMsg = string.Format(Resources.IDS_BACKUP_PASSED, m_config.ExistingDatabaseName, sFilename);
			}
			else if (!string.IsNullOrEmpty(backupHelper.ErrorMessage))
			{
				sMsg = string.Format(Resources.IDS_BACKUP_FAILED_REASON, m_config.ExistingDatabaseName, backupHelper.ErrorMessage);
			}
			else
			{
				sMsg = string.Format(Resources.IDS_BACKUP_FAILED, m_config.ExistingDatabaseName);
			}

			m_Logger.Info(sMsg);
			// Only need this for the side effect of refreshing the progress bar
			pr.IncreaseProgressBy(0, sMsg);


			return bBackupSucceeded;
		}

		/// <summary>
		/// Runs create or upgrade, then ValidateDatabase, then ConfigureSystemService, moving
		/// progress to 90, 95 and 100 percent. SetupSuccess starts true, so an existing database
		/// that needs no upgrade goes straight to validation. Each step that ends the run sets
		/// SetupAttempted true; an exception leaves it false and sets SetupSuccess false.
		/// </summary>
		internal bool PerformSetup()
		{
			ProgressReporter pr = ProgressReporter.Instance;

			m_Logger.Verbose(string.Format(LogStrings.IDS_SETTING_UP_SERVICE_DATABASE, LogStrings.IDS_SYSTEM_DATABASE));
			m_config.SetupAttempted = false;
			m_config.SetupSuccess = true;

			try
			{
				pr.Start();

				if (m_config.CreateNewDatabase || m_config.CreateSchemaOnly)
				{
					CreateDatabase();
				}
				else if (m_config.UpgradeRequired)
				{
					UpgradeDatabase();
				}

				if (!m_config.SetupSuccess)
				{
					string sMsg = BtStrings.IDS_SETUPFAIL;
					m_Logger.Error(sMsg);
					pr.IncreaseProgressBy(1, sMsg);

					m_config.SetupAttempted = true;
					return m_config.SetupSuccess;
				}

				pr.SetProgressToPercent(90, string.Format(BtStrings.IDS_SETPROPERTY, BtStrings.IDS_DATASERVICE_NAME));

				// Now we are CAUSING the service to try to connect to the system database we've created. This is actually a good thing,
				// as it will cause Service's startup code to setup bar codes and other system data we need in the system database.
				bool bConnected = true;

				m_config.SetupSuccess = ValidateDatabase(out bConnected);
				if (!m_config.SetupSuccess)
				{
					string sMsg = string.Empty;
					if (bConnected)
					{
						sMsg = string.Format(BtStrings.IDS_SERVICE_CANT_ACCESS, BtStrings.IDS_DATASERVICE_NAME);
					}
					else
					{
						sMsg = string.Format(Resources.IDS_WIZARD_CANT_CONNECT, BtStrings.IDS_DATASERVICE_NAME, m_config.BssHost.GetFullName());
					}

					m_Logger.Error(sMsg);
					pr.SetProgressToPercent(100, sMsg);

					m_config.SetupAttempted = true;
					return m_config.SetupSuccess;
				}

				pr.SetProgressToPercent(95, null);

				// Let's share the new database service for the backing database source...
				m_config.SetupSuccess = ConfigureSystemService();
				if (!m_config.SetupSuccess)
				{
					string sMsg = string.Format(BtStrings.IDS_SETPROPERTYFAIL, BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME, BtStrings.IDS_DATASERVICE_NAME);
					m_Logger.Error(sMsg);
					pr.SetProgressToPercent(100, sMsg);

					m_config.SetupAttempted = true;
					return m_config.SetupSuccess;
				}

				string sMsg2 = BtStrings.IDS_SETUPSUCCESS;
				m_Logger.Info(sMsg2);
				pr.SetProgressToPercent(100, sMsg2);

				m_config.SetupAttempted = true;
			}
			catch (Exception e)
			{
				m_Logger.Error(e.Message);
				pr.SetProgressToPercent(100, e.Message);
				m_config.SetupSuccess = false;
			}

			return m_config.SetupSuccess;
		}

		#endregion Database operations

		#region Wizard configuration (front end, silent or command-line)

		/// <summary>
		/// In upgrade-only mode with an upgrade needed, the wizard starts at the upgrade step. It
		/// uses the unprivileged upgrader when Facets is missing or reports that the final database
		/// cannot be upgraded; every other case starts at Welcome.
		/// </summary>
		internal IWizardStep CreateFirstStep()
		{
			WizardFactory wf = WizardFactory.Instance;

			// Perhaps we should go right to the upgrade step?
			if (m_config.UpgradeOnlyMode && DatabaseUpgradeRequired())
			{
				if ((m_config.Facets == null) || !m_config.Facets.CanUpgrade(m_config.FinalDatabaseName, true))
				{
					return wf.CreateStep(EWizardSteps.UnprivilegedUpgrader);
				}

				return wf.CreateStep(EWizardSteps.Upgrade);
			}

			return wf.CreateStep(EWizardSteps.Welcome);
		}

		/// <summary>
		/// Steps through the wizard without a UI: Begin, then Next until a step returns false or
		/// the last step is reached.
		/// </summary>
		internal void RunInSilentMode()
		{
			WizardPaginator wiz = new WizardPaginator(CreateFirstStep());

			if (wiz.Current == null)
			{
				return;
			}

			bool bNext = wiz.Begin();

			while (bNext)
			{
				if (wiz.AtEnd)
				{
					return;
				}

				bNext = wiz.Next();
			}
		}

		/// <summary>
		/// Passive mode throws the message as an exception. Silent mode logs an error and returns
		/// false. Otherwise the message number and its parameters are kept in the configuration for
		/// display, with null parameters stored as an empty array, and the method returns true.
		/// </summary>
		internal bool InitializationError(SeagullMessage.MsgNum msgNum, params string[] parameters)
		{
			if (!m_config.PassiveMode)
			{
				if (m_config.SilentMode)
				{
					m_Logger.Error(msgNum, parameters);
					return false;
				}

				m_Logger.Verbose(SeagullMessage.GetDescription(msgNum, parameters));

				m_config.InitializationErrorMsg = msgNum;

				if (parameters != null)
				{
					m_config.InitializationErrors = parameters;
				}
				else
				{
					m_config.InitializationErrors = new string[0];
				}

				return true;
			}

			throw new SeagullMessageException(msgNum, parameters);
		}

		#endregion Wizard configuration (front end, silent or command-line)

		#region Initialization & Cleanup

		protected WizardEngine()
		{
			// Configuration and logger singletons are captured once; every other member relies on
			// them.
			m_config = WizardConfiguration.Instance;
			m_Logger = Logger.Instance;
		}

		/// <summary>
		/// An empty name reads the language from the registry. An invalid name throws inside the
		/// inner try and is ignored. The finally block always falls back to the thread's current UI
		/// culture and applies the chosen culture to both string resource sets.
		/// </summary>
		public void InitializeLanguage(string sName)
		{
			try
			{
				try
				{
					CultureInfo cultureInfo = null;

					if (string.IsNullOrEmpty(sName))
					{
						cultureInfo = UiHelper.ReadRegistryLanguagePath();
					}
					else
					{
						cultureInfo = new CultureInfo(sName);
					}

					if (cultureInfo != null)
					{
						m_config.UICulture = cultureInfo;
						Thread.CurrentThread.CurrentUICulture = cultureInfo;
					}
				}
				catch
				{
				}
			}
			finally
			{
				if (m_config.UICulture == null)
				{
					m_config.UICulture = Thread.CurrentThread.CurrentUICulture;
				}

				BtStrings.Culture = m_config.UICulture;
				Resources.Culture = m_config.UICulture;
			}
		}

		/// <summary>
		/// Without a name, one is built from the wizard name, the user's domain and the user name.
		/// A bare name with no separator is placed under DefaultLogPath, and the folder is created
		/// if needed. Each call adds another log writer to OnWriteEntry.
		/// </summary>
		public void InitializeLogFileName(string sLogFileName)
		{
			if (string.IsNullOrEmpty(sLogFileName))
			{
				sLogFileName = BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME + "_" + Environment.UserDomainName + "_" + Environment.UserName;
			}

			if (sLogFileName.IndexOf(Path.DirectorySeparatorChar) < 0)
			{
				sLogFileName = WizardConfiguration.DefaultLogPath + Path.DirectorySeparatorChar + sLogFileName;
			}

			string sLogDir = Path.GetDirectoryName(sLogFileName);
			if (!Directory.Exists(sLogDir))
			{
				Directory.CreateDirectory(sLogDir);
			}

			// Intercepting events and redirecting to the <filename>.log...
			m_Logger.OnWriteEntry += m_Logger.GetLogFileDelegator(sLogFileName);
		}

		/// <summary>
		/// Disconnects first and then disposes the searcher; clearing the field lets a later
		/// StartSqlInstanceSearch create a new searcher.
		/// </summary>
		public void Shutdown()
		{
			DisconnectFromBss();

			if (m_sqlSearcher != null)
			{
				m_sqlSearcher.Dispose();
				m_sqlSearcher = null;
			}
		}

		#endregion Initialization & Cleanup

		#region Helpers

		/// <summary>
		/// Returns the list's own element, with its stored casing, or null for a null or empty list
		/// or when nothing matches.
		/// </summary>
		public static string FindString(List<string> items, string toFind, bool bIgnoreCase)
		{
			if ((items == null) || (items.Count == 0))
			{
				return null;
			}

			foreach (string element in items)
			{
				if (Utils.EqualInvariantCulture(element, toFind, bIgnoreCase))
					return element;
			}

			return null;
		}

		private void OnServerDetected(string serverName)
		{
			// The name is passed through the name helper and read back, then added only if no
			// entry already matches it ignoring case.
			m_nameHelper.FullName = serverName;
			string sFullName = m_nameHelper.FullName;

			lock (m_sqlInstances)
			{
				string s = m_sqlInstances.Find(delegate(string name)
					{
						return StringUtility.EqualInvariantCultureIgnoreCase(name, sFullName);
					});

				if (string.IsNullOrEmpty(s))
				{
					m_sqlInstances.Add(sFullName);
				}
			}
		}

		/// <summary>
		/// Looks under ProgramFiles first, then ProgramFiles(x86), and returns quietly when neither
		/// summary file exists. The whole file is copied into the verbose log, and read errors are
		/// ignored.
		/// </summary>
		private void CaptureSqlInstallLog()
		{
			string logPath = string.Empty;
			
			logPath = Environment.GetEnvironmentVariable("ProgramFiles");
			logPath += "\\Microsoft SQL Server\\90\\Setup Bootstrap\\LOG\\Summary.txt";

			if (!File.Exists(logPath))
			{
				logPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
				logPath += "\\Microsoft SQL Server\\90\\Setup Bootstrap\\LOG\\Summary.txt";

				if (!File.Exists(logPath))
				{
					return;
				}
			}

			try
			{
				string sLogContent = string.Empty;

				using (StreamReader oReader = new StreamReader(logPath))
				{
					sLogContent = oReader.ReadToEnd();
				}

				if (!string.IsNullOrEmpty(sLogContent))
				{
					m_Logger.Verbose(sLogContent);
				}
			}
			catch
			{
			}
		}

		#endregion Helpers

		#region Singleton accessor

		// Singleton...
		private static readonly WizardEngine	m_Instance;
		private  WizardConfiguration			m_config;
		private  Logger							m_Logger;

		/// <summary>
		/// Runs once before first use, so Instance always returns the same engine.
		/// </summary>
		static WizardEngine()
		{
			m_Instance = new WizardEngine();
		}

		public static WizardEngine Instance
		{
			get
			{
				return m_Instance;
			}
		}

		#endregion Singleton accessor
	}
}
