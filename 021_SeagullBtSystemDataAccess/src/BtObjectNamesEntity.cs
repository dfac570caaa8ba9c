/*
 * Holds one BtObjectNames record as three fields: an int key built with FindMode.FindByKey, a
 * string Name and a blob SecondaryKey. The constructor hands all three to BaseDataEntity through
 * m_dbFields, and the properties read and write each field's Val. Every lookup or save method
 * makes one base call and writes the int it returns back into the key field.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtObjectNamesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int> m_objectNameID	= new DbField<int>("ObjectNameID",int.MinValue, FindMode.FindByKey); 
		private DbField<string> m_name		= new DbField<string>("Name", 0); 
		private DbBlob	m_secondaryKey		= new DbBlob("SecondaryKey", 0); 
		

		public BtObjectNamesEntity() : base("BtObjectNames")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_objectNameID, m_name, m_secondaryKey };
		}

		public int ObjectNameID
		{
			get { return m_objectNameID.Val;}
			set { m_objectNameID.Val = value; }
		}
		public string Name
		{
			get { return m_name.Val;}
			set { m_name.Val = value; }
		}
		public byte[] SecondaryKey
		{
			get { return m_secondaryKey.Val;}
			set { m_secondaryKey.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			// Whatever FindKey returns overwrites ObjectNameID, so the caller sees the lookup's
			// result in both the return value and the property.
			m_objectNameID.Val = FindKey(bTransactional, bUseLock, false);
			return m_objectNameID.Val;
		}

		public int Save()
		{
			m_objectNameID.Val = Insert(true);
			return m_objectNameID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_objectNameID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_objectNameID.Val;
		}

		public override void SaveEntity()
		{
			m_objectNameID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_objectNameID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtObjectNamesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
