/*
 * Resolves BtObjectNames texts and ids through the StringIdCache base, as a single DynamicWritable
 * instance. It supplies the two conversions the base needs: CopyItem reads a row into an id/text
 * pair, and ItemToEntity fills an entity either to find a row by id or to write its text.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Caches the rows of BtObjectNames (id and text).
	/// </summary>
	internal class LabelObjectNameCache : StringIdCache
	{
		/// <summary>
		/// Ids of the predefined object property names (rows the schema creates).
		/// </summary>
		public const int cnObjectStringNameID = 1;
		public const int cnHumanReadableValueNameID = 2;
		public const int cnHexEncodedValueNameID = 3;
		/// <summary>
		/// Equals the highest of the predefined ids above.
		/// </summary>
		public const int cnLastPredefinedNameID = 3;

		private static readonly LabelObjectNameCache m_Instance = new LabelObjectNameCache(ECacheLoadMethod.DynamicWritable);

		public static LabelObjectNameCache Instance
		{
			get { return m_Instance; }
		}

		private LabelObjectNameCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			m_capacity = 1000;
		}

		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			BtObjectNamesEntity entity = iEntity as BtObjectNamesEntity;
			return entity == null ? null : new StringKeyInfo(entity.ObjectNameID, entity.Name);
		}

		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtObjectNamesEntity entity = iEntity as BtObjectNamesEntity;
			if (entity == null)
				return;
			// With no text, only the id is set, so the entity serves a lookup by id. Otherwise the
			// item's key is written and flagged for the sub-key, together with the text.
			if (string.IsNullOrEmpty(sText))
			{
				entity.ObjectNameID = item.ID;
				return;
			}
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.Name = sText;
		}
	}
}
