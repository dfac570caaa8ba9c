/*
 * Hosts the wizard as a fixed dialog with a title header, a page panel and Back, Next and Cancel
 * buttons, driven by a WizardPaginator. The paginator starts on Load and calls ShowStep whenever
 * the step changes. The buttons call Navigate, which moves the paginator under a wait cursor; Next
 * on the last step closes the window instead. As IWizardController, the form lets pages take the
 * navigation buttons away and give them back, set button texts and states, and switch message
 * boxes off. While the form is open, it is WizardFactory's Container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// The wizard window: the current step's title and page, and the Back, Next (Finish) and
	/// Cancel buttons that move through the steps.
	/// </summary>
	public class LogDBWizard : Form, IWizardController
	{
		internal const string NextText = "&Next >";
		internal const string FinishText = "&Finish";

		private readonly Label m_lblTitle = new Label();
		private readonly Panel m_pagePanel = new Panel();
		private readonly Button m_btnBack = new Button();
		private readonly Button m_btnNext = new Button();
		private readonly Button m_btnCancel = new Button();
		private WizardPaginator m_paginator;
		private MsgboxLogger m_msgboxLogger;
		/// <summary>
		/// While set, Navigate ignores the Back and Next buttons.
		/// </summary>
		private bool m_bSurrendered;

		internal LogDBWizard(IWizardStep first)
		{
			Text = BtStrings.IDS_SYSTEM_DATABASE_WIZARD_FULLNAME;
			ClientSize = new Size(600, 420);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;

			Panel header = new Panel();
			header.Dock = DockStyle.Top;
			header.Height = 56;
			header.BackColor = Color.White;
			m_lblTitle.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
			m_lblTitle.SetBounds(16, 16, 560, 26);
			header.Controls.Add(m_lblTitle);

			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 48;
			m_btnBack.Text = "< &Back";
			m_btnBack.SetBounds(330, 12, 80, 26);
			m_btnNext.SetBounds(414, 12, 80, 26);
			m_btnCancel.Text = "Cancel";
			m_btnCancel.SetBounds(508, 12, 80, 26);
			buttons.Controls.AddRange(new Control[] { m_btnBack, m_btnNext, m_btnCancel });

			m_pagePanel.Dock = DockStyle.Fill;
			Controls.Add(m_pagePanel);
			Controls.Add(new Label { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D });
			Controls.Add(header);
			Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 2, BorderStyle = BorderStyle.Fixed3D });
			Controls.Add(buttons);

			m_btnBack.Click += delegate { Navigate(ENavigation.Backward); };
			m_btnNext.Click += delegate { Navigate(ENavigation.Forward); };
			m_btnCancel.Click += delegate { Close(); };
			// Enter triggers Next and Esc triggers Cancel.
			AcceptButton = m_btnNext;
			CancelButton = m_btnCancel;

			m_msgboxLogger = new MsgboxLogger();
			// The form is registered as container before the paginator is created, and Begin waits
			// for Load, so the first ShowStep runs on a form that exists.
			WizardFactory.Instance.Container = this;
			m_paginator = new WizardPaginator(first);
			m_paginator.StepChanging += ShowStep;
			Load += delegate { m_paginator.Begin(); };
		}

		private void ShowStep(IWizardStep step)
		{
			// A page that is not a Control leaves the panel empty; only the title is still taken
			// from it.
			Control page = step.Page as Control;
			m_btnNext.Focus();
			m_pagePanel.Controls.Clear();
			if (page != null)
			{
				page.Dock = DockStyle.Fill;
				m_pagePanel.Controls.Add(page);
				// Puts focus on the first tab stop of the new page.
				page.SelectNextControl(null, true, true, true, true);
			}
			m_lblTitle.Text = step.Page != null ? step.Page.Title : string.Empty;
			ResetNavigationButtons();
			Update();
		}

		private void Navigate(ENavigation direction)
		{
			if (m_bSurrendered)
				return;
			// On the last step, Next acts as Finish and just closes the window.
			if (direction == ENavigation.Forward && m_paginator.AtEnd)
			{
				Close();
				return;
			}
			ShowWaitMode(true);
			try
			{
				if (direction == ENavigation.Forward)
					m_paginator.Next();
				else
					m_paginator.Back();
			}
			finally
			{
				// Runs in finally, so the cursor is restored even when Next or Back throws.
				ShowWaitMode(false);
			}
		}

		public void SurrenderControl()
		{
			m_bSurrendered = true;
			m_btnBack.Enabled = m_btnNext.Enabled = false;
		}

		/// <summary>
		/// A direction other than Forward or Backward only restores the buttons without moving.
		/// </summary>
		public void ResumeControl(ENavigation direction)
		{
			m_bSurrendered = false;
			ResetNavigationButtons();
			if (direction == ENavigation.Forward || direction == ENavigation.Backward)
				Navigate(direction);
		}

		public void ResetNavigationButtons()
		{
			// Back works only between the first and last steps and only until a setup was
			// attempted; after that the user cannot return to change settings.
			m_btnBack.Enabled = !m_paginator.AtStart && !m_paginator.AtEnd && !WizardConfiguration.Instance.SetupAttempted;
			m_btnNext.Enabled = true;
			m_btnNext.Text = m_paginator.AtEnd ? FinishText : NextText;
			// At the end Cancel is disabled and Next shows Finish.
			m_btnCancel.Enabled = !m_paginator.AtEnd;
		}

		public void UpdateNavigationButtons(NavigationButtonEventArgs args)
		{
			foreach (NavigationButtonMessage msg in args.Messages)
			{
				// Any button value other than Backward or Forward maps to Cancel; a null text
				// keeps the current caption.
				Button button = msg.Button == ENavigationButtons.Backward ? m_btnBack : msg.Button == ENavigationButtons.Forward ? m_btnNext : m_btnCancel;
				if (msg.Text != null)
					button.Text = msg.Text;
				button.Enabled = msg.Enabled;
			}
		}

		/// <summary>Turns the error message boxes off while the wizard probes servers.</summary>
		public void EnableVisibleMessages(bool bOnOff)
		{
			m_msgboxLogger.Enabled = bOnOff;
		}

		public void ShowWaitMode(bool bOnOff)
		{
			UseWaitCursor = bOnOff;
			Cursor = bOnOff ? Cursors.WaitCursor : Cursors.Default;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Disposes the logger and clears the container before the base handler runs.
			m_msgboxLogger.Dispose();
			WizardFactory.Instance.Container = null;
			base.OnFormClosed(e);
		}
	}
}
