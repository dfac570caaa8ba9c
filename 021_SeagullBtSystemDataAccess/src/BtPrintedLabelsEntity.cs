/*
 * Holds one BtPrintedLabels record: an int key, six int columns from PrintJobID to TemplateNameID,
 * and a DbBit IsBack exposed as bool. The constructor registers all eight fields with
 * BaseDataEntity through m_dbFields, key first and the rest in declaration order. Properties pass
 * through to each field's Val. The lookup and save methods write the int each base call returns
 * into PrintedLabelID, so that property reflects the last such call.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintedLabelsEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_printedLabelID		= new DbField<int>("PrintedLabelID",int.MinValue, FindMode.FindByKey); 
		private DbField<int>	m_printJobID			= new DbField<int>("PrintJobID", 0); 
		private DbField<int>	m_printedPageNumber		= new DbField<int>("PrintedPageNumber", 0); 
		private DbField<int>	m_labelNumber			= new DbField<int>("LabelNumber", 0); 
		private DbField<int>	m_jobLabelNumber		= new DbField<int>("JobLabelNumber", 0); 
		private DbField<int>	m_mediaHandlingAction	= new DbField<int>("MediaHandlingAction", 0); 
		private DbField<int>	m_templateNameID		= new DbField<int>("TemplateNameID", 0); 
		private DbBit	m_isBack						= new DbBit("IsBack", 0); 
		

		/// <summary>
		/// The array is built after BaseDataEntity's constructor has returned and is the only route
		/// by which these fields reach the base. A new column therefore needs both a field and an
		/// entry here.
		/// </summary>
		public BtPrintedLabelsEntity() : base("BtPrintedLabels")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_printedLabelID, m_printJobID, m_printedPageNumber, m_labelNumber, m_jobLabelNumber, m_mediaHandlingAction, m_templateNameID, m_isBack };
		}

		public int PrintedLabelID
		{
			get { return m_printedLabelID.Val;}
			set { m_printedLabelID.Val = value; }
		}
		public int PrintJobID
		{
			get { return m_printJobID.Val;}
			set { m_printJobID.Val = value; }
		}
		public int PrintedPageNumber
		{
			get { return m_printedPageNumber.Val;}
			set { m_printedPageNumber.Val = value; }
		}
		public int LabelNumber
		{
			get { return m_labelNumber.Val;}
			set { m_labelNumber.Val = value; }
		}
		public int JobLabelNumber
		{
			get { return m_jobLabelNumber.Val;}
			set { m_jobLabelNumber.Val = value; }
		}
		public int MediaHandlingAction
		{
			get { return m_mediaHandlingAction.Val;}
			set { m_mediaHandlingAction.Val = value; }
		}
		public int TemplateNameID
		{
			get { return m_templateNameID.Val;}
			set { m_templateNameID.Val = value; }
		}
		/// <summary>
		/// IsBack is a DbBit whose Val is a bool, unlike the other non-key fields here, which are
		/// all DbField&lt;int&gt;.
		/// </summary>
		public bool IsBack
		{
			get { return m_isBack.Val;}
			set { m_isBack.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_printedLabelID.Val = FindKey(bTransactional, bUseLock, false);
			return m_printedLabelID.Val;
		}

		public int Save()
		{
			m_printedLabelID.Val = Insert(true);
			return m_printedLabelID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_printedLabelID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_printedLabelID.Val;
		}

		public override void SaveEntity()
		{
			m_printedLabelID.Val = Insert(true);
		}
		/// <summary>
		/// The caller's keyFlag takes the place of the FindMode.FindBySelected that SaveUnique
		/// fixes.
		/// </summary>
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_printedLabelID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtPrintedLabelsEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
