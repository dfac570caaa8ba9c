using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvEventAttributesEntity : BaseDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", -2147483648, 1);
		private DbField<int> m_eventId = new DbField<int>("EventId", 0);
		private DbField<int> m_nameId = new DbField<int>("NameId", 0);
		private DbField<int> m_valueId = new DbField<int>("ValueId", 0);

		public PmInvEventAttributesEntity() : base("PmInvEventAttributes")
		{
			m_dbFields = new IDbField[] {
				m_id, m_eventId, m_nameId, m_valueId };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public int EventId { get { return m_eventId.Val; } set { m_eventId.Val = value; } }
		public int NameId { get { return m_nameId.Val; } set { m_nameId.Val = value; } }
		public int ValueId { get { return m_valueId.Val; } set { m_valueId.Val = value; } }

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_id.Val = FindKey(bTransactional, bUseLock, false);
			return m_id.Val;
		}

		public int Save()
		{
			m_id.Val = Insert(true);
			return m_id.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, 3, out bExisted);
			return m_id.Val;
		}

		public override void SaveEntity()
		{
			m_id.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_id.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
