/*
 * Holds a file-name entry: an integer key, the name, and a SecondaryKey kept as a byte array
 * through a DbBlob wrapper.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtFormatFileNamesEntity : KeyedDataEntity
	{
		private DbField<int> m_fileNameID = new DbField<int>("FileNameID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);

		public BtFormatFileNamesEntity() : base("BtFormatFileNames")
		{
			// The array must list every wrapper, in the same order as the declarations.
			m_dbFields = new IDbField[] {
				m_fileNameID, m_name, m_secondaryKey };
		}

		public int FileNameID { get { return m_fileNameID.Val; } set { m_fileNameID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
	}
}
