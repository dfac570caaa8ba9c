using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	// This step asks the user if she wants to install a new SQL instance or connect to an existing one.
	internal class SQLConnectOrInstallStep : BaseWizardStep
	{
		public SQLConnectOrInstallStep(IWizardPage page)
			 : base(EWizardSteps.SQLConnectOrInstall, page)
		{
		}

		/// <summary>
		/// A new instance without an installer goes through the download step first; connecting to
		/// an existing instance goes to server selection.
		/// </summary>
		public override IWizardStep CalculateNext()
		{
			WizardFactory wizFact = WizardFactory.Instance;

			if (m_config.InstallNewSqlInstance)
			{
				if (!m_config.SqlInstallerExists)
				{
					return (wizFact.CreateStep(EWizardSteps.SQLDownload));
				}

				return (wizFact.CreateStep(EWizardSteps.SQLInstallInstance));
			}

			return (wizFact.CreateStep(EWizardSteps.SQLSelectServer));
		}
	}
}
