/*
 * Holds one vault item's attributes as a dictionary keyed by the Property enum. Every write
 * through the indexer or Add is checked against a lazily built table of expected types. The named
 * properties are thin wrappers that read and cast from the dictionary, and PropertiesAreEqual
 * compares two items while ignoring the file and preview bytes.
 */
using System;
using System.Collections.Generic;

using Seagull.Librarian.Core.DataAccess;

namespace Seagull.Librarian.Core
{
    public class VaultItem : Dictionary<VaultItem.Property, object>
    {
		/// <summary>
		/// The aliases at the end share numeric values with earlier members, so the dictionary and
		/// the type table treat them as the same key. Writing ItemType stores under IsDirectory and
		/// needs a bool, and StateId needs a string just like State. ToString on a shared value may
		/// give either name, which also affects the Validate message.
		/// </summary>
		public enum Property
		{
			Name,
			Path,
			IsDirectory,
			Revision,
			HeadRevision,
			ModifiedTime,
			Locked,
			Comment,
			DomainUserName,
			UserName,
			UserDisplayName,
			UserPrincipalName,
			Computer,
			CreatedTime,
			Size,
			Bytes,
			Preview,
			IsDeleted,
			State,
			LockedByUser,
			Transaction,
			TransactionID,
			TransactionType,
			RevisionTransaction,
			Action,
			IsPublished,
            ItemID,
            IsInDraft,
            ConnectionString,
            // Other names of the properties above, as the program's panes spell them.
            FileData = Bytes,
            Published = IsPublished,
            DeletedFlag = IsDeleted,
            ItemType = IsDirectory,
            DomainName = DomainUserName,
            User = UserName,
            UserFullName = UserDisplayName,
            UserDomain = DomainUserName,
            UserDomainName = DomainUserName,
            StateId = State,
            RepositoryPath = Revision, // the "path?revision" of a revision: asked with Path, it brings the revision
            ActionCode = TransactionType
        }

		/// <summary>
		/// Reads go straight to the dictionary, so a key that was never set throws
		/// KeyNotFoundException, even in the string getters that use 'as'. Writes are validated
		/// first, so a wrongly typed value leaves the item unchanged.
		/// </summary>
		public object this[Property key]
		{
			get { return base[key]; }
			set { Validate(key, value); base[key] = value; }
		}

		private static Dictionary<Property, Type> _types = null;

		/// <summary>
		/// Built on first access. Every distinct Property value has an entry, so Validate never
		/// misses a key.
		/// </summary>
		private static Dictionary<Property, Type> Types
		{
			get
			{
				if (_types == null)
				{
					InitTypes();
				}

				return _types;
			}
		}


		#region Indexer Properties

		public string Name
		{
			get { return this[Property.Name] as string; }
			set { this[Property.Name] = value; }
		}

		public bool IsDirectory
		{
			// Value-type getters unbox directly, so they need a stored non-null value of exactly
			// that type. A null, which Validate accepts, throws on unboxing.
			get { return (bool)this[Property.IsDirectory]; }
			set { this[Property.IsDirectory] = value; }
		}

		/// <summary>
		/// For a given item, this is the windows-based path (starting at the vault root) that the item
		/// can be found at.
		/// e.g.
		///		\Dir1\Dir2\MyFile.txt
		/// </summary>
		public string Path
		{
			get { return this[Property.Path] as string; }
			set { this[Property.Path] = value; }
		}

		public int Size
		{
			get { return (int)this[Property.Size]; }
			set { this[Property.Size] = value; }
		}

		public int Revision
		{
			get { return (int)this[Property.Revision]; }
			set { this[Property.Revision] = value; }
		}

		public int HeadRevision
		{
			get { return (int)this[Property.HeadRevision]; }
			set { this[Property.HeadRevision] = value; }
		}

		public DateTime ModifiedTime
		{
			get { return (DateTime)this[Property.ModifiedTime]; }
			set { this[Property.ModifiedTime] = value; }
		}

