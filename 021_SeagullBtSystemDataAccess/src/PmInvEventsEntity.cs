/*
 * Describes a PmInvEvents entity for KeyedDataEntity: an int Id key followed by two Guids, a run
 * of int identifiers, two quantity counters and two time values kept as long. Each value lives in
 * a DbField created as a member initializer. The constructor collects all of them into m_dbFields,
 * and every public property reads or writes the Val of its field, so the entity keeps no copies of
 * its own.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvEventsEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key field is the only one created with FindMode.FindByKey, and it takes int.MinValue
		/// as its second argument instead of 0.
		/// </summary>
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_guid = new DbField<Guid>("Guid", 0);
		private DbField<int> m_eventId = new DbField<int>("EventId", 0);
		private DbField<int> m_applicationId = new DbField<int>("ApplicationId", 0);
		private DbField<int> m_instanceId = new DbField<int>("InstanceId", 0);
		private DbField<Guid> m_instanceGuid = new DbField<Guid>("InstanceGuid", 0);
		private DbField<int> m_computerId = new DbField<int>("ComputerId", 0);
		private DbField<int> m_userId = new DbField<int>("UserId", 0);
		private DbField<int> m_itemId = new DbField<int>("ItemId", 0);
		private DbField<int> m_severityStringID = new DbField<int>("SeverityStringID", 0);
		private DbField<int> m_categoryStringID = new DbField<int>("CategoryStringID", 0);
		/// <summary>
		/// This one is spelled MessageStringId, unlike SeverityStringID and CategoryStringID; the
		/// string passed to each DbField matches its property name exactly.
		/// </summary>
		private DbField<int> m_messageStringId = new DbField<int>("MessageStringId", 0);
		private DbField<int> m_typeId = new DbField<int>("TypeId", 0);
		private DbField<int> m_categoryId = new DbField<int>("CategoryId", 0);
		private DbField<int> m_descriptionId = new DbField<int>("DescriptionId", 0);
		private DbField<int> m_partNumberId = new DbField<int>("PartNumberId", 0);
		private DbField<int> m_notesId = new DbField<int>("NotesId", 0);
		/// <summary>
		/// QuantityDelta and TotalQuantity are plain ints with no range check in this class, so any
		/// value, negative included, goes straight to the field.
		/// </summary>
		private DbField<int> m_quantityDelta = new DbField<int>("QuantityDelta", 0);
		private DbField<int> m_totalQuantity = new DbField<int>("TotalQuantity", 0);
		/// <summary>
		/// Both time fields are long rather than DateTime, unlike SystemDataEntity, which stores
		/// LastWriteTime as DbField&lt;DateTime&gt;; this class does no conversion.
		/// </summary>
		private DbField<long> m_dateTime = new DbField<long>("DateTime", 0);
		private DbField<long> m_uTC = new DbField<long>("UTC", 0);

		public PmInvEventsEntity() : base("PmInvEvents")
		{
			// The array lists all 21 fields in declaration order; a field added above but not here
			// stays out of m_dbFields.
			m_dbFields = new IDbField[] {
				m_id, m_guid, m_eventId, m_applicationId, m_instanceId, m_instanceGuid, m_computerId, m_userId, m_itemId, m_severityStringID, m_categoryStringID, m_messageStringId, m_typeId, m_categoryId, m_descriptionId, m_partNumberId, m_notesId, m_quantityDelta, m_totalQuantity, m_dateTime, m_uTC };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public Guid Guid { get { return m_guid.Val; } set { m_guid.Val = value; } }
		public int EventId { get { return m_eventId.Val; } set { m_eventId.Val = value; } }
		public int ApplicationId { get { return m_applicationId.Val; } set { m_applicationId.Val = value; } }
		public int InstanceId { get { return m_instanceId.Val; } set { m_instanceId.Val = value; } }
		public Guid InstanceGuid { get { return m_instanceGuid.Val; } set { m_instanceGuid.Val = value; } }
		public int ComputerId { get { return m_computerId.Val; } set { m_computerId.Val = value; } }
		public int UserId { get { return m_userId.Val; } set { m_userId.Val = value; } }
		public int ItemId { get { return m_itemId.Val; } set { m_itemId.Val = value; } }
		public int SeverityStringID { get { return m_severityStringID.Val; } set { m_severityStringID.Val = value; } }
		public int CategoryStringID { get { return m_categoryStringID.Val; } set { m_categoryStringID.Val = value; } }
		public int MessageStringId { get { return m_messageStringId.Val; } set { m_messageStringId.Val = value; } }
		public int TypeId { get { return m_typeId.Val; } set { m_typeId.Val = value; } }
		public int CategoryId { get { return m_categoryId.Val; } set { m_categoryId.Val = value; } }
		public int DescriptionId { get { return m_descriptionId.Val; } set { m_descriptionId.Val = value; } }
		public int PartNumberId { get { return m_partNumberId.Val; } set { m_partNumberId.Val = value; } }
		public int NotesId { get { return m_notesId.Val; } set { m_notesId.Val = value; } }
		public int QuantityDelta { get { return m_quantityDelta.Val; } set { m_quantityDelta.Val = value; } }
		public int TotalQuantity { get { return m_totalQuantity.Val; } set { m_totalQuantity.Val = value; } }
		/// <summary>
		/// Because this class has a member named DateTime, the simple name DateTime inside the
		/// class refers to this long property, so the System.DateTime type must be written in full
		/// here.
		/// </summary>
		public long DateTime { get { return m_dateTime.Val; } set { m_dateTime.Val = value; } }
		public long UTC { get { return m_uTC.Val; } set { m_uTC.Val = value; } }
	}
}
