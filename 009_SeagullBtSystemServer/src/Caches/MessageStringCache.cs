/*
 * Resolves MessageStrings texts and ids through the StringIdCache base, as one DynamicWritable
 * instance with a capacity of 500. CopyItem reads a row into an id/text pair, and ItemToEntity
 * fills an entity for the base's lookups and writes.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Caches the rows of MessageStrings (id and text).
	/// </summary>
	internal class MessageStringCache : StringIdCache
	{
		private static readonly MessageStringCache m_Instance = new MessageStringCache(ECacheLoadMethod.DynamicWritable);

		public static MessageStringCache Instance
		{
			get { return m_Instance; }
		}

		private MessageStringCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			m_capacity = 500;
		}

		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			MessageStringsEntity entity = iEntity as MessageStringsEntity;
			return entity == null ? null : new StringKeyInfo(entity.MessageStringID, entity.String);
		}

		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			MessageStringsEntity entity = iEntity as MessageStringsEntity;
			if (entity == null)
				return;
			// Empty text means a lookup by id alone. Non-empty text also sets the key and flags it
			// for the sub-key.
			if (string.IsNullOrEmpty(sText))
			{
				entity.MessageStringID = item.ID;
				return;
			}
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.String = sText;
		}
	}
}
