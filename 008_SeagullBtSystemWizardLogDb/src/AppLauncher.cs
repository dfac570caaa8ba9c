using System;
using System.Diagnostics;

namespace Seagull.BtSystem.Framework
{
	/// <summary>Starts a program and waits for it.</summary>
	internal static class AppLauncher
	{
		/// <summary>
		/// The program's exit code; -1 when it could not be started (exception set) or did not end
		/// within the timeout (milliseconds, 0 waits without limit).
		/// </summary>
		public static int Start(ProcessStartInfo startInfo, int timeout, out Exception exception)
		{
			exception = null;
			try
			{
				using (Process process = Process.Start(startInfo))
				{
					if (timeout > 0 && !process.WaitForExit(timeout))
						return -1;
					process.WaitForExit();
					return process.ExitCode;
				}
			}
			catch (Exception e)
			{
				exception = e;
				return -1;
			}
		}
	}
}