		public bool Locked
		{
			get { return (bool)this[Property.Locked]; }
			set { this[Property.Locked] = value; }
		}

		public string Comment
		{
			get { return this[Property.Comment] as string; }
			set { this[Property.Comment] = value; }
		}

		public string DomainUserName
		{
			get { return this[Property.DomainUserName] as string; }
			set { this[Property.DomainUserName] = value; }
		}

		public string UserName
		{
			get { return this[Property.UserName] as string; }
			set { this[Property.UserName] = value; }
		}

		public string UserDisplayName
		{
			get { return this[Property.UserDisplayName] as string; }
			set { this[Property.UserDisplayName] = value; }
		}

		public string UserPrincipalName
		{
			get { return this[Property.UserPrincipalName] as string; }
			set { this[Property.UserPrincipalName] = value; }
		}

		public string Computer
		{
			get { return this[Property.Computer] as string; }
			set { this[Property.Computer] = value; }
		}
		
		public DateTime CreatedTime
		{
			get { return (DateTime)this[Property.CreatedTime]; }
			set { this[Property.CreatedTime] = value; }
		}
		
		/// <summary>
		/// FileData and PreviewData map to the Bytes and Preview keys, whose values
		/// PropertiesAreEqual leaves out of its comparison.
		/// </summary>
		public byte[] FileData
		{
			get { return this[Property.Bytes] as byte[]; }
			set { this[Property.Bytes] = value; }
		}

		public byte[] PreviewData
		{
			get { return this[Property.Preview] as byte[]; }
			set { this[Property.Preview] = value; }
		}

        public bool IsDeleted
        {
            get { return (bool)this[Property.IsDeleted]; }
            set { this[Property.IsDeleted] = value; }
        }

        public string State
        {
            get { return this[Property.State] as string; }
            set { this[Property.State] = value; }
        }

        public string LockUser
        {
            get { return this[Property.LockedByUser] as string; }
            set { this[Property.LockedByUser] = value; }
        }

        public int Transaction
        {
            get { return (int)this[Property.Transaction]; }
            set { this[Property.Transaction] = value; }
        }

        public int TransactionID
        {
            get { return (int)this[Property.TransactionID]; }
            set { this[Property.TransactionID] = value; }
        }

        /// <summary>
        /// Stores the enum value itself, because Validate checks exact runtime types and rejects
        /// the enum's underlying int.
        /// </summary>
        public TransactionType TransactionType
        {
            get { return (TransactionType)this[Property.TransactionType]; }
            set { this[Property.TransactionType] = value; }
        }

        public int RevisionTransaction
        {
            get { return (int)this[Property.RevisionTransaction]; }
            set { this[Property.RevisionTransaction] = value; }
        }

        public string Action
        {
            get { return this[Property.Action] as string; }
            set { this[Property.Action] = value; }
        }

		public bool IsPublished
		{
			get { return (bool)this[Property.IsPublished]; }
			set { this[Property.IsPublished] = value; }
		}

        public int ItemID
        {
            get { return (int)this[Property.ItemID]; }
            set { this[Property.ItemID] = value; }
        }

        public bool IsInDraft
        {
            get { return (bool)this[Property.IsInDraft]; }
            set { this[Property.IsInDraft] = value; }
        }

        public string ConnectionString
        {
            get { return this[Property.ConnectionString] as string; }
            set { this[Property.ConnectionString] = value; }
        }

		#endregion

		#region ctors

		public VaultItem() : base() { }

		/// <summary>
		/// The VaultItem copy ctor
		/// This ctor will copy the values from the argument into the object being constructed.
		/// Byte array properties (FileData and PreviewData) will be added by reference.
		/// </summary>
		/// <param name="item">The instance to copy values from</param>
		public VaultItem(VaultItem item) : base(item) { }

		#endregion

		#region Public Methods

