/*
 * Caches format file names by ID, using BtFormatFileNamesEntity rows through the StringIdCache
 * base. The one shared instance comes from Instance. CopyItem turns a row into a StringKeyInfo,
 * ItemToEntity fills an entity for either lookup form, and FindId searches by name.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Provides a cache of Format Name info.
	/// </summary>
	class FormatNameCache : StringIdCache
	{
		// Static member variables
		static readonly FormatNameCache m_Instance;

		public static FormatNameCache Instance
		{
			get { return m_Instance; }
		}

		static FormatNameCache()
		{
			// The single instance is built once, in the static constructor, with the TableScan
			// load method.
			m_Instance = new FormatNameCache(ECacheLoadMethod.TableScan);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private FormatNameCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
            m_capacity = 200;
		}

		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			// Null input or any entity that is not a BtFormatFileNamesEntity yields null instead
			// of an item.
			if (iEntity == null)
				return null;
			BtFormatFileNamesEntity entity = iEntity as BtFormatFileNamesEntity;
			if (entity == null)
				return null;
			return new StringKeyInfo(entity.FileNameID, entity.Name);
		}


		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtFormatFileNamesEntity entity = iEntity as BtFormatFileNamesEntity;
			if (entity == null)
				return;

			// Null or empty text fills only FileNameID from the item's ID. Any other text fills
			// the secondary key, sets the sub-key flag and copies the text into Name.
			if (string.IsNullOrEmpty(sText))
				entity.FileNameID = item.ID;
			else
			{
				entity.SecondaryKey = item.Key;
				entity.FlagSelectedForSubKey(true);
				entity.Name = sText;
			}

		}

		public int FindId(string sName, EntityConnection connection)
		{
            StringKeyInfo keyInfo = new StringKeyInfo(sName);
			BtFormatFileNamesEntity entity = EntityFactory.CreateEntity<BtFormatFileNamesEntity>(connection);

			StringKeyInfo key = Find<BtFormatFileNamesEntity>(keyInfo.MatchKey, entity, SearchType.Secondary, true, ETableLockType.None);
			// int.MinValue means no match, so callers must test for it rather than for 0 or -1.
			return key == null ? int.MinValue : key.ID;
		}
	}
}
