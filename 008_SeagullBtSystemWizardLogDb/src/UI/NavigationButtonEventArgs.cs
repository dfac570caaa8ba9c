using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>A change a page asks of one of the wizard's navigation buttons.</summary>
	public class NavigationButtonMessage
	{
		public NavigationButtonMessage(ENavigationButtons button)
		{
			Button = button;
			Enabled = true;
		}

		public ENavigationButtons Button { get; set; }
		/// <summary>New caption; null keeps the current one.</summary>
		public string Text { get; set; }
		public bool Enabled { get; set; }
	}

	/// <summary>The button changes a page hands to its wizard controller.</summary>
	public class NavigationButtonEventArgs : EventArgs
	{
		private readonly List<NavigationButtonMessage> m_messages = new List<NavigationButtonMessage>();

		public List<NavigationButtonMessage> Messages
		{
			get { return m_messages; }
		}

		public void Clear()
		{
			m_messages.Clear();
		}
	}
}
