namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The run state of the data service, set by its host and by DataServiceSingleton.
	/// </summary>
	public static class ServerState
	{
		public enum States
		{
			Stopped,
			Running,
			Paused,
			Stopping
		}

		private static volatile States m_state = States.Stopped;

		public static States State
		{
			get { return m_state; }
			set { m_state = value; }
		}
	}
}
