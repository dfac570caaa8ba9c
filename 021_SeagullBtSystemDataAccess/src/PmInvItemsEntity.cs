/*
 * Describes a PmInvItems entity for KeyedDataEntity: an int Id key, a Guid and six int values,
 * each held in a DbField that its property reads and writes through. The type, category,
 * description, part number, notes and total quantity fields repeat the ones on PmInvEventsEntity
 * with the same names and types.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PmInvItemsEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only the key is created with FindMode.FindByKey and an int.MinValue second argument.
		/// </summary>
		private DbField<int> m_id = new DbField<int>("Id", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_guid = new DbField<Guid>("Guid", 0);
		private DbField<int> m_typeId = new DbField<int>("TypeId", 0);
		private DbField<int> m_categoryId = new DbField<int>("CategoryId", 0);
		private DbField<int> m_descriptionId = new DbField<int>("DescriptionId", 0);
		private DbField<int> m_partNumberId = new DbField<int>("PartNumberId", 0);
		private DbField<int> m_notesId = new DbField<int>("NotesId", 0);
		private DbField<int> m_totalQuantity = new DbField<int>("TotalQuantity", 0);

		public PmInvItemsEntity() : base("PmInvItems")
		{
			// Leaving a field out of this array keeps it out of m_dbFields.
			m_dbFields = new IDbField[] {
				m_id, m_guid, m_typeId, m_categoryId, m_descriptionId, m_partNumberId, m_notesId, m_totalQuantity };
		}

		public int Id { get { return m_id.Val; } set { m_id.Val = value; } }
		public Guid Guid { get { return m_guid.Val; } set { m_guid.Val = value; } }
		public int TypeId { get { return m_typeId.Val; } set { m_typeId.Val = value; } }
		public int CategoryId { get { return m_categoryId.Val; } set { m_categoryId.Val = value; } }
		public int DescriptionId { get { return m_descriptionId.Val; } set { m_descriptionId.Val = value; } }
		public int PartNumberId { get { return m_partNumberId.Val; } set { m_partNumberId.Val = value; } }
		public int NotesId { get { return m_notesId.Val; } set { m_notesId.Val = value; } }
		public int TotalQuantity { get { return m_totalQuantity.Val; } set { m_totalQuantity.Val = value; } }
	}
}
