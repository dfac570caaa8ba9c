using System;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Progress of the setup (steps done of MaximumProgress) with the latest message; the progress
	/// page listens to Changed.
	/// </summary>
	internal class ProgressReporter
	{
		private static readonly ProgressReporter m_instance = new ProgressReporter();
		private int m_maximum = 100;

		public static ProgressReporter Instance
		{
			get { return m_instance; }
		}

		/// <summary>Value, maximum and message (null when only the value moved).</summary>
		public event Action<int, int, string> Changed;

		public int Progress { get; private set; }

		public int MaximumProgress
		{
			get { return m_maximum; }
			set { m_maximum = Math.Max(1, value); Progress = Math.Min(Progress, m_maximum); }
		}

		public void Start()
		{
			Progress = 0;
			Raise(null);
		}

		public void IncreaseProgressBy(int steps, string message)
		{
			Progress = Math.Min(m_maximum, Progress + steps);
			Raise(message);
		}

		public void SetProgressToPercent(int percent, string message)
		{
			Progress = Math.Max(Progress, m_maximum * percent / 100);
			Raise(message);
		}

		private void Raise(string message)
		{
			if (Changed != null)
				Changed(Progress, m_maximum, message);
		}
	}
}
