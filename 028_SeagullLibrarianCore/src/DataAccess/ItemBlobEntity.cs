namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibItemBlobs: the bytes of one revision.
    /// </summary>
    [VaultTable("LibItemBlobs")]
    internal class ItemBlobEntity : GenericEntity<ItemBlobEntity>
    {
        [VaultPrimaryKey]
        public int BlobID { get; set; }

        public byte[] Data { get; set; }
    }
}
