/*
 * Resolves BtOutputFileNames texts and ids through the StringIdCache base, as one DynamicWritable
 * instance with a capacity of 100. CopyItem turns a row into an id/name pair, and ItemToEntity
 * prepares an entity for the base's lookups and writes.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Caches the rows of BtOutputFileNames (id and text).
	/// </summary>
	internal class PrintToFileNameCache : StringIdCache
	{
		private static readonly PrintToFileNameCache m_Instance = new PrintToFileNameCache(ECacheLoadMethod.DynamicWritable);

		public static PrintToFileNameCache Instance
		{
			get { return m_Instance; }
		}

		private PrintToFileNameCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			m_capacity = 100;
		}

		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			BtOutputFileNamesEntity entity = iEntity as BtOutputFileNamesEntity;
			return entity == null ? null : new StringKeyInfo(entity.FileNameID, entity.Name);
		}

		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtOutputFileNamesEntity entity = iEntity as BtOutputFileNamesEntity;
			if (entity == null)
				return;
			// Empty text fills only FileNameID for a lookup by id. Otherwise the key is flagged
			// for the sub-key and the name is written.
			if (string.IsNullOrEmpty(sText))
			{
				entity.FileNameID = item.ID;
				return;
			}
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.Name = sText;
		}
	}
}
