using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// The SQLSelectServerStep searches the network for SQL Servers or accepts a manual input SQLServer name.
    /// </summary>
    internal class SQLSelectServerStep : BaseWizardStep
    {
        /// <summary>
        /// Constructors.
        /// </summary>
        /// <param name="page"></param>
        public SQLSelectServerStep(IWizardPage page)
            : base(EWizardSteps.SQLSelectServer, page)
        {
        }

        /// <summary>
        /// Leave the page.
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool OnLeave(ENavigation direction)
        {
            // Do the inherited leave first
            if (!base.OnLeave(direction))
                return false;

            // Checks run only when moving forward. Back always leaves.
            if (ENavigation.Forward != direction)
                return true;

            WizardEngine engine = WizardEngine.Instance;

            // A remote existing server is refused when the engine does not support remote
            // databases. The message is logged and the step stays.
            if (false == DataSourceNameHelper.IsLocalSQLServer(m_config.ExistingDataSourceServerName)
                && false == engine.RemoteDatabasesSupported())
            {
                m_Logger.Info(SeagullMessage.MsgNum.LOGDBWIZ_REMOTE_MAINT_NOT_SUPPORTED_ON_SERVER,
                    BtStrings.IDS_ENTERPRISE_AUTOMATION);
                return false;
            }

            // Test for any database connection problems
            bool bConnectOk = engine.TestDatabaseConnection();
            // Databases are enumerated only after the connection test succeeds.
            if (bConnectOk)
            {
                // Select the default database.
                engine.EnumerateDatabases(/* bUseInternalString */ false);
            }
            // If login error show an informative error and return false
            if (false == bConnectOk || m_config.DatabaseServerLoginError)
            {
                m_Logger.Error(
					SeagullMessage.MsgNum.LOGDBWIZ_UNABLE_TO_CONNECT_TO_SRV, 
					m_config.ExistingDataSourceName);
                return false;
            }

            return true;
        }

		/// <summary>
		/// Compute the next step instance.
		/// </summary>
		/// <returns></returns>
		public override IWizardStep CalculateNext()
		{
			// The checks run in priority order. UnAuthorized goes to credentials before any
			// database choice, and anything not listed uses an existing database.
			WizardFactory factory = WizardFactory.Instance;
			DatabaseFacets facets = m_config.Facets;
			// Priority 1: User has unauthorized access, prompt for username and password
			if (facets.Options == UserOptions.UnAuthorized)
				return factory.CreateStep(EWizardSteps.UnprivilegedUser);
			// Priority 2: a new database has to be named
			if (facets.Options == UserOptions.RequiredToCreateDatabase
				|| facets.Options == UserOptions.DatabaseNotExists
				|| facets.Options == UserOptions.CurrentUserCanCreateDatabase)
				return factory.CreateStep(EWizardSteps.NewDBName);
			// Priority 3: Use an existing database by default
			return factory.CreateStep(EWizardSteps.SelectDB);
		}
	}
}
