using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Keeps the print jobs sent to printers that the service follows. Their end is reported by the
	/// Windows print spooler, which this platform does not have, so the jobs are only recorded.
	/// </summary>
	public class PrintEventsMonitor : IDisposable
	{
		private class WatchedJob
		{
			public string Printer;
			public string Model;
			public string Port;
			public int SpoolerId;
		}

		private readonly JobThreadManager m_jobThreadManager;
		private readonly Dictionary<Guid, WatchedJob> m_jobs = new Dictionary<Guid, WatchedJob>();

		public PrintEventsMonitor(JobThreadManager jobThreadManager)
		{
			m_jobThreadManager = jobThreadManager;
		}

		public void AddPrintJob(string printer, string model, string port, int spoolerId, Guid printJobGuid)
		{
			lock (m_jobs)
				m_jobs[printJobGuid] = new WatchedJob { Printer = printer, Model = model, Port = port, SpoolerId = spoolerId };
		}

		public void Dispose()
		{
			lock (m_jobs)
				m_jobs.Clear();
		}
	}
}
