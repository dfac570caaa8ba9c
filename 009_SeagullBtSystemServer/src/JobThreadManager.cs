using System;
using System.Collections.Generic;
using System.Threading;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// A named pool of worker threads running queued work items in order. Items queued for a job
	/// GUID are held until the job has been released as many times as the item asks for (the
	/// client's CompleteLogging is the first release), then run in the order they came.
	/// </summary>
	public class JobThreadManager
	{
		private class HeldJob
		{
			public int Releases;
			public DateTime LastUse = DateTime.Now;
			public readonly List<KeyValuePair<IUserWorkItem, int>> Items = new List<KeyValuePair<IUserWorkItem, int>>();
		}

		private static readonly TimeSpan cnHeldJobLifetime = TimeSpan.FromMinutes(10);

		private readonly string m_name;
		private readonly int m_threadCount;
		private readonly Queue<IUserWorkItem> m_queue = new Queue<IUserWorkItem>();
		private readonly Dictionary<Guid, HeldJob> m_held = new Dictionary<Guid, HeldJob>();
		private readonly List<Thread> m_threads = new List<Thread>();
		private int m_busy;
		private bool m_bStopping;
		private bool m_bSuspended;

		public JobThreadManager(string name, int threadCount)
		{
			m_name = name;
			m_threadCount = Math.Max(1, threadCount);
		}

		public string Name
		{
			get { return m_name; }
		}

		public void StartAll()
		{
			lock (m_queue)
			{
				if (m_threads.Count > 0)
					return;
				m_bStopping = false;
				m_bSuspended = false;
				for (int i = 0; i < m_threadCount; i++)
				{
					Thread t = new Thread(Work);
					t.IsBackground = true;
					t.Name = m_name + " " + i;
					m_threads.Add(t);
					t.Start();
				}
			}
		}

		/// <summary>
		/// Lets the queued items finish, then ends the threads.
		/// </summary>
		public void StopAll()
		{
			Thread[] threads;
			lock (m_queue)
			{
				m_bStopping = true;
				m_bSuspended = false;
				Monitor.PulseAll(m_queue);
				threads = m_threads.ToArray();
				m_threads.Clear();
			}
			foreach (Thread t in threads)
				t.Join();
		}

		/// <summary>
		/// Returns once no item runs; queued items wait until ResumeAll.
		/// </summary>
		public void SuspendAll()
		{
			lock (m_queue)
			{
				m_bSuspended = true;
				while (m_busy > 0)
					Monitor.Wait(m_queue);
			}
		}

		public void ResumeAll()
		{
			lock (m_queue)
			{
				m_bSuspended = false;
				Monitor.PulseAll(m_queue);
			}
		}

		public bool IsJobQueueEmpty()
		{
			lock (m_queue)
				return m_queue.Count == 0 && m_busy == 0;
		}

		public void QueueUserWorkItem(IUserWorkItem item)
		{
			lock (m_queue)
			{
				m_queue.Enqueue(item);
				Monitor.PulseAll(m_queue);
			}
		}

		/// <summary>
		/// Queues the item for the job; it runs once the job has been released releasesNeeded
		/// times. Items without a job run at once.
		/// </summary>
		public void QueueUserWorkItem(IUserWorkItem item, Guid job, int releasesNeeded)
		{
			if (job == Guid.Empty)
			{
				QueueUserWorkItem(item);
				return;
			}
			lock (m_queue)
			{
				HeldJob held = GetHeldJob(job);
				if (held.Releases >= releasesNeeded)
					QueueUserWorkItem(item);
				else
					held.Items.Add(new KeyValuePair<IUserWorkItem, int>(item, releasesNeeded));
			}
		}

		/// <summary>
		/// Releases the job once; the items it now satisfies are queued.
		/// </summary>
		public void Release(Guid job)
		{
			lock (m_queue)
			{
				HeldJob held = GetHeldJob(job);
				held.Releases++;
				List<IUserWorkItem> ready = new List<IUserWorkItem>();
				foreach (KeyValuePair<IUserWorkItem, int> pair in held.Items.ToArray())
				{
					if (pair.Value <= held.Releases)
					{
						held.Items.Remove(pair);
						ready.Add(pair.Key);
					}
				}
				if (ready.Count > 0)
					QueueUserWorkItem(new JobSequence(ready));
				List<Guid> old = new List<Guid>();
				foreach (KeyValuePair<Guid, HeldJob> pair in m_held)
					if (pair.Value.Items.Count == 0 && DateTime.Now - pair.Value.LastUse > cnHeldJobLifetime)
						old.Add(pair.Key);
				old.ForEach(g => m_held.Remove(g));
			}
		}

		/// <summary>
		/// The released items of one job, run one after the other on one thread.
		/// </summary>
		private class JobSequence : IUserWorkItem
		{
			private readonly List<IUserWorkItem> m_items;

			public JobSequence(List<IUserWorkItem> items)
			{
				m_items = items;
			}

			public int DataSize { get { return 0; } }
			public bool Complete { get { return m_items.TrueForAll(i => i.Complete); } }
			public bool IsInRetryMode { get { return false; } }
			public int RetryCount { get { return 0; } }
			public TimeSpan RetryTimeout { get; set; }
			public int RetryLimit { get; set; }
			public bool RetryLimitExceeded { get { return false; } }
			public Exception OpException { get { return null; } }

			public WaitCallback GetCallback()
			{
				return state => m_items.ForEach(i => i.GetCallback()(i));
			}
		}

		private HeldJob GetHeldJob(Guid job)
		{
			HeldJob held;
			if (!m_held.TryGetValue(job, out held))
				m_held[job] = held = new HeldJob();
			held.LastUse = DateTime.Now;
			return held;
		}

		private void Work()
		{
			while (true)
			{
				IUserWorkItem item;
				lock (m_queue)
				{
					while (m_bSuspended || (m_queue.Count == 0 && !m_bStopping))
						Monitor.Wait(m_queue);
					if (m_queue.Count == 0)
						return;
					item = m_queue.Dequeue();
					m_busy++;
				}
				try
				{
					item.GetCallback()(item);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(m_name + ": " + ex);
				}
				finally
				{
					lock (m_queue)
					{
						m_busy--;
						Monitor.PulseAll(m_queue);
					}
				}
			}
		}
	}
}
