namespace Seagull.Security
{
    /// <summary>
    /// Defines the account type.
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// Specifies that the ID represents a group of accounts.
        /// </summary>
        Group,

        /// <summary>
        /// Specifies that the ID represents a user account.
        /// </summary>
        User,

        /// <summary>
        /// Specifies that the ID represents a computer account.
        /// </summary>
        Computer
    }
}
