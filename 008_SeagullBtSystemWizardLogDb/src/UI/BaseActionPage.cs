using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.Wizard.LogDb;

namespace Seagull.BtSystem.UI
{
	/// <summary>
	/// A page of the wizard: a content panel the derived page fills, its title, and the
	/// configuration it reads when activated and writes back when deactivated.
	/// </summary>
	public class BaseActionPage : UserControl, IWizardPage
	{
		protected Panel m_panelContent;
		internal WizardConfiguration m_config;
		protected IWizardController m_parent;

		public BaseActionPage()
		{
			m_config = WizardConfiguration.Instance;
			m_panelContent = new Panel();
			m_panelContent.Name = "m_panelContent";
			m_panelContent.Dock = DockStyle.Fill;
			m_panelContent.Padding = new Padding(16, 8, 16, 8);
			Controls.Add(m_panelContent);
			Size = new Size(560, 300);
		}

		internal BaseActionPage(string sTitle, IWizardController parent, WizardConfiguration config)
			: this()
		{
			Title = sTitle;
			m_parent = parent;
			m_config = config;
		}

		public string Title { get; set; }
		public bool IsFirst { get; set; }
		public bool IsLast { get; set; }

		public IWizardController Controller
		{
			get { return m_parent; }
		}

		protected Form ParentControllerForm
		{
			get { return m_parent as Form; }
		}

		public virtual void OnIdle()
		{
		}

		public virtual void OnFormEvent(EFormNotification notification)
		{
		}

		public virtual bool Activate(ENavigation direction, bool bRefresh)
		{
			return true;
		}

		public virtual bool Deactivate(ENavigation direction)
		{
			return true;
		}

		/// <summary>Hands the page's button changes to the controller.</summary>
		protected virtual void UpdateButtons()
		{
		}

		/// <summary>A message for the Next button with its usual caption.</summary>
		protected NavigationButtonMessage NextButtonMessage
		{
			get
			{
				NavigationButtonMessage msg = new NavigationButtonMessage(ENavigationButtons.Forward);
				msg.Text = IsLast ? LogDBWizard.FinishText : LogDBWizard.NextText;
				return msg;
			}
		}

		protected NavigationButtonEventArgs NavigationEventArgs
		{
			get { return new NavigationButtonEventArgs(); }
		}
	}
}
