using System;
using System.Security.Cryptography;
using System.Text;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// A SHA-1 hash used as a key for strings and blobs; equal when the bytes are equal.
	/// </summary>
	[Serializable]
	public class SHA1Key
	{
		private readonly byte[] m_key;

		public SHA1Key(byte[] key)
		{
			m_key = key ?? new byte[0];
		}

		public byte[] Key
		{
			get { return m_key; }
		}

		/// <summary>
		/// The SHA-1 hash of the text's UTF-16 bytes.
		/// </summary>
		public static byte[] GenerateKey(string text)
		{
			return GenerateKey(Encoding.Unicode.GetBytes(text ?? string.Empty));
		}

		public static byte[] GenerateKey(byte[] data)
		{
			using (SHA1 sha = SHA1.Create())
				return sha.ComputeHash(data ?? new byte[0]);
		}

		public override bool Equals(object obj)
		{
			SHA1Key other = obj as SHA1Key;
			if (other == null || other.m_key.Length != m_key.Length)
				return false;
			for (int i = 0; i < m_key.Length; i++)
				if (m_key[i] != other.m_key[i])
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			return m_key.Length >= 4 ? BitConverter.ToInt32(m_key, 0) : m_key.Length;
		}

		public override string ToString()
		{
			return Convert.ToBase64String(m_key);
		}
	}
}
