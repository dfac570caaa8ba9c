using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Ids of the StringResources rows: a category's strings and enumerations.
	/// </summary>
	public class StringResourceCache : IdCache
	{
		private static readonly StringResourceCache m_instance = new StringResourceCache();

		public static StringResourceCache Instance
		{
			get { return m_instance; }
		}

		/// <summary>
		/// The id of the category's string (added when new).
		/// </summary>
		public int FindId(EResourceCategories category, string text, EntityConnection connection)
		{
			return FindId(Key(category, "s", text), () =>
			{
				StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
				entity.CategoryID = (int)category;
				entity.String = text ?? string.Empty;
				bool bExisted;
				return entity.SaveUnique(out bExisted);
			});
		}

		/// <summary>
		/// The id of the category's enumeration value (added, with its number as text, when new).
		/// </summary>
		public int FindId(EResourceCategories category, int enumeration, EntityConnection connection)
		{
			return FindId(Key(category, "e", enumeration), () =>
			{
				StringResourcesEntity entity = EntityFactory.CreateEntity<StringResourcesEntity>(connection);
				entity.CategoryID = (int)category;
				entity.Enumeration = enumeration;
				int id = entity.LookupKey(true, false);
				if (id == int.MinValue)
				{
					entity.String = enumeration.ToString();
					id = entity.Save();
				}
				return id;
			});
		}

		/// <summary>
		/// Forgets the cached ids, so strings changed in the table are read again.
		/// </summary>
		public void UpdateWithNewValues()
		{
			Clear();
		}
	}
}
