using System;

namespace Seagull.Security
{
    /// <summary>
    /// A label format encryption key taken from the security document.
    /// </summary>
    public class EncryptionKey
    {
        public string Password { get; set; }

        public DateTime CreationDate { get; set; }

        public byte[] Key { get; set; }

        public EncryptionAlgorithm Algorithm { get; set; }
    }
}
