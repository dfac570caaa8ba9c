/*
 * Holds one BtPrintedLabelImages record: an int key, a blob ImageBlob, a string ImageType and an
 * int PrintedLabelID, registered with BaseDataEntity through m_dbFields in the constructor.
 * Properties pass through to each field's Val. The lookup and save methods write the int returned
 * by the base call into LabelImageID.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintedLabelImagesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int> m_labelImageID		= new DbField<int>("LabelImageID",int.MinValue, FindMode.FindByKey); 
		private DbBlob	m_imageBlob				= new DbBlob("ImageBlob", 0); 
		private DbField<string>	m_imageType		= new DbField<string>("ImageType", 0); 
		private DbField<int>	m_printedLabelID	= new DbField<int>("PrintedLabelID", 0); 
		

		public BtPrintedLabelImagesEntity() : base("BtPrintedLabelImages")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_labelImageID, m_imageBlob, m_imageType, m_printedLabelID };
		}

		public int LabelImageID
		{
			get { return m_labelImageID.Val;}
			set { m_labelImageID.Val = value; }
		}
		/// <summary>
		/// ImageBlob hands back and accepts the byte[] held in the DbBlob's Val; the entity keeps
		/// no array of its own.
		/// </summary>
		public byte[] ImageBlob
		{
			get { return m_imageBlob.Val;}
			set { m_imageBlob.Val = value; }
		}
		public string ImageType
		{
			get { return m_imageType.Val;}
			set { m_imageType.Val = value; }
		}
		public int PrintedLabelID
		{
			get { return m_printedLabelID.Val;}
			set { m_printedLabelID.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_labelImageID.Val = FindKey(bTransactional, bUseLock, false);
			return m_labelImageID.Val;
		}

		public int Save()
		{
			m_labelImageID.Val = Insert(true);
			return m_labelImageID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			// Unlike SaveEntityUnique, which takes the mode from its caller as keyFlag, this
			// method fixes FindMode.FindBySelected.
			m_labelImageID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_labelImageID.Val;
		}

		public override void SaveEntity()
		{
			m_labelImageID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_labelImageID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtPrintedLabelImagesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
