/*
 * Base class for work run against a BtApp. Run impersonates the identity captured at construction,
 * calls the overridable OnRun, and sets Status from its result. It keeps any exception instead of
 * rethrowing it, then always raises EventTaskComplete and signals TaskComplete.
 */
using System;
using System.Threading;
using BarTender;
using System.Security.Principal;
using System.Security.AccessControl;

namespace Seagull.BtPool
{
    public abstract class BtTask
    {
		public const int TaskOK = 0;
		public const int TaskError = 1;

		private BtApp m_btApp;
		private int m_nStatus;
		private System.Exception m_btException;
		private WindowsIdentity m_applicationIdentity;
		private int m_timeLimit = -1;

		public AutoResetEvent TaskSubmitted = new AutoResetEvent(false);
		public AutoResetEvent TaskComplete = new AutoResetEvent(false);

		public event TaskCompleteEventHandler EventTaskComplete = null;

		public BtTask()
		{
			// The identity is captured when the task is built, so Run on another thread still acts
			// as the creating identity.
			m_applicationIdentity = WindowsIdentity.GetCurrent();
			m_nStatus = TaskOK;
		}

		public BtApp BarTenderApplication
		{
			get { return m_btApp; }
			set { m_btApp = value; }
		}

		public int Status
		{
			get { return m_nStatus; }
		}

		public int TimeLimit
		{
			get { return m_timeLimit; }
			set { m_timeLimit = value; }
		}

		public System.Exception BtException
		{
			get { return m_btException; }
		}

		protected bool IsAlive()
		{
			return (m_btApp != null);
		}

		virtual public void FireTaskComplete()
		{
			if (EventTaskComplete != null)
			{
				EventTaskComplete(this, System.EventArgs.Empty);
			}
		}

		public virtual bool Run()
		{
			bool bOK = false;

			try
			{
				WindowsImpersonationContext impersonationContext;
				impersonationContext = m_applicationIdentity.Impersonate();

				// A false return marks TaskError without any exception, leaving BtException unset.
				if (OnRun())
				{
					m_nStatus = TaskOK;
					bOK = true;
				}
				else
				{
					m_nStatus = TaskError;
					bOK = false;
				}

				impersonationContext.Undo();

			}
			catch (Exception btE)
			{
				// Exceptions do not escape Run, so callers inspect Status and BtException instead.
				m_nStatus = TaskError;
				bOK = false;

				m_btException = btE;
			}
			finally
			{
				// Running in finally releases waiters on success and on failure alike, and the
				// event fires before the wait handle is set.
				FireTaskComplete();

				TaskComplete.Set();
			}

			return bOK;
		}

		virtual public bool OnRun()
		{
			return true;
		}
	}
}
