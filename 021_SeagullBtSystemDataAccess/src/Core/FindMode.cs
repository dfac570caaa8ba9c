namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Field flag numbers that select the columns a lookup matches on.
	/// </summary>
	public static class FindMode
	{
		public const int FindByKey = 1;
		public const int FindBySecondaryKey = 2;
		public const int FindBySelected = 3;
		public const int FindByWhere = 4;
	}

	/// <summary>
	/// Search kinds of the string caches (same numbers as FindMode).
	/// </summary>
	public static class SearchType
	{
		public const int Primary = FindMode.FindByKey;
		public const int Secondary = FindMode.FindBySecondaryKey;
	}
}
