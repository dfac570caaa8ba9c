/*
 * A bool column type whose constructors only pass the column name, value and f on to
 * DbField<bool>.
 */
namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A bit column.
	/// </summary>
	public class DbBit : DbField<bool>
	{
		public DbBit(string colName, bool val, int f) : base(colName, val, f) { }
		public DbBit(string colName, int f) : base(colName, f) { }
		public DbBit(string colName) : base(colName) { }
	}
}
