namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A row of a table keyed by one int column (the field flagged as the key): looking the row up
	/// or saving it keeps the key in that field.
	/// </summary>
	public abstract class KeyedDataEntity : BaseDataEntity
	{
		protected KeyedDataEntity(string tableName) : base(tableName)
		{
		}

		private DbField<int> Key
		{
			get { return (DbField<int>)KeyField; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			Key.Val = FindKey(bTransactional, bUseLock, false);
			return Key.Val;
		}

		public int Save()
		{
			Key.Val = Insert(true);
			return Key.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			Key.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return Key.Val;
		}

		public override void SaveEntity()
		{
			Key.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			Key.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
