/*
 * Creates one shared SHA-1 instance the first time Instance is read and returns that same object
 * on every later read.
 */
using System.Security.Cryptography;

internal class Hasher
{
    private static SHA1 m_hasher = null;
    public static SHA1 Instance
    {
        get
        {
            if (m_hasher == null)
            {
                m_hasher = SHA1.Create();
            }
            return m_hasher;
        }
    }
}
