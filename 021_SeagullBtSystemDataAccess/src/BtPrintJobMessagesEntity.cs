/*
 * Holds one BtPrintJobMessages record: an int key plus two int columns, MessageEventID and
 * PrintJobID, registered with BaseDataEntity through m_dbFields in the constructor. Properties
 * pass through to each field's Val. The lookup and save methods write the int the base call
 * returns into PrintJobMessageID.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintJobMessagesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_printJobMessageID		= new DbField<int>("PrintJobMessageID",int.MinValue, FindMode.FindByKey); 
		private DbField<int>	m_messageEventID		= new DbField<int>("MessageEventID", 0); 
		private DbField<int>	m_printJobID			= new DbField<int>("PrintJobID", 0); 
		

		/// <summary>
		/// m_dbFields is assigned only after BaseDataEntity's constructor has run. This array is
		/// the only place the fields reach the base, so a new column field must be added here as
		/// well.
		/// </summary>
		public BtPrintJobMessagesEntity() : base("BtPrintJobMessages")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_printJobMessageID, m_messageEventID, m_printJobID };
		}

		public int PrintJobMessageID
		{
			get { return m_printJobMessageID.Val;}
			set { m_printJobMessageID.Val = value; }
		}
		public int MessageEventID
		{
			get { return m_messageEventID.Val;}
			set { m_messageEventID.Val = value; }
		}
		public int PrintJobID
		{
			get { return m_printJobID.Val;}
			set { m_printJobID.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_printJobMessageID.Val = FindKey(bTransactional, bUseLock, false);
			return m_printJobMessageID.Val;
		}

		public int Save()
		{
			m_printJobMessageID.Val = Insert(true);
			return m_printJobMessageID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_printJobMessageID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_printJobMessageID.Val;
		}

		public override void SaveEntity()
		{
			m_printJobMessageID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_printJobMessageID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtPrintJobMessagesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
