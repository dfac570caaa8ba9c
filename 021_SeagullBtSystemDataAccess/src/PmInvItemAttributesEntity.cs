/*
 * Describes a PmInvItemAttributes entity for KeyedDataEntity: an int Id key, an int ItemId, and
 * Name and Value kept as strings rather than the int ids that PmInvEventAttributesEntity uses for
 * the same pair.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvItemAttributesEntity : KeyedDataEntity
	{
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<int> m_itemId = new DbField<int>("ItemId", 0);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbField<string> m_value = new DbField<string>("Value", 0);

		public PmInvItemAttributesEntity() : base("PmInvItemAttributes")
		{
			// All four fields go into m_dbFields, key first.
			m_dbFields = new IDbField[] {
				m_id, m_itemId, m_name, m_value };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public int ItemId { get { return m_itemId.Val; } set { m_itemId.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public string Value { get { return m_value.Val; } set { m_value.Val = value; } }
	}
}
