/*
 * A queued work item that records the start of a print job before any results exist. Execute
 * copies printer and format details from the XmlStartPrintJobMonitor into a minimal print response
 * that holds only a summary. It hands that response to a PrintJobLogger along with the job GUID
 * and spooler ID, and asks the logger to create the job's storage. A failure that carries an
 * exception is rethrown to the base class.
 */
using System;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Makes the first record of a print job a client started: the job row with its printer and
	/// format (PrintJobLogger.InitializeStorageForDAL).
	/// </summary>
	[Serializable]
	internal class PrintJobMonitorWorkItem : BaseUserWorkItem
	{
		private readonly XmlStartPrintJobMonitor m_start;

		public PrintJobMonitorWorkItem(XmlStartPrintJobMonitor start)
		{
			m_start = start;
		}

		protected override bool Execute(object stateInfo)
		{
			ResponseCommandPrintPrintDataSummary summary = new ResponseCommandPrintPrintDataSummary();
			summary.Date = DateTime.Now;
			summary.Printer = m_start.PrinterName;
			summary.PrinterModel = m_start.ModelName;
			summary.PrinterHost = m_start.HostName;
			summary.PrinterPort = m_start.PortName;
			summary.PrinterComment = m_start.PrinterComment;
			summary.FormatName = m_start.FormatPath;
			summary.FormatGuid = m_start.FormatGuid;
			summary.FormatChecksum = m_start.FormatChecksum;
			ResponseCommandPrint print = new ResponseCommandPrint();
			print.GUID = m_start.PrintJobGuid;
			print.PrintData = new ResponseCommandPrintPrintData();
			print.PrintData.Summary = summary;

			PrintJobLogger logger = new PrintJobLogger();
			logger.PrintJobGUID = m_start.PrintJobGuid;
			logger.SpoolerId = m_start.SpoolerId;
			// An empty DataServicesXml leaves DataServices null instead of being parsed.
			logger.DataServices = string.IsNullOrEmpty(m_start.DataServicesXml) ? null : XmlRequestCommandDataServices.Deserialize(m_start.DataServicesXml);
			logger.SetResponse(null, print);
			// A false result without OpException is not treated as a failure, and true is still
			// returned.
			if (!logger.InitializeStorageForDAL() && logger.OpException != null)
				throw logger.OpException;
			return true;
		}

		public override string MessagePrefix
		{
			get { return BtStrings.IDS_CANNOT_START_PRINT_JOB_MONITOR + ": "; }
		}

		public override int DataSize
		{
			// A fixed 64 is reported as the size, whatever the start record holds.
			get { return 64; }
		}
	}
}
