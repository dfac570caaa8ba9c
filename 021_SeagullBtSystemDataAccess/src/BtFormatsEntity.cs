/*
 * Holds a stored format: an integer key, a Guid, a checksum, two file-name IDs and the format
 * bytes in a DbBlob. Each is exposed as a property that reads or writes the wrapper's Val.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtFormatsEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key alone gets int.MinValue and FindMode.FindByKey; the other fields pass 0.
		/// </summary>
		private DbField<int> m_formatID = new DbField<int>("FormatID", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_gUID = new DbField<Guid>("GUID", 0);
		private DbField<int> m_checksumAll = new DbField<int>("ChecksumAll", 0);
		/// <summary>
		/// FileNameID and BaseFileNameID are plain ints, and nothing in this class resolves them to
		/// other rows.
		/// </summary>
		private DbField<int> m_fileNameID = new DbField<int>("FileNameID", 0);
		private DbField<int> m_baseFileNameID = new DbField<int>("BaseFileNameID", 0);
		private DbBlob m_formatBlob = new DbBlob("FormatBlob", 0);

		public BtFormatsEntity() : base("BtFormats")
		{
			m_dbFields = new IDbField[] {
				m_formatID, m_gUID, m_checksumAll, m_fileNameID, m_baseFileNameID, m_formatBlob };
		}

		public int FormatID { get { return m_formatID.Val; } set { m_formatID.Val = value; } }
		public Guid GUID { get { return m_gUID.Val; } set { m_gUID.Val = value; } }
		public int ChecksumAll { get { return m_checksumAll.Val; } set { m_checksumAll.Val = value; } }
		public int FileNameID { get { return m_fileNameID.Val; } set { m_fileNameID.Val = value; } }
		public int BaseFileNameID { get { return m_baseFileNameID.Val; } set { m_baseFileNameID.Val = value; } }
		public byte[] FormatBlob { get { return m_formatBlob.Val; } set { m_formatBlob.Val = value; } }
	}
}
