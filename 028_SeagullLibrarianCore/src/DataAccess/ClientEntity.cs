namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibClients: the computers that made transactions.
    /// </summary>
    [VaultTable("LibClients")]
    internal class ClientEntity : GenericEntity<ClientEntity>
    {
        [VaultPrimaryKey]
        public int ClientID { get; set; }

        public string Name { get; set; }
    }
}
