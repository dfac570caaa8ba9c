using System;
using System.Collections.Generic;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Runs XML script requests (reprints, previews) on the print engine, one at a time, and returns
	/// the engine's messages and response document.
	/// </summary>
	internal class BtRequestManager
	{
		private static readonly BtRequestManager m_instance = new BtRequestManager();
		private readonly object m_lock = new object();
		private TaskManager m_taskManager;

		public static BtRequestManager Instance
		{
			get { return m_instance; }
		}

		public BtRequestResult Execute(string xmlRequest, Guid requestGuid)
		{
			XMLRequestTask task = new XMLRequestTask(xmlRequest);
			lock (m_lock)
			{
				if (m_taskManager == null)
				{
					m_taskManager = new TaskManager();
					m_taskManager.Start(1);
				}
				m_taskManager.TaskQueue.QueueTaskAndWait(task, -1);
			}
			BtRequestResult result = new BtRequestResult();
			result.Response = task.Response;
			List<PmtMessage> messages = new List<PmtMessage>();
			foreach (Message message in task.Messages)
			{
				PmtMessage pmt = new PmtMessage();
				pmt.Application = BtStringResources.BtStrings.IDS_BARTENDER;
				pmt.Id = message.ID;
				pmt.Severity = message.Severity.ToString();
				pmt.Type = message.Category;
				pmt.Text = message.Text;
				pmt.Server = Seagull.BtSystem.Support.Utils.LocalMachineName;
				messages.Add(pmt);
			}
			if (messages.Count > 0)
				result.Messages = messages.ToArray();
			return result;
		}

		/// <summary>
		/// Requests run to their end once queued; there is nothing to abort.
		/// </summary>
		public void Abort(Guid requestGuid)
		{
		}
	}
}
