namespace Seagull.BtSystem.Diagnostics
{
	/// <summary>
	/// Timing log of database calls; created only in builds with DATABASETIMING.
	/// </summary>
	public class DbTimingLogger
	{
		private static DbTimingLogger m_instance;

		public static DbTimingLogger Instance
		{
			get { return m_instance; }
		}
	}
}
