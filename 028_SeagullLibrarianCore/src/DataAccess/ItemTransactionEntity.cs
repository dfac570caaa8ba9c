/*
 * Maps one row of the LibItemTransactions table, as named by its VaultTable attribute, to an
 * object. The row holds a primary key and foreign keys to action, client, item, file node,
 * revision, file state, user and an optional parent transaction, plus a comment, a transaction
 * number and two long time values. The properties read and write backing fields with no checks.
 * The nested Field class repeats the property names as string constants.
 */
using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// The class has no access modifier, so it is internal, and its generic base is keyed on the
    /// class itself.
    /// </summary>
    [VaultTable("LibItemTransactions")]
    class ItemTransactionEntity : GenericEntity<ItemTransactionEntity>
    {
        int _transactionID;
        int _actionID;
        int _clientID;
        string _comment;
        int _itemID;
        int _nodeID;
        /// <summary>
        /// Unlike the other keys this one is nullable, so a transaction may have no parent; its
        /// foreign key points at this same entity type, letting one transaction refer to another
        /// row of the same table.
        /// </summary>
        int? _parentTransactionID;
        int _revisionID;
        int _stateID;
        /// <summary>
        /// Both time values are kept as raw long integers; nothing here converts them, so their
        /// unit and starting point depend on whoever fills them.
        /// </summary>
        long _transactionDateTime;
        int _transactionNumber;
        long _transactionTimeLocal;
        int _userID;

        [VaultPrimaryKey]
        public int TransactionID
        {
            get { return _transactionID; }
            set { _transactionID = value; }
        }

        [VaultForeignKey(typeof(ActionEntity))]
        public int ActionID
        {
            get { return _actionID; }
            set { _actionID = value; }
        }

        [VaultForeignKey(typeof(ClientEntity))]
        public int ClientID
        {
            get { return _clientID; }
            set { _clientID = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        [VaultForeignKey(typeof(ItemEntity))]
        public int ItemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        [VaultForeignKey(typeof(FileNodeEntity))]
        public int NodeID
        {
            get { return _nodeID; }
            set { _nodeID = value; }
        }

        [VaultForeignKey(typeof(ItemTransactionEntity))]
        public int? ParentTransactionID
        {
            get { return _parentTransactionID; }
            set { _parentTransactionID = value; }
        }

        [VaultForeignKey(typeof(ItemRevisionEntity))]
        public int RevisionID
        {
            get { return _revisionID; }
            set { _revisionID = value; }
        }

        [VaultForeignKey(typeof(FileStateEntity))]
        public int StateID
        {
            get { return _stateID; }
            set { _stateID = value; }
        }

        public long TransactionDateTime
        {
            get { return _transactionDateTime; }
            set { _transactionDateTime = value; }
        }

        public int TransactionNumber
        {
            get { return _transactionNumber; }
            set { _transactionNumber = value; }
        }

        public long TransactionTimeLocal
        {
            get { return _transactionTimeLocal; }
            set { _transactionTimeLocal = value; }
        }

        [VaultForeignKey(typeof(UserEntity))]
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        #region <Field>

        /// <summary>
        /// Each constant equals its property's name, so renaming a property without updating its
        /// constant leaves the two out of step for any code that looks members up by these strings.
        /// </summary>
        public class Field
        {
            public const string TransactionID = "TransactionID";
            public const string ActionID = "ActionID";
            public const string ClientID = "ClientID";
            public const string Comment = "Comment";
            public const string ItemID = "ItemID";
            public const string NodeID = "NodeID";
            public const string ParentTransactionID = "ParentTransactionID";
            public const string RevisionID = "RevisionID";
            public const string StateID = "StateID";
            public const string TransactionDateTime = "TransactionDateTime";
            public const string TransactionNumber = "TransactionNumber";
            public const string TransactionTimeLocal = "TransactionTimeLocal";
            public const string UserID = "UserID";
        }

        #endregion </Field>
    }
}
