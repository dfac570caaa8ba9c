namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibFileStates: the workflow states; AllowedPreviousStates is a comma list of ids.
    /// </summary>
    [VaultTable("LibFileStates")]
    internal class FileStateEntity : GenericEntity<FileStateEntity>
    {
        [VaultPrimaryKey]
        public int StateID { get; set; }

        public string Name { get; set; }

        public bool Published { get; set; }

        public bool AllowedOnCheckIn { get; set; }

        public bool DefaultOnCheckIn { get; set; }

        public string AllowedPreviousStates { get; set; }
    }
}
