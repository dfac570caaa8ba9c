/*
 * A queued work item that attaches an image to one label already recorded for a print job. Execute
 * finds the job by PrintJobGuid, then the printed label by page, label number and side, and saves
 * an image row under that label, all in one transaction. A missing job or label throws
 * EntityException, so the properties must be set before queuing and the label rows must already
 * exist.
 */
using System;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Stores the image of one printed label (page, label number and side) of a logged job.
	/// </summary>
	[Serializable]
	internal class LogLabelImageWorkItem : BaseUserWorkItem
	{
		public Guid PrintJobGuid { get; set; }
		public byte[] Image { get; set; }
		public string ImageType { get; set; }
		public int Page { get; set; }
		public int Label { get; set; }
		public bool LabelBack { get; set; }

		protected override bool Execute(object stateInfo)
		{
			m_connection = EntityFactory.CreateConnection(true);
			m_connection.BeginTransaction();
			BtPrintJobsEntity job = EntityFactory.CreateEntity<BtPrintJobsEntity>(m_connection);
			job.GUID = PrintJobGuid;
			// Find returns a count; zero or less means no job has this GUID.
			if (job.Find() <= 0)
				throw new EntityException(BtStrings.IDS_REPRINT_NO_JOB);
			BtPrintedLabelsEntity label = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(m_connection);
			label.PrintJobID = job.PrintJobID;
			label.PrintedPageNumber = Page;
			label.LabelNumber = Label;
			label.IsBack = LabelBack;
			// Page, Label and LabelBack together select one printed label; for example, 2, 3 and
			// false select the front of label 3 on page 2.
			if (label.Find() <= 0)
				throw new EntityException(BtStrings.IDS_CANNOT_RECREATE_PRINTED_LABEL);
			BtPrintedLabelImagesEntity image = EntityFactory.CreateEntity<BtPrintedLabelImagesEntity>(m_connection);
			image.PrintedLabelID = label.PrintedLabelID;
			image.ImageBlob = Image;
			image.ImageType = ImageType;
			image.Save();
			m_connection.CommitTransaction();
			return true;
		}

		public override string MessagePrefix
		{
			get { return BtStrings.IDS_CANNOT_LOG_LABEL_IMAGE + ": "; }
		}

		public override int DataSize
		{
			get { return Image == null ? 0 : Image.Length; }
		}
	}
}
