/*
 * Tests the system database services against a live database and service supplied by the shared
 * SysDbService fixture of the sysdb collection. Each test logs print responses or printer,
 * inventory, security or message events through the service interfaces. The rows appear later, so
 * results are awaited with _db.WaitFor before further queries with _db.Scalar and _db.Sql. Test
 * data carry fresh GUIDs and names, so rows left by earlier tests in the same database do not
 * match. One test stops the service, empties the log tables and restarts it to check concurrent
 * logging from a clean start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Seagull.BtSystem;
using Seagull.BtSystem.Server;
using Xunit;

namespace Seagull.Tests.SysDb
{
    /// <summary>
    /// Tests in the collection share one SysDbService instance and do not run in parallel, so the
    /// table wipe in one test cannot race another.
    /// </summary>
    [Collection("sysdb")]
    public class DataServiceTests
    {
        readonly SysDbService _db;

        public DataServiceTests(SysDbService db)
        {
            _db = db;
        }

        /// <summary>
        /// Builds a printer event for the given job. Every call gets a new event GUID, so two calls
        /// with the same job GUID are two events on one print job. The job's Computer is written
        /// with two leading backslashes.
        /// </summary>
        static string PrinterEvent(Guid job, string message, string status)
        {
            return "<Event><Id>5</Id><Guid>" + Guid.NewGuid() + "</Guid><AppName>Monitor</AppName><Severity>Warning</Severity>"
                + "<Category>Printer</Category><Computer><Name>PC1</Name><Workgroup>WG</Workgroup><Message>" + message + "</Message>"
                + "<Printer><Name>Zebra 1</Name><Model>ZM400</Model><Port>LPT1</Port><Status>Ready</Status><Job><Id>7</Id><Guid>" + job
                + "</Guid><Status>" + status + "</Status><User>bob</User><Computer>\\\\PC2</Computer><Document>doc</Document>"
                + "<TotalPages>3</TotalPages><SubmittedTime>2024-01-01T10:00:00</SubmittedTime><ScheduleStartTime>2024-01-01T00:00:00</ScheduleStartTime>"
                + "<ScheduleUntilTime>2024-01-01T00:00:00</ScheduleUntilTime></Job></Printer></Computer></Event>";
        }

        /// <summary>
        /// Builds an inventory event for the given item with one Color attribute. The event GUID is
        /// new each call, while the item GUID is reused.
        /// </summary>
        static string InventoryEvent(Guid item, string color)
        {
            return "<Event><Id>6</Id><Guid>" + Guid.NewGuid() + "</Guid><AppName>Monitor</AppName><Severity>Information</Severity>"
                + "<Category>Inventory</Category><Computer><Name>PC1</Name><Workgroup>WG</Workgroup><User>bob</User><Message>Ribbon used</Message>"
                + "<InventoryItem><Guid>" + item + "</Guid><Type>Ribbon</Type><Description>Wax ribbon</Description><QuantityDelta>-1</QuantityDelta>"
                + "<TotalQuantity>9</TotalQuantity><Attribute><Name>Color</Name><Value>" + color + "</Value></Attribute></InventoryItem></Computer></Event>";
        }

        /// <summary>
        /// Produces raw deflate with no zlib header. The bytes are read only after the
        /// DeflateStream is disposed, so the final block is flushed. ToArray still works on the
        /// closed MemoryStream.
        /// </summary>
        static byte[] Deflate(string xml)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                deflate.Write(bytes, 0, bytes.Length);
            }
            return output.ToArray();
        }

        [Fact]
        public void PrintResponseIsLoggedAndFoundBySpoolerId()
        {
            Guid job = Guid.NewGuid();
            DateTime date = DateTime.Now;
            IBtPrintJob printJob = _db.Services.GetBtPrintJob();
            // The monitor start supplies the spooler id 4711 and the printer that FindPrintJobId
            // later matches on.
            XmlStartPrintJobMonitor start = new XmlStartPrintJobMonitor
            {
                PrintJobGuid = job, SpoolerId = 4711, PrinterName = "Zebra 1", ModelName = "ZM400", FormatPath = "/labels/a.btw", PrintToFile = true
            };
            printJob.StartPrintJobMonitor(XmlStartPrintJobMonitor.Serialize(start), job);
            // The response has two labels on one page. The first holds a picture with a hash key
            // and a text object with one substring. The second is an identical copy with no
            // objects of its own.
            string response = "<Response><AppName>Designer</AppName><AppVersion>1.0</AppVersion><User>alice</User><Command><Print><GUID>" + job
                + "</GUID><JobName>Job A</JobName><JobCompleted>true</JobCompleted><Message><Id>1750</Id><Severity>Information</Severity>"
                + "<Category>Print</Category><Guid>" + Guid.NewGuid() + "</Guid><Text>Job sent</Text></Message><PrintData><Summary><Date>"
                + date.ToString("s") + "</Date><Printer>Zebra 1</Printer><FormatName>/labels/a.btw</FormatName><TotalLabels>2</TotalLabels>"
                + "<TotalPages>1</TotalPages></Summary><Pages><Page><PrintedPageNumber>1</PrintedPageNumber>"
                + "<Label><Position>1</Position><TemplateName>T</TemplateName><Object><Name>Logo</Name><Type>Picture</Type><HashKey>AQID</HashKey></Object><Object><Name>Text1</Name><Type>Text</Type><DatasourceValue>Hello</DatasourceValue>"
                + "<SubString><Position>1</Position><Type>Screen Data</Type><Value>Hello</Value></SubString></Object></Label>"
                + "<Label><Position>2</Position><IdenticalCopy>true</IdenticalCopy></Label></Page></Pages></PrintData></Print></Command></Response>";
            // true marks the bytes as compressed, matching Deflate. The label image that follows
            // belongs to label 2.
            printJob.LogPrintResponse(Deflate(response), true, job);
            printJob.LogLabelImage(job, new byte[] { 1, 2, 3 }, "png", 1, 2, false, null);
            // Nothing is written before the client completes the job's logging.
            System.Threading.Thread.Sleep(500);
            Assert.Null(_db.Scalar("SELECT PrintJobID FROM BtPrintJobs WHERE GUID = '" + job + "'"));
            printJob.CompleteLogging(job, null);

            string where = " FROM BtPrintJobs j WHERE j.GUID = '" + job + "'";
            // Waits for four object rows, because the copy label receives both objects of the
            // label it repeats.
            _db.WaitFor("SELECT (SELECT COUNT(*) FROM BtObjects o JOIN BtPrintedLabels l ON l.PrintedLabelID = o.PrintedLabelID WHERE l.PrintJobID = j.PrintJobID)" + where, "4");
            // Only the pictures (one per label, the copy's included) carry the image key.
            Assert.Equal("2", _db.Scalar("SELECT COUNT(*) FROM BtObjects o JOIN BtPrintedLabels l ON l.PrintedLabelID = o.PrintedLabelID JOIN BtPrintJobs j ON j.PrintJobID = l.PrintJobID WHERE o.ImageKey IS NOT NULL AND j.GUID = '" + job + "'"));
            // There is exactly one job row for the GUID. It holds spooler id 4711, two labels and
            // the response's single message.
            Assert.Equal("1", _db.Scalar("SELECT COUNT(*)" + where));
            Assert.Equal("4711\t2\t1", _db.Sql("SELECT j.SpoolerID, j.TotalLabels, (SELECT COUNT(*) FROM BtPrintJobMessages m WHERE m.PrintJobID = j.PrintJobID)" + where, _db.Database));
            // The image is stored against label number 2, together with its type.
            Assert.Equal("png\t2", _db.Sql("SELECT i.ImageType, l.LabelNumber FROM BtPrintedLabelImages i JOIN BtPrintedLabels l ON l.PrintedLabelID = i.PrintedLabelID JOIN BtPrintJobs j ON j.PrintJobID = l.PrintJobID WHERE j.GUID = '" + job + "'", _db.Database));
            Assert.Equal("Job A", _db.Scalar("SELECT n.Name FROM BtPrintJobNames n JOIN BtPrintJobs j ON j.NameID = n.PrintJobNameID WHERE j.GUID = '" + job + "'"));

            string id = _db.Scalar("SELECT j.PrintJobID" + where);
            // The Servers row for this machine counts as part of a domain when its Domain column
            // does not read back as NULL. The matching Domain or Workgroup value is passed to
            // FindPrintJobId.
            bool partOfDomain = _db.Scalar("SELECT Domain FROM Servers WHERE Name = '" + Environment.MachineName + "' LIMIT 1") != "NULL";
            string domain = _db.Scalar("SELECT " + (partOfDomain ? "Domain" : "Workgroup") + " FROM Servers WHERE Name = '" + Environment.MachineName + "' LIMIT 1");
            IBtReprintJob reprint = _db.Services.GetReprintJob();
            // The lookup by spooler id, printer, computer, domain and date returns the logged
            // job's id. Another spooler id finds nothing and returns int.MinValue.
            Assert.Equal(int.Parse(id), reprint.FindPrintJobId(4711, "Zebra 1", Environment.MachineName, domain, partOfDomain, date, null));
            Assert.Equal(int.MinValue, reprint.FindPrintJobId(4712, "Zebra 1", Environment.MachineName, domain, partOfDomain, date, null));
        }

        /// <summary>
        /// Two clients of a freshly started service log print jobs and events of this computer at
        /// once, with names new to the database: every row lands soon, on one Servers row, and
        /// no id points at a missing row.
        /// </summary>
        [Fact]
        public void TwoClientsLoggingAtOnceShareTheRowsTheyLookUp()
        {
            string tag = Guid.NewGuid().ToString("N");
            // The wipe runs while the service is stopped, and the service is started afresh
            // afterwards.
            _db.Stop();
            _db.Sql("DELETE FROM Servers; DELETE FROM BtPrintJobs; DELETE FROM MessageLog; DELETE FROM PmPrinterEvents; DELETE FROM PmInvEvents; DELETE FROM ScSecurityEvents", _db.Database);
            _db.Start();
            // The Computer element names this machine with DnsDomain or Workgroup as ServerInfo
            // reports. Events and the service therefore refer to the same Servers row.
            string computer = "<Computer><Name>" + ServerInfo.Name + "</Name>" + (ServerInfo.IsPartOfDomain ? "<DnsDomain>" + ServerInfo.Domain + "</DnsDomain>" : "<Workgroup>" + ServerInfo.Domain + "</Workgroup>");
            Stopwatch watch = Stopwatch.StartNew();
            // Two clients, each with its own connection, log five print jobs and ten events at the
            // same time.
            Parallel.For(0, 2, client =>
            {
                IDataServices services = _db.Connect().DataServices;
                for (int i = 0; i < 5; i++)
                {
                    Guid job = Guid.NewGuid();
                    services.GetBtPrintJob().LogPrintResponse(Encoding.UTF8.GetBytes("<Response><AppName>App" + tag + "</AppName><User>u" + tag + "</User><Command><Print><GUID>" + job
                        + "</GUID><JobCompleted>true</JobCompleted><PrintData><Summary><Printer>P" + tag + "</Printer><TotalPages>1</TotalPages></Summary></PrintData></Print></Command></Response>"), false, job);
                    services.GetBtPrintJob().CompleteLogging(job, null);
                }
                for (int i = 0; i < 10; i++)
                {
                    string text = tag + " " + client + " " + i, evt = "<Event><Id>5</Id><Guid>" + Guid.NewGuid() + "</Guid><AppName>App" + tag + "</AppName>" + computer + "<User>u" + tag + "</User><Message>" + text + "</Message>";
                    // Over i = 0..9, i % 4 gives per client three printer events (0, 4, 8), three
                    // inventory events (1, 5, 9), two security events (2, 6) and two messages (3,
                    // 7).
                    if (i % 4 == 0)
                        services.GetPrintService().LogPrinterEvent(evt + "<Printer><Name>P" + tag + "</Name></Printer></Computer></Event>", null);
                    else if (i % 4 == 1)
                        services.GetPrintService().LogInventoryEvent(evt + "<InventoryItem><Guid>" + Guid.NewGuid() + "</Guid><Type>Ribbon</Type></InventoryItem></Computer></Event>", null);
                    else if (i % 4 == 2)
                        services.GetSecurityLog().LogSecurityEvent(1, 1, "u" + tag, false, false, null, false, true, null);
                    else
                        services.GetMessageLog().LogMessageXml(PmtMessage.Serialize(new PmtMessage { Application = "App" + tag, Id = 1, Text = text }), null);
                }
            });
            // Totals for both clients are 10 jobs, 6 printer and 6 inventory events, 4 security
            // events, and 4 messages whose text starts with the tag.
            _db.WaitFor("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM BtPrintJobs), (SELECT COUNT(*) FROM PmPrinterEvents), (SELECT COUNT(*) FROM PmInvEvents), (SELECT COUNT(*) FROM ScSecurityEvents),"
                + " (SELECT COUNT(*) FROM MessageLog m JOIN MessageStrings s ON s.MessageStringID = m.MessageStringID WHERE s.String LIKE '" + tag + "%'))", "10 6 6 4 4");
            // The 5 s bound runs from before the clients start, so it covers both logging and
            // storing.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), watch.Elapsed.ToString());
            // Both clients and the service resolved the computer to a single Servers row.
            Assert.Equal("1", _db.Scalar("SELECT COUNT(*) FROM Servers"));
            // Every id column is checked against its lookup table. Columns filled with NULL make
            // NOT IN yield unknown rather than true, so they never count as dangling.
            Assert.Equal("0", _db.Scalar("SELECT COUNT(*) FROM (SELECT ApplicationID a, ServerID s, PrinterID p, UserID u FROM BtPrintJobs"
                + " UNION ALL SELECT ApplicationID, ServerID, NULL, NULL FROM MessageLog UNION ALL SELECT ApplicationId, ComputerId, PrinterId, NULL FROM PmPrinterEvents"
                + " UNION ALL SELECT ApplicationId, ComputerId, NULL, UserId FROM PmInvEvents UNION ALL SELECT NULL, ServerID, NULL, UserID FROM ScSecurityEvents) r"
                + " WHERE r.a NOT IN (SELECT ApplicationID FROM Applications) OR r.s NOT IN (SELECT ServerID FROM Servers)"
                + " OR r.p NOT IN (SELECT PrinterID FROM Printers) OR r.u NOT IN (SELECT UserID FROM Users)"));
        }

        [Fact]
        public async Task ReprintAndPreviewRunOnTheEngine()
        {
            // The format file gives the shared substring Lot a value of L0. The reprint output is
            // checked for the logged value instead.
            string format = Path.Combine(Path.GetTempPath(), "sysdb-reprint.btw");
            File.WriteAllText(format, "# label format\nPrinter: Dock\nSubString: Lot = L0\n");
            Guid job = Guid.NewGuid();
            string value = "V" + job.ToString("N");
            string response = "<Response><AppName>Designer</AppName><Command><Print><GUID>" + job + "</GUID><JobCompleted>true</JobCompleted>"
                + "<PrintData><Summary><Printer>Zebra 1</Printer><FormatName>" + format + "</FormatName><TotalPages>1</TotalPages><PageRows>1</PageRows><PageColumns>1</PageColumns></Summary>"
                + "<Pages><Page><PrintedPageNumber>1</PrintedPageNumber><Label><Position>1</Position><JobPosition>1</JobPosition><Object><Name>Text1</Name><Type>Text</Type>"
                + "<SubString><Position>1</Position><Sharename>Lot</Sharename><Type>Screen Data</Type><Value>" + value + "</Value></SubString>"
                + "</Object></Label></Page></Pages></PrintData></Print></Command></Response>";
            IBtPrintJob printJob = _db.Services.GetBtPrintJob();
            printJob.LogPrintResponse(Encoding.UTF8.GetBytes(response), false, job);
            printJob.CompleteLogging(job, null);
            string labels = " FROM BtPrintedLabels l JOIN BtPrintJobs j ON j.PrintJobID = l.PrintJobID WHERE j.GUID = '" + job + "'";
            // Waits until the job's single substring row is stored before resubmitting.
            _db.WaitFor("SELECT COUNT(*) FROM BtSubStrings s JOIN BtObjects o ON o.ObjectID = s.ObjectID JOIN BtPrintedLabels l ON l.PrintedLabelID = o.PrintedLabelID JOIN BtPrintJobs j ON j.PrintJobID = l.PrintJobID WHERE j.GUID = '" + job + "'", "1");

            IBtReprintJob reprint = _db.Services.GetReprintJob();
            // Resubmit takes the job id as XML and returns an XmlResubmitResult. Both the request
            // and its single job must succeed.
            XmlResubmitResult result = XmlResubmitResult.Deserialize(reprint.Resubmit(
                "<Resubmit><PrintJob><Id>" + _db.Scalar("SELECT j.PrintJobID" + labels) + "</Id></PrintJob></Resubmit>", Guid.NewGuid(), null));
            Assert.True(result.Request.Success);
            Assert.True(result.Jobs[0].Success);
            // One of the reprint files in the job folder carries the logged substring value in
            // place of L0.
            Assert.Contains(Directory.GetFiles(_db.JobFolder, "reprint-*"), f => File.ReadAllText(f).Contains("Lot = " + value));

            // A preview of the stored label returns image bytes starting with the PNG signature.
            PreviewResult preview = reprint.GeneratePreview(int.Parse(_db.Scalar("SELECT l.PrintedLabelID" + labels)), false, "", "", "", "", Guid.NewGuid(), null);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, preview.ImageBlob.Take(4));

            // A reprint by labels naming a label deleted since returns.
            string label = _db.Scalar("SELECT l.PrintedLabelID" + labels), jobId = _db.Scalar("SELECT j.PrintJobID" + labels);
            _db.Sql("DELETE FROM BtPrintedLabels WHERE PrintedLabelID = " + label, _db.Database);
            Task<string> byLabel = Task.Run(() => reprint.Resubmit("<Resubmit><PrintJob><Id>" + jobId + "</Id><Label>" + label + "</Label></PrintJob></Resubmit>", Guid.NewGuid(), null));
            // WhenAny returns whichever task finishes first, so the call must end within 30 s,
            // whether by result or by exception.
            Assert.Same(byLabel, await Task.WhenAny(byLabel, Task.Delay(30000)));
        }

        [Fact]
        public void PrinterEventIsLoggedWithSharedStrings()
        {
            Guid job = Guid.NewGuid();
            IPrintService service = _db.Services.GetPrintService();
            // The two events share a job and a message and differ only in job status.
            service.LogPrinterEvent(PrinterEvent(job, "Paper low " + job, "Printing"), null);
            service.LogPrinterEvent(PrinterEvent(job, "Paper low " + job, "Paused"), null);

            _db.WaitFor("SELECT COUNT(*) FROM PmPrinterEvents e JOIN PmPrintJob j ON j.Id = e.PrintJobId WHERE j.Guid = '" + job + "'", "2");
            // The print job row keeps the last status, Paused. The client is stored without its
            // leading backslashes, and TotalPages is 3.
            Assert.Equal("PC2\t3\tPaused", _db.Sql("SELECT j.Client, j.TotalPages, s.Description FROM PmPrintJob j JOIN JobStates s ON s.JobStateID = j.CurrentStateId WHERE j.Guid = '" + job + "'", _db.Database));
            // The same message text is stored once and shared by both events.
            Assert.Equal("1", _db.Scalar("SELECT COUNT(*) FROM PmStrings WHERE Text = 'Paper low " + job + "'"));
        }

        [Fact]
        public void InventoryEventReplacesTheItemAttributes()
        {
            Guid item = Guid.NewGuid();
            IPrintService service = _db.Services.GetPrintService();
            service.LogInventoryEvent(InventoryEvent(item, "Black"), null);
            // The second event is sent only after the first has created the item row.
            _db.WaitFor("SELECT COUNT(*) FROM PmInvItems WHERE Guid = '" + item + "'", "1");
            service.LogInventoryEvent(InventoryEvent(item, "Red"), null);

            string items = " FROM PmInvEvents e JOIN PmInvItems i ON i.Id = e.ItemId WHERE i.Guid = '" + item + "'";
            _db.WaitFor("SELECT COUNT(*)" + items, "2");
            // The second event's Red replaces Black, leaving a single attribute row.
            Assert.Equal("Red", _db.Scalar("SELECT a.Value FROM PmInvItemAttributes a JOIN PmInvItems i ON i.Id = a.ItemId WHERE i.Guid = '" + item + "'"));
            Assert.Equal("1", _db.Scalar("SELECT COUNT(*) FROM PmInvItemAttributes a JOIN PmInvItems i ON i.Id = a.ItemId WHERE i.Guid = '" + item + "'"));
            // The item's description is stored in PmInvItemStrings and reached through
            // DescriptionId.
            Assert.Equal("Wax ribbon", _db.Scalar("SELECT s.Text FROM PmInvItemStrings s JOIN PmInvItems i ON i.DescriptionId = s.Id WHERE i.Guid = '" + item + "'"));
        }

        [Fact]
        public void SecurityEventAndMessageAreLogged()
        {
            string user = "user" + Guid.NewGuid().ToString("N");
            // Event type 12 for this user is read back through StringResources, where the expected
            // string is Denied.
            _db.Services.GetSecurityLog().LogSecurityEvent(12, 3, user, false, false, null, false, false, null);
            PmtMessage message = new PmtMessage { Application = "Tester", Id = 42, Severity = "Error", Type = "Test", Text = "Message " + user };
            _db.Services.GetMessageLog().LogMessageXml(PmtMessage.Serialize(message), null);

            _db.WaitFor("SELECT r.String FROM ScSecurityEvents e JOIN Users u ON u.UserID = e.UserID JOIN StringResources r ON r.StringID = e.EventTypeID WHERE u.Name = '" + user + "'", "Denied");
            // The message's Id is stored as its Number.
            _db.WaitFor("SELECT m.Number FROM MessageLog m JOIN MessageStrings s ON s.MessageStringID = m.MessageStringID WHERE s.String = 'Message " + user + "'", "42");
        }

        [Fact]
        public void SystemDataIsKeptByName()
        {
            ISystemData data = _db.Services.GetSystemData();
            // Data are stored as UTF-16 bytes under a name. A second save under the same name
            // replaces the first, and an unknown name returns null.
            data.SaveData("Security", Encoding.Unicode.GetBytes("<a/>"), null);
            data.SaveData("Security", Encoding.Unicode.GetBytes("<b/>"), null);
            Assert.Equal("<b/>", Encoding.Unicode.GetString(data.GetData("Security", null)));
            Assert.Null(data.GetData("Missing", null));
            bool? configured;
            // The connection string names the test database, and configured comes back true.
            Assert.Contains(_db.Database, _db.Connect().GetConnectionString(out configured));
            Assert.True(configured);
        }

        [Fact]
        public void PrinterEventWithOnlyAMessageIsStored()
        {
            string message = "Monitor started " + Guid.NewGuid();
            _db.Services.GetPrintService().LogPrinterEvent("<Event><Id>5</Id><Guid>" + Guid.NewGuid() + "</Guid><AppName>Monitor</AppName><Severity>Information</Severity>"
                + "<Category>Printer</Category><Computer><Name>PC1</Name><Workgroup>WG</Workgroup><Message>" + message + "</Message></Computer></Event>", null);
            // With no Printer element, the event is stored with no printer id and its text goes to
            // PmStrings.
            _db.WaitFor("SELECT COUNT(*) FROM PmPrinterEvents e JOIN PmStrings s ON s.Id = e.MessageId WHERE e.PrinterId IS NULL AND s.Text = '" + message + "'", "1");
        }
    }
}
