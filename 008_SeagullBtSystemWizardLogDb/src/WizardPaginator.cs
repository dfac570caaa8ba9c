using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Walks the wizard's steps: Next leaves the current step and enters the one it names,
	/// Back returns to the step before.
	/// </summary>
	internal class WizardPaginator
	{
		private readonly Stack<IWizardStep> m_history = new Stack<IWizardStep>();

		public WizardPaginator(IWizardStep first)
		{
			Current = first;
			if (first != null)
				first.IsFirst = true;
		}

		/// <summary>Raised when a step becomes current, before it is entered.</summary>
		public event Action<IWizardStep> StepChanging;

		public IWizardStep Current { get; private set; }

		public bool AtStart
		{
			get { return m_history.Count == 0; }
		}

		public bool AtEnd
		{
			get { return Current == null || Current.IsLast; }
		}

		public bool Begin()
		{
			if (Current == null)
				return false;
			Changing();
			return Current.OnEnter(ENavigation.Forward, false);
		}

		public bool Next()
		{
			if (Current == null || !Current.OnLeave(ENavigation.Forward))
				return false;
			IWizardStep next = Current.CalculateNext();
			if (next == null)
				return false;
			m_history.Push(Current);
			Current = next;
			Changing();
			return Current.OnEnter(ENavigation.Forward, false);
		}

		public bool Back()
		{
			if (m_history.Count == 0 || !Current.OnLeave(ENavigation.Backward))
				return false;
			Current = m_history.Pop();
			Changing();
			return Current.OnEnter(ENavigation.Backward, false);
		}

		private void Changing()
		{
			if (StepChanging != null)
				StepChanging(Current);
		}
	}
}
