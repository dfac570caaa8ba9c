namespace Seagull.BtSystem.DataAccess
{
	public class BtLicenseServerCheckEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int> m_licenseServerID		= new DbField<int>("LicenseServerID",int.MinValue, FindMode.FindByKey); 
		/// <summary>
		/// PrintJobID is built exactly like LicenseServerID, with int.MinValue and FindMode.FindByKey,
		/// unlike every other field here, which takes only a name and 0.
		/// </summary>
		private DbField<int> m_printJobID			= new DbField<int>("PrintJobID",int.MinValue, FindMode.FindByKey); 
		private DbBit	m_asyncCheck				= new DbBit("AsyncCheck", 0); 
		private DbField<int> m_checkResultID		= new DbField<int>("CheckResultID", 0); 
		private DbField<int> m_checkTypeReasonStringID	= new DbField<int>("CheckTypeReasonStringID", 0); 
		private DbField<int> m_retries				= new DbField<int>("Retries", 0); 
		/// <summary>
		/// The column name Timout is spelled this way; the string must match the table, so keep it
		/// as it stands.
		/// </summary>
		private DbField<int> m_timout				= new DbField<int>("Timout", 0); 
		

		public BtLicenseServerCheckEntity() : base("BtLicenseServerCheck")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_licenseServerID, m_printJobID, m_asyncCheck, m_checkResultID, m_checkTypeReasonStringID, m_retries, m_timout };
		}

		public int LicenseServerID
		{
			get { return m_licenseServerID.Val;}
			set { m_licenseServerID.Val = value; }
		}
		public int PrintJobID
		{
			get { return m_printJobID.Val;}
			set { m_printJobID.Val = value; }
		}
		public bool AsyncCheck
		{
			get { return m_asyncCheck.Val;}
			set { m_asyncCheck.Val = value; }
		}
		public int CheckResultID
		{
			get { return m_checkResultID.Val;}
			set { m_checkResultID.Val = value; }
		}
		public int CheckTypeReasonStringID
		{
			get { return m_checkTypeReasonStringID.Val;}
			set { m_checkTypeReasonStringID.Val = value; }
		}
		public int Retries
		{
			get { return m_retries.Val;}
			set { m_retries.Val = value; }
		}
		public int Timout
		{
			get { return m_timout.Val;}
			set { m_timout.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_licenseServerID.Val = FindKey(bTransactional, bUseLock, false);
			return m_licenseServerID.Val;
		}

		public int Save()
		{
			// Only LicenseServerID is overwritten by the returned key; PrintJobID keeps whatever
			// the caller set.
			m_licenseServerID.Val = Insert(true);
			return m_licenseServerID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_licenseServerID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_licenseServerID.Val;
		}

		public override void SaveEntity()
		{
			// Only LicenseServerID is written back here as well, so callers reading the key
			// afterwards get that field alone.
			m_licenseServerID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_licenseServerID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtLicenseServerCheckEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
