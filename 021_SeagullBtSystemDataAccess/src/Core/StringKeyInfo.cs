using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A cached string row: its id, its text and the SHA-1 key of the text.
	/// </summary>
	public class StringKeyInfo
	{
		private int m_id;
		private string m_text;
		private byte[] m_key;

		public StringKeyInfo(string text)
			: this(int.MinValue, text)
		{
		}

		public StringKeyInfo(int id, string text)
		{
			m_id = id;
			m_text = text;
			m_key = text == null ? null : SHA1Key.GenerateKey(text);
		}

		public int ID
		{
			get { return m_id; }
		}

		public string Text
		{
			get { return m_text; }
		}

		public byte[] Key
		{
			get { return m_key; }
		}

		/// <summary>
		/// True when the other item has the same text key, or, for an item without text, the same id.
		/// </summary>
		public bool MatchKey(StringKeyInfo other)
		{
			if (other == null)
				return false;
			if (m_key == null || other.m_key == null)
				return m_key == null && m_id == other.m_id;
			return new SHA1Key(m_key).Equals(new SHA1Key(other.m_key));
		}
	}
}
