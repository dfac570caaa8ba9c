using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtJobStatusEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_jobStatusID		= new DbField<int>("JobStatusID",int.MinValue, FindMode.FindByKey); 
		/// <summary>
		/// The key field alone is built with int.MinValue and FindMode.FindByKey; every other field takes
		/// only a name and 0, so the key's extra arguments are what set it apart.
		/// </summary>
		private DbField<long>	m_changeDateTime	= new DbField<long>("ChangeDateTime", 0); 
		private DbBit	m_changeDaylightSavings	= new DbBit("ChangeDaylightSavings", 0); 
		private DbField<int>	m_jobStateID		= new DbField<int>("JobStateID", 0); 
		private DbField<int>	m_printerStatusID	= new DbField<int>("PrinterStatusID", 0); 
		private DbField<int>	m_printJobID		= new DbField<int>("PrintJobID", 0); 
		private DbField<int>	m_timeZone			= new DbField<int>("TimeZone", 0); 
		private DbField<long>	m_uTC				= new DbField<long>("UTC", 0); 
		

		/// <summary>
		/// The name passed to the base is the table this record reads and writes.
		/// </summary>
		public BtJobStatusEntity() : base("BtJobStatus")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_jobStatusID, m_changeDateTime, m_changeDaylightSavings, m_jobStateID, m_printerStatusID, m_printJobID, m_timeZone, m_uTC };
		}

		public int JobStatusID
		{
			get { return m_jobStatusID.Val;}
			set { m_jobStatusID.Val = value; }
		}
		public long ChangeDateTime
		{
			get { return m_changeDateTime.Val;}
			set { m_changeDateTime.Val = value; }
		}
		public bool ChangeDaylightSavings
		{
			get { return m_changeDaylightSavings.Val;}
			set { m_changeDaylightSavings.Val = value; }
		}
		public int JobStateID
		{
			get { return m_jobStateID.Val;}
			set { m_jobStateID.Val = value; }
		}
		public int PrinterStatusID
		{
			get { return m_printerStatusID.Val;}
			set { m_printerStatusID.Val = value; }
		}
		public int PrintJobID
		{
			get { return m_printJobID.Val;}
			set { m_printJobID.Val = value; }
		}
		public int TimeZone
		{
			get { return m_timeZone.Val;}
			set { m_timeZone.Val = value; }
		}
		public long UTC
		{
			get { return m_uTC.Val;}
			set { m_uTC.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_jobStatusID.Val = FindKey(bTransactional, bUseLock, false);
			return m_jobStatusID.Val;
		}

		public int Save()
		{
			// Insert returns the new key, which is written back so later lookups and saves on this
			// same object carry it.
			m_jobStatusID.Val = Insert(true);
			return m_jobStatusID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_jobStatusID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_jobStatusID.Val;
		}

		public override void SaveEntity()
		{
			// Same as Save but returns nothing, so callers working through the base class read the
			// key from JobStatusID afterwards.
			m_jobStatusID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_jobStatusID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtJobStatusEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
