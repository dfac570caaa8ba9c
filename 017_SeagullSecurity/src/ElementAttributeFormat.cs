namespace Seagull.Security
{
    //--------------------------------------------------------------------//

    /// <summary>
    /// Contains all formats of attributes in a security document.
    /// </summary>
    internal static class ElementAttributeFormat
    {
        /// <summary>
        /// The "RightsFormat" attribute format.
        /// </summary>
        public const string RightsFormat = "X8";
    }
}
