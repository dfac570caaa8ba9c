namespace Seagull.BtSystem.DataAccess
{
	public class BtLabelTemplateNamesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_templateNameID	= new DbField<int>("TemplateNameID",int.MinValue, FindMode.FindByKey); 
		/// <summary>
		/// The key field above is the only one built with int.MinValue and FindMode.FindByKey; this field
		/// takes only a name and 0.
		/// </summary>
		private DbField<string>	m_name	= new DbField<string>("Name", 0); 
		

		public BtLabelTemplateNamesEntity() : base("BtLabelTemplateNames")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_templateNameID, m_name};
		}

		public int TemplateNameID
		{
			get { return m_templateNameID.Val;}
			set { m_templateNameID.Val = value; }
		}
		public string Name
		{
			get { return m_name.Val;}
			set { m_name.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_templateNameID.Val = FindKey(bTransactional, bUseLock, false);
			return m_templateNameID.Val;
		}

		public int Save()
		{
			// The key returned by Insert replaces whatever TemplateNameID held before, so an
			// earlier value is lost.
			m_templateNameID.Val = Insert(true);
			return m_templateNameID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_templateNameID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_templateNameID.Val;
		}

		public override void SaveEntity()
		{
			m_templateNameID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_templateNameID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtLabelTemplateNamesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
