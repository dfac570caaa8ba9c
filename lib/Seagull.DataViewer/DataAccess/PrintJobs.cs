/*
 * Maps the print-history database to XPO classes. These cover lookup tables (servers, printers,
 * users, job and file names, applications, shared strings, job states), the print-job views with
 * their status changes and messages, and the printed labels, their objects and images.
 * PrintJobSummary points to the lookups by reference, so XPO loads the row for each key, and it
 * builds a status text through its session. Label and LabelObject share ILabelDetails, so the same
 * code can read either one. Every class derives from XPLiteObject with a [Key] identity.
 */
using System;
using System.Text;
using DevExpress.Xpo;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>A computer that logged to the system database (table Servers).</summary>
    [Persistent("Servers")]
    public class Server : XPLiteObject
    {
        /// <summary>
        /// The parameterless form places the object in XPO's default session; the Session form is
        /// used for loaded rows.
        /// </summary>
        public Server() { }
        public Server(Session session) : base(session) { }
        [Key] public int ServerID { get; set; }
        public string Name { get; set; }
        public string Domain { get; set; }
        public string Workgroup { get; set; }
        /// <summary>
        /// Getter-only, so XPO maps no column for it; it exposes the name under a second member
        /// name.
        /// </summary>
        public string ServerDescription { get { return Name; } }

        /// <summary>
        /// Returns the name, then domain and workgroup each on its own line when not empty: Name
        /// "PC1", Domain "", Workgroup "WG" give "PC1\nWG".
        /// </summary>
        public static string GetServerTooltip(Server server)
        {
            return server.Name + (string.IsNullOrEmpty(server.Domain) ? "" : "\n" + server.Domain) + (string.IsNullOrEmpty(server.Workgroup) ? "" : "\n" + server.Workgroup);
        }
    }

    /// <summary>A printer (table Printers).</summary>
    [Persistent("Printers")]
    public class Printer : XPLiteObject
    {
        public Printer() { }
        public Printer(Session session) : base(session) { }
        [Key] public int PrinterID { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public string Port { get; set; }
        /// <summary>
        /// Both are getter-only aliases of Name with no column of their own.
        /// </summary>
        public string PrinterDescription { get { return Name; } }
        public string Description { get { return Name; } }

        /// <summary>
        /// Same layout as the server tooltip: the name, then model and port on separate lines when
        /// they are set.
        /// </summary>
        public static string GetPrinterTooltip(Printer printer)
        {
            return printer.Name + (string.IsNullOrEmpty(printer.Model) ? "" : "\n" + printer.Model) + (string.IsNullOrEmpty(printer.Port) ? "" : "\n" + printer.Port);
        }
    }

    /// <summary>A user name (table Users).</summary>
    [Persistent("Users")]
    public class User : XPLiteObject
    {
        public User(Session session) : base(session) { }
        [Key] public int UserID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A print job name (table BtPrintJobNames).</summary>
    [Persistent("BtPrintJobNames")]
    public class PrintJobName : XPLiteObject
    {
        public PrintJobName(Session session) : base(session) { }
        [Key] public int PrintJobNameID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A label format file name (table BtFormatFileNames).</summary>
    [Persistent("BtFormatFileNames")]
    public class FormatFileName : XPLiteObject
    {
        public FormatFileName(Session session) : base(session) { }
        [Key] public int FileNameID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>An application (table Applications).</summary>
    [Persistent("Applications")]
    public class ApplicationName : XPLiteObject
    {
        public ApplicationName(Session session) : base(session) { }
        [Key] public int ApplicationID { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
    }

    /// <summary>A shared string of the service (table StringResources): severities, categories, responses.</summary>
    [Persistent("StringResources")]
    public class StringResource : XPLiteObject
    {
        public StringResource(Session session) : base(session) { }
        [Key] public int StringID { get; set; }
        public string String { get; set; }
        /// <summary>
        /// Both return the shared string itself, so one StringResource row can be shown as a
        /// message type or as a response.
        /// </summary>
        public string MessageDescription { get { return String; } }
        public string ResponseDescription { get { return String; } }
    }

    /// <summary>The job states (table JobStates).</summary>
    [Persistent("JobStates")]
    public class JobState : XPLiteObject
    {
        public JobState(Session session) : base(session) { }
        [Key] public int JobStateID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    /// <summary>The message severities: the service's strings (table StringResources).</summary>
    [Persistent("StringResources")]
    public class MessageSeverity : XPLiteObject
    {
        public MessageSeverity(Session session) : base(session) { }
        [Key] public int StringID { get; set; }
        /// <summary>
        /// Same StringResources table as StringResource, with its String column exposed as
        /// Description through the Persistent name.
        /// </summary>
        [Persistent("String")] public string Description { get; set; }
    }

    /// <summary>A logged label format (view LabelFormat).</summary>
    [Persistent("LabelFormat")]
    public class LabelFormat : XPLiteObject
    {
        public LabelFormat(Session session) : base(session) { }
        [Key] public int FormatID { get; set; }
        public string FileName { get; set; }
        public string BaseFileName { get; set; }
        public bool HasBlob { get; set; }
        public string RevisionString { get; set; }

        public static string GetFormatTooltip(LabelFormat format)
        {
            return format.FileName;
        }
    }

    /// <summary>The stored document of a label format (table BtFormats).</summary>
    [Persistent("BtFormats")]
    public class LabelFormatBlob : XPLiteObject
    {
        public LabelFormatBlob(Session session) : base(session) { }
        /// <summary>
        /// Shares its FormatID key with LabelFormat, so a key lookup with a format's FormatID finds
        /// this row; the bytes come from column FormatBlob.
        /// </summary>
        [Key] public int FormatID { get; set; }
        [Persistent("FormatBlob")] public byte[] Blob { get; set; }
    }

    /// <summary>A logged print job with its references (view PrintJobSummary).</summary>
    [Persistent("PrintJobSummary")]
    public class PrintJobSummary : XPLiteObject
    {
        public PrintJobSummary() { }
        public PrintJobSummary(Session session) : base(session) { }
        [Key] public int PrintJobID { get; set; }
        /// <summary>
        /// Each reference is read from a key column of the view; XPO returns the referenced lookup
        /// row, or null when the column is empty.
        /// </summary>
        public Server ServerID { get; set; }
        public Printer PrinterID { get; set; }
        public User UserID { get; set; }
        public PrintJobName NameID { get; set; }
        public FormatFileName FormatNameID { get; set; }
        public LabelFormat FormatID { get; set; }
        /// <summary>
        /// CurrentJobState and CurrentJobStatus stay plain keys; CurrentStatusDescription resolves
        /// them itself.
        /// </summary>
        public int CurrentJobState { get; set; }
        public int CurrentJobStatus { get; set; }
        public bool ErrorOccurred { get; set; }
        public int IdenticalCopies { get; set; }
        public int SerializedCopies { get; set; }
        public int TotalLabels { get; set; }
        public int TotalPages { get; set; }
        public bool FormatBlobUsed { get; set; }
        public DateTime SpooledTime { get; set; }
        public DateTime SpooledTimeUTC { get; set; }
        public string FormatPathString { get; set; }

        /// <summary>The state's description and the printer status of the current status, if any.</summary>
        public string CurrentStatusDescription
        {
            get
            {
                // Falls back to the shared connection's session when the object's Session is null.
                Session session = Session ?? XpoDatabaseConnection.Instance.Session;
                JobState state = session.GetObjectByKey<JobState>(CurrentJobState);
                // A status of 0 skips the lookup; GetObjectByKey gives null for a key with no row,
                // which leaves that part out of the text.
                JobStatus status = CurrentJobStatus == 0 ? null : session.GetObjectByKey<JobStatus>(CurrentJobStatus);
                string text = state == null ? string.Empty : state.Description;
                // State "Printing" with status "Paper out" gives "Printing: Paper out"; an empty
                // or missing status gives "Printing"; a missing state with that status gives ":
                // Paper out".
                if (status != null && !string.IsNullOrEmpty(status.Description))
                    text += ": " + status.Description;
                return text;
            }
        }
    }

    /// <summary>A logged print job as the reprint needs it (view PrintJobDetails).</summary>
    [Persistent("PrintJobDetails")]
    public class PrintJob : XPLiteObject
    {
        public PrintJob(Session session) : base(session) { }
        [Key] public int PrintJobID { get; set; }
        public string JobName { get; set; }
        public string PrinterName { get; set; }
        public string ServerName { get; set; }
        public string Domain { get; set; }
        public bool PrintToFile { get; set; }
        public string PrintToFileFilename { get; set; }
        public int TotalLabels { get; set; }
        /// <summary>
        /// Always the fixed text "True" or "False", whatever the culture.
        /// </summary>
        public string PrintToFileNonLocalized { get { return PrintToFile ? "True" : "False"; } }

        public static PrintJob GetPrintJob(long id, XpoDatabaseConnection connection)
        {
            // The long id is cast to int, so it must lie in the int range for the key lookup;
            // GetObjectByKey returns null when no job has that key.
            return connection.Session.GetObjectByKey<PrintJob>((int)id);
        }
    }

    /// <summary>One status change of a print job (view PrintJobStatus).</summary>
    [Persistent("PrintJobStatus")]
    public class JobStatus : XPLiteObject
    {
        public JobStatus(Session session) : base(session) { }
        [Key] public int JobStatusID { get; set; }
        /// <summary>
        /// PrintJobID and JobStateID are plain numbers; a summary's CurrentJobStatus is looked up
        /// against JobStatusID.
        /// </summary>
        public int PrintJobID { get; set; }
        public int JobStateID { get; set; }
        public string Description { get; set; }
        public DateTime ChangeDateTime { get; set; }
        public DateTime UTC { get; set; }
    }

    /// <summary>A message logged with a print job (view PrintJobMessage).</summary>
    [Persistent("PrintJobMessage")]
    public class PrintMessage : XPLiteObject
    {
        public PrintMessage(Session session) : base(session) { }
        [Key] public int MessageEventID { get; set; }
        public int PrintJobID { get; set; }
        /// <summary>
        /// SeverityID stays a number, while message type, response, application and server are
        /// references that XPO resolves.
        /// </summary>
        public int SeverityID { get; set; }
        public string Text { get; set; }
        public int Number { get; set; }
        public StringResource MessageTypeID { get; set; }
        public StringResource ResponseID { get; set; }
        public ApplicationName ApplicationID { get; set; }
        public Server ServerID { get; set; }
        public DateTime EventDateTime { get; set; }
        public DateTime UTC { get; set; }
    }

    /// <summary>What the duplex helper reads of a printed label.</summary>
    public interface ILabelDetails
    {
        /// <summary>
        /// Label and LabelObject both implement these members, so code can take either a printed
        /// label or one of its objects.
        /// </summary>
        int PrintJobID { get; }
        int PrintedLabelID { get; }
        int PrintedPageNumber { get; }
        int JobLabelNumber { get; }
        bool Back { get; }
    }

    /// <summary>A printed label of a job with its template and data (view PrintedLabel).</summary>
    [Persistent("PrintedLabel")]
    public class Label : XPLiteObject, ILabelDetails
    {
        public Label(Session session) : base(session) { }
        [Key] public int PrintedLabelID { get; set; }
        public int PrintJobID { get; set; }
        public int PrintedPageNumber { get; set; }
        public int LabelNumber { get; set; }
        public int JobLabelNumber { get; set; }
        public string TemplateName { get; set; }
        /// <summary>
        /// The view column IsBack is exposed as Back to satisfy ILabelDetails.
        /// </summary>
        [Persistent("IsBack")] public bool Back { get; set; }
        public string DataValues { get; set; }
    }

    /// <summary>A printed label as the reprint details list it (view PrintedLabel).</summary>
    [Persistent("PrintedLabel")]
    public class LabelDetails : Label
    {
        /// <summary>
        /// Adds no members: it is a second class over the same PrintedLabel view, with everything
        /// from Label.
        /// </summary>
        public LabelDetails(Session session) : base(session) { }
    }

    /// <summary>An object printed on a label, with its value (view LabelObject).</summary>
    [Persistent("LabelObject")]
    public class LabelObject : XPLiteObject, ILabelDetails
    {
        public LabelObject() { }
        public LabelObject(Session session) : base(session) { }
        /// <summary>
        /// DbSearchLabels turns ObjectID, PrintedLabelID and PrintJobID into In criteria: matching
        /// objects 7 and 9 of job 3 give "[ObjectID] In (7,9)" for that job.
        /// </summary>
        [Key] public int ObjectID { get; set; }
        public int PrintedLabelID { get; set; }
        public int PrintJobID { get; set; }
        public int PrintedPageNumber { get; set; }
        public int JobLabelNumber { get; set; }
        public bool Back { get; set; }
        public string TemplateName { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        /// <summary>
        /// Value is the text that DbSearchLabels matches with a Like pattern.
        /// </summary>
        public string Value { get; set; }
    }
}

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>The stored image of a printed label (table BtPrintedLabelImages).</summary>
    [Persistent("BtPrintedLabelImages")]
    public class LabelImage : XPLiteObject
    {
        public LabelImage(Session session) : base(session) { }
        [Key] public int LabelImageID { get; set; }
        /// <summary>
        /// The image is tied to its label by PrintedLabelID, not by its own key LabelImageID.
        /// </summary>
        public int PrintedLabelID { get; set; }
        public byte[] ImageBlob { get; set; }
    }
}
