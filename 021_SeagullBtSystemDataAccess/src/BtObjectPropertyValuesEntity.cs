/*
 * Holds one BtObjectPropertyValues record: an int key, a blob SecondaryKey and a String text
 * column, which the constructor registers with BaseDataEntity through m_dbFields. Each property
 * reads or writes its field's Val. The lookup and save methods write the int returned by the base
 * call into the key field.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtObjectPropertyValuesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_objectPropertyValueID	= new DbField<int>("ObjectPropertyValueID",int.MinValue, FindMode.FindByKey); 
		private DbBlob	m_secondaryKey				= new DbBlob("SecondaryKey", 0); 
		private DbField<string>	m_string			= new DbField<string>("String", 0); 
		

		public BtObjectPropertyValuesEntity() : base("BtObjectPropertyValues")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_objectPropertyValueID, m_secondaryKey, m_string };
		}

		public int ObjectPropertyValueID
		{
			get { return m_objectPropertyValueID.Val;}
			set { m_objectPropertyValueID.Val = value; }
		}
		public byte[] SecondaryKey
		{
			get { return m_secondaryKey.Val;}
			set { m_secondaryKey.Val = value; }
		}
		public string String
		{
			get { return m_string.Val;}
			set { m_string.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_objectPropertyValueID.Val = FindKey(bTransactional, bUseLock, false);
			return m_objectPropertyValueID.Val;
		}

		public int Save()
		{
			m_objectPropertyValueID.Val = Insert(true);
			return m_objectPropertyValueID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			// FindMode.FindBySelected is fixed here, while SaveEntityUnique takes the mode from
			// its caller as keyFlag. In both, bExisted is whatever InsertIfNotFound sets, and the
			// key is overwritten whether or not the record existed.
			m_objectPropertyValueID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_objectPropertyValueID.Val;
		}

		public override void SaveEntity()
		{
			m_objectPropertyValueID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_objectPropertyValueID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtObjectPropertyValuesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
