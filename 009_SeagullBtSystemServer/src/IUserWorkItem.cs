using System;
using System.Threading;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Worker Item for a JobThread.
	/// 
	/// Implementers must AddRef when jon control methods are called by the GetJobControl objects.
	/// </summary>
	public interface IUserWorkItem
	{
		/// <summary>
		/// Get the Current Data Length of a work item.
		/// 
		/// This value will be added to the current context on the fly to
		/// determine bandwidth throttling.
		/// </summary>
		int DataSize
		{
			get;
		}

		/// <summary>
		/// Request for job completion.
		/// </summary>
		bool Complete
		{
			get;
		}

		/// <summary>
		/// Together with RetryCount, RetryTimeout and RetryLimit, these describe how a failed item
		/// is retried.
		/// </summary>
		bool IsInRetryMode
		{
			get;
		}

		int RetryCount
		{
			get;
		}
		TimeSpan RetryTimeout
		{
			get;
			set;
		}
		int RetryLimit
		{
			get;
			set;
		}
		bool RetryLimitExceeded
		{
			get;
		}
		Exception OpException
		{
			get;
		}

		/// <summary>
		/// The returned callback is what the job thread runs for this item.
		/// </summary>
		WaitCallback GetCallback();
	}
}
