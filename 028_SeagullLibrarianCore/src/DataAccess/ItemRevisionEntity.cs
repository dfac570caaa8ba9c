/*
 * Describes one stored revision row. The class attribute names its table, Field lists column names
 * as string constants, and each foreign-key attribute names the entity type an id points at.
 * EntityJanitor reads these keys to order purges and to find rows that are left without references
 * after a delete.
 */
namespace Seagull.Librarian.Core.DataAccess
{
	[VaultTable("LibItemRevisions")]
	internal class ItemRevisionEntity : GenericEntity<ItemRevisionEntity>
	{
		public class Field
		{
			public const string RevisionID = "RevisionID";
			public const string Attributes = "Attributes";
			public const string BlobID = "BlobID";
			public const string ItemID = "ItemID";
			public const string ParentRevisionID = "ParentRevisionID";
			public const string PreviewID = "PreviewID";
			public const string RevisionNumber = "RevisionNumber";
			public const string Size = "Size";
			public const string StateID = "StateID";
			public const string TransactionID = "TransactionID";
		}

		// Properties
		private int _revisionID;
		private int _attributes;
		private int _blobID;
		private int _itemID;
		private int? _parentRevisionID;
		private int _previewID;
		private int _revisionNumber;
		private int _size;
		private int _stateID;
		private int? _transactionID;

		// Properties
		[VaultPrimaryKey]
		public int RevisionID
		{
			get { return _revisionID; }
			set { _revisionID = value; }
		}

		public int Attributes
		{
			get { return _attributes; }
			set { _attributes = value; }
		}

		/// <summary>
		/// Non-nullable ids cannot hold null, so EntityJanitor treats int.MinValue as the unset
		/// value and registers no possible orphan for it.
		/// </summary>
		[VaultForeignKey(typeof(ItemBlobEntity))]
		public int BlobID
		{
			get { return _blobID; }
			set { _blobID = value; }
		}

		[VaultForeignKey(typeof(ItemEntity))]
		public int ItemID
		{
			get { return _itemID; }
			set { _itemID = value; }
		}

		/// <summary>
		/// This key points back to this same type, and EntityJanitor skips such self-references
		/// both when ordering types and when registering possible orphans.
		/// </summary>
		[VaultForeignKey(typeof(ItemRevisionEntity))]
		public int? ParentRevisionID
		{
			get { return _parentRevisionID; }
			set { _parentRevisionID = value; }
		}

		[VaultForeignKey(typeof(ItemPreviewEntity))]
		public int PreviewID
		{
			get { return _previewID; }
			set { _previewID = value; }
		}

		public int RevisionNumber
		{
			get { return _revisionNumber; }
			set { _revisionNumber = value; }
		}

		public int Size
		{
			get { return _size; }
			set { _size = value; }
		}

		[VaultForeignKey(typeof(FileStateEntity))]
		public int StateID
		{
			get { return _stateID; }
			set { _stateID = value; }
		}

		/// <summary>
		/// This key is int? rather than Int32, so EntityJanitor.SortDependencies passes over it and
		/// it adds no ordering constraint. A null value is also skipped when possible orphans are
		/// registered.
		/// </summary>
		[VaultForeignKey(typeof(ItemTransactionEntity))]
		public int? TransactionID
		{
			get { return _transactionID; }
			set { _transactionID = value; }
		}
	}
}
