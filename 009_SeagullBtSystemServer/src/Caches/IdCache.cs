using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Ids of rows looked up by a combination of values; a miss asks the database (which finds or
	/// inserts the row) and keeps the id.
	/// </summary>
	public abstract class IdCache
	{
		private readonly Dictionary<string, int> m_ids = new Dictionary<string, int>();

		public void Clear()
		{
			lock (m_ids)
				m_ids.Clear();
		}

		protected int FindId(string key, Func<int> lookup)
		{
			lock (m_ids)
			{
				int id;
				if (m_ids.TryGetValue(key, out id))
					return id;
				id = lookup();
				if (Seagull.BtSystem.Support.Utils.IsValidID(id))
					m_ids[key] = id;
				return id;
			}
		}

		protected static string Key(params object[] values)
		{
			return string.Join("\u0001", Array.ConvertAll(values, v => v == null ? "\u0002" : v.ToString()));
		}
	}
}
