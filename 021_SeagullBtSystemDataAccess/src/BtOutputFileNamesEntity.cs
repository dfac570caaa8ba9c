/*
 * Holds one BtOutputFileNames record: an int key, a string Name and a blob SecondaryKey, handed to
 * BaseDataEntity through m_dbFields when constructed. Properties wrap each field's Val. Every
 * lookup and save method makes one base call and writes its int result into FileNameID.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtOutputFileNamesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_fileNameID	= new DbField<int>("FileNameID",int.MinValue, FindMode.FindByKey); 
		private DbField<string>	m_name			= new DbField<string>("Name", 0); 
		private DbBlob	m_secondaryKey			= new DbBlob("SecondaryKey", 0); 
		

		public BtOutputFileNamesEntity() : base("BtOutputFileNames")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_fileNameID, m_name, m_secondaryKey };
		}

		public int FileNameID
		{
			get { return m_fileNameID.Val;}
			set { m_fileNameID.Val = value; }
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
			m_fileNameID.Val = FindKey(bTransactional, bUseLock, false);
			return m_fileNameID.Val;
		}

		public int Save()
		{
			m_fileNameID.Val = Insert(true);
			return m_fileNameID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_fileNameID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_fileNameID.Val;
		}

		public override void SaveEntity()
		{
			m_fileNameID.Val = Insert(true);
		}
		/// <summary>
		/// The caller picks the find mode through keyFlag, whereas SaveUnique always passes
		/// FindMode.FindBySelected. bExisted is whatever InsertIfNotFound sets, and FileNameID
		/// takes its result either way.
		/// </summary>
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_fileNameID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtOutputFileNamesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
