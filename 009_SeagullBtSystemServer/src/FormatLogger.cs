using System;
using System.IO;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The label format row (BtFormats) of a print job: its file names, the format blob a client
	/// sent, and the object checksums; also builds the format part of a reprint request.
	/// </summary>
	internal class FormatLogger
	{
		private readonly BaseLogger m_owner;
		private EntityConnection m_connection;
		private BtFormatsEntity m_entity;

		public FormatLogger()
		{
			FormatID = int.MinValue;
			FormatFileNameID = int.MinValue;
			BaseFormatFileNameID = int.MinValue;
		}

		public FormatLogger(BaseLogger owner)
			: this()
		{
			m_owner = owner;
		}

		public int FormatID { get; set; }
		public int FormatFileNameID { get; set; }
		public int BaseFormatFileNameID { get; set; }

		public EntityConnection Connection
		{
			get { return m_connection ?? (m_owner == null ? null : m_owner.Connection); }
			set { m_connection = value; }
		}

		private ResponseCommandPrintPrintDataSummary Summary
		{
			get { return m_owner == null ? null : m_owner.Summary; }
		}

		public bool CreateEntities()
		{
			if (Connection == null)
				return false;
			m_entity = EntityFactory.CreateEntity<BtFormatsEntity>(Connection);
			return true;
		}

		/// <summary>
		/// Finds the format of the summary (logged before by GUID and checksum) or adds it.
		/// </summary>
		public bool Store(bool bRetry)
		{
			if (Summary == null || !CreateEntities())
				return false;
			FindNames();
			m_entity.GUID = Summary.FormatGuid;
			m_entity.ChecksumAll = Summary.FormatChecksum;
			int id = m_entity.LookupKey(true, false);
			m_entity.ToggleAllSelected(false);
			m_entity.FileNameID = FormatFileNameID;
			m_entity.BaseFileNameID = BaseFormatFileNameID;
			if (Seagull.BtSystem.Support.Utils.IsValidID(id))
			{
				m_entity.FormatID = id;
				m_entity.Update(true, true);
			}
			else
			{
				m_entity.GUID = Summary.FormatGuid;
				m_entity.ChecksumAll = Summary.FormatChecksum;
				id = m_entity.Save();
			}
			FormatID = id;
			return Seagull.BtSystem.Support.Utils.IsValidID(id);
		}

		/// <summary>
		/// Writes the summary's file names to the format row FormatID.
		/// </summary>
		public bool Update(bool bRetry)
		{
			if (Summary == null || !CreateEntities())
				return false;
			FindNames();
			m_entity.FormatID = FormatID;
			m_entity.FileNameID = FormatFileNameID;
			m_entity.BaseFileNameID = BaseFormatFileNameID;
			return m_entity.Update(true, true) > 0;
		}

		/// <summary>
		/// Stores the checksum of each object the summary lists for the format.
		/// </summary>
		public bool SaveObjectChecksums()
		{
			if (Summary == null || Summary.ObjectChecksums == null)
				return true;
			BtObjectChecksumsEntity checksum = EntityFactory.CreateEntity<BtObjectChecksumsEntity>(Connection);
			BtObjectNamesEntity name = EntityFactory.CreateEntity<BtObjectNamesEntity>(Connection);
			foreach (SummaryObjectChecksum item in Summary.ObjectChecksums)
			{
				checksum.ToggleAllSelected(false);
				checksum.FormatID = FormatID;
				checksum.ObjectNameID = LabelObjectNameCache.Instance.FindId(item.Name, name);
				checksum.ObjectTypeStringID = StringResourceCache.Instance.FindId(EResourceCategories.ObjectTypes, item.Type, Connection);
				checksum.Value = item.Value;
				checksum.Save();
			}
			return true;
		}

		/// <summary>
		/// The format of a reprint: the stored blob (named), else the format's path.
		/// </summary>
		public FormatForReprintType CreateFormatForReprint()
		{
			Load();
			FormatForReprintType format = new FormatForReprintType();
			string path = FileName(m_entity.FileNameID);
			if (m_entity.FormatBlob != null && m_entity.FormatBlob.Length > 0)
			{
				format.Name = Path.GetFileName(path ?? string.Empty);
				format.Value = Convert.ToBase64String(m_entity.FormatBlob);
			}
			else
			{
				format.Name = string.Empty;
				format.Value = path;
			}
			return format;
		}

		/// <summary>
		/// Whether the job's format can be had for a reprint (stored blob or existing file).
		/// </summary>
		public XmlValidationResult DoFormatCheck(Guid requestGuid, string printer)
		{
			Load();
			XmlValidationResult result = new XmlValidationResult();
			result.FormatBlobInDatabase = m_entity.FormatBlob != null && m_entity.FormatBlob.Length > 0;
			string path = FileName(m_entity.FileNameID);
			result.ReprintAllowed = result.FormatBlobInDatabase || (!string.IsNullOrEmpty(path) && File.Exists(path));
			result.HasLabelData = true;
			return result;
		}

		private void Load()
		{
			if (m_entity == null)
				CreateEntities();
			m_entity.FormatID = FormatID;
			m_entity.Find();
		}

		private string FileName(int fileNameID)
		{
			if (!Seagull.BtSystem.Support.Utils.IsValidID(fileNameID))
				return null;
			BtFormatFileNamesEntity name = EntityFactory.CreateEntity<BtFormatFileNamesEntity>(Connection);
			name.FileNameID = fileNameID;
			return name.Find() > 0 ? name.Name : null;
		}

		private void FindNames()
		{
			BtFormatFileNamesEntity nameEntity = EntityFactory.CreateEntity<BtFormatFileNamesEntity>(Connection);
			FormatFileNameID = FormatNameCache.Instance.FindId(Summary.FormatName, nameEntity);
			BaseFormatFileNameID = FormatNameCache.Instance.FindId(Path.GetFileName(Summary.FormatName ?? string.Empty), nameEntity);
		}
	}
}
