using System;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Caches Printer statii (like READY, ASLEEP, OFFLINE).
	/// </summary>
	internal class PrinterStatusCache : StringIdCache
	{
		private static readonly PrinterStatusCache m_Instance;

		/// <summary>
		/// Global Instance object for the PrinterStatus Cache.
		/// </summary>
		public static PrinterStatusCache Instance
		{
			get { return PrinterStatusCache.m_Instance; }
		}

		static PrinterStatusCache()
		{
			// Create the instance for this object
			m_Instance = new PrinterStatusCache(ECacheLoadMethod.LOAD_AT_STARTUP);
		}

		private PrinterStatusCache(ECacheLoadMethod loadMethod) : base(loadMethod)
		{
			// Room for many more statuses than are expected; the base cache uses this as its
			// capacity.
			m_capacity = 50;	//Only 4 statii's supported - rest is for safety precautions
		}

		/// <summary>
		/// Returns null for a null entity or one of another type, so only printer status rows
		/// become cache items.
		/// </summary>
		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			if (iEntity == null)
				return null;
			PrinterStatusEntity entity = iEntity as PrinterStatusEntity;
			if (entity == null)
				return null;

			return new StringKeyInfo(entity.PrinterStatusID, entity.Status);
		}

		/// <summary>
		/// Sets the key criteria before the text, as the comment below requires; other entity types
		/// are ignored.
		/// </summary>
		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			PrinterStatusEntity entity = iEntity as PrinterStatusEntity;
			if (entity == null)
				return;
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);

			// Only set text component after all criterion are set
			entity.Status = sText;
		}
		
		/// <summary>
		/// Specialized FindID method which "loads" a StringKeyInfo
		/// from the DB, if not already present in the cache.
		/// </summary>
		public int FindId(string sName, EntityConnection connection)
		{
			// Lookup is by name: the item key and the entity text are both the given status name.
			StringKeyInfo item = new StringKeyInfo(sName);
			PrinterStatusEntity entity = EntityFactory.CreateEntity<PrinterStatusEntity>(connection);

			ItemToEntity(item, sName, entity);

			StringKeyInfo foundItem = Find<PrinterStatusEntity>(
				new Predicate<StringKeyInfo>(item.MatchKey),
				entity,
				2,
				true
				);
		
			// Int32.MinValue means the name was found neither in the cache nor in the database.
			if (foundItem != null)
				return foundItem.ID;
			else
				return Int32.MinValue;
		}
	}
}
