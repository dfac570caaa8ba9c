/*
 * Holds one BtObjects record: an int key, a blob ImageKey and four int columns, ObjectNameID,
 * ObjectParentTypeStringID, ObjectTypeStringID and PrintedLabelID. The constructor gathers the six
 * fields into m_dbFields for BaseDataEntity, key first and the rest in declaration order.
 * Properties pass through to each field's Val. The lookup and save methods write the int the base
 * call returns into the key field, so ObjectID reflects the last such call.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtObjectsEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_objectID					= new DbField<int>("ObjectID",int.MinValue, FindMode.FindByKey); 
		private DbBlob	m_imageKey						= new DbBlob("ImageKey", 0); 
		private DbField<int>	m_objectNameID				= new DbField<int>("ObjectNameID", 0); 
		private DbField<int>	m_objectParentTypeStringID	= new DbField<int>("ObjectParentTypeStringID", 0); 
		private DbField<int>	m_objectTypeStringID		= new DbField<int>("ObjectTypeStringID", 0); 
		private DbField<int>	m_printedLabelID			= new DbField<int>("PrintedLabelID", 0); 
		

		public BtObjectsEntity() : base("BtObjects")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_objectID, m_imageKey, m_objectNameID, m_objectParentTypeStringID, m_objectTypeStringID, m_printedLabelID };
		}

		public int ObjectID
		{
			get { return m_objectID.Val;}
			set { m_objectID.Val = value; }
		}
		public byte[] ImageKey
		{
			get { return m_imageKey.Val;}
			set { m_imageKey.Val = value; }
		}
		public int ObjectNameID
		{
			get { return m_objectNameID.Val;}
			set { m_objectNameID.Val = value; }
		}
		public int ObjectParentTypeStringID
		{
			get { return m_objectParentTypeStringID.Val;}
			set { m_objectParentTypeStringID.Val = value; }
		}
		public int ObjectTypeStringID
		{
			get { return m_objectTypeStringID.Val;}
			set { m_objectTypeStringID.Val = value; }
		}
		public int PrintedLabelID
		{
			get { return m_printedLabelID.Val;}
			set { m_printedLabelID.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			// The third FindKey argument is always false in this class; only the transaction and
			// lock flags come from the caller.
			m_objectID.Val = FindKey(bTransactional, bUseLock, false);
			return m_objectID.Val;
		}

		public int Save()
		{
			m_objectID.Val = Insert(true);
			return m_objectID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_objectID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_objectID.Val;
		}

		public override void SaveEntity()
		{
			// This makes the same Insert(true) call as Save, but as an override of the base method
			// it returns nothing; read ObjectID afterwards to get the key.
			m_objectID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_objectID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtObjectsEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
