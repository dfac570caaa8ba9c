namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// A set of up to 64 flags addressed by bit position.
	/// </summary>
	public class BitFlags
	{
		private ulong m_flags;

		public ulong Flags
		{
			get { return m_flags; }
			set { m_flags = value; }
		}

		public bool Test(int bit)
		{
			return (m_flags & (1UL << bit)) != 0;
		}

		public void Toggle(int bit, bool bOnOff)
		{
			if (bOnOff)
				m_flags |= 1UL << bit;
			else
				m_flags &= ~(1UL << bit);
		}

		public void Clear()
		{
			m_flags = 0;
		}
	}
}
