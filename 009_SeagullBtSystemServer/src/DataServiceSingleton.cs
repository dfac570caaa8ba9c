using System;
using System.Threading;
using System.Xml.Serialization;
using ServiceProperties = Seagull.BtSystem.Server.Properties;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Network;
using Seagull.Framework.Threading;

namespace Seagull.BtSystem.Server
{
	using BtStringResources = Seagull.BtSystem.BtStringResources.BtStrings;

	/// <summary>
	/// Singleton resources for the BartenderSystem server.
	/// </summary>
	public static class DataServiceSingleton
	{
		private static JobThreadManager m_messageJobThread = new JobThreadManager("ThreadMessageQueue", 
		    ServiceProperties.DataServiceSettings.MessageThreadsNumber);

		private static JobThreadManager m_printResponseJobThread = new JobThreadManager("PrintResponseQueue", 
		    ServiceProperties.DataServiceSettings.BtThreadsNumber);

		private static JobThreadManager m_printServiceJobThread = new JobThreadManager("PrintServiceQueue", 
		    ServiceProperties.DataServiceSettings.PlThreadsNumber);

		private static JobThreadManager m_securityJobThread = new JobThreadManager("ThreadSecurityQueue",
		    ServiceProperties.DataServiceSettings.SecurityThreadsNumber);

		/// <summary>
		/// JobThread for Message related requests.
		/// </summary>
		public static JobThreadManager MessageJobThread
		{
			get { return m_messageJobThread; }
		}

		/// <summary>
		/// JobThread for Print Response Actions.
		/// </summary>
		public static JobThreadManager PrintResponseJobThread
		{
			get { return m_printResponseJobThread; }
		}

		/// <summary>
		/// JobThread for Print Service Actions.
		/// </summary>
		public static JobThreadManager PrintServiceJobThread
		{
			get { return m_printServiceJobThread; }
		}

		/// <summary>
		/// JobThread for Security Requests.
		/// </summary>
		public static JobThreadManager SecurityJobThread
		{
			get { return m_securityJobThread; }
		}

		private static PrintEventsMonitor m_printEventsMonitor;

		/// <summary>
		/// Print Events Monitor - there is only one of these.
		/// </summary>
		public static PrintEventsMonitor PrintEventsMonitor
		{
			get { return m_printEventsMonitor; }
		}

		// Synchronous Stop and Suspends for worker threads.
		// Do these in parallel so that the Stop/Sync.'s complete as
		// quickly as possible. These can take a while if there are
		// many request still queued.
		private delegate void StopAllDelegate();
		private delegate void SuspendAllDelegate();

		/// <summary>
		/// Suspend all the threads - waits for each to complete.
		/// </summary>
		public static void SuspendAllThreads()
		{
			// Run the suspends in parallel for each of the worker threads.

			SuspendAllDelegate suspendAllMessageJobsDelegate = 
				new SuspendAllDelegate(m_messageJobThread.SuspendAll);
			// Each SuspendAll runs on a thread-pool thread through BeginInvoke, so the slowest
			// queue sets the total wait rather than the sum of all four.
			SuspendAllDelegate suspendAllPrintResponseJobsDelegate = 
				new SuspendAllDelegate(m_printResponseJobThread.SuspendAll);
			SuspendAllDelegate suspendAllPrintServiceJobsDelegate = 
				new SuspendAllDelegate(m_printServiceJobThread.SuspendAll);
			SuspendAllDelegate suspendAllSecurityJobsDelegate =
				new SuspendAllDelegate(m_securityJobThread.SuspendAll);

			// One wait handle per queue; WaitAll returns only after all four SuspendAll calls have
			// finished, so callers see every queue suspended at once.
			WaitHandle[] waitHandles = new WaitHandle[4];
			waitHandles[0] = suspendAllMessageJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;
			waitHandles[1] = suspendAllPrintResponseJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;
			waitHandles[2] = suspendAllPrintServiceJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;
			waitHandles[3] = suspendAllSecurityJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;

			WaitHandle.WaitAll(waitHandles);
		}

		/// <summary>
		/// Resume all the threads - waits for each to start.
		/// </summary>
		public static void ResumeAllThreads()
		{
			// A failure refreshing resource strings must not keep the worker queues suspended, so
			// every exception is swallowed before resuming.
			try
			{
				// Updates the resource strings in case they have been modified by
				// Translate resources.
				StringResourceCache srCache = StringResourceCache.Instance;
				srCache.UpdateWithNewValues();
			}
			catch // Catch any and all exceptions
			{
				// Intentionally empty.
			}

			// Resumes run one after another on the calling thread, unlike suspend and stop, which
			// run in parallel.
			m_messageJobThread.ResumeAll();
			m_printResponseJobThread.ResumeAll();
			m_printServiceJobThread.ResumeAll();
			m_securityJobThread.ResumeAll();
		}

