namespace Seagull.Framework.Utility
{
    using System;

    /// <summary>
    /// Standard Exception
    /// </summary>
    public class BtThumbnailException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BtThumbnailException() {}

        /// <summary>
        /// Constructor
        /// </summary>
        ///	<param name="message">Exception message</param>
        public BtThumbnailException(string message) : base(message) {}
    }
}
