namespace Seagull.BtSystem.Server
{
	using DataAccess;

	/// <summary>
	/// The class to maintain the cached T_BtPrintJobNames data.
	/// </summary>
	internal class PrintJobNamesCache : StringIdCache
	{
		// the instance of the cache
		private static readonly PrintJobNamesCache m_Instance = new PrintJobNamesCache(ECacheLoadMethod.DynamicWritable);

		/// <summary>The instance of the static instance of <see cref="Seagull.BtSystem.Server.PrintJobNamesCache"/>.</summary>
		public static PrintJobNamesCache Instance
		{
			get { return m_Instance; }
		}

		private PrintJobNamesCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			// Print job names use a capacity of 50, lower than the 1000 of the label object
			// caches.
			this.m_capacity = 50;
		}

		#region - Protected Overrides -

		/// <summary>Copy the given database entity to the string key information object.</summary>
		/// <param name="iEntity">The input data base entity.</param>
		/// <returns>The matched key information object. If the database entity is wrong type, the null value is returned.</returns>
		/// <remarks>The converting conditions<br/><list type="bullet">
		/// <item>The input <paramref name="iEntity"/> is type <see cref="Seagull.BtSystem.DataAccess.BtPrintJobNamesEntity"/>.</item>
		/// </list></remarks>
		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			if (iEntity == null)
			{
				return null;
			}

			BtPrintJobNamesEntity entity = iEntity as BtPrintJobNamesEntity;
			if (entity == null)
			{
				return null;
			}

			// The job name is used as the cached string, in place of a String property.
			return new StringKeyInfo(entity.PrintJobNameID, entity.Name);
		}

		/// <summary>Copy the given string key information and the string to the database entity.</summary>
		/// <param name="item">The key information object.</param>
		/// <param name="sText">The string.</param>
		/// <param name="iEntity">The output data base entity.</param>
		/// <remarks>The converting conditions<br/><list type="bullet">
		/// <item>The input <paramref name="iEntity"/> is cannot be empty type <see cref="Seagull.BtSystem.DataAccess.BtPrintJobNamesEntity"/>.</item>
		/// </list></remarks>
		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtPrintJobNamesEntity entity = iEntity as BtPrintJobNamesEntity;
			if (entity == null)
			{
				return;
			}

			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.Name = sText;
		}

		/// <summary>Find the integer ID from a specified object name.</summary>
		/// <param name="sName">The object name.</param>
		/// <param name="connection">The database connection.</param>
		/// <returns>The ID of the matched entry. If no entry is found in the cache or database, return int.MinValue.</returns>
		public int FindId(string sName, Seagull.BtSystem.DataAccess.EntityConnection connection)
		{
			// Builds a key from the name alone and fills a new entity with that name, so the
			// lookup keys on the name.
			StringKeyInfo key = new StringKeyInfo(sName);
			BtPrintJobNamesEntity entity = EntityFactory.CreateEntity<BtPrintJobNamesEntity>(connection);
			this.ItemToEntity(key, sName, entity);
			// Looks the key up with a read table lock, through the base Find.
			StringKeyInfo item = this.Find(key.MatchKey, entity, 2, true, ETableLockType.Read);
			if (item != null)
			{
				return item.ID;
			}
			// int.MinValue stands for no match, so it cannot be a valid ID.
			return int.MinValue;
		}
		#endregion
	}
}
