-- Views of the system database that the history viewer's persistent classes read (MariaDB).
-- Run after CreateDB.sql; times are the service's UTC ticks shown as DATETIME.
CREATE OR REPLACE VIEW PrintJobSummary AS
SELECT j.PrintJobID, j.ServerID, j.PrinterID, j.UserID, j.NameID, j.FormatFileNameID AS FormatNameID, j.FormatID,
    j.CurrentJobStateID AS CurrentJobState, j.CurrentJobStatusID AS CurrentJobStatus, COALESCE(j.ErrorOccurred, 0) AS ErrorOccurred,
    j.IdenticalCopies, j.SerializedCopies, j.TotalLabels, j.TotalPages, COALESCE(j.FormatBlobUsed, 0) AS FormatBlobUsed,
    FROM_UNIXTIME((j.CreatedDateTime - 621355968000000000) / 10000000) AS SpooledTime,
    FROM_UNIXTIME((j.CreatedUTC - 621355968000000000) / 10000000) AS SpooledTimeUTC, f.Name AS FormatPathString
FROM BtPrintJobs j
LEFT JOIN BtFormatFileNames f ON f.FileNameID = j.FormatFileNameID;

CREATE OR REPLACE VIEW PrintJobDetails AS
SELECT j.PrintJobID, n.Name AS JobName, p.Name AS PrinterName, s.Name AS ServerName, COALESCE(s.Domain, s.Workgroup) AS Domain,
    COALESCE(o.PrintToFile, 0) AS PrintToFile, fn.Name AS PrintToFileFilename, j.TotalLabels
FROM BtPrintJobs j
LEFT JOIN BtPrintJobNames n ON n.PrintJobNameID = j.NameID
LEFT JOIN Printers p ON p.PrinterID = j.PrinterID
LEFT JOIN Servers s ON s.ServerID = j.ServerID
LEFT JOIN BtPrintJobOptions o ON o.PrintJobID = j.PrintJobID
LEFT JOIN BtOutputFileNames fn ON fn.FileNameID = o.PrintToFilenameID;

CREATE OR REPLACE VIEW LabelFormat AS
SELECT f.FormatID, fn.Name AS FileName, bn.Name AS BaseFileName, (f.FormatBlob IS NOT NULL) AS HasBlob, f.GUID AS RevisionString
FROM BtFormats f
LEFT JOIN BtFormatFileNames fn ON fn.FileNameID = f.FileNameID
LEFT JOIN BtFormatFileNames bn ON bn.FileNameID = f.BaseFileNameID;

CREATE OR REPLACE VIEW PrintJobMessage AS
SELECT m.MessageEventID, pm.PrintJobID, m.SeverityStringID AS SeverityID, ms.String AS Text, m.Number,
    m.CategoryStringID AS MessageTypeID, m.ResponseStringID AS ResponseID, m.ApplicationID, m.ServerID,
    FROM_UNIXTIME((m.EventDateTime - 621355968000000000) / 10000000) AS EventDateTime,
    FROM_UNIXTIME((m.UTC - 621355968000000000) / 10000000) AS UTC
FROM BtPrintJobMessages pm
JOIN MessageLog m ON m.MessageEventID = pm.MessageEventID
LEFT JOIN MessageStrings ms ON ms.MessageStringID = m.MessageStringID;

CREATE OR REPLACE VIEW PrintJobStatus AS
SELECT st.JobStatusID, st.PrintJobID, st.JobStateID, ps.Status AS Description,
    FROM_UNIXTIME((st.ChangeDateTime - 621355968000000000) / 10000000) AS ChangeDateTime,
    FROM_UNIXTIME((st.UTC - 621355968000000000) / 10000000) AS UTC
FROM BtJobStatus st
LEFT JOIN PrinterStatus ps ON ps.PrinterStatusID = st.PrinterStatusID;

CREATE OR REPLACE VIEW PrintedLabel AS
SELECT l.PrintedLabelID, l.PrintJobID, l.PrintedPageNumber, l.LabelNumber, l.JobLabelNumber, t.Name AS TemplateName,
    COALESCE(l.IsBack, 0) AS IsBack,
    (SELECT GROUP_CONCAT(CONCAT(o.Name, '=', v.String) SEPARATOR '; ') FROM BtObjects bo
        JOIN BtObjectNames o ON o.ObjectNameID = bo.ObjectNameID
        JOIN BtSubStrings ss ON ss.ObjectID = bo.ObjectID
        JOIN BtSubStringValues v ON v.SubStringValueID = ss.SubStringValueID
        WHERE bo.PrintedLabelID = l.PrintedLabelID) AS DataValues
FROM BtPrintedLabels l
LEFT JOIN BtLabelTemplateNames t ON t.TemplateNameID = l.TemplateNameID;

