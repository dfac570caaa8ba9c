/*
 * Holds the shared interface and log texts as read-only static properties, each returning a fixed
 * string. The property names also serve as keys: UiHelper.ReplaceIDSString finds a property by
 * reflection from a control's text, so a control whose text is "IDS_OK" ends up showing "OK".
 * Texts with numbered placeholders are patterns that callers fill with string.Format.
 */
using System.Globalization;

namespace Seagull.BtSystem.BtStringResources
{
	/// <summary>
	/// The system programs' shared user-interface and log strings.
	/// </summary>
	public static class BtStrings
	{
		public static CultureInfo Culture { get; set; }

		/// <summary>
		/// Each entry is a property, not a field or constant, because ReplaceIDSString calls
		/// Type.GetProperty with public and static binding; a field of the same name would not be
		/// found and the control would keep its raw IDS_ text. Renaming an entry has the same
		/// effect on any control whose designer text holds the old name.
		/// </summary>
		public static string IDS_ALLBARTENDERJOBS { get { return "All jobs"; } }
		public static string IDS_ALLMESSAGES { get { return "All messages"; } }
		public static string IDS_ALLOWED { get { return "Allowed"; } }
		public static string IDS_ARCHIVED_AND_DELETED { get { return "archived and deleted"; } }
		public static string IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR { get { return "A message could not be logged due to the following error"; } }
		/// <summary>
		/// The three placeholders take the database, the server and the backup file, in that order:
		/// string.Format(IDS_BACKUP_SUCCESS, "Main", "SRV1", "main.bak") gives "Database Main on
		/// SRV1 was backed up to main.bak." Passing fewer arguments than the highest index plus one
		/// makes string.Format throw a FormatException.
		/// </summary>
		public static string IDS_BACKUP_SUCCESS { get { return "Database {0} on {1} was backed up to {2}."; } }
		public static string IDS_BARTENDER { get { return "Label Designer"; } }
		public static string IDS_BATCH_MAKER_NAME { get { return "Batch Maker"; } }
		public static string IDS_BYPRINTER { get { return "By printer"; } }
		public static string IDS_CANCELLED { get { return "Cancelled"; } }
		public static string IDS_CANCELLED_JOBS { get { return "Cancelled jobs"; } }
		public static string IDS_CANNOT_CREATE_REPRINT_COMMAND { get { return "Cannot create reprint command"; } }
		public static string IDS_CANNOT_FIND_INSTALLED_PRINTERS { get { return "Cannot find installed printers"; } }
		public static string IDS_CANNOT_FIND_PRINT_JOB_ID { get { return "Cannot find print job id"; } }
		public static string IDS_CANNOT_LOG_LABEL_FORMAT { get { return "Cannot log label format"; } }
		public static string IDS_CANNOT_LOG_LABEL_IMAGE { get { return "Cannot log label image"; } }
		public static string IDS_CANNOT_LOG_PRINT_RESPONSE { get { return "Cannot log print response"; } }
		public static string IDS_CANNOT_LOG_PRINT_SERVICE_EVENT { get { return "Cannot log print service event"; } }
		public static string IDS_CANNOT_LOG_SECURITY_EVENT { get { return "Cannot log security event"; } }
		public static string IDS_CANNOT_RECREATE_PRINTED_LABEL { get { return "Cannot recreate printed label"; } }
		public static string IDS_CANNOT_SELECT_SERVER_ID_RECORD { get { return "Cannot select server id record"; } }
		public static string IDS_CANNOT_START_PRINT_JOB_MONITOR { get { return "Cannot start print job monitor"; } }
		public static string IDS_CLICK_FOR_DETAILS { get { return "Click for details"; } }
		public static string IDS_COULD_NOT_PERFORM_LABEL_FORMAT_CHECK { get { return "Could not perform label format check"; } }
		public static string IDS_CUSTOM { get { return "Custom"; } }
		public static string IDS_DATASERVICE { get { return "System Database Service"; } }
		public static string IDS_DATASERVICE_NAME { get { return "System Database Service"; } }
		public static string IDS_DAYS { get { return "days"; } }
		public static string IDS_DELETED { get { return "deleted"; } }
		/// <summary>
		/// For example, string.Format(IDS_DELETE_OLDER_COMPLETE, 3, IDS_MONTHS, "Main", "SRV1")
		/// gives "Records older than 3 months were deleted from database Main on SRV1."
		/// </summary>
		public static string IDS_DELETE_OLDER_COMPLETE { get { return "Records older than {0} {1} were deleted from database {2} on {3}."; } }
		public static string IDS_DENIED { get { return "Denied"; } }
		public static string IDS_ENTERPRISE_AUTOMATION { get { return "Enterprise Automation"; } }
		/// <summary>
		/// The lookup is case-sensitive, since BindingFlags.IgnoreCase is not passed, so a control
		/// text of "IDS_Error" matches nothing and is left as typed.
		/// </summary>
		public static string IDS_ERROR { get { return "Error"; } }
		/// <summary>
		/// Wraps a message text after a fixed prefix: a {0} of "Disk full" gives "Error: Disk
		/// full".
		/// </summary>
		public static string IDS_ERROR_MESSAGE { get { return "Error: {0}"; } }
		public static string IDS_FILEMISSING { get { return "The file {0} is missing."; } }
		public static string IDS_INVENTORY_EVENTS { get { return "Inventory events"; } }
		public static string IDS_JOBSBYCOMPUTER { get { return "Jobs by computer"; } }
		public static string IDS_JOBSBYTHISCOMPUTER { get { return "Jobs by this computer"; } }
		public static string IDS_JOBS_BY_LABEL_FORMAT { get { return "Jobs by label format"; } }
		public static string IDS_JOBS_WITH_ERRORS { get { return "Jobs with errors"; } }
		/// <summary>
		/// The position comes first and the total second, so 2 and 5 give "Job 2 of 5"; the message
		/// and status patterns below take their arguments in the same order.
		/// </summary>
		public static string IDS_JOB_TEXT_STRING_FORMAT { get { return "Job {0} of {1}"; } }
		public static string IDS_LABELIMAGE { get { return "Label image"; } }
		public static string IDS_LABELS { get { return "Labels"; } }
		public static string IDS_LABELS_MENU { get { return "Labels menu"; } }
		public static string IDS_GENERATING { get { return "Generating..."; } }
		/// <summary>
		/// Has the same text as IDS_LABELIMAGE, and IDS_NO_DATA matches IDS_NODATA, but they are
		/// separate properties: a change to one does not reach the other.
		/// </summary>
		public static string IDS_LABEL_IMAGE { get { return "Label image"; } }
		public static string IDS_MAINTENANCETASKFAIL { get { return "A maintenance task failed."; } }
		public static string IDS_MAINTENANCE_COMPLETE { get { return "Database maintenance completed at {0}. {1}"; } }
		/// <summary>
		/// The units and the outcome fit in as words: string.Format(IDS_MAINTENANCE_DETAIL_MSG, 30,
		/// IDS_DAYS, IDS_DELETED) gives "Records older than 30 days were deleted."
		/// </summary>
		public static string IDS_MAINTENANCE_DETAIL_MSG { get { return "Records older than {0} {1} were {2}."; } }
		public static string IDS_MAINTENANCE_STARTED { get { return "Database maintenance started at {0}."; } }
		public static string IDS_MESSAGESBYAPPLICATION { get { return "Messages by application"; } }
		public static string IDS_MESSAGES_BY_COMPUTER { get { return "Messages by computer"; } }
		public static string IDS_MESSAGES_UPPERCASE { get { return "MESSAGES"; } }
		public static string IDS_MESSAGE_TEXT_STRING_FORMAT { get { return "Message {0} of {1}"; } }
		public static string IDS_MONTHS { get { return "months"; } }
		/// <summary>
		/// The ampersand marks the access key in Windows Forms, so a button showing this text
		/// underlines N and responds to Alt+N; a literal ampersand in such a text must be written
		/// as "&amp;&amp;".
		/// </summary>
		public static string IDS_NEXT { get { return "&Next >"; } }
		public static string IDS_NODATA { get { return "No data"; } }
		public static string IDS_NONE { get { return "None"; } }
		public static string IDS_NOPRINTJOBSVIEW { get { return "No print jobs"; } }
		public static string IDS_NOTIFIER_PORT_CONNECTED { get { return "Notifier port connected"; } }
		public static string IDS_NOTIFIER_PORT_USED { get { return "Notifier port used"; } }
		public static string IDS_NO_DATA { get { return "No data"; } }
		public static string IDS_NULL_BACKUP_FILE { get { return "Null backup file"; } }
		public static string IDS_OBJECTVALUESEARCH { get { return "Object value search"; } }
		public static string IDS_OK { get { return "OK"; } }
		public static string IDS_PERMISSION_CHECKS { get { return "Permission checks"; } }
		public static string IDS_PERMISSION_CHECKS_ALL { get { return "Permission checks all"; } }
		public static string IDS_PERMISSION_CHECKS_BY_ACTION { get { return "Permission checks by action"; } }
		public static string IDS_PERMISSION_CHECKS_BY_COMPUTER { get { return "Permission checks by computer"; } }
		public static string IDS_PERMISSION_CHECKS_BY_USER { get { return "Permission checks by user"; } }
		public static string IDS_PERMISSION_DENIED { get { return "Permission denied"; } }
		public static string IDS_PERMISSION_DENIED_FROM_SECURITY_CENTER { get { return "Permission denied from security center"; } }
		/// <summary>
		/// The name given to {0} opens the sentence: string.Format(IDS_PREVIEW_DENY,
		/// IDS_DATASERVICE) gives "System Database Service does not allow preview requests."
		/// </summary>
		public static string IDS_PREVIEW_DENY { get { return "{0} does not allow preview requests."; } }
		public static string IDS_PREVIEW_ERROR_CONVERT { get { return "Preview error convert"; } }
		public static string IDS_PREVIEW_ERROR_DESERIALIZE { get { return "Preview error deserialize"; } }
		public static string IDS_PREVIEW_FAIL { get { return "Preview fail"; } }
		public static string IDS_PREVIEW_MESSAGES { get { return "Preview messages"; } }
		public static string IDS_PRINTER_EVENTS { get { return "Printer events"; } }
		public static string IDS_PRINTER_MESSAGE_IS_EMPTY { get { return "Printer message is empty"; } }
		public static string IDS_PRINTJOBDETAILS { get { return "Print job details"; } }
		public static string IDS_PRINT_JOBS { get { return "Print jobs"; } }
		public static string IDS_PURGE_COMPLETE { get { return "All records were purged from database {0} on {1}."; } }
		/// <summary>
		/// Given IDS_SYSTEM_DATABASE_WIZARD_NAME and "Setup", the result is "The System Database
		/// Wizard is ready to set up the system database. Click Setup to begin."; IDS_SETUP passed
		/// as it is would show its ampersand, because only a control's own text turns it into an
		/// access key.
		/// </summary>
		public static string IDS_READY_SETUP { get { return "The {0} is ready to set up the system database. Click {1} to begin."; } }
		public static string IDS_REPRINT_CONTEXT { get { return "Reprint..."; } }
		public static string IDS_REPRINT_DENY { get { return "{0} does not allow reprint requests."; } }
		public static string IDS_REPRINT_ERROR_NO_CONFIRMATION { get { return "Reprint error no confirmation"; } }
		public static string IDS_REPRINT_ERROR_NO_RESPONSE { get { return "Reprint error no response"; } }
		public static string IDS_REPRINT_FAIL { get { return "Reprint fail"; } }
		public static string IDS_REPRINT_NO_JOB { get { return "Reprint no job"; } }
		public static string IDS_REPRINT_NO_LABEL_INFO { get { return "Reprint no label info"; } }
		public static string IDS_REPRINT_THIS_LABEL { get { return "Reprint this label"; } }
		public static string IDS_REPRINT_THIS_PAGE { get { return "Reprint this page"; } }
		public static string IDS_RESTORE_SUCCESS { get { return "Database {0} on {1} was restored from {2}."; } }
		public static string IDS_SAVE_DOCUMENT { get { return "Save document"; } }
		public static string IDS_SELECTED_PRINT_JOB_DETAILS { get { return "Selected print job details"; } }
		public static string IDS_SERVICE_CANT_ACCESS { get { return "The {0} cannot open the database."; } }
		public static string IDS_SETPROPERTY { get { return "Configuring the {0}..."; } }
		/// <summary>
		/// The two placeholders name the program doing the configuring and the part being
		/// configured, in that order in the sentence.
		/// </summary>
		public static string IDS_SETPROPERTYFAIL { get { return "The {0} could not configure the {1}."; } }
		public static string IDS_SETUP { get { return "&Setup"; } }
		public static string IDS_SETUPFAIL { get { return "The setup of the system database failed."; } }
		public static string IDS_SETUPSUCCESS { get { return "The system database is set up."; } }
		public static string IDS_SQLEXPRESS_REDIRECT_URL { get { return "http://localhost/"; } }
		public static string IDS_SQLEXPRS { get { return "Database server"; } }
		public static string IDS_STARTING_SERVER_ERROR { get { return "Starting server error"; } }
		/// <summary>
		/// Any text that goes through string.Format and must show a literal brace has to double it
		/// ("{{" or "}}"), or formatting throws.
		/// </summary>
		public static string IDS_STATUS_TEXT_STRING_FORMAT { get { return "Status {0} of {1}"; } }
		public static string IDS_STOPPING_SERVER_ERROR { get { return "Stopping server error"; } }
		public static string IDS_SUBMISSION_INFORMATION_IS_UNAVAILABLE { get { return "Submission information is unavailable"; } }
		public static string IDS_SYSTEM_DATABASE_WIZARD_FULLNAME { get { return "System Database Setup Wizard"; } }
		public static string IDS_SYSTEM_DATABASE_WIZARD_NAME { get { return "System Database Wizard"; } }
		public static string IDS_UPGRADE { get { return "&Upgrade"; } }
		/// <summary>
		/// The unit words are lower case so that they read correctly in the middle of the deletion
		/// sentences above.
		/// </summary>
		public static string IDS_WEEKS { get { return "weeks"; } }
		public static string IDS_WIZARD_CONNECTION_TYPE { get { return "Database Server Connection"; } }
		public static string IDS_WIZARD_DB_MAINTENANCE { get { return "Database Maintenance"; } }
		public static string IDS_WIZARD_DB_REMOTE_MAINTENANCE { get { return "Remote Database Maintenance"; } }
		/// <summary>
		/// The wizard page titles take no placeholders and can be shown directly, with no call to
		/// string.Format.
		/// </summary>
		public static string IDS_WIZARD_READY_SETUP { get { return "Ready to Set Up"; } }
	}
}
