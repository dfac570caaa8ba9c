/*
 * Holds one message log event: a MessageEventID key, a Guid, application, server and instance IDs
 * plus an InstanceGUID, and a message number. It also holds four string IDs for message, severity,
 * category and response, and two times kept as long values. Each value lives in a DbField wrapper
 * that is read and written through its property's Val.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class MessageLogEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only the key passes int.MinValue and FindMode.FindByKey; the rest pass 0.
		/// </summary>
		private DbField<int> m_messageEventID = new DbField<int>("MessageEventID", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_gUID = new DbField<Guid>("GUID", 0);
		private DbField<int> m_applicationID = new DbField<int>("ApplicationID", 0);
		private DbField<int> m_serverID = new DbField<int>("ServerID", 0);
		/// <summary>
		/// InstanceId and InstanceGUID are separate wrappers, and nothing here keeps them in step.
		/// </summary>
		private DbField<int> m_instanceId = new DbField<int>("InstanceId", 0);
		private DbField<Guid> m_instanceGUID = new DbField<Guid>("InstanceGUID", 0);
		private DbField<int> m_number = new DbField<int>("Number", 0);
		/// <summary>
		/// The four StringID fields hold IDs only, not text, and no lookup happens in this class.
		/// </summary>
		private DbField<int> m_messageStringID = new DbField<int>("MessageStringID", 0);
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID", 0);
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID", 0);
		private DbField<int> m_responseStringID = new DbField<int>("ResponseStringID", 0);
		/// <summary>
		/// EventDateTime and UTC are long numbers passed through unchanged and never converted to
		/// DateTime here.
		/// </summary>
		private DbField<long> m_eventDateTime = new DbField<long>("EventDateTime", 0);
		private DbField<long> m_uTC = new DbField<long>("UTC", 0);

		public MessageLogEntity() : base("MessageLog")
		{
			// All thirteen wrappers are listed in declaration order, and any new field must be
			// added here as well.
			m_dbFields = new IDbField[] {
				m_messageEventID, m_gUID, m_applicationID, m_serverID, m_instanceId, m_instanceGUID, m_number, m_messageStringID, m_severityStringID, m_categoryStringID, m_responseStringID, m_eventDateTime, m_uTC };
		}

		public int MessageEventID { get { return m_messageEventID.Val; } set { m_messageEventID.Val = value; } }
		public Guid GUID { get { return m_gUID.Val; } set { m_gUID.Val = value; } }
		public int ApplicationID { get { return m_applicationID.Val; } set { m_applicationID.Val = value; } }
		public int ServerID { get { return m_serverID.Val; } set { m_serverID.Val = value; } }
		public int InstanceId { get { return m_instanceId.Val; } set { m_instanceId.Val = value; } }
		public Guid InstanceGUID { get { return m_instanceGUID.Val; } set { m_instanceGUID.Val = value; } }
		public int Number { get { return m_number.Val; } set { m_number.Val = value; } }
		public int MessageStringID { get { return m_messageStringID.Val; } set { m_messageStringID.Val = value; } }
		public int SeverityStringID { get { return m_severityStringID.Val; } set { m_severityStringID.Val = value; } }
		public int CategoryStringID { get { return m_categoryStringID.Val; } set { m_categoryStringID.Val = value; } }
		public int ResponseStringID { get { return m_responseStringID.Val; } set { m_responseStringID.Val = value; } }
		public long EventDateTime { get { return m_eventDateTime.Val; } set { m_eventDateTime.Val = value; } }
		public long UTC { get { return m_uTC.Val; } set { m_uTC.Val = value; } }
	}
}
