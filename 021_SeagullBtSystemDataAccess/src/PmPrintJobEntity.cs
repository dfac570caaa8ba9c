/*
 * Describes a PmPrintJob entity for KeyedDataEntity with 23 values. These are an int Id key, a
 * Guid, int identifiers for computer, printer, user and spooler, five strings, page and error
 * counters, schedule and creation times as long, and current state and status identifiers. Every
 * value sits in a DbField initialized where it is declared. The constructor gathers all of them
 * into m_dbFields, and each property passes through to its field's Val, so setting a property
 * changes the field object itself.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmPrintJobEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key field is the only one built with FindMode.FindByKey, with int.MinValue as its
		/// second argument where the other fields pass 0.
		/// </summary>
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_guid = new DbField<Guid>("Guid", 0);
		private DbField<int> m_computerId = new DbField<int>("ComputerId", 0);
		private DbField<int> m_printerId = new DbField<int>("PrinterId", 0);
		private DbField<int> m_userId = new DbField<int>("UserId", 0);
		private DbField<int> m_spoolerId = new DbField<int>("SpoolerId", 0);
		/// <summary>
		/// These are five string fields in a row; the class performs no length or null check, so
		/// whatever is assigned goes straight to the field.
		/// </summary>
		private DbField<string> m_client = new DbField<string>("Client", 0);
		private DbField<string> m_document = new DbField<string>("Document", 0);
		private DbField<string> m_dataType = new DbField<string>("DataType", 0);
		private DbField<string> m_notifyUser = new DbField<string>("NotifyUser", 0);
		private DbField<string> m_printProcessor = new DbField<string>("PrintProcessor", 0);
		/// <summary>
		/// Size and the page, error and warning counts are ints with no relation enforced here, so
		/// nothing in this class stops PrintedPages from exceeding TotalPages.
		/// </summary>
		private DbField<int> m_size = new DbField<int>("Size", 0);
		private DbField<int> m_totalPages = new DbField<int>("TotalPages", 0);
		private DbField<int> m_printedPages = new DbField<int>("PrintedPages", 0);
		private DbField<int> m_numberOfErrors = new DbField<int>("NumberOfErrors", 0);
		private DbField<int> m_numberOfWarnings = new DbField<int>("NumberOfWarnings", 0);
		private DbField<int> m_schedulePriority = new DbField<int>("SchedulePriority", 0);
		/// <summary>
		/// Schedule and creation times are stored as long values, not DateTime, and this class does
		/// no conversion in either direction.
		/// </summary>
		private DbField<long> m_scheduleStartTime = new DbField<long>("ScheduleStartTime", 0);
		private DbField<long> m_scheduleUntilTime = new DbField<long>("ScheduleUntilTime", 0);
		private DbField<long> m_createdDateTime = new DbField<long>("CreatedDateTime", 0);
		private DbField<long> m_createdUTC = new DbField<long>("CreatedUTC", 0);
		/// <summary>
		/// State and status are kept as int identifiers, not text.
		/// </summary>
		private DbField<int> m_currentStateId = new DbField<int>("CurrentStateId", 0);
		private DbField<int> m_currentStatusId = new DbField<int>("CurrentStatusId", 0);

		public PmPrintJobEntity() : base("PmPrintJob")
		{
			// Array order follows declaration order, 23 entries; a new field must be appended here
			// as well, or it is left out of m_dbFields.
			m_dbFields = new IDbField[] {
				m_id, m_guid, m_computerId, m_printerId, m_userId, m_spoolerId, m_client, m_document, m_dataType, m_notifyUser, m_printProcessor, m_size, m_totalPages, m_printedPages, m_numberOfErrors, m_numberOfWarnings, m_schedulePriority, m_scheduleStartTime, m_scheduleUntilTime, m_createdDateTime, m_createdUTC, m_currentStateId, m_currentStatusId };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public Guid Guid { get { return m_guid.Val; } set { m_guid.Val = value; } }
		public int ComputerId { get { return m_computerId.Val; } set { m_computerId.Val = value; } }
		public int PrinterId { get { return m_printerId.Val; } set { m_printerId.Val = value; } }
		public int UserId { get { return m_userId.Val; } set { m_userId.Val = value; } }
		public int SpoolerId { get { return m_spoolerId.Val; } set { m_spoolerId.Val = value; } }
		public string Client { get { return m_client.Val; } set { m_client.Val = value; } }
		public string Document { get { return m_document.Val; } set { m_document.Val = value; } }
		public string DataType { get { return m_dataType.Val; } set { m_dataType.Val = value; } }
		public string NotifyUser { get { return m_notifyUser.Val; } set { m_notifyUser.Val = value; } }
		public string PrintProcessor { get { return m_printProcessor.Val; } set { m_printProcessor.Val = value; } }
		public int Size { get { return m_size.Val; } set { m_size.Val = value; } }
		public int TotalPages { get { return m_totalPages.Val; } set { m_totalPages.Val = value; } }
		public int PrintedPages { get { return m_printedPages.Val; } set { m_printedPages.Val = value; } }
		public int NumberOfErrors { get { return m_numberOfErrors.Val; } set { m_numberOfErrors.Val = value; } }
		public int NumberOfWarnings { get { return m_numberOfWarnings.Val; } set { m_numberOfWarnings.Val = value; } }
		public int SchedulePriority { get { return m_schedulePriority.Val; } set { m_schedulePriority.Val = value; } }
		public long ScheduleStartTime { get { return m_scheduleStartTime.Val; } set { m_scheduleStartTime.Val = value; } }
		public long ScheduleUntilTime { get { return m_scheduleUntilTime.Val; } set { m_scheduleUntilTime.Val = value; } }
		public long CreatedDateTime { get { return m_createdDateTime.Val; } set { m_createdDateTime.Val = value; } }
		public long CreatedUTC { get { return m_createdUTC.Val; } set { m_createdUTC.Val = value; } }
		public int CurrentStateId { get { return m_currentStateId.Val; } set { m_currentStateId.Val = value; } }
		public int CurrentStatusId { get { return m_currentStatusId.Val; } set { m_currentStatusId.Val = value; } }
	}
}
