using System;
using System.Threading;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// A queued piece of work. Execute runs on a worker thread; when it throws, it is tried again
	/// after RetryTimeout up to RetryLimit times, unless the item has left retry mode.
	/// </summary>
	[Serializable]
	public abstract class BaseUserWorkItem : IUserWorkItem
	{
		private bool m_bComplete;
		private bool m_bRetryMode = true;
		private int m_retryCount;
		private int m_retryLimit = 3;
		private TimeSpan m_retryTimeout = TimeSpan.FromSeconds(2);
		[NonSerialized]
		private Exception m_opException;
		/// <summary>
		/// The connection the item works on; closed (and its open transaction rolled back) after
		/// each attempt.
		/// </summary>
		[NonSerialized]
		protected EntityConnection m_connection;

		protected abstract bool Execute(object stateInfo);

		public abstract int DataSize { get; }

		public virtual string MessagePrefix
		{
			get { return string.Empty; }
		}

		public bool Complete { get { return m_bComplete; } }
		public bool IsInRetryMode { get { return m_bRetryMode; } }
		public int RetryCount { get { return m_retryCount; } }
		public TimeSpan RetryTimeout { get { return m_retryTimeout; } set { m_retryTimeout = value; } }
		public int RetryLimit { get { return m_retryLimit; } set { m_retryLimit = value; } }
		public bool RetryLimitExceeded { get { return m_retryCount >= m_retryLimit; } }
		public Exception OpException { get { return m_opException; } }

		/// <summary>
		/// Input that can never succeed is not tried again.
		/// </summary>
		protected void CancelRetryMode()
		{
			m_bRetryMode = false;
		}

		protected virtual void LogErrorMessage(string message)
		{
			DataServiceTrace.TraceError(MsgNum.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR,
				DataServiceTrace.CategoryBtSystemService, message);
		}

		public WaitCallback GetCallback()
		{
			return Run;
		}

		private void CloseConnection()
		{
			if (m_connection != null)
			{
				m_connection.Dispose();
				m_connection = null;
			}
		}

		private void Run(object stateInfo)
		{
			while (true)
			{
				try
				{
					m_bComplete = Execute(stateInfo);
					CloseConnection();
					return;
				}
				catch (Exception ex)
				{
					m_opException = ex;
					CloseConnection();
					// The rollback took this attempt's new rows with it; their cached ids must go too.
					DataServiceSingleton.ClearAllCaches();
					if (!m_bRetryMode || RetryLimitExceeded)
					{
						LogErrorMessage(MessagePrefix + DataServiceTrace.ExceptionCompositeMessage(ex));
						return;
					}
					m_retryCount++;
					Thread.Sleep(m_retryTimeout);
				}
			}
		}
	}
}