		/// <summary>
		/// Stop all the threads - waits for each to stop.
		/// </summary>
		private static void StopAllThreads()
		{
			// Run the stops in parallel for each of the worker threads.

			StopAllDelegate stopAllMessageJobsDelegate = 
				new StopAllDelegate(m_messageJobThread.StopAll);
			StopAllDelegate stopAllPrintResponseJobsDelegate = 
				new StopAllDelegate(m_printResponseJobThread.StopAll);
			StopAllDelegate stopAllPrintServiceJobsDelegate = 
				new StopAllDelegate(m_printServiceJobThread.StopAll);
			StopAllDelegate stopAllSecurityJobsDelegate =
				new StopAllDelegate(m_securityJobThread.StopAll);

			// Same parallel pattern as SuspendAllThreads: WaitAll blocks until every StopAll has
			// returned, which can take a while when many requests are still queued.
			WaitHandle[] waitHandles = new WaitHandle[4];
			waitHandles[0] = stopAllMessageJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;
			waitHandles[1] = stopAllPrintResponseJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;
			waitHandles[2] = stopAllPrintServiceJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;
			waitHandles[3] = stopAllSecurityJobsDelegate.BeginInvoke(null, null).AsyncWaitHandle;

			WaitHandle.WaitAll(waitHandles);
		}

		/// <summary>
		/// Is Job Queue Empty
		/// </summary>
		/// <returns>True if the Job Queue is empty, else false.</returns>
		public static bool IsJobQueueEmpty()
		{
			// Short-circuits: later queues are checked only while every earlier one is empty, so
			// true means all four queues were empty when each was checked.
			bool bIsEmpty = m_messageJobThread.IsJobQueueEmpty();
			if (bIsEmpty)
				bIsEmpty = m_printResponseJobThread.IsJobQueueEmpty();
			if (bIsEmpty)
				bIsEmpty = m_printServiceJobThread.IsJobQueueEmpty();
			if (bIsEmpty)
				bIsEmpty = m_securityJobThread.IsJobQueueEmpty();
			return bIsEmpty;
		}

		/// <summary>
		/// Returns a MessageLog if thru message is running, null otherwise.
		/// </summary>
		/// <returns>The MessageLog or null.</returns>
		public static MessageLog GetRemoteTraceMessageLog()
		{
			MessageLog msgLog = null;

			// Returns null unless the server is Running, so callers must handle a null log.
			if (ServerState.State == ServerState.States.Running)
				msgLog = new MessageLog(m_messageJobThread);

			return msgLog;
		}

		/// <summary>
		/// Clear All Cache
		/// </summary>
		public static void ClearAllCaches()
		{
			// Every lookup cache is emptied here; callers must expect them to reload on next use.
			LabelObjectNameCache lonCache = LabelObjectNameCache.Instance;
			lonCache.Clear();
			LabelObjectPropertyCache lopCache = LabelObjectPropertyCache.Instance;
			lopCache.Clear();
			LabelObjectStringCache losCache = LabelObjectStringCache.Instance;
			losCache.Clear();
			MessageStringCache msCache = MessageStringCache.Instance;
			msCache.Clear();
			ApplicationCache appCache = ApplicationCache.Instance;
			appCache.Clear();
			// ServerInfo is cleared through a static call rather than an Instance.
			ServerInfo.Clear();
			PrinterCache prnCache = PrinterCache.Instance;
			prnCache.Clear();
			UsersCache usrCache = UsersCache.Instance;
			usrCache.Clear();
			PrintJobNamesCache pjnCache = PrintJobNamesCache.Instance;
			pjnCache.Clear();
			PrinterStatusCache psCache = PrinterStatusCache.Instance;
			psCache.Clear();
			FormatNameCache fnCache = FormatNameCache.Instance;
			fnCache.Clear();
			StringResourceCache srCache = StringResourceCache.Instance;
			srCache.Clear();
			PrintToFileNameCache ptfCache = PrintToFileNameCache.Instance;
			ptfCache.Clear();

		}

		/// <summary>
		/// Set by Start and not reset here; a later Start replaces it only while the state is
		/// Stopped.
		/// </summary>
		private static TemplateThread m_startupThread = null;
		private static DataServiceStartupWorker m_startupWorker = new DataServiceStartupWorker();

		/// <summary>
		/// Server Start
		/// </summary>
		public static void Start()
		{
			try
			{
				if (ServerState.State == ServerState.States.Stopped)
				{
                    // Startup work runs on a separate TemplateThread through
                    // DataServiceStartupWorker, so Start returns without waiting for DoStartup to
                    // finish; DoStartup sets the state to Running at its end.
                    m_startupThread = new TemplateThread();
					m_startupThread.SyncroTimeout = TimeSpan.FromMilliseconds(100d);
					m_startupThread.Worker = m_startupWorker;
					m_startupThread.Start();
				}
			}
			catch (Exception ex)
			{
				DataServiceTrace.TraceError(MsgNum.Msg10078W, DataServiceTrace.CategoryBtSystemService,
					BtStringResources.IDS_STARTING_SERVER_ERROR + ": ", ex);
			}
		}

