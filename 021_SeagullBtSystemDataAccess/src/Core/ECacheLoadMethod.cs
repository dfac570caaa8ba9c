namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// How a string cache is filled: on demand (read only or writing new rows) or ahead.
	/// </summary>
	public enum ECacheLoadMethod
	{
		DynamicReadOnly,
		DynamicWritable,
		TableScan,
		LOAD_AT_STARTUP
	}
}
