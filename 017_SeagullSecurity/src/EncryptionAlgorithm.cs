namespace Seagull.Security
{
    /// <summary>
    /// Defines the algorithm to use for encryption.  If no algorithm is given, the class default
    /// algorithm will be used which specifies the most secure encryption algorithm available.
    /// </summary>
    public enum EncryptionAlgorithm
    {
        /// <summary>
        /// Specifies the Advanced Encryption Standard algorithm.
        /// </summary>
        AES
    }
}