CREATE OR REPLACE VIEW LabelObject AS
SELECT bo.ObjectID, l.PrintedLabelID, l.PrintJobID, l.PrintedPageNumber, l.JobLabelNumber, COALESCE(l.IsBack, 0) AS Back,
    t.Name AS TemplateName, o.Name AS ObjectName, ot.String AS ObjectType,
    (SELECT GROUP_CONCAT(v.String ORDER BY ss.StringNumber SEPARATOR '') FROM BtSubStrings ss
        JOIN BtSubStringValues v ON v.SubStringValueID = ss.SubStringValueID WHERE ss.ObjectID = bo.ObjectID) AS Value
FROM BtObjects bo
JOIN BtPrintedLabels l ON l.PrintedLabelID = bo.PrintedLabelID
LEFT JOIN BtLabelTemplateNames t ON t.TemplateNameID = l.TemplateNameID
LEFT JOIN BtObjectNames o ON o.ObjectNameID = bo.ObjectNameID
LEFT JOIN StringResources ot ON ot.StringID = bo.ObjectTypeStringID;

CREATE OR REPLACE VIEW LogMessage AS
SELECT m.MessageEventID, a.Name AS Application, s.Name AS Computer, m.Number, ms.String AS Message,
    sv.String AS Severity, ct.String AS Category, rs.String AS Response,
    FROM_UNIXTIME((m.UTC - 621355968000000000) / 10000000) AS EventTimeUTC
FROM MessageLog m
LEFT JOIN Applications a ON a.ApplicationID = m.ApplicationID
LEFT JOIN Servers s ON s.ServerID = m.ServerID
LEFT JOIN MessageStrings ms ON ms.MessageStringID = m.MessageStringID
LEFT JOIN StringResources sv ON sv.StringID = m.SeverityStringID
LEFT JOIN StringResources ct ON ct.StringID = m.CategoryStringID
LEFT JOIN StringResources rs ON rs.StringID = m.ResponseStringID;

CREATE OR REPLACE VIEW SecurityEvent AS
SELECT e.SecurityEventID, e.Application, e.Permission, u.Name AS UserName, s.Name AS Computer,
    r.String AS EventType, (r.String = 'Denied') AS Denied,
    FROM_UNIXTIME((e.EventUTC - 621355968000000000) / 10000000) AS EventTimeUTC
FROM ScSecurityEvents e
LEFT JOIN Users u ON u.UserID = e.UserID
LEFT JOIN Servers s ON s.ServerID = e.ServerID
LEFT JOIN StringResources r ON r.StringID = e.EventTypeID;

CREATE OR REPLACE VIEW PrinterEvent AS
SELECT e.Id, s.Name AS Computer, p.Name AS Printer, sv.String AS Severity, ct.String AS Category,
    m.Text AS Message, ps.Text AS PrinterState, e.PrintJobId,
    FROM_UNIXTIME((e.UTC - 621355968000000000) / 10000000) AS EventTimeUTC
FROM PmPrinterEvents e
LEFT JOIN Servers s ON s.ServerID = e.ComputerId
LEFT JOIN Printers p ON p.PrinterID = e.PrinterId
LEFT JOIN StringResources sv ON sv.StringID = e.SeverityStringID
LEFT JOIN StringResources ct ON ct.StringID = e.CategoryStringID
LEFT JOIN PmStrings m ON m.Id = e.MessageId
LEFT JOIN PmStrings ps ON ps.Id = e.PrinterStateId;

CREATE OR REPLACE VIEW InventoryEvent AS
SELECT e.Id, s.Name AS Computer, u.Name AS UserName, sv.String AS Severity, m.Text AS Message,
    t.Text AS ItemType, d.Text AS Description, pn.Text AS PartNumber, e.QuantityDelta, e.TotalQuantity, e.ItemId,
    FROM_UNIXTIME((e.UTC - 621355968000000000) / 10000000) AS EventTimeUTC
FROM PmInvEvents e
LEFT JOIN Servers s ON s.ServerID = e.ComputerId
LEFT JOIN Users u ON u.UserID = e.UserId
LEFT JOIN StringResources sv ON sv.StringID = e.SeverityStringID
LEFT JOIN PmInvStrings m ON m.Id = e.MessageStringId
LEFT JOIN PmInvItemStrings t ON t.Id = e.TypeId
LEFT JOIN PmInvItemStrings d ON d.Id = e.DescriptionId
LEFT JOIN PmInvItemStrings pn ON pn.Id = e.PartNumberId;

CREATE OR REPLACE VIEW MaestroJob AS
SELECT j.Id, s.Name AS Computer, p.Name AS Printer, u.Name AS UserName, j.Client, j.Document, j.TotalPages,
    j.PrintedPages, COALESCE(j.NumberOfErrors, 0) AS NumberOfErrors, COALESCE(j.NumberOfWarnings, 0) AS NumberOfWarnings,
    js.Description AS JobState, FROM_UNIXTIME((j.CreatedUTC - 621355968000000000) / 10000000) AS CreatedTimeUTC
FROM PmPrintJob j
LEFT JOIN Servers s ON s.ServerID = j.ComputerId
LEFT JOIN Printers p ON p.PrinterID = j.PrinterId
LEFT JOIN Users u ON u.UserID = j.UserId
LEFT JOIN JobStates js ON js.JobStateID = j.CurrentStateId;
