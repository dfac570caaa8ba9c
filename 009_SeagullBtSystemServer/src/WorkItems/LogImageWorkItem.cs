/*
 * A queued work item that writes one image blob under a byte key, in its own transaction, through
 * a save that first looks for an existing row with that secondary key.
 */
using System;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Stores an image that label objects refer to by key (BtImageBlobs), once per key.
	/// </summary>
	[Serializable]
	internal class LogImageWorkItem : BaseUserWorkItem
	{
		private readonly byte[] m_image;
		private readonly string m_imageType;
		private readonly byte[] m_key;

		public LogImageWorkItem(byte[] image, string imageType, byte[] key)
		{
			m_image = image;
			m_imageType = imageType;
			m_key = key;
		}

		protected override bool Execute(object stateInfo)
		{
			m_connection = EntityFactory.CreateConnection(true);
			m_connection.BeginTransaction();
			BtImageBlobsEntity blob = EntityFactory.CreateEntity<BtImageBlobsEntity>(m_connection);
			blob.SecondaryKey = m_key;
			blob.FlagSelectedForSubKey(true);
			blob.Blob = m_image;
			blob.Type = m_imageType;
			bool bExisted;
			// Looks the row up by secondary key before saving; bExisted tells whether a row with
			// this key was already there.
			blob.SaveEntityUnique(FindMode.FindBySecondaryKey, out bExisted);
			m_connection.CommitTransaction();
			return true;
		}

		public override string MessagePrefix
		{
			get { return BtStrings.IDS_CANNOT_LOG_LABEL_IMAGE + ": "; }
		}

		public override int DataSize
		{
			// The size is the image length in bytes; a null image counts as zero.
			get { return m_image == null ? 0 : m_image.Length; }
		}
	}
}
