/*
 * Maps an application's name and version values to the id of its Applications row through the
 * IdCache lookup. On a cache miss, it builds an entity on the caller's connection and saves it
 * uniquely.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Ids of the Applications rows (name and version).
	/// </summary>
	public class ApplicationCache : IdCache
	{
		private static readonly ApplicationCache m_instance = new ApplicationCache();

		public static ApplicationCache Instance
		{
			get { return m_instance; }
		}

		public int FindId(string name, string version, int versionId, int major, int minor, int build, EntityConnection connection)
		{
			// Null values get their own marker in the key but are stored as empty strings. So a
			// null and an empty name are cached separately, yet both save the same text.
			return FindId(Key(name, version, versionId, major, minor, build), () =>
			{
				ApplicationsEntity entity = EntityFactory.CreateEntity<ApplicationsEntity>(connection);
				entity.Name = name ?? string.Empty;
				entity.Version = version ?? string.Empty;
				entity.VersionId = versionId;
				entity.VersionMajor = major;
				entity.VersionMinor = minor;
				entity.VersionBuild = build;
				bool bExisted;
				return entity.SaveUnique(out bExisted);
			});
		}
	}
}
