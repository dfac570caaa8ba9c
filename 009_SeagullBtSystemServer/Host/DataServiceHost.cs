using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.ServiceProcess;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The system database service: points the data access at the database of its settings,
	/// publishes the data service object over IPC and runs DataServiceSingleton. Stop, pause and
	/// continue come from the service controller (mono-service: SIGTERM, SIGUSR1, SIGUSR2) or, with
	/// --console, from the lines "stop", "pause", "continue" on standard input; a stopped service
	/// ends its process and is started again as a new one.
	/// </summary>
	public class DataServiceHost : ServiceBase
	{
		public DataServiceHost()
		{
			ServiceName = "SeagullSystemDataService";
			CanStop = true;
			CanPauseAndContinue = true;
		}

		public static int Main(string[] args)
		{
			DataServiceHost host = new DataServiceHost();
			if (Array.IndexOf(args, "--console") < 0)
			{
				Run(host);
				return 0;
			}
			host.OnStart(args);
			Console.WriteLine("started");
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "stop")
			{
				if (line.Trim() == "pause")
					host.OnPause();
				else if (line.Trim() == "continue")
					host.OnContinue();
				else
					continue;
				Console.WriteLine(ServerState.State.ToString().ToLowerInvariant());
			}
			host.OnStop();
			Console.WriteLine("stopped");
			return 0;
		}

		protected override void OnStart(string[] args)
		{
			ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["SystemDatabase"];
			EntityFactory.ProviderName = ConfigurationManager.AppSettings["ProviderName"] ?? cs.ProviderName;
			XmlDataService options = Properties.DataServiceOptions;
			if (options.Database.ConnectionString == null || string.IsNullOrEmpty(options.Database.ConnectionString.Value))
			{
				options.Database.ConnectionString = new DataServiceDatabaseConnectionString();
				options.Database.ConnectionString.Value = cs.ConnectionString;
				options.Settings.SystemDbIsSetup = true;
				options.Settings.SystemDbIsSetupSpecified = true;
			}
			// A database the wizard set up (kept in the options document) takes the place of the .config's.
			DbProviderProperties.Instance.ConnectionString = options.Database.ConnectionString.Value;

			BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
			formatter.TypeFilterLevel = TypeFilterLevel.Full;
			IDictionary properties = new Hashtable();
			properties["portName"] = ConfigurationManager.AppSettings["IpcPortName"] ?? ServerStatelessConnection.IpcPortName;
			ChannelServices.RegisterChannel(new IpcServerChannel(properties, formatter), false);
			RemotingServices.Marshal(new DataService(), ServerStatelessConnection.ObjectUri, typeof(IDataServices));
			DataServiceSingleton.Start();
		}

		protected override void OnStop()
		{
			if (ServerState.State == ServerState.States.Paused)
				DataServiceSingleton.ResumeAllThreads();
			ServerState.State = ServerState.States.Stopping;
			DataServiceSingleton.Stop();
			ServerState.State = ServerState.States.Stopped;
		}

		protected override void OnPause()
		{
			if (ServerState.State != ServerState.States.Running)
				return;
			DataServiceSingleton.SuspendAllThreads();
			ServerState.State = ServerState.States.Paused;
		}

		protected override void OnContinue()
		{
			if (ServerState.State != ServerState.States.Paused)
				return;
			DataServiceSingleton.ResumeAllThreads();
			ServerState.State = ServerState.States.Running;
		}
	}
}
