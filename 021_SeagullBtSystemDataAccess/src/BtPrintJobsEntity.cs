/*
 * Holds one print job: a PrintJobID key, a Guid, integer links such as ApplicationID, ServerID,
 * PrinterID, UserID and FormatID, and creation times as long numbers. It also holds state and
 * status IDs, an error flag, copy, label and page counts, and the label size and grid layout. Each
 * value lives in a DbField or DbBit wrapper, and its property reads or writes Val directly.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtPrintJobsEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only this key is created with int.MinValue and FindMode.FindByKey; the other wrappers
		/// pass 0.
		/// </summary>
		private DbField<int> m_printJobID = new DbField<int>("PrintJobID", int.MinValue, FindMode.FindByKey);
		private DbField<Guid> m_gUID = new DbField<Guid>("GUID", 0);
		/// <summary>
		/// The ID fields are plain ints; this class holds them by value and resolves none of them.
		/// </summary>
		private DbField<int> m_applicationID = new DbField<int>("ApplicationID", 0);
		private DbField<int> m_serverID = new DbField<int>("ServerID", 0);
		private DbField<int> m_printerID = new DbField<int>("PrinterID", 0);
		private DbField<int> m_userID = new DbField<int>("UserID", 0);
		private DbField<int> m_nameID = new DbField<int>("NameID", 0);
		private DbField<int> m_commandLineID = new DbField<int>("CommandLineID", 0);
		private DbField<Guid> m_commandGuid = new DbField<Guid>("CommandGuid", 0);
		private DbField<int> m_formatID = new DbField<int>("FormatID", 0);
		private DbField<int> m_formatFileNameID = new DbField<int>("FormatFileNameID", 0);
		private DbField<int> m_baseFormatFileNameID = new DbField<int>("BaseFormatFileNameID", 0);
		/// <summary>
		/// FormatBlobUsed and ErrorOccurred are the only bool fields, both backed by DbBit
		/// wrappers.
		/// </summary>
		private DbBit m_formatBlobUsed = new DbBit("FormatBlobUsed", 0);
		/// <summary>
		/// PrintJobParentID holds another job's ID by value, and nothing here checks that it
		/// differs from PrintJobID.
		/// </summary>
		private DbField<int> m_printJobParentID = new DbField<int>("PrintJobParentID", 0);
		private DbField<int> m_spoolerID = new DbField<int>("SpoolerID", 0);
		/// <summary>
		/// Both creation times are long values passed through untouched, and the properties never
		/// convert them to DateTime.
		/// </summary>
		private DbField<long> m_createdDateTime = new DbField<long>("CreatedDateTime", 0);
		private DbField<long> m_createdUTC = new DbField<long>("CreatedUTC", 0);
		/// <summary>
		/// CurrentJobStateID and CurrentJobStatusID are separate ints, and this class does not keep
		/// them consistent with each other.
		/// </summary>
		private DbField<int> m_currentJobStateID = new DbField<int>("CurrentJobStateID", 0);
		private DbField<int> m_currentJobStatusID = new DbField<int>("CurrentJobStatusID", 0);
		private DbBit m_errorOccurred = new DbBit("ErrorOccurred", 0);
		/// <summary>
		/// The copy, label and page counts are independent ints, and no property derives
		/// TotalLabels or TotalPages from the others.
		/// </summary>
		private DbField<int> m_identicalCopies = new DbField<int>("IdenticalCopies", 0);
		private DbField<int> m_serializedCopies = new DbField<int>("SerializedCopies", 0);
		private DbField<int> m_totalLabels = new DbField<int>("TotalLabels", 0);
		private DbField<int> m_totalPages = new DbField<int>("TotalPages", 0);
		private DbField<int> m_totalPagesPrinted = new DbField<int>("TotalPagesPrinted", 0);
		/// <summary>
		/// Label width and height are doubles, the only floating-point fields here, while rows and
		/// columns stay ints.
		/// </summary>
		private DbField<double> m_labelWidth = new DbField<double>("LabelWidth", 0);
		private DbField<double> m_labelHeight = new DbField<double>("LabelHeight", 0);
		private DbField<int> m_labelRows = new DbField<int>("LabelRows", 0);
		private DbField<int> m_labelColumns = new DbField<int>("LabelColumns", 0);

		public BtPrintJobsEntity() : base("BtPrintJobs")
		{
			// All twenty-nine wrappers are listed in declaration order. A new field must be added
			// here too, because m_dbFields is the only list of wrappers given to the base.
			m_dbFields = new IDbField[] {
				m_printJobID, m_gUID, m_applicationID, m_serverID, m_printerID, m_userID, m_nameID, m_commandLineID, m_commandGuid, m_formatID, m_formatFileNameID, m_baseFormatFileNameID, m_formatBlobUsed, m_printJobParentID, m_spoolerID, m_createdDateTime, m_createdUTC, m_currentJobStateID, m_currentJobStatusID, m_errorOccurred, m_identicalCopies, m_serializedCopies, m_totalLabels, m_totalPages, m_totalPagesPrinted, m_labelWidth, m_labelHeight, m_labelRows, m_labelColumns };
		}

		/// <summary>
		/// The properties only read or write Val, so no range or consistency rule is enforced in
		/// this class.
		/// </summary>
		public int PrintJobID { get { return m_printJobID.Val; } set { m_printJobID.Val = value; } }
		public Guid GUID { get { return m_gUID.Val; } set { m_gUID.Val = value; } }
		public int ApplicationID { get { return m_applicationID.Val; } set { m_applicationID.Val = value; } }
		public int ServerID { get { return m_serverID.Val; } set { m_serverID.Val = value; } }
		public int PrinterID { get { return m_printerID.Val; } set { m_printerID.Val = value; } }
		public int UserID { get { return m_userID.Val; } set { m_userID.Val = value; } }
		public int NameID { get { return m_nameID.Val; } set { m_nameID.Val = value; } }
		public int CommandLineID { get { return m_commandLineID.Val; } set { m_commandLineID.Val = value; } }
		public Guid CommandGuid { get { return m_commandGuid.Val; } set { m_commandGuid.Val = value; } }
		public int FormatID { get { return m_formatID.Val; } set { m_formatID.Val = value; } }
		public int FormatFileNameID { get { return m_formatFileNameID.Val; } set { m_formatFileNameID.Val = value; } }
		public int BaseFormatFileNameID { get { return m_baseFormatFileNameID.Val; } set { m_baseFormatFileNameID.Val = value; } }
		public bool FormatBlobUsed { get { return m_formatBlobUsed.Val; } set { m_formatBlobUsed.Val = value; } }
		public int PrintJobParentID { get { return m_printJobParentID.Val; } set { m_printJobParentID.Val = value; } }
		public int SpoolerID { get { return m_spoolerID.Val; } set { m_spoolerID.Val = value; } }
		public long CreatedDateTime { get { return m_createdDateTime.Val; } set { m_createdDateTime.Val = value; } }
		public long CreatedUTC { get { return m_createdUTC.Val; } set { m_createdUTC.Val = value; } }
		public int CurrentJobStateID { get { return m_currentJobStateID.Val; } set { m_currentJobStateID.Val = value; } }
		public int CurrentJobStatusID { get { return m_currentJobStatusID.Val; } set { m_currentJobStatusID.Val = value; } }
		public bool ErrorOccurred { get { return m_errorOccurred.Val; } set { m_errorOccurred.Val = value; } }
		public int IdenticalCopies { get { return m_identicalCopies.Val; } set { m_identicalCopies.Val = value; } }
		public int SerializedCopies { get { return m_serializedCopies.Val; } set { m_serializedCopies.Val = value; } }
		public int TotalLabels { get { return m_totalLabels.Val; } set { m_totalLabels.Val = value; } }
		public int TotalPages { get { return m_totalPages.Val; } set { m_totalPages.Val = value; } }
		public int TotalPagesPrinted { get { return m_totalPagesPrinted.Val; } set { m_totalPagesPrinted.Val = value; } }
		public double LabelWidth { get { return m_labelWidth.Val; } set { m_labelWidth.Val = value; } }
		public double LabelHeight { get { return m_labelHeight.Val; } set { m_labelHeight.Val = value; } }
		public int LabelRows { get { return m_labelRows.Val; } set { m_labelRows.Val = value; } }
		public int LabelColumns { get { return m_labelColumns.Val; } set { m_labelColumns.Val = value; } }
	}
}
