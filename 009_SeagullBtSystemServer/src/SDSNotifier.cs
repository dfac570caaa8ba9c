/*
 * Runs one listener thread that opens server named-pipe connections on PortName and adds them to a
 * list it shares with an SDSPublisher, which writes codes to them. Start sets the thread's global
 * shutdown event to the publisher's event, so stopping the publisher also signals this thread.
 * Initialize starts the publisher thread. Execute is a state machine: Connecting opens a new pipe
 * on each pass, while InUse and InDenial retry and move to Error after ten consecutive failures.
 * Error logs the cause and returns false.
 */
namespace Seagull.BtSystem.Server
{
	using System;
	using System.Collections.Generic;

	using Seagull.BtSystem.Support;
	using Seagull.BtSystem.BtStringResources;
	using Seagull.BtSystem.Diagnostics;

	using Seagull.Framework.Threading;
	using Seagull.Framework.IPC.NamedPipes;

	internal class SDSNotifier : IThreadWorker
	{
		public static readonly string PortName = "SDSNotifierService";
		public static readonly string LocalServer = ".";
		/// <summary>
		/// Sent by SDSPublisher whenever its wakeup timeout passes with no queued notification.
		/// </summary>
		public static readonly int KeepAliveCode = 37;
		private static readonly SDSNotifier _Instance = null;
		public static SDSNotifier Instance { get { return _Instance; } }
		/// <summary>
		/// The static constructor builds the single instance the first time the type is used.
		/// </summary>
		static SDSNotifier() { _Instance = new SDSNotifier(); }

		private SDSNotifier()
		{
			_listenThread = new TemplateThread();
			_listenThread.Name = "SDS Purge Notifier";
			// The publisher gets this same list object, and both classes lock on it before
			// touching it.
			_publisher = new SDSPublisher(_connections);
		}

		public bool Start()
		{
			if (_listenThread == null) { return false; }
			if (_listenThread.IsAlive) { return true; }

			_listenThread.Worker = this;
			_listenThread.GlobalShutdownEvent = _publisher.SDSShutdownEvent;
			// This short interval applies only until a connection succeeds, when Execute raises it
			// to cnServerStandardSeconds.
			_listenThread.SyncroTimeout = TimeSpan.FromSeconds(cnServerStandardInitSeconds);
			return _listenThread.Start();
		}

		public bool Stop()
		{
			if (_listenThread == null) { return false; }
			// Stopping the publisher sets the shared shutdown event before this thread is asked to
			// stop within five seconds.
			if (_publisher != null) { _publisher.Stop(); }
			return _listenThread.Stop(TimeSpan.FromSeconds(5));
		}


		public bool NotifyClients(int notifyCode)
		{
			// Returns false instead of queueing the code when the listener is not running.
			if (_listenThread == null || !_listenThread.IsAlive) { return false; }
			if (_publisher == null) { return false; }
			return _publisher.NotifyClients(notifyCode);
		}

		public bool NeedsReset { get { return false; } }
		public bool Initialize(TemplateThread context)
		{
			return _publisher.Start();
		}

		public bool Execute(TemplateThread context)
		{
			if (context.ShutdownSignaled()) { return false; }

			try
			{
				switch (_state)
				{
					// Nothing in this class leaves Error, so each pass here logs the stored cause
					// again and returns false.
					case EServerState.Error:
						if (_error == EServerError.PortConnected)
						{
							DataServiceTrace.TraceErrorNoDb(MsgNum.GENERAL_NotifierPortConnected,
															string.Format(BtStrings.IDS_NOTIFIER_PORT_CONNECTED, PortName));
						}
						else if (_error == EServerError.PortInUse)
						{
							DataServiceTrace.TraceErrorNoDb(MsgNum.GENERAL_NotifierPortConnected,
															string.Format(BtStrings.IDS_NOTIFIER_PORT_USED, PortName));
						}
						return false;
					case EServerState.Connecting:
						if (InitializeConnection())
						{
							context.SyncroTimeout = TimeSpan.FromSeconds(cnServerStandardSeconds);
							_retries = 0;
						}
						break;
					case EServerState.InUse:
					// Each success resets the retry count. For example, ten failed passes in a row
					// at 20-second timeouts set Error on the tenth.
					case EServerState.InDenial:
						if (InitializeConnection())
						{
							context.SyncroTimeout = TimeSpan.FromSeconds(cnServerStandardSeconds);
							_retries = 0;
						}
						else
						{
							context.SyncroTimeout = TimeSpan.FromSeconds(cnServerRetrySeconds);
							if (++_retries >= cnServerRetries)
							{
								_state = EServerState.Error;
							}
						}
						break;
				}

			}
			catch (Exception)
			{ }
			return true;
		}

		public bool Reset(TemplateThread context) { return false; }
		public bool Shutdown(TemplateThread context)
		{
			// Only the most recent connection is closed here; the shared list is closed and
			// cleared by SDSPublisher.Shutdown.
			if (_latestConnection != null && _latestConnection.IsAlive)
			{
				_latestConnection.Disconnect();
				_latestConnection.Dispose();
			}
			return true;
		}
		public void OnException(Exception ex)
		{ }

		private bool InitializeConnection()
		{
			bool bRet = true;
			try
			{
				// The pipe is added to the shared list before Connect, so it stays listed even if
				// Connect throws; the publisher writes only to connections reporting IsAlive.
				_latestConnection = new ServerPipeConnection(PortName, cnBufferSize, cnBufferSize, cnMaxReadBytes);
				lock (_connections) { _connections.Add(_latestConnection); }
				_latestConnection.Connect();
			}
			catch (NamedPipeIOException ex)
			{
				if (!ex.IsServerAvailable)
				{
					_state = EServerState.InUse;
					_error = EServerError.PortInUse;
				}
				// ERROR_PIPE_BUSY
				else if (ex.ErrorCode == 231)
				{
					_state = EServerState.InDenial;
					_error = EServerError.PortConnected;
				}
				// Exceptions other than NamedPipeIOException return false but leave _state and
				// _error unchanged.
				bRet = false;
			}
			catch { bRet = false; }

			// initializes connectiong at the start or retrying
			if (bRet) { _state = EServerState.Connecting; }
			return bRet;
		}

		private const int cnBufferSize = 512;
		private const int cnMaxReadBytes = 5000;
		private const double cnServerRetrySeconds = 20;
		private const int cnServerRetries = 10;
		private const double cnServerStandardSeconds = 10;
		private const double cnServerStandardInitSeconds = 1;

		private enum EServerState
		{
			InUse,
			InDenial,
			Error,
			Connecting
		}

		private enum EServerError
		{
			PortInUse,
			PortConnected,
			Unknown
		}

		private List<ServerPipeConnection> _connections = new List<ServerPipeConnection>();
		private ServerPipeConnection _latestConnection = null;
		private EServerState _state = EServerState.Connecting;
		private EServerError _error = EServerError.Unknown;
		private TemplateThread _listenThread = null;
		private SDSPublisher _publisher = null;
		private int _retries = 0;
	}
}
