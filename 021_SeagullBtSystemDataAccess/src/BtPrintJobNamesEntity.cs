/*
 * Holds one BtPrintJobNames record: an int key, a string Name and a blob SecondaryKey, registered
 * with BaseDataEntity through m_dbFields. Properties read and write each field's Val. The lookup
 * and save methods store the int each base call returns into PrintJobNameID.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintJobNamesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_printJobNameID	= new DbField<int>("PrintJobNameID",int.MinValue, FindMode.FindByKey); 
		private DbField<string> m_name				= new DbField<string>("Name", 0); 
		private DbBlob	m_secondaryKey			= new DbBlob("SecondaryKey", 0); 
		

		public BtPrintJobNamesEntity() : base("BtPrintJobNames")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_printJobNameID, m_name, m_secondaryKey };
		}

		public int PrintJobNameID
		{
			get { return m_printJobNameID.Val;}
			set { m_printJobNameID.Val = value; }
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
			// FindKey's result replaces PrintJobNameID unconditionally, so any key set beforehand
			// through the property is gone after the call.
			m_printJobNameID.Val = FindKey(bTransactional, bUseLock, false);
			return m_printJobNameID.Val;
		}

		public int Save()
		{
			m_printJobNameID.Val = Insert(true);
			return m_printJobNameID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			// bExisted is set by InsertIfNotFound; the key field takes its result in both
			// outcomes.
			m_printJobNameID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_printJobNameID.Val;
		}

		public override void SaveEntity()
		{
			m_printJobNameID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_printJobNameID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtPrintJobNamesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
