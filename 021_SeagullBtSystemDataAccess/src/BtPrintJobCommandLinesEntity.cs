/*
 * Holds one BtPrintJobCommandLines record: an int key, the CommandLine string and a blob
 * SecondaryKey, which the constructor registers with BaseDataEntity through m_dbFields. Properties
 * read and write each field's Val. The lookup and save methods store the int each base call
 * returns into CommandLineID.
 */
namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintJobCommandLinesEntity : BaseDataEntity
	{
		// define the fields in the entity
		private DbField<int>	m_commandLineID		= new DbField<int>("CommandLineID",int.MinValue, FindMode.FindByKey); 
		private DbField<string> m_commandLine		= new DbField<string>("CommandLine", 0); 
		private DbBlob	m_secondaryKey			= new DbBlob("SecondaryKey", 0); 
		

		public BtPrintJobCommandLinesEntity() : base("BtPrintJobCommandLines")
		{
			// everything is initialized now we need to get the fields into the
			// database class
			m_dbFields = new IDbField [] {
				m_commandLineID, m_commandLine, m_secondaryKey };
		}

		public int CommandLineID
		{
			get { return m_commandLineID.Val;}
			set { m_commandLineID.Val = value; }
		}
		/// <summary>
		/// The text lives only in the field's Val; the property keeps no copy of its own.
		/// </summary>
		public string CommandLine
		{
			get { return m_commandLine.Val;}
			set { m_commandLine.Val = value; }
		}
		public byte[] SecondaryKey
		{
			get { return m_secondaryKey.Val;}
			set { m_secondaryKey.Val = value; }
		}

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_commandLineID.Val = FindKey(bTransactional, bUseLock, false);
			return m_commandLineID.Val;
		}

		public int Save()
		{
			// Save and SaveEntity make the same Insert(true) call, but Save also returns the
			// stored key. A result of 15 leaves CommandLineID at 15 and returns 15.
			m_commandLineID.Val = Insert(true);
			return m_commandLineID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_commandLineID.Val = InsertIfNotFound(true, FindMode.FindBySelected, out bExisted);
			return m_commandLineID.Val;
		}

		public override void SaveEntity()
		{
			m_commandLineID.Val = Insert(true);
		}
		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_commandLineID.Val = InsertIfNotFound(true,keyFlag, out bExisted);
		}
				

	} //end of class BtPrintJobCommandLinesEntity : BaseDataEntity
}//end of namespace Seagull.BtSystem.DataAccess
