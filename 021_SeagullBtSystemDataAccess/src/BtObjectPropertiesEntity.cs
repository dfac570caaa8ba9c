/*
 * Holds one BtObjectProperties record: an int key plus three int columns, ObjectID, ObjectNameID
 * and ObjectPropertyValueID. The constructor lists the four fields in m_dbFields for
 * BaseDataEntity, and the properties pass straight through to each field's Val. The lookup and
 * save methods store the int the base call returns into the key.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtObjectPropertiesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_objectPropertyID		= new DbField<int>("ObjectPropertyID",int.MinValue, FindMode.FindByKey); 
		private DbField<int>	m_objectID				= new DbField<int>("ObjectID", 0); 
		private DbField<int>	m_objectNameID			= new DbField<int>("ObjectNameID", 0); 
		private DbField<int>	m_objectPropertyValueID	= new DbField<int>("ObjectPropertyValueID", 0); 
		

		/// <summary>
		/// BaseDataEntity's constructor runs before this body, so it cannot reach these fields
		/// through m_dbFields. A column added later needs an entry in this array too, since the
		/// class passes its fields to the base nowhere else.
		/// </summary>
		public BtObjectPropertiesEntity() : base("BtObjectProperties")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_objectPropertyID, m_objectID, m_objectNameID, m_objectPropertyValueID };
		}

		public int ObjectPropertyID
		{
			get { return m_objectPropertyID.Val;}
			set { m_objectPropertyID.Val = value; }
		}
		public int ObjectID
		{
			get { return m_objectID.Val;}
			set { m_objectID.Val = value; }
		}
		public int ObjectNameID
		{
			get { return m_objectNameID.Val;}
			set { m_objectNameID.Val = value; }
		}
		public int ObjectPropertyValueID
		{
			get { return m_objectPropertyValueID.Val;}
			set { m_objectPropertyValueID.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_objectPropertyID.Val = FindKey(bTransactional, bUseLock, false);
			return m_objectPropertyID.Val;
		}

		public int Save()
		{
			// For example, if Insert(true) returns 7, ObjectPropertyID reads 7 afterwards and 7 is
			// returned.
			m_objectPropertyID.Val = Insert(true);
			return m_objectPropertyID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_objectPropertyID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_objectPropertyID.Val;
		}

		public override void SaveEntity()
		{
			m_objectPropertyID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_objectPropertyID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtObjectPropertiesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
