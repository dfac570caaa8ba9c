/*
 * Holds an image entry: an integer key, a SecondaryKey and the image bytes as two DbBlob fields,
 * and a Type string.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtImageBlobsEntity : KeyedDataEntity
	{
		private DbField<int> m_imageBlobID = new DbField<int>("ImageBlobID", int.MinValue, FindMode.FindByKey);
		private DbBlob m_secondaryKey = new DbBlob("SecondaryKey", 0);
		private DbBlob m_blob = new DbBlob("Blob", 0);
		private DbField<string> m_type = new DbField<string>("Type", 0);

		public BtImageBlobsEntity() : base("BtImageBlobs")
		{
			// Every field must be listed here; the four wrappers appear in the same order as their
			// declarations.
			m_dbFields = new IDbField[] {
				m_imageBlobID, m_secondaryKey, m_blob, m_type };
		}

		public int ImageBlobID { get { return m_imageBlobID.Val; } set { m_imageBlobID.Val = value; } }
		public byte[] SecondaryKey { get { return m_secondaryKey.Val; } set { m_secondaryKey.Val = value; } }
		public byte[] Blob { get { return m_blob.Val; } set { m_blob.Val = value; } }
		public string Type { get { return m_type.Val; } set { m_type.Val = value; } }
	}
}
