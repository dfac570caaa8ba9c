namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibItemPreviews: the preview image of one revision (empty when none was made).
    /// </summary>
    [VaultTable("LibItemPreviews")]
    internal class ItemPreviewEntity : GenericEntity<ItemPreviewEntity>
    {
        [VaultPrimaryKey]
        public int PreviewID { get; set; }

        public byte[] Data { get; set; }
    }
}