		/// <summary>
		/// Clean and prepare all items for a shut down the server.
		/// </summary>
		public static void Stop()
		{
			// Does nothing unless the caller has already set the state to Stopping.
			if (ServerState.State == ServerState.States.Stopping)
			{
				try
				{
					// Remove the database trace listener.
					System.Diagnostics.Trace.Listeners.Remove(new DbTraceListener());

					// Ensure the print events monitor is stopped before we shut the threads down.
					// We ensure the Print Events Monitor is killed first because any log messages that
					// it receives will start adding requests to the message thread's queue.
					// This might cause the shutdown to block (believe it or not) since the message thread
					// would have to work though it's queue before the shut down of the print event monitor
					// is allowed - which could cause a block.
					if (m_printEventsMonitor != null)
					{
						// The monitor goes first; its log messages queue work on the message
						// thread, and stopping the threads while it is still posting could block
						// the shutdown.
						m_printEventsMonitor.Dispose();
						m_printEventsMonitor = null;
					}

					// Threads stop before the maintenance, notifier and publisher services, and
					// StopAllThreads blocks until every queue has stopped.
					StopAllThreads();

					// Stop the maintenance manager
					DbMaintenanceManager maintenanceManager = DbMaintenanceManager.Instance;
					maintenanceManager.Stop();

					// Stop the Second-display Manager.
					SDSNotifier sdsManager = SDSNotifier.Instance;
					sdsManager.Stop();

					// Stop the Performance Data Publisher.
					PerformancePublisher perfPub = PerformancePublisher.Instance;
					perfPub.Stop();

					// Stop the peer discovery server.
					m_peerServerMonitor.Stop();
					// Cleared so that StartPeerDiscoveryServer later builds a new server instead
					// of stopping an old one.
					m_peerServerMonitor = null;

					// Clear the ImageFileCache
					ImageFileCache.Clear();
				}
				catch (Exception ex)
				{
					// Any failure above is logged and the remaining shutdown steps in this block
					// are skipped.
					DataServiceTrace.TraceError(MsgNum.Msg10077W, DataServiceTrace.CategoryBtSystemService,
					BtStringResources.IDS_STOPPING_SERVER_ERROR + ": ", ex);
				}
			}
		}

		private static PeerDiscoveryServer m_peerServerMonitor;

		/// <summary>
		/// Start the Peer Discovery Server
		/// </summary>
		public static void StartPeerDiscoveryServer()
		{
			// A running discovery server is stopped before the new one is created, so calling this
			// twice keeps only one server.
			if (m_peerServerMonitor != null)
			{
				m_peerServerMonitor.Stop();
				m_peerServerMonitor = null;
			}

			m_peerServerMonitor = new PeerDiscoveryServer(BtStringResources.IDS_DATASERVICE_NAME, 
				ServiceProperties.DataServiceOptions.Settings.ServerPort,
				ServiceProperties.DataServiceOptions.Settings.ClientPort);
			m_peerServerMonitor.Start();
		}

		/// <summary>
		/// Actual DoStartup code.
		/// </summary>
		internal static void DoStartup()
		{
			// As in ResumeAllThreads, a resource-string refresh failure must not stop startup.
			try
			{
				// Updates the resource strings in case they have been modified by
				// Translate resources.
				StringResourceCache srCache = StringResourceCache.Instance;
				srCache.UpdateWithNewValues();
			}
			catch // Catch any and all exceptions
			{}
			// Start up all of the worker threads
			m_messageJobThread.StartAll();
			// All four queues are started before the events monitor is built around the print
			// response queue.
			m_printResponseJobThread.StartAll();
			m_printServiceJobThread.StartAll();
			m_securityJobThread.StartAll();

			// Start Event Thread
			m_printEventsMonitor = new PrintEventsMonitor(m_printResponseJobThread);

			// Start the maintenance manager
			DbMaintenanceManager maintenanceManager = DbMaintenanceManager.Instance;
			// The maintenance manager, notifier and performance publisher start after the queues
			// are running, and Stop shuts them down after the queues.
			maintenanceManager.Start();

			// Start the SDS Notifier
			SDSNotifier sdsManager = SDSNotifier.Instance;
			sdsManager.Start();

			// Start the Performance Publisher
			PerformancePublisher perfPub = PerformancePublisher.Instance;
			perfPub.Start();

			// Add Trace Listeners for system diagnostics
			System.Diagnostics.Trace.Listeners.Add(new DbTraceListener());

			// Start the Peer Discovery Server
			StartPeerDiscoveryServer();

			// Running only once the queues and the events monitor exist.
			ServerState.State	= ServerState.States.Running;
		}
	}
}
