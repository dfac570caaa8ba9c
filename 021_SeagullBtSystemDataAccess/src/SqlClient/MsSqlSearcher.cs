using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// Finds database servers; tells whether a data source names this machine.
	/// </summary>
	public delegate void DelegateServerName(string serverName);

	public class MsSqlSearcher : IDisposable
	{
		/// <summary>Raised once for each server instance that answers a search.</summary>
		public event DelegateServerName OnServerDetected;

		private UdpClient m_client;

		/// <summary>
		/// Names ("machine\instance") of the server instances installed here, from the registry.
		/// </summary>
		public List<string> SearchLocalInstances()
		{
			List<string> names = new List<string>();
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
			{
				if (key != null)
					foreach (string instance in key.GetValueNames())
						names.Add(instance == "MSSQLSERVER" ? Environment.MachineName : Environment.MachineName + "\\" + instance);
			}
			return names;
		}

		/// <summary>
		/// Asks the network's server browsers (UDP 1434) for their instances; answers arrive
		/// through OnServerDetected.
		/// </summary>
		public void StartSearch()
		{
			if (m_client == null)
			{
				m_client = new UdpClient();
				m_client.EnableBroadcast = true;
				m_client.BeginReceive(OnReceive, null);
			}
			m_client.Send(new byte[] { 0x02 }, 1, new IPEndPoint(IPAddress.Broadcast, 1434));
		}

		public void RefreshSearch()
		{
			StartSearch();
		}

		private void OnReceive(IAsyncResult result)
		{
			try
			{
				IPEndPoint from = null;
				byte[] data = m_client.EndReceive(result, ref from);
				// Answer: 0x05, length (2 bytes), then "ServerName;X;InstanceName;Y;...;;" per instance.
				string[] parts = Encoding.ASCII.GetString(data, 3, data.Length - 3).Split(';');
				for (int i = 0; i + 3 < parts.Length; i++)
				{
					if (parts[i] == "ServerName" && parts[i + 2] == "InstanceName" && OnServerDetected != null)
						OnServerDetected(parts[i + 3] == "MSSQLSERVER" ? parts[i + 1] : parts[i + 1] + "\\" + parts[i + 3]);
				}
				m_client.BeginReceive(OnReceive, null);
			}
			catch (ObjectDisposedException)
			{
			}
			catch (SocketException)
			{
			}
		}

		public void Dispose()
		{
			if (m_client != null)
				m_client.Close();
			m_client = null;
		}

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
