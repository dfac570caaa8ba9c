/*
 * Describes a PmPrinterEvents entity for KeyedDataEntity: an int Id key, two Guids, and two time
 * values kept as long. It also holds int identifiers for event, application, instance, computer,
 * printer, severity, category, message, printer state, print job and print job state. Each value
 * is a DbField member, the constructor hands all sixteen to m_dbFields, and the properties only
 * forward to each field's Val.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmPrinterEventsEntity : KeyedDataEntity
	{
		/// <summary>
		/// As in the other entities, the key is the only field created with FindMode.FindByKey and
		/// int.MinValue.
		/// </summary>
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_guid = new DbField<Guid>("Guid", 0);
		private DbField<int> m_eventId = new DbField<int>("EventId", 0);
		private DbField<int> m_applicationId = new DbField<int>("ApplicationId", 0);
		private DbField<int> m_instanceId = new DbField<int>("InstanceId", 0);
		private DbField<Guid> m_instanceGuid = new DbField<Guid>("InstanceGuid", 0);
		private DbField<int> m_computerId = new DbField<int>("ComputerId", 0);
		private DbField<int> m_printerId = new DbField<int>("PrinterId", 0);
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID", 0);
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID", 0);
		private DbField<int> m_messageId = new DbField<int>("MessageId", 0);
		private DbField<int> m_printerStateId = new DbField<int>("PrinterStateId", 0);
		/// <summary>
		/// PrintJobId and PrintJobStateId are plain ints stored without any check in this class.
		/// </summary>
		private DbField<int> m_printJobId = new DbField<int>("PrintJobId", 0);
		private DbField<int> m_printJobStateId = new DbField<int>("PrintJobStateId", 0);
		private DbField<long> m_dateTime = new DbField<long>("DateTime", 0);
		private DbField<long> m_uTC = new DbField<long>("UTC", 0);

		public PmPrinterEventsEntity() : base("PmPrinterEvents")
		{
			// A DbField declared above but missing from this array stays out of m_dbFields.
			m_dbFields = new IDbField[] {
				m_id, m_guid, m_eventId, m_applicationId, m_instanceId, m_instanceGuid, m_computerId, m_printerId, m_severityStringID, m_categoryStringID, m_messageId, m_printerStateId, m_printJobId, m_printJobStateId, m_dateTime, m_uTC };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public Guid Guid { get { return m_guid.Val; } set { m_guid.Val = value; } }
		public int EventId { get { return m_eventId.Val; } set { m_eventId.Val = value; } }
		public int ApplicationId { get { return m_applicationId.Val; } set { m_applicationId.Val = value; } }
		public int InstanceId { get { return m_instanceId.Val; } set { m_instanceId.Val = value; } }
		public Guid InstanceGuid { get { return m_instanceGuid.Val; } set { m_instanceGuid.Val = value; } }
		public int ComputerId { get { return m_computerId.Val; } set { m_computerId.Val = value; } }
		public int PrinterId { get { return m_printerId.Val; } set { m_printerId.Val = value; } }
		public int SeverityStringID { get { return m_severityStringID.Val; } set { m_severityStringID.Val = value; } }
		public int CategoryStringID { get { return m_categoryStringID.Val; } set { m_categoryStringID.Val = value; } }
		public int MessageId { get { return m_messageId.Val; } set { m_messageId.Val = value; } }
		public int PrinterStateId { get { return m_printerStateId.Val; } set { m_printerStateId.Val = value; } }
		public int PrintJobId { get { return m_printJobId.Val; } set { m_printJobId.Val = value; } }
		public int PrintJobStateId { get { return m_printJobStateId.Val; } set { m_printJobStateId.Val = value; } }
		/// <summary>
		/// The member named DateTime makes the simple name DateTime inside this class mean this
		/// long property, so the System.DateTime type has to be written in full here.
		/// </summary>
		public long DateTime { get { return m_dateTime.Val; } set { m_dateTime.Val = value; } }
		public long UTC { get { return m_uTC.Val; } set { m_uTC.Val = value; } }
	}
}
