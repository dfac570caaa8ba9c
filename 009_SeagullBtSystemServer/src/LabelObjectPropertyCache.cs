namespace Seagull.BtSystem.Server
{
	using DataAccess;

	/// <summary>The class to maintain the cached T_BtObjectPropertyValues data.</summary>
	internal class LabelObjectPropertyCache : StringIdCache
	{
		private static readonly LabelObjectPropertyCache m_Instance = new LabelObjectPropertyCache(ECacheLoadMethod.DynamicWritable);

		/// <summary>The instance of the static instance <see cref="Seagull.BtSystem.Server.LabelObjectPropertyCache"/>.</summary>
		public static LabelObjectPropertyCache Instance
		{
			get { return m_Instance; }
		}

		private LabelObjectPropertyCache(ECacheLoadMethod loadMethod)
			: base(loadMethod)
		{
			// Same capacity as the label object string cache; the print job name cache holds only
			// 50.
			this.m_capacity = 1000;
		}

		#region - Protected Overrides -

		/// <summary>Copy the given database entity to the string key information object.</summary>
		/// <param name="iEntity">The input data base entity.</param>
		/// <returns>The matched key information object. If the database entity is wrong type, the null value is returned.</returns>
		/// <remarks>The converting conditions<br/><list type="bullet">
		/// <item>The input <paramref name="iEntity"/> is type <see cref="Seagull.BtSystem.DataAccess.BtObjectPropertyValuesEntity"/>.</item>
		/// </list></remarks>
		protected override StringKeyInfo CopyItem(IDataEntity iEntity)
		{
			if (iEntity == null)
			{
				return null;
			}

			// Only BtObjectPropertyValuesEntity maps to an item; null or any other type gives
			// null.
			BtObjectPropertyValuesEntity entity = iEntity as BtObjectPropertyValuesEntity;
			if (entity == null)
			{
				return null;
			}

			return new StringKeyInfo(entity.ObjectPropertyValueID, entity.String);
		}

		/// <summary>Copy the given string key information and the string to the database entity.</summary>
		/// <param name="item">The key information object.</param>
		/// <param name="sText">The string.</param>
		/// <param name="iEntity">The output data base entity.</param>
		/// <remarks>The converting conditions<br/><list type="bullet">
		/// <item>The input <paramref name="iEntity"/> is cannot be empty type <see cref="Seagull.BtSystem.DataAccess.BtObjectPropertyValuesEntity"/>.</item>
		/// </list></remarks>
		protected override void ItemToEntity(StringKeyInfo item, string sText, IDataEntity iEntity)
		{
			BtObjectPropertyValuesEntity entity = iEntity as BtObjectPropertyValuesEntity;
			if (entity == null)
			{
				return;
			}

			// With no text, the entity is keyed by the known ID and SecondaryKey and String stay
			// unset. This is the one place among the three caches where an empty string is not
			// stored as a value.
			if (string.IsNullOrEmpty(sText))
			{
				entity.ObjectPropertyValueID = item.ID;
				return;
			}

			// With text, the lookup goes by the string key, as in the other string caches.
			entity.SecondaryKey = item.Key;
			entity.FlagSelectedForSubKey(true);
			entity.String = sText;
		}
		#endregion
	}
}
