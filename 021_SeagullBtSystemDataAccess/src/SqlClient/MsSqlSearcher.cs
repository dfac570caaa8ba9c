using System;
using System.Net;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// Finds database servers; tells whether a data source names this machine.
	/// </summary>
	public class MsSqlSearcher
	{
		/// <summary>
		/// True for ".", "(local)", "localhost", a loopback address or this machine's name, with
		/// or without an instance ("\NAME") or port (",1433" or ":3306").
		/// </summary>
		public static bool IsLocalServer(string dataSource)
		{
			if (string.IsNullOrEmpty(dataSource))
				return false;
			string host = dataSource.Trim();
			if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
				host = host.Substring(4);
			int cut = host.IndexOfAny(new[] { '\\', ',', ':' });
			if (cut >= 0)
				host = host.Substring(0, cut);
			IPAddress address;
			if (IPAddress.TryParse(host, out address))
				return IPAddress.IsLoopback(address);
			return host == "." || host.Equals("(local)", StringComparison.OrdinalIgnoreCase)
				|| host.Equals("localhost", StringComparison.OrdinalIgnoreCase)
				|| host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
		}
	}
}
