/*
 * Builds a wizard step from its id, each with its own page. Steps with a fixed successor are
 * WizardStep objects given the next id, and branching steps get their own step classes. Info pages
 * take a delegate for their text, so configuration values and LastError are read when the delegate
 * is called, not when the step is created.
 */
using BtSystem.Wizard.LogDb.Properties;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Wizard.LogDb.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Creates each step of the wizard with its page; the pages report to Container, the wizard
	/// window (none in silent mode).
	/// </summary>
	internal class WizardFactory
	{
		/// <summary>
		/// Created once at type initialization. Step classes reach it through Instance in
		/// CalculateNext, so every step is built by this one object.
		/// </summary>
		private static readonly WizardFactory m_instance = new WizardFactory();

		public static WizardFactory Instance
		{
			get { return m_instance; }
		}

		public IWizardController Container { get; set; }

		public IWizardStep CreateStep(EWizardSteps id)
		{
			WizardConfiguration config = WizardConfiguration.Instance;
			// Container is read at creation time, so steps built before it is set get a null
			// controller. Container is null in silent mode.
			IWizardController c = Container;
			switch (id)
			{
				case EWizardSteps.Welcome:
					// Welcome always leads to SQLConnectOrInstall.
					return new WizardStep(id, Info(BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME, delegate
						{
							return string.Format(Resources.IDS_WIZARD_WELCOME, BtStrings.IDS_DATASERVICE_NAME, config.BssHost.Name);
						}), EWizardSteps.SQLConnectOrInstall);
				case EWizardSteps.SQLConnectOrInstall:
					return new SQLConnectOrInstallStep(new SQLConnectOrInstallPage(BtStrings.IDS_WIZARD_CONNECTION_TYPE, c, config));
				case EWizardSteps.SQLDownload:
					// The download page also gets a button caption and the engine's
					// DownloadSQLExpress method to run from that button.
					return new SQLDownloadStep(new InfoPage(Resources.IDS_WIZARD_DOWNLOAD, c, config, delegate
						{
							return string.Format(Resources.IDS_WIZARD_DOWNLOAD_TEXT, config.SqlInstallerPath);
						}, Resources.IDS_WIZARD_DOWNLOAD_BUTTON, WizardEngine.Instance.DownloadSQLExpress));
				case EWizardSteps.SQLInstallInstance:
					return new SQLInstallInstanceStep(Info(Resources.IDS_WIZARD_INSTALL, delegate
						{
							return string.Format(Resources.IDS_WIZARD_INSTALL_TEXT, config.NewDataSourceName, config.SqlInstallerPath);
						}));
				case EWizardSteps.SQLInstallFail:
					return new WizardStep(id, Info(Resources.IDS_WIZARD_FAIL, delegate
						{
							return string.Format(Resources.IDS_WIZARD_INSTALL_FAIL_TEXT, config.NewDataSourceName);
						}), EWizardSteps.Undefined);
				case EWizardSteps.SQLSelectServer:
					// The same page class serves server selection and the login of
					// UnprivilegedUser; only its last argument, true or false, tells them apart.
					return new SQLSelectServerStep(new SQLSelectServerPage(Resources.IDS_WIZARD_SELECT_SERVER, c, config, true));
				case EWizardSteps.UnprivilegedUser:
					return new UnprivilegedUserStep(new SQLSelectServerPage(Resources.IDS_WIZARD_LOGIN, c, config, false));
				case EWizardSteps.SelectDB:
					return new SelectDBStep(new SelectDBPage(Resources.IDS_WIZARD_SELECT_DB, c, config));
				case EWizardSteps.NewDBName:
					return new NewDBNameStep(new NewDBNamePage(Resources.IDS_WIZARD_NEW_DB, c, config));
				case EWizardSteps.Upgrade:
					// Upgrade always continues to Maintenance, never to RemoteMaintenance, unlike
					// the choice made by CreateMaintenanceStep.
					return new WizardStep(id, new UpgradePage(Resources.IDS_WIZARD_UPGRADE, c, config), EWizardSteps.Maintenance);
				case EWizardSteps.UnprivilegedUpgrader:
					return new WizardStep(id, Info(Resources.IDS_WIZARD_UPGRADE, delegate
						{
							return string.Format(Resources.IDS_WIZARD_NO_UPGRADE_RIGHTS, config.FinalDatabaseName);
						}), EWizardSteps.Undefined);
				case EWizardSteps.Maintenance:
					return new WizardStep(id, new MaintenancePage(BtStrings.IDS_WIZARD_DB_MAINTENANCE, c, config), EWizardSteps.ReadyToSetup);
				case EWizardSteps.RemoteMaintenance:
					return new WizardStep(id, new MaintenancePageRemote(BtStrings.IDS_WIZARD_DB_REMOTE_MAINTENANCE, c, config), EWizardSteps.ReadyToSetup);
				case EWizardSteps.ReadyToSetup:
					return new WizardStep(id, new ReadyToSetupPage(BtStrings.IDS_WIZARD_READY_SETUP, c, config), EWizardSteps.SetupProgress);
				case EWizardSteps.SetupProgress:
					return new SetupProgressStep(new SetupProgressPage(Resources.IDS_WIZARD_PROGRESS, c, config));
				case EWizardSteps.SetupSuccess:
					return new WizardStep(id, Info(Resources.IDS_WIZARD_SUCCESS, delegate
						{
							return string.Format(Resources.IDS_WIZARD_SUCCESS_TEXT, config.FinalDatabaseName, config.FinalDataSourceName, BtStrings.IDS_DATASERVICE_NAME);
						}), EWizardSteps.Undefined);
				case EWizardSteps.SetupFail:
					return new WizardStep(id, Info(Resources.IDS_WIZARD_FAIL, delegate
						{
							// LastError is read when the page asks for its text, so it holds
							// whatever error was set after this step was created.
							return string.Format(Resources.IDS_WIZARD_FAIL_TEXT, LastError);
						}), EWizardSteps.Undefined);
			}
			// An id without a case gives null, which WizardPaginator.Next treats as no next step.
			return null;
		}

		/// <summary>The first step when the wizard can't start: a page with the initialization error.</summary>
		public IWizardStep CreateErrorStep(string message)
		{
			// The delegate captures message, so the error page shows exactly the text passed in.
			return new WizardStep(EWizardSteps.SetupFail, Info(Resources.IDS_WIZARD_ERROR, delegate { return message; }), EWizardSteps.Undefined);
		}

		/// <summary>The last error the log received.</summary>
		public string LastError { get; set; }

		private IWizardPage Info(string title, System.Func<string> text)
		{
			// Uses Container as it is at the time of the call, the same way CreateStep does.
			return new InfoPage(title, Container, WizardConfiguration.Instance, text);
		}
	}
}
