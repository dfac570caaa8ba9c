using System;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Follows the print jobs sent to printers. Their end is reported by the Windows print spooler,
	/// which this platform does not have, so nothing is watched.
	/// </summary>
	public class PrintEventsMonitor : IDisposable
	{
		public PrintEventsMonitor(JobThreadManager jobThreadManager)
		{
		}

		public void AddPrintJob(string printer, string model, string port, int spoolerId, Guid printJobGuid)
		{
		}

		public void Dispose()
		{
		}
	}
}
