/*
 * Stores a client's label format blob in one transaction: a format row that matches FormatGuid and
 * ChecksumAll gets the blob, and otherwise a new row is saved with it and with name ids for the
 * full path and its file name. If any step throws, the commit never happens, and BaseUserWorkItem
 * closes the connection, rolling the transaction back, before it retries.
 */
using System;
using System.IO;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Stores the label format a client printed with (its blob), on the format row of the same
	/// GUID and checksum, made here when the job has not logged it yet.
	/// </summary>
	[Serializable]
	internal class LogLabelFormatWorkItem : BaseUserWorkItem
	{
		public Guid FormatGuid { get; set; }
		public int ChecksumAll { get; set; }
		public string FormatPath { get; set; }
		public byte[] FormatBlob { get; set; }

		protected override bool Execute(object stateInfo)
		{
			m_connection = EntityFactory.CreateConnection(true);
			m_connection.BeginTransaction();
			BtFormatsEntity format = EntityFactory.CreateEntity<BtFormatsEntity>(m_connection);
			format.GUID = FormatGuid;
			format.ChecksumAll = ChecksumAll;
			int id = format.LookupKey(true, true);
			format.ToggleAllSelected(false);
			format.FormatBlob = FormatBlob;
			if (Seagull.BtSystem.Support.Utils.IsValidID(id))
			{
				format.FormatID = id;
				format.Update(true, true);
			}
			else
			{
				// As in FormatLogger.Store, the GUID and checksum are set again after the toggle
				// for the new row. A null FormatPath gives an empty base file name rather than
				// throwing.
				BtFormatFileNamesEntity name = EntityFactory.CreateEntity<BtFormatFileNamesEntity>(m_connection);
				format.GUID = FormatGuid;
				format.ChecksumAll = ChecksumAll;
				format.FileNameID = FormatNameCache.Instance.FindId(FormatPath, name);
				format.BaseFileNameID = FormatNameCache.Instance.FindId(Path.GetFileName(FormatPath ?? string.Empty), name);
				format.Save();
			}
			m_connection.CommitTransaction();
			return true;
		}

		public override string MessagePrefix
		{
			get { return BtStrings.IDS_CANNOT_LOG_LABEL_FORMAT + ": "; }
		}

		public override int DataSize
		{
			// A missing blob counts as zero bytes.
			get { return FormatBlob == null ? 0 : FormatBlob.Length; }
		}
	}
}