		/// <summary>
		/// Validation runs before insertion, and the base Add still throws ArgumentException if the
		/// key, or an alias sharing its value, is already present.
		/// </summary>
		public void Add(Property key, object value)
        {
			Validate(key, value);
			
			base.Add(key, value);
        }

		public bool PropertiesAreEqual(VaultItem item)
		{
			if (item == null) { return false; }

			// Key counts must match before any values are compared, so an item holding Bytes
			// differs from one without it, even though the bytes themselves are never compared.
			if (item.Keys.Count != this.Keys.Count)
			{
				return false;
			}
			
			foreach (VaultItem.Property key in this.Keys)
			{
				switch (key)
				{
					// Skip comparing 
					case Property.Bytes:
					case Property.Preview:
						continue;
					default:
                        object itemValue = null;

                        // A key in this item that is missing from the other means the items
                        // differ. Two nulls match, and otherwise the value's own Equals decides,
                        // which compares strings and DateTimes by value.
                        if(!item.TryGetValue(key, out itemValue))
            		        return false;
                            
                        object thisItemValue = this[key];
                        
                        if (thisItemValue == null)
                        {
                            if (itemValue == null)
                                continue;
                            
                            return false;
                        }
                        
                        if (!thisItemValue.Equals(itemValue))
                            return false;
						break;
				}
			}

			return true;
		}

		#endregion

		#region Validation

		private static void Validate(Property key, object value)
		{
			// Null passes for every property. Otherwise the runtime type must equal the expected
			// type exactly, so an Int64 for Size, or a plain int for TransactionType, throws
			// VaultException with InvalidPropertyValue.
			if (value == null) { return; }

			Type propertyType = Types[key];

			if (value.GetType() != propertyType)
			{
				// e.g. "VaultItem property 'Name' must be of type 'string'."
				string message = string.Format("{0} property '{1}' must be of type '{2}'.",
					typeof(VaultItem).ToString(), key.ToString(), propertyType.ToString());

				throw new VaultException(message, VaultException.Code.InvalidPropertyValue);
			}
		}

		private static void InitTypes()
		{
			// There is one entry per distinct Property value, and aliases resolve to these entries
			// through their shared numbers. A member without an entry would make Validate throw
			// KeyNotFoundException for any non-null value.
			_types = new Dictionary<Property, Type>();

			_types.Add(Property.Name, typeof(string));
			_types.Add(Property.Path, typeof(string));
			_types.Add(Property.IsDirectory, typeof(bool));
			_types.Add(Property.Revision, typeof(int));
			_types.Add(Property.HeadRevision, typeof(int));
			_types.Add(Property.ModifiedTime, typeof(DateTime));
			_types.Add(Property.Locked, typeof(bool));
			_types.Add(Property.Comment, typeof(string));
			_types.Add(Property.DomainUserName, typeof(string));
			_types.Add(Property.UserName, typeof(string));
			_types.Add(Property.UserDisplayName, typeof(string));
			_types.Add(Property.UserPrincipalName, typeof(string));
			_types.Add(Property.Computer, typeof(string));
			_types.Add(Property.CreatedTime, typeof(DateTime));
			_types.Add(Property.Size, typeof(int));
			_types.Add(Property.Bytes, typeof(byte[]));
			_types.Add(Property.Preview, typeof(byte[]));
			_types.Add(Property.IsDeleted, typeof(bool));
			_types.Add(Property.State, typeof(string));
			_types.Add(Property.LockedByUser, typeof(string));
            _types.Add(Property.Transaction, typeof(int));
			_types.Add(Property.TransactionID, typeof(int));
            _types.Add(Property.TransactionType, typeof(TransactionType));
			_types.Add(Property.RevisionTransaction, typeof(int));
			_types.Add(Property.Action, typeof(string));
			_types.Add(Property.IsPublished, typeof(bool));
			_types.Add(Property.ItemID, typeof(int));
            _types.Add(Property.IsInDraft, typeof(bool));
            _types.Add(Property.ConnectionString, typeof(string));
		}

		#endregion
	}
}
