namespace Seagull.BtSystem.Server
{
	using DataAccess;

	/// <summary>
	/// The class to maintain the cached T_BtObjectStringValues data.
	/// </summary>
	internal class LabelObjectStringCache : StringIdCache
	{
		// the instance of the cache
		private static readonly LabelObjectStringCache m_Instance = new LabelObjectStringCache(ECacheLoadMethod.DynamicWritable);


		/// <summary>The instance of the static instance <see cref="Seagull.BtSystem.Server.LabelObjectStringCache"/>.</summary>
		public static LabelObjectStringCache Instance
		{
			get { return m_Instance; }
		}

		private LabelObjectStringCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			// Upper bound handed to the StringIdCache base; the two other label object caches use
			// the same 1000, and the print job name cache uses 50.
			this.m_capacity = 1000;
		}

		#region - Protected Overrides -

		/// <summary>Copy the given database entity to the string key information object.</summary>
		/// <param name="iEntity">The input data base entity.</param>
		/// <returns>The matched key information object. If the database entity is wrong type, the null value is returned.</returns>
		/// <remarks>The converting conditions<br/><list type="bullet">
		/// <item>The input <paramref name="iEntity"/> is type <see cref="Seagull.BtSystem.DataAccess.BtSubStringValuesEntity"/>.</item>
		/// </list></remarks>
		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			// A null entity and an entity of another type both give null, so the base cache
			// receives no item from either.
			if (iEntity == null)
			{
				return null;
			}

			BtSubStringValuesEntity entity = iEntity as BtSubStringValuesEntity;
			if (entity == null)
			{
				return null;
			}

			// The database ID and the stored string become the cached pair; SecondaryKey is not
			// read back here.
			return new StringKeyInfo(entity.SubStringValueID, entity.String);
		}

		/// <summary>Copy the given string key information and the string to the database entity.</summary>
		/// <param name="item">The key information object.</param>
		/// <param name="sText">The string.</param>
		/// <param name="iEntity">The output data base entity.</param>
		/// <remarks>The converting conditions<br/><list type="bullet">
		/// <item>The input <paramref name="iEntity"/> is cannot be empty type <see cref="Seagull.BtSystem.DataAccess.BtSubStringValuesEntity"/>.</item>
		/// </list></remarks>
		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			// An entity of any other type is left untouched, with no exception.
			BtSubStringValuesEntity entity = iEntity as BtSubStringValuesEntity;
			if (entity == null)
			{
				return;
			}

			// SecondaryKey is set and flagged as the selected sub key, so a lookup of this entity
			// goes by the string key rather than by the ID.
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.String = sText;
		}
		#endregion
	}
}
