/*
 * Runs a thread that sends integer codes to every live pipe in the list it shares with
 * SDSNotifier. NotifyClients pushes a code onto a locked stack and sets an auto-reset event. When
 * that event wakes Execute, it drains the stack; after a 60-second timeout with no wake, it sends
 * the keep-alive code. Connections whose writes fail are removed. Stop sets the manual-reset
 * shutdown event that the notifier's thread also watches, and Shutdown closes and clears all
 * connections.
 */
namespace Seagull.BtSystem.Server
{
	using System;
	using System.Collections.Generic;
	using System.Threading;

	using Seagull.Framework.Threading;
	using Seagull.Framework.IPC.NamedPipes;

	using Seagull.BtSystem.Support;
	using Seagull.BtSystem.Diagnostics;

	internal class SDSPublisher : IThreadWorker
	{
		public ManualResetEvent SDSShutdownEvent { get { return _SDSShutdownEvent; } }
		public SDSPublisher(List<ServerPipeConnection> sharedConnections)
		{
			_connections = sharedConnections;
			_SDSShutdownEvent = new ManualResetEvent(false);

			_notifyClientsEvent = new AutoResetEvent(false);
			_publishThread = new TemplateThread();
			_notifyCodes = new Stack<int>();

			_publishThread.Worker = this;
			_publishThread.Name = "SDS Purge Publisher";
			// Registering the event lets Execute tell a notification wake from a timeout through
			// TriggeredHandle.
			_publishThread.AddWaitHandle(_notifyClientsEvent, false);
		}
		public bool Start()
		{
			if (_publishThread.IsAlive) { return true; }
			_publishThread.SyncroTimeout = TimeSpan.FromSeconds(cnStandardWakeup);
			return _publishThread.Start();
		}

		public bool Stop()
		{
			if (_publishThread == null) { return false; }
			// A manual-reset event stays set, so both threads that watch it see the shutdown.
			_SDSShutdownEvent.Set();
			return _publishThread.Stop(TimeSpan.FromSeconds(5));
		}

		public bool NotifyClients(int notifyCode)
		{
			if (_publishThread == null || !_publishThread.IsAlive) { return false; }
			// The code is pushed before the event is set, so the woken thread finds it. Several
			// calls made before the thread runs cause a single wake, and the drain loop still
			// sends every queued code.
			AddCode(notifyCode);
			_notifyClientsEvent.Set();
			return true;
		}

		public bool NeedsReset { get { return false; } }

		public bool Initialize(TemplateThread context)
		{
			return true;
		}

		public bool Execute(TemplateThread context)
		{
			if (context.ShutdownSignaled()) { return false; }
			try
			{
				if (context.TriggeredHandle == _notifyClientsEvent)
				{
					// int.MinValue marks an empty stack, so that value cannot be delivered as a
					// code. Codes leave the stack newest first.
					for (int code = GetNextCode(); code != int.MinValue; code = GetNextCode())
					{
						MessageAllConnections(code);
					}
				}
				else
				{
					// only do keep live when no one has notified and we are goint into sync semaphor timeout
					// during the sync semaphor was triggered the client preempted the notification codes
					MessageAllConnections(SDSNotifier.KeepAliveCode);
				}
			}
			catch (Exception)
			{ }
			return true;
		}

		public bool Reset(TemplateThread context) { return false; }
		public bool Shutdown(TemplateThread context)
		{
			CloseAllConnections();
			return true;
		}
		public void OnException(Exception ex)
		{ }

		private void CloseAllConnections()
		{
			lock (_connections)
			{
				foreach (ServerPipeConnection connection in _connections)
				{
					try
					{
						if (connection.IsAlive)
						{
							connection.Disconnect();
							connection.Dispose();
						}
						else if (connection.State == InterProcessConnectionState.Broken)
						{
							// client was waiting for the server pipe to shut, we give the client
							// the break to attach to something
							ClientPipeConnection connectJunk = new ClientPipeConnection(SDSNotifier.PortName, SDSNotifier.LocalServer);
							connectJunk.Connect();
							connectJunk.Dispose();
						}
					}
					catch { }
				}
				_connections.Clear();
			}
		}
		private void MessageAllConnections(int message)
		{
			lock (_connections)
			{
				// Failed connections are removed after the loop, because removing items from a
				// List while enumerating it throws.
				List<ServerPipeConnection> bad = new List<ServerPipeConnection>();
				foreach (ServerPipeConnection connection in _connections)
				{
					if (connection.IsAlive)
					{
						try
						{
							// Each message is four bytes in machine byte order; 37 on a
							// little-endian machine is 25 00 00 00.
							connection.WriteBytes(BitConverter.GetBytes(message));
						}
						catch (Exception ex)
						{
							string msg = ex.Message;
							bad.Add(connection);
						}
					}
				}

				foreach (ServerPipeConnection connection in bad)
				{
					try
					{
						try
						{
							connection.Disconnect();
							connection.Dispose();
						}
						catch { }
					}
					finally { _connections.Remove(connection); }
				}
			}
		}

		private void AddCode(int notifyCode)
		{
			lock (_notifyCodes) { _notifyCodes.Push(notifyCode); }
		}
		private int GetNextCode()
		{
			lock (_notifyCodes)
			{
				if (_notifyCodes.Count == 0) { return int.MinValue; }
				return _notifyCodes.Pop();
			}
		}

		private const double cnStandardWakeup = 60;

		private TemplateThread _publishThread = null;
		private ManualResetEvent _SDSShutdownEvent = null;

		private List<ServerPipeConnection> _connections = null;
		private AutoResetEvent _notifyClientsEvent = null;
		private Stack<int> _notifyCodes = null;
	}
}
