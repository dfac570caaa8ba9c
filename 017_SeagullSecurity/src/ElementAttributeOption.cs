namespace Seagull.Security
{
    using Seagull.BarTender.Security.Interop;

    //--------------------------------------------------------------//

    /// <summary>
    /// Contains all attribute option names in a security document.
    /// </summary>
    internal static class ElementAttributeOption
    {
        /// <summary>
        /// The "True" value.
        /// </summary>
        public const string True = "True";

        /// <summary>
        /// The "False" value.
        /// </summary>
        public const string False = "False";
    }
}
