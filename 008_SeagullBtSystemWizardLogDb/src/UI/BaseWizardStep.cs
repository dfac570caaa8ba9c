using Seagull.BtSystem.Wizard.LogDb;

namespace Seagull.BtSystem.UI
{
	/// <summary>
	/// A step of the wizard's flow: enters and leaves its page (which loads and saves the
	/// configuration) and names the step that follows.
	/// </summary>
	internal class BaseWizardStep : IWizardStep
	{
		protected WizardConfiguration m_config = WizardConfiguration.Instance;
		protected Logger m_Logger = Logger.Instance;

		protected BaseWizardStep(EWizardSteps id, IWizardPage page)
		{
			Id = id;
			Page = page;
			Enabled = true;
		}

		public EWizardSteps Id { get; private set; }
		public IWizardPage Page { get; set; }
		public bool Enabled { get; set; }
		public bool IsFirst { get; set; }
		public bool IsLast { get; set; }

		/// <summary>The last step has none.</summary>
		public virtual IWizardStep CalculateNext()
		{
			return null;
		}

		public virtual bool OnEnter(ENavigation direction, bool bRefresh)
		{
			if (Page == null)
				return true;
			Page.IsFirst = IsFirst;
			Page.IsLast = IsLast;
			return Page.Activate(direction, bRefresh);
		}

		public virtual bool OnLeave(ENavigation direction)
		{
			return Page == null || Page.Deactivate(direction);
		}

		public bool Equals(IWizardStep other)
		{
			return other != null && other.Id == Id;
		}
	}
}
