namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibActions: one row per TransactionType, keyed by its value.
    /// </summary>
    [VaultTable("LibActions")]
    internal class ActionEntity : GenericEntity<ActionEntity>
    {
        [VaultPrimaryKey]
        public int ActionID { get; set; }

        public string Name { get; set; }
    }
}
