using System;
using System.Diagnostics;

using ServiceProperties = Seagull.BtSystem.Server.Properties;
using BtStringResources = Seagull.BtSystem.BtStringResources.BtStrings;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using System.Runtime.Remoting.Lifetime;

namespace Seagull.BtSystem.Server
{
	public class DataService : MarshalByRefObject, IDataServices
	{
		/// <summary>
		/// Force an infinite lease for the Remoting Channel client-server session.
		/// 
		/// The server closes the session when the server stops, or when all proxy
		/// objects are released. The default behavior is to have a lease that expires
		/// after several minutes of inactivity.
		///
		/// Without this the Client-Server session would need to protect against random
		/// lease expiration while doing accesses to the remote server.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// An InitialLeaseTime of zero gives the lease an infinite lifetime, so the remote
			// object is never collected while clients hold proxies.
			ILease lease = (ILease)base.InitializeLifetimeService();
			lease.InitialLeaseTime = TimeSpan.Zero;
			return lease;
		}

		#region IDataServices Members

		/// <summary>
		/// Every getter in this region returns null unless the server is Running, so remote clients
		/// must check the result.
		/// </summary>
		public IMessageLog GetMessageLog()
		{
			IMessageLog msgLog = null;

			if (ServerState.State == ServerState.States.Running)
				msgLog = new MessageLog(DataServiceSingleton.MessageJobThread);

			// Return the new MessageLog object to the remote client.
			return msgLog;
		}

		public IBtPrintJob GetBtPrintJob()
		{
			IBtPrintJob btPrintJob = null;

			if (ServerState.State == ServerState.States.Running)
				btPrintJob = new BtPrintJob(
					DataServiceSingleton.PrintResponseJobThread,
					DataServiceSingleton.PrintEventsMonitor);

			// Return the new BtPrintJob object to the remote client.
			return btPrintJob;
		}

		/// <summary>
		/// The reprint interface is served by the same BtPrintJob type as GetBtPrintJob.
		/// </summary>
		public IBtReprintJob GetReprintJob()
		{
			IBtReprintJob btReprintJob = null;

			if (ServerState.State == ServerState.States.Running)
				btReprintJob = new BtPrintJob(
					DataServiceSingleton.PrintResponseJobThread,
					DataServiceSingleton.PrintEventsMonitor);

			// Return the new BtPrintJob object to the remote client.
			return btReprintJob;
		}

		public IQuery GetQuery()
		{
			IQuery query = null;

			if (ServerState.State == ServerState.States.Running)
				query = new Query();

			return query;
		}

		public IPrintService GetPrintService()
		{
			IPrintService printService = null;

			if (ServerState.State == ServerState.States.Running)
				printService = new PrintService(DataServiceSingleton.PrintServiceJobThread);

			return printService;
		}

		public IMaintainDb GetMaintenance()
		{
			IMaintainDb dbMaintenance = null;

			if (ServerState.State == ServerState.States.Running)
				dbMaintenance = new DatabaseMaintenance();

			return dbMaintenance;
		}

		public ISystemData GetSystemData()
		{
			ISystemData systemData = null;

			if (ServerState.State == ServerState.States.Running)
				systemData = new SystemData();

			return systemData;
		}

		public ISecurityLog GetSecurityLog()
		{
			ISecurityLog securityLog = null;

			if (ServerState.State == ServerState.States.Running)
				securityLog = new SecurityLog(DataServiceSingleton.SecurityJobThread);

			return securityLog;
		}

		/// <summary>
		/// Calls to this method are compiled only when DATABASETIMING is defined.
		/// </summary>
		[Conditional("DATABASETIMING")]
		public void FlushDbTimingLog()
		{
			DbTimingLogger dtLogger = Seagull.BtSystem.Diagnostics.DbTimingLogger.Instance;

			if (dtLogger != null) // In case we never created it
			{
				// Polls once a second until all four queues are empty; with steady incoming work
				// this never returns.
				while (!DataServiceSingleton.IsJobQueueEmpty())
					System.Threading.Thread.Sleep(1000);
			}
		}

		public IServerProperties GetProperties()
		{
			IServerProperties properties = null;

			if (ServerState.State == ServerState.States.Running)
				properties = new ServerProperties();

			return properties;
		}

		#endregion

	}
}
