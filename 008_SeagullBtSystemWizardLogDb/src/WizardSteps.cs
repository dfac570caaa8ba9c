using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>A step that always leads to the same next step (none for the last ones).</summary>
	internal class WizardStep : BaseWizardStep
	{
		private readonly EWizardSteps m_next;

		public WizardStep(EWizardSteps id, IWizardPage page, EWizardSteps next)
			: base(id, page)
		{
			m_next = next;
			IsLast = next == EWizardSteps.Undefined;
		}

		public override IWizardStep CalculateNext()
		{
			return m_next == EWizardSteps.Undefined ? null : WizardFactory.Instance.CreateStep(m_next);
		}

		/// <summary>Maintenance settings for a local database server, the remote notice otherwise.</summary>
		internal static IWizardStep CreateMaintenanceStep(WizardConfiguration config)
		{
			return WizardFactory.Instance.CreateStep(DataSourceNameHelper.IsLocalSQLServer(config.FinalDataSourceServerName)
				? EWizardSteps.Maintenance : EWizardSteps.RemoteMaintenance);
		}
	}

	/// <summary>Use an existing database (upgrading it when it is older) or go on to name a new one.</summary>
	internal class SelectDBStep : BaseWizardStep
	{
		public SelectDBStep(IWizardPage page)
			: base(EWizardSteps.SelectDB, page)
		{
		}

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			if (direction == ENavigation.Forward && !m_config.CreateNewDatabase)
				m_config.UpgradeRequired = WizardEngine.Instance.DatabaseUpgradeRequired();
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			WizardFactory factory = WizardFactory.Instance;
			if (m_config.CreateNewDatabase)
				return factory.CreateStep(EWizardSteps.NewDBName);
			if (m_config.UpgradeRequired)
				return factory.CreateStep(m_config.Facets != null && m_config.Facets.CanUpgrade(m_config.FinalDatabaseName, false)
					? EWizardSteps.Upgrade : EWizardSteps.UnprivilegedUpgrader);
			return WizardStep.CreateMaintenanceStep(m_config);
		}
	}

	/// <summary>The name of the database to create; it must be a valid database name.</summary>
	internal class NewDBNameStep : BaseWizardStep
	{
		public NewDBNameStep(IWizardPage page)
			: base(EWizardSteps.NewDBName, page)
		{
		}

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			if (direction == ENavigation.Forward && (string.IsNullOrEmpty(m_config.NewDatabaseName) || !m_config.IsValidDatabaseName(m_config.NewDatabaseName)))
			{
				m_Logger.Error(SeagullMessage.MsgNum.MSG1060, m_config.NewDatabaseName, LogStrings.IDS_SYSTEM_DATABASE);
				return false;
			}
			m_config.CreateNewDatabase = true;
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			return WizardStep.CreateMaintenanceStep(m_config);
		}
	}

	/// <summary>Runs the setup when entered and goes on to the success or the failure page.</summary>
	internal class SetupProgressStep : BaseWizardStep
	{
		public SetupProgressStep(IWizardPage page)
			: base(EWizardSteps.SetupProgress, page)
		{
		}

		public override bool OnEnter(ENavigation direction, bool bRefresh)
		{
			if (!base.OnEnter(direction, bRefresh))
				return false;
			IWizardController container = WizardFactory.Instance.Container;
			if (direction == ENavigation.Forward && !m_config.SetupAttempted)
			{
				// The setup's messages go to the progress page, not to message boxes.
				if (container != null)
					container.EnableVisibleMessages(false);
				WizardEngine.Instance.PerformSetup();
				if (container != null)
					container.EnableVisibleMessages(true);
			}
			return true;
		}

		/// <summary>A setup that ran can't be gone back over.</summary>
		public override bool OnLeave(ENavigation direction)
		{
			return (direction == ENavigation.Forward || !m_config.SetupAttempted) && base.OnLeave(direction);
		}

		public override IWizardStep CalculateNext()
		{
			return WizardFactory.Instance.CreateStep(m_config.SetupSuccess ? EWizardSteps.SetupSuccess : EWizardSteps.SetupFail);
		}
	}

	/// <summary>Login of a user who may use the server: tests it and lists the databases again.</summary>
	internal class UnprivilegedUserStep : BaseWizardStep
	{
		public UnprivilegedUserStep(IWizardPage page)
			: base(EWizardSteps.UnprivilegedUser, page)
		{
		}

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			if (direction != ENavigation.Forward)
				return true;
			WizardEngine engine = WizardEngine.Instance;
			if (!engine.TestDatabaseConnection())
			{
				m_Logger.Error(SeagullMessage.MsgNum.LOGDBWIZ_UNABLE_TO_CONNECT_TO_SRV, m_config.ExistingDataSourceName);
				return false;
			}
			engine.EnumerateDatabases(true);
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			return WizardFactory.Instance.CreateStep(EWizardSteps.SelectDB);
		}
	}

	/// <summary>Installs the database server instance and goes on to name the new database.</summary>
	internal class SQLInstallInstanceStep : BaseWizardStep
	{
		public SQLInstallInstanceStep(IWizardPage page)
			: base(EWizardSteps.SQLInstallInstance, page)
		{
		}

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;
			if (direction != ENavigation.Forward)
				return true;
			WizardEngine engine = WizardEngine.Instance;
			if (!engine.TestSqlPrerequisites())
				return false;
			engine.InstallSqlExpress();
			m_config.SqlInstallAttempted = true;
			m_config.SqlInstallSuccess = engine.LocalSqlInstanceExists(m_config.NewDataSourceInstanceName);
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			return WizardFactory.Instance.CreateStep(m_config.SqlInstallSuccess ? EWizardSteps.NewDBName : EWizardSteps.SQLInstallFail);
		}
	}
}
