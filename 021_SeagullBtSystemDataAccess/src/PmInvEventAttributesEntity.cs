/*
 * Describes a PmInvEventAttributes entity for KeyedDataEntity as four int fields: an Id key plus
 * EventId, NameId and ValueId, all held in field objects that the properties pass through to.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvEventAttributesEntity : KeyedDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<int> m_eventId = new DbField<int>("EventId", 0);
		private DbField<int> m_nameId = new DbField<int>("NameId", 0);
		private DbField<int> m_valueId = new DbField<int>("ValueId", 0);

		public PmInvEventAttributesEntity() : base("PmInvEventAttributes")
		{
			// Every field declared above must also appear in this array, or it stays out of
			// m_dbFields.
			m_dbFields = new IDbField[] {
				m_id, m_eventId, m_nameId, m_valueId };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public int EventId { get { return m_eventId.Val; } set { m_eventId.Val = value; } }
		public int NameId { get { return m_nameId.Val; } set { m_nameId.Val = value; } }
		public int ValueId { get { return m_valueId.Val; } set { m_valueId.Val = value; } }
	}
}
