using System;
using System.Diagnostics;
using System.Security;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Diagnostics
{
	/// <summary>
	/// Writes the data service's traced errors and information to the message log of the system
	/// database, and echoes every trace line to standard error. Any two instances are equal, so
	/// Trace.Listeners.Remove(new DbTraceListener()) removes the registered one.
	/// </summary>
	public class DbTraceListener : TraceListener
	{
		/// <summary>
		/// The structured form of the trace call now in progress on this thread.
		/// </summary>
		public class Entry
		{
			public Entry(TraceEventType type, int number, string category, string message)
			{
				Type = type;
				Number = number;
				Category = category;
				Message = message;
			}

			public TraceEventType Type;
			public int Number;
			public string Category;
			public string Message;
		}

		[ThreadStatic]
		internal static Entry Pending;

		public override void Write(string message)
		{
			Console.Error.Write(message);
		}

		public override void WriteLine(string message)
		{
			Console.Error.WriteLine(message);
			Entry entry = Pending;
			Pending = null;
			if (entry == null)
				return;
			MessageLog log = DataServiceSingleton.GetRemoteTraceMessageLog();
			if (log == null)
				return;
			PmtMessage msg = new PmtMessage();
			msg.Application = BtStringResources.BtStrings.IDS_DATASERVICE_NAME;
			msg.Id = entry.Number;
			msg.Severity = entry.Type == TraceEventType.Error ? "Error" : "Information";
			msg.Type = entry.Category;
			msg.Text = entry.Message;
			msg.Server = Support.Utils.LocalMachineName;
			log.LogMessageXml(PmtMessage.Serialize(msg), null);
		}

		public override bool Equals(object obj)
		{
			return obj is DbTraceListener;
		}

		public override int GetHashCode()
		{
			return typeof(DbTraceListener).GetHashCode();
		}
	}
}
