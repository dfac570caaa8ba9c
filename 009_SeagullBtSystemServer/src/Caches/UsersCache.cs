/*
 * Maps a user name to the id of its Users row through the IdCache lookup, saving a unique row on a
 * miss.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Ids of the Users rows by user name.
	/// </summary>
	public class UsersCache : IdCache
	{
		private static readonly UsersCache m_instance = new UsersCache();

		public static UsersCache Instance
		{
			get { return m_instance; }
		}

		public int FindId(string name, EntityConnection connection)
		{
			return FindId(Key(name), () =>
			{
				UsersEntity entity = EntityFactory.CreateEntity<UsersEntity>(connection);
				// A null name is saved as an empty string but keyed apart from "".
				entity.Name = name ?? string.Empty;
				bool bExisted;
				return entity.SaveUnique(out bExisted);
			});
		}
	}
}
