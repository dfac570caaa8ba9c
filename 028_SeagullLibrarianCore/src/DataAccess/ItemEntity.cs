/*
 * Maps each library file to its related rows through foreign-key attributes that name the target
 * entity classes. Node and state are plain ints, so they always hold a value, while head revision,
 * last transaction and lock user are nullable and may be absent.
 */
namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibItems: one row per library file, pointing at its location, state, head revision,
    /// last transaction and the user holding it checked out.
    /// </summary>
    [VaultTable("LibItems")]
    internal class ItemEntity : GenericEntity<ItemEntity>
    {
        [VaultPrimaryKey]
        public int ItemID { get; set; }

        [VaultForeignKey(typeof(FileNodeEntity))]
        public int NodeID { get; set; }

        [VaultForeignKey(typeof(FileStateEntity))]
        public int StateID { get; set; }

        [VaultForeignKey(typeof(ItemRevisionEntity))]
        public int? HeadRevisionID { get; set; }

        [VaultForeignKey(typeof(ItemTransactionEntity))]
        public int? LastTransactionID { get; set; }

        /// <summary>
        /// Null when no user holds the item checked out.
        /// </summary>
        [VaultForeignKey(typeof(UserEntity))]
        public int? LockUserID { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>
        /// Each constant equals its property's name, so renaming a property means changing the
        /// matching constant too.
        /// </summary>
        public class Field
        {
            public const string ItemID = "ItemID";
            public const string NodeID = "NodeID";
            public const string StateID = "StateID";
            public const string HeadRevisionID = "HeadRevisionID";
            public const string LastTransactionID = "LastTransactionID";
            public const string LockUserID = "LockUserID";
            public const string IsDeleted = "IsDeleted";
        }
    }
}
