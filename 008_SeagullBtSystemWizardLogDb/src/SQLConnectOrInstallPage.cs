/*
 * Shows a page with two radio buttons that choose between installing a new SQL instance and
 * connecting to an existing one, and keeps that choice in the shared WizardConfiguration. Activate
 * copies the stored flag into the buttons when the user arrives moving forward. Deactivate writes
 * the new-instance button's state back whenever the page is left.
 */
using System;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	// Page for allowing the user to choose to connect to an existing SQL Instance or to install a new one.
	public class SQLConnectOrInstallPage : BaseActionPage
	{
		private const int cnNewInstance = 0;
		private const int cnExistingInstance = 1;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label m_lblDistribution;
		private System.Windows.Forms.RadioButton m_rbNewInstance;
		private System.Windows.Forms.RadioButton m_rbExistingInstance;

		public SQLConnectOrInstallPage()
		{
			BasicInitialization();

			// NOTE: Page name set by translation file
			Title = BtStrings.IDS_WIZARD_CONNECTION_TYPE;
		}

		internal SQLConnectOrInstallPage(string sTitle, IWizardController parent, WizardConfiguration config) : 
			base(sTitle, parent, config)
		{
			BasicInitialization();
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if(!base.Activate(direction, bRefresh))
			{
				return false;
			}

			if(bRefresh)
			{
				// Nothing refreshable
			}
			else
			{
				// Update the UI
				if(direction == ENavigation.Forward)
				{
					// Check the existing settings
					m_rbNewInstance.Checked = m_config.InstallNewSqlInstance;
					// The buttons are set only on forward arrival, so coming back keeps what the
					// user last picked; the designer's default of the existing-instance button is
					// overwritten here.
					m_rbExistingInstance.Checked = !m_config.InstallNewSqlInstance;
				}
			}

			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			// Save existing settings
			m_config.InstallNewSqlInstance = m_rbNewInstance.Checked;

			return true;
		}

		private void m_rbNewInstance_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both buttons stay tab stops after any check change on either button.
			m_rbNewInstance.TabStop = true;
			m_rbExistingInstance.TabStop = true;
		}

		private void m_rbExistingInstance_CheckedChanged(object sender, System.EventArgs e)
		{
			m_rbNewInstance.TabStop = true;
			m_rbExistingInstance.TabStop = true;
		}

		private void BasicInitialization()
		{
			// InitializeComponent must run first because it creates the label whose text is
			// replaced next.
			InitializeComponent();
			UiHelper.ReplaceIDSString(m_lblDistribution);
			m_rbNewInstance.TabStop = true;
			m_rbExistingInstance.TabStop = true;
		}

		#region  Component Designer generated code 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Seagull.BtSystem.Wizard.LogDb.SQLConnectOrInstallPage));
			this.m_lblDistribution = new System.Windows.Forms.Label();
			this.m_rbNewInstance = new System.Windows.Forms.RadioButton();
			this.m_rbExistingInstance = new System.Windows.Forms.RadioButton();
			this.m_panelContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelContent
			// 
			this.m_panelContent.Controls.Add(this.m_rbExistingInstance);
			this.m_panelContent.Controls.Add(this.m_rbNewInstance);
			this.m_panelContent.Controls.Add(this.m_lblDistribution);
			// 
			// m_lblDistribution
			// 
			resources.ApplyResources(this.m_lblDistribution, "m_lblDistribution");
			this.m_lblDistribution.Name = "m_lblDistribution";
			// 
			// m_rbNewInstance
			// 
			resources.ApplyResources(this.m_rbNewInstance, "m_rbNewInstance");
			this.m_rbNewInstance.Name = "m_rbNewInstance";
			this.m_rbNewInstance.TabStop = true;
			this.m_rbNewInstance.UseVisualStyleBackColor = true;
			this.m_rbNewInstance.CheckedChanged += new System.EventHandler(this.m_rbNewInstance_CheckedChanged);
			// 
			// m_rbExistingInstance
			// 
			resources.ApplyResources(this.m_rbExistingInstance, "m_rbExistingInstance");
			this.m_rbExistingInstance.Checked = true;
			this.m_rbExistingInstance.Name = "m_rbExistingInstance";
			this.m_rbExistingInstance.TabStop = true;
			this.m_rbExistingInstance.UseVisualStyleBackColor = true;
			this.m_rbExistingInstance.CheckedChanged += new System.EventHandler(this.m_rbExistingInstance_CheckedChanged);
			// 
			// SQLConnectOrInstallPage
			// 
			this.Name = "SQLConnectOrInstallPage";
			this.m_panelContent.ResumeLayout(false);
			this.m_panelContent.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
