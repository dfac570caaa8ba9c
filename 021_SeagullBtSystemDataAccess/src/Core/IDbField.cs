namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// One column of an entity, independent of its value type.
	/// </summary>
	public interface IDbField
	{
		string ColumnName { get; }
		bool Key { get; set; }
		bool Selected { get; set; }
		bool IsNull { get; }
		bool IsString { get; }
		bool IsUnicode { get; }
		bool Test(int f);
		void Toggle(int f, bool bOnOff);
		void SetValue(object newValue);
	}
}
