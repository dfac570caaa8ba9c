using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Caches string rows (id and text) of one table; a miss looks the row up and, for writable
	/// caches, inserts it. The oldest items go first once the capacity is reached.
	/// </summary>
	public abstract class StringIdCache
	{
		protected int m_capacity = 100;
		protected ECacheLoadMethod m_loadMethod;
		private readonly List<StringKeyInfo> m_items = new List<StringKeyInfo>();

		protected StringIdCache(ECacheLoadMethod loadMethod)
		{
			m_loadMethod = loadMethod;
		}

		protected abstract StringKeyInfo CopyItem(IDataEntity iEntity);

		protected abstract void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity);

		public int Count
		{
			get { lock (m_items) return m_items.Count; }
		}

		public void Clear()
		{
			lock (m_items)
				m_items.Clear();
		}

		/// <summary>
		/// The id of the text, from the cache or the table (inserted when missing and writable);
		/// int.MinValue for no text.
		/// </summary>
		public int FindId(string sText, IDataEntity entity)
		{
			if (string.IsNullOrEmpty(sText))
				return int.MinValue;
			StringKeyInfo key = new StringKeyInfo(sText);
			ItemToEntity(key, key.Text, entity);
			StringKeyInfo item = Find(key.MatchKey, entity, SearchType.Secondary, m_loadMethod != ECacheLoadMethod.DynamicReadOnly, ETableLockType.Read);
			return item == null ? int.MinValue : item.ID;
		}

		/// <summary>
		/// The text of the id, from the cache or the table; null when there is none.
		/// </summary>
		public string FindString(int id, IDataEntity entity)
		{
			StringKeyInfo key = new StringKeyInfo(id, null);
			ItemToEntity(key, null, entity);
			StringKeyInfo item = Find(i => i.ID == id, entity, SearchType.Primary, false, ETableLockType.None);
			return item == null ? null : item.Text;
		}

		protected StringKeyInfo Find<T>(Predicate<StringKeyInfo> match, T entity, int searchType, bool bInsert, ETableLockType lockType = ETableLockType.Undefined)
			where T : IDataEntity
		{
			lock (m_items)
			{
				StringKeyInfo item = m_items.Find(match);
				if (item != null)
					return item;
				if (searchType == SearchType.Secondary && bInsert)
				{
					bool bExisted;
					entity.SaveEntityUnique(searchType, out bExisted);
					item = CopyItem(entity);
				}
				else if (entity.Find(false, false, lockType) > 0)
				{
					item = CopyItem(entity);
				}
				if (item != null)
				{
					if (m_items.Count >= m_capacity && m_items.Count > 0)
						m_items.RemoveAt(0);
					m_items.Add(item);
				}
				return item;
			}
		}
	}
}
