/*
 * Stores messages sent by remote callers in the MessageLog table by queueing each one rather than
 * writing it during the call. LogMessageXml stamps the message with local and UTC times and hands
 * a work item to the shared JobThreadManager, whose worker later runs Execute. Execute parses the
 * XML and resolves the application, server and string IDs on one transactional connection. It then
 * saves and commits a single row. A message that does not parse is dropped without retry, and
 * logging errors are traced off the database.
 */
using System;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Remote message log: each message (a serialized PmtMessage) is queued and written to the
	/// MessageLog table by a worker thread.
	/// </summary>
	public class MessageLog : MarshalByRefObject, IMessageLog
	{
		private readonly JobThreadManager m_jobThreadManager;

		public MessageLog(JobThreadManager jobThreadManager)
		{
			m_jobThreadManager = jobThreadManager;
		}

		/// <summary>
		/// The data argument is not used. Both times are taken here at the call, so the row records
		/// when the message arrived rather than when a worker reached it.
		/// </summary>
		public void LogMessageXml(string xml, object data)
		{
			LogMessageWorkItem item = new LogMessageWorkItem();
			item.Xml = xml;
			item.DateTime = DateTime.Now;
			item.UTC = DateTime.UtcNow;
			m_jobThreadManager.QueueUserWorkItem(item);
		}

		[Serializable]
		private class LogMessageWorkItem : BaseUserWorkItem
		{
			public string Xml;
			public DateTime DateTime;
			public DateTime UTC;

			protected override bool Execute(object stateInfo)
			{
				PmtMessage msg = PmtMessage.Deserialize(Xml);
				// The XML did not yield a message, and retrying the same text cannot change that,
				// so retry mode is cancelled and false is returned.
				if (msg == null)
				{
					CancelRetryMode();
					return false;
				}
				// m_connection comes from the base class; opening the transaction here puts the
				// lookups below and the save under one commit.
				m_connection = EntityFactory.CreateConnection(true);
				m_connection.BeginTransaction();
				MessageLogEntity mle = EntityFactory.CreateEntity<MessageLogEntity>(m_connection);
				StringResourceCache src = StringResourceCache.Instance;
				mle.ApplicationID = ApplicationCache.Instance.FindId(msg.Application, null, 0, 0, 0, 0, m_connection);
				// An empty Server falls back to this host's own server ID; otherwise the named
				// server is looked up within this host's domain.
				mle.ServerID = string.IsNullOrEmpty(msg.Server) ? ServerInfo.GetId(false, m_connection)
					: ServerInfo.GetId(false, m_connection, msg.Server, ServerInfo.Domain, ServerInfo.IsPartOfDomain);
				mle.Number = msg.Id;
				// A message without a GUID (Guid.Empty) gets a fresh one, so every stored row
				// carries a non-empty GUID.
				mle.GUID = msg.Guid == Guid.Empty ? Guid.NewGuid() : msg.Guid;
				mle.MessageStringID = MessageStringCache.Instance.FindId(msg.Text, EntityFactory.CreateEntity<MessageStringsEntity>(m_connection));
				mle.SeverityStringID = src.FindId(EResourceCategories.Severity, msg.Severity, m_connection);
				mle.CategoryStringID = src.FindId(EResourceCategories.Categories, msg.Type, m_connection);
				mle.ResponseStringID = src.FindId(EResourceCategories.MessageResponses, msg.MessageResponse, m_connection);
				// Both times are stored as ticks: EventDateTime holds local time and UTC holds the
				// same instant in UTC.
				mle.EventDateTime = DateTime.Ticks;
				mle.UTC = UTC.Ticks;
				mle.Save();
				m_connection.CommitTransaction();
				return true;
			}

			/// <summary>
			/// A message that cannot be logged is traced off the database, so it is not queued again.
			/// </summary>
			protected override void LogErrorMessage(string message)
			{
				Seagull.BtSystem.Diagnostics.DataServiceTrace.TraceErrorNoDb(Seagull.BtSystem.Support.MsgNum.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR, message);
			}

			public override string MessagePrefix
			{
				get { return BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": "; }
			}

			public override int DataSize
			{
				// Estimated bytes at two per UTF-16 char; for example, a 500-char Xml counts as
				// 1000 and a null Xml as 0.
				get { return Xml == null ? 0 : 2 * Xml.Length; }
			}
		}
	}
}
