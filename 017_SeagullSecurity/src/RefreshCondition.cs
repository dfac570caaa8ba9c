namespace Seagull.Security
{
    using Seagull.BarTender.Security.Interop;

    /// <summary>
    /// Defines the condition required to refresh the security policy document.
    /// </summary>
    internal enum RefreshCondition
    {
        /// <summary>
        /// The security document will be refreshed only when the source
        /// file has been updated.
        /// </summary>
        OnFileChanged,

        /// <summary>
        /// The security document will be refreshed always.
        /// </summary>
        Always
    };
}
