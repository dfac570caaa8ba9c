namespace Seagull.BtSystem.DataAccess
{
	public class BtObjectChecksumsEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int> m_checksumID			= new DbField<int>("ChecksumID",int.MinValue, FindMode.FindByKey); 
		/// <summary>
		/// ChecksumID is the only field built with int.MinValue and FindMode.FindByKey; this and the
		/// fields below take only a name and 0.
		/// </summary>
		private DbField<int> m_formatID				= new DbField<int>("FormatID", 0); 
		private DbField<int> m_objectNameID			= new DbField<int>("ObjectNameID", 0); 
		private DbField<int> m_objectTypeStringID	= new DbField<int>("ObjectTypeStringID", 0); 
		/// <summary>
		/// Value is held as an int, so a checksum wider than 32 bits cannot be stored in this
		/// field.
		/// </summary>
		private DbField<int> m_value				= new DbField<int>("Value", 0); 
		

		public BtObjectChecksumsEntity() : base("BtObjectChecksums")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_checksumID, m_formatID, m_objectNameID, m_objectTypeStringID, m_value };
		}

		public int ChecksumID
		{
			get { return m_checksumID.Val;}
			set { m_checksumID.Val = value; }
		}
		public int FormatID
		{
			get { return m_formatID.Val;}
			set { m_formatID.Val = value; }
		}
		public int ObjectNameID
		{
			get { return m_objectNameID.Val;}
			set { m_objectNameID.Val = value; }
		}
		public int ObjectTypeStringID
		{
			get { return m_objectTypeStringID.Val;}
			set { m_objectTypeStringID.Val = value; }
		}
		public int Value
		{
			get { return m_value.Val;}
			set { m_value.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_checksumID.Val = FindKey(bTransactional, bUseLock, false);
			return m_checksumID.Val;
		}

		public int Save()
		{
			// The returned key is stored so the same object can be looked up or referenced right
			// after saving.
			m_checksumID.Val = Insert(true);
			return m_checksumID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_checksumID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_checksumID.Val;
		}

		public override void SaveEntity()
		{
			m_checksumID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_checksumID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtObjectChecksumsEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
