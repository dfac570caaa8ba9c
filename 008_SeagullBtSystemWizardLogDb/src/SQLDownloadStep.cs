using System.IO;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	// This step runs before the SQL installation when the installer file is not yet available.
	internal class SQLDownloadStep : BaseWizardStep
	{
        public SQLDownloadStep(IWizardPage page)
			 : base(EWizardSteps.SQLDownload, page)
		{
		}

		/// <summary>
		/// Only forward navigation is blocked, and only while no file exists at SqlInstallerPath;
		/// going back is never held up here.
		/// </summary>
		public override bool OnLeave(ENavigation direction)
		{
			if(!base.OnLeave(direction))
				return false;
			// We only need to do this if we are moving forward
			if(direction == ENavigation.Forward)
			{
				if(!File.Exists(m_config.SqlInstallerPath))
				{
					// The installer file is still missing, so log the error and stay on this step.
					m_Logger.Error(SeagullMessage.MsgNum.IDS_WIZARD_MISSING_FILE, m_config.SqlInstallerPath);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Always proceeds to the installation, because OnLeave has already confirmed the installer
		/// exists.
		/// </summary>
		public override IWizardStep CalculateNext()
		{
			WizardFactory wizFact = WizardFactory.Instance;

			return (wizFact.CreateStep(EWizardSteps.SQLInstallInstance));
		}
	}
}
