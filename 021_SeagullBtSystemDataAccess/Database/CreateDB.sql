-- Schema of the system database (MariaDB): the tables of the data-access entities and of the
-- system database service, the job states, and the service's stored procedures.
-- Batches are separated by GO lines. The system database wizard (008) runs it as
-- Database\CreateDB.sql and as its upgrade script Database\UpgradeDB.sql, with the tokens
-- $(dbname) and $(schemaOnly) replaced; "--@" lines are the wizard's directives (the block's
-- progress message; run the block only when two values are equal). By hand, replace $(dbname):
-- every statement can run again on an existing database.
--@ message IDS_CREATESQL_PHYSICAL_FILE
--@ enable $(schemaOnly) false
CREATE DATABASE IF NOT EXISTS `$(dbname)`
GO
--@ message IDS_CREATESQL_SELECT
USE `$(dbname)`
GO
--@ message IDS_CREATESQL_TABLES
CREATE TABLE IF NOT EXISTS Applications (
    `ApplicationID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `Version` TEXT NULL,
    `VersionId` INT NULL,
    `VersionMajor` INT NULL,
    `VersionMinor` INT NULL,
    `VersionBuild` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtFormatFileNames (
    `FileNameID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtFormats (
    `FormatID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `GUID` CHAR(36) NULL,
    `ChecksumAll` INT NULL,
    `FileNameID` INT NULL,
    `BaseFileNameID` INT NULL,
    `FormatBlob` LONGBLOB NULL
)
GO
CREATE TABLE IF NOT EXISTS BtImageBlobs (
    `ImageBlobID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `SecondaryKey` VARBINARY(64) NULL,
    `Blob` LONGBLOB NULL,
    `Type` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtJobStatus (
    `JobStatusID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ChangeDateTime` BIGINT NULL,
    `ChangeDaylightSavings` TINYINT(1) NULL,
    `JobStateID` INT NULL,
    `PrinterStatusID` INT NULL,
    `PrintJobID` INT NULL,
    `TimeZone` INT NULL,
    `UTC` BIGINT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtLabelTemplateNames (
    `TemplateNameID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtLicenseServerCheck (
    `LicenseServerID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PrintJobID` INT NULL,
    `AsyncCheck` TINYINT(1) NULL,
    `CheckResultID` INT NULL,
    `CheckTypeReasonStringID` INT NULL,
    `Retries` INT NULL,
    `Timout` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtObjectChecksums (
    `ChecksumID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormatID` INT NULL,
    `ObjectNameID` INT NULL,
    `ObjectTypeStringID` INT NULL,
    `Value` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtObjectNames (
    `ObjectNameID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtObjectProperties (
    `ObjectPropertyID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ObjectID` INT NULL,
    `ObjectNameID` INT NULL,
    `ObjectPropertyValueID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtObjectPropertyValues (
    `ObjectPropertyValueID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `SecondaryKey` VARBINARY(64) NULL,
    `String` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtObjects (
    `ObjectID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ImageKey` VARBINARY(64) NULL,
    `ObjectNameID` INT NULL,
    `ObjectParentTypeStringID` INT NULL,
    `ObjectTypeStringID` INT NULL,
    `PrintedLabelID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtOutputFileNames (
    `FileNameID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintJobCommandLines (
    `CommandLineID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `CommandLine` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintJobMessages (
    `PrintJobMessageID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MessageEventID` INT NULL,
    `PrintJobID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintJobNames (
    `PrintJobNameID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintJobOptions (
    `PrintJobOptionID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PrintJobID` INT NULL,
    `AllowFormatCaching` TINYINT(1) NULL,
    `AllowGraphicCaching` TINYINT(1) NULL,
    `AllowSerialization` TINYINT(1) NULL,
    `AllowStaticGraphics` TINYINT(1) NULL,
    `AllowStaticObjects` TINYINT(1) NULL,
    `AllowVariableDataOptimization` TINYINT(1) NULL,
    `WarnWhenUsingTrueTypeFonts` TINYINT(1) NULL,
    `ActionID` INT NULL,
    `DataItemName` TEXT NULL,
    `DataItemTypeID` INT NULL,
    `IgnoreCase` TINYINT(1) NULL,
    `NumberLabels` INT NULL,
    `OccurrenceID` INT NULL,
    `AutoPrintAgain` TINYINT(1) NULL,
    `EnablePrinterCodeModifier` TINYINT(1) NULL,
    `EnablePrompting` TINYINT(1) NULL,
    `LogPrintJob` TINYINT(1) NULL,
    `PrintToFile` TINYINT(1) NULL,
    `PrintOnBothSides` TINYINT(1) NULL,
    `RefreshDatabases` TINYINT(1) NULL,
    `ShowPrinterCode` TINYINT(1) NULL,
    `PrintToFilenameID` INT NULL,
    `BoxesID` INT NULL,
    `EllipsesID` INT NULL,
    `LinesID` INT NULL,
    `TrueTypeTextID` INT NULL,
    `Unsupported1DBarCodesID` INT NULL,
    `Unsupported2DBarCodesID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintJobs (
    `PrintJobID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `GUID` CHAR(36) NULL,
    `ApplicationID` INT NULL,
    `ServerID` INT NULL,
    `PrinterID` INT NULL,
    `UserID` INT NULL,
    `NameID` INT NULL,
    `CommandLineID` INT NULL,
    `CommandGuid` CHAR(36) NULL,
    `FormatID` INT NULL,
    `FormatFileNameID` INT NULL,
    `BaseFormatFileNameID` INT NULL,
    `FormatBlobUsed` TINYINT(1) NULL,
    `PrintJobParentID` INT NULL,
    `SpoolerID` INT NULL,
    `CreatedDateTime` BIGINT NULL,
    `CreatedUTC` BIGINT NULL,
    `CurrentJobStateID` INT NULL,
    `CurrentJobStatusID` INT NULL,
    `ErrorOccurred` TINYINT(1) NULL,
    `IdenticalCopies` INT NULL,
    `SerializedCopies` INT NULL,
    `TotalLabels` INT NULL,
    `TotalPages` INT NULL,
    `TotalPagesPrinted` INT NULL,
    `LabelWidth` DOUBLE NULL,
    `LabelHeight` DOUBLE NULL,
    `LabelRows` INT NULL,
    `LabelColumns` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintedLabelImages (
    `LabelImageID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ImageBlob` LONGBLOB NULL,
    `ImageType` TEXT NULL,
    `PrintedLabelID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS BtPrintedLabels (
    `PrintedLabelID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PrintJobID` INT NULL,
    `PrintedPageNumber` INT NULL,
    `LabelNumber` INT NULL,
    `JobLabelNumber` INT NULL,
    `MediaHandlingAction` INT NULL,
    `TemplateNameID` INT NULL,
    `IsBack` TINYINT(1) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtSubStringValues (
    `SubStringValueID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `String` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS BtSubStrings (
    `SubStringID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ObjectID` INT NULL,
    `ObjectNameID` INT NULL,
    `ObjectTypeStringID` INT NULL,
    `ShareNameID` INT NULL,
    `StringNumber` INT NULL,
    `SubStringValueID` INT NULL,
    `TypeStringID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS DsMaintenancePlans (
    `PlanID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Categories` TEXT NULL,
    `DeviceName` TEXT NULL,
    `DoBackup` TINYINT(1) NULL,
    `DoPurge` TINYINT(1) NULL,
    `OlderThan` INT NULL,
    `OlderThanUnits` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS DsScheduledTasks (
    `TaskID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PlanID` INT NULL,
    `Name` TEXT NULL,
    `ErrorMessage` TEXT NULL,
    `LastAttemptPassed` TINYINT(1) NULL,
    `LastAttemptedTime` DATETIME NULL,
    `LastSuccessfulTime` DATETIME NULL,
    `NextScheduledTime` DATETIME NULL,
    `Recurrence` INT NULL,
    `ScheduledDayOfWeek` INT NULL,
    `ScheduledTimeOfDay` DATETIME NULL
)
GO
CREATE TABLE IF NOT EXISTS JobStates (
    `JobStateID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Description` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS LsCheckResults (
    `CheckResultID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Result` TINYINT(1) NULL
)
GO
CREATE TABLE IF NOT EXISTS LsLicenseServers (
    `LicenseServerID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Address` TEXT NULL,
    `Port` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS MessageLog (
    `MessageEventID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `GUID` CHAR(36) NULL,
    `ApplicationID` INT NULL,
    `ServerID` INT NULL,
    `InstanceId` INT NULL,
    `InstanceGUID` CHAR(36) NULL,
    `Number` INT NULL,
    `MessageStringID` INT NULL,
    `SeverityStringID` INT NULL,
    `CategoryStringID` INT NULL,
    `ResponseStringID` INT NULL,
    `EventDateTime` BIGINT NULL,
    `UTC` BIGINT NULL
)
GO
CREATE TABLE IF NOT EXISTS MessageStrings (
    `MessageStringID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `String` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvAttributeStrings (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Text` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvEventAttributes (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `EventId` INT NULL,
    `NameId` INT NULL,
    `ValueId` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvEvents (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Guid` CHAR(36) NULL,
    `EventId` INT NULL,
    `ApplicationId` INT NULL,
    `InstanceId` INT NULL,
    `InstanceGuid` CHAR(36) NULL,
    `ComputerId` INT NULL,
    `UserId` INT NULL,
    `ItemId` INT NULL,
    `SeverityStringID` INT NULL,
    `CategoryStringID` INT NULL,
    `MessageStringId` INT NULL,
    `TypeId` INT NULL,
    `CategoryId` INT NULL,
    `DescriptionId` INT NULL,
    `PartNumberId` INT NULL,
    `NotesId` INT NULL,
    `QuantityDelta` INT NULL,
    `TotalQuantity` INT NULL,
    `DateTime` BIGINT NULL,
    `UTC` BIGINT NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvItemAttributes (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ItemId` INT NULL,
    `Name` TEXT NULL,
    `Value` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvItemStrings (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Text` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvItems (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Guid` CHAR(36) NULL,
    `TypeId` INT NULL,
    `CategoryId` INT NULL,
    `DescriptionId` INT NULL,
    `PartNumberId` INT NULL,
    `NotesId` INT NULL,
    `TotalQuantity` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS PmInvStrings (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Text` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS PmPrintJob (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Guid` CHAR(36) NULL,
    `ComputerId` INT NULL,
    `PrinterId` INT NULL,
    `UserId` INT NULL,
    `SpoolerId` INT NULL,
    `Client` TEXT NULL,
    `Document` TEXT NULL,
    `DataType` TEXT NULL,
    `NotifyUser` TEXT NULL,
    `PrintProcessor` TEXT NULL,
    `Size` INT NULL,
    `TotalPages` INT NULL,
    `PrintedPages` INT NULL,
    `NumberOfErrors` INT NULL,
    `NumberOfWarnings` INT NULL,
    `SchedulePriority` INT NULL,
    `ScheduleStartTime` BIGINT NULL,
    `ScheduleUntilTime` BIGINT NULL,
    `CreatedDateTime` BIGINT NULL,
    `CreatedUTC` BIGINT NULL,
    `CurrentStateId` INT NULL,
    `CurrentStatusId` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS PmPrinterEvents (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Guid` CHAR(36) NULL,
    `EventId` INT NULL,
    `ApplicationId` INT NULL,
    `InstanceId` INT NULL,
    `InstanceGuid` CHAR(36) NULL,
    `ComputerId` INT NULL,
    `PrinterId` INT NULL,
    `SeverityStringID` INT NULL,
    `CategoryStringID` INT NULL,
    `MessageId` INT NULL,
    `PrinterStateId` INT NULL,
    `PrintJobId` INT NULL,
    `PrintJobStateId` INT NULL,
    `DateTime` BIGINT NULL,
    `UTC` BIGINT NULL
)
GO
CREATE TABLE IF NOT EXISTS PmStrings (
    `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Text` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS PrinterStatus (
    `PrinterStatusID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Status` TEXT NULL,
    `SecondaryKey` VARBINARY(64) NULL
)
GO
CREATE TABLE IF NOT EXISTS Printers (
    `PrinterID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `Model` TEXT NULL,
    `Host` TEXT NULL,
    `Port` TEXT NULL,
    `Comment` TEXT NULL,
    `Location` TEXT NULL,
    `ServerID` INT NULL
)
GO
CREATE TABLE IF NOT EXISTS ScSecurityEvents (
    `SecurityEventID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Application` INT NULL,
    `Permission` INT NULL,
    `UserID` INT NULL,
    `LoginOverrideID` INT NULL,
    `DigitalSignatureID` INT NULL,
    `EventTypeID` INT NULL,
    `ServerID` INT NULL,
    `EventDateTime` BIGINT NULL,
    `EventUTC` BIGINT NULL
)
GO
CREATE TABLE IF NOT EXISTS Servers (
    `ServerID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `Domain` TEXT NULL,
    `Workgroup` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS StringResources (
    `StringID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `CategoryID` INT NULL,
    `Enumeration` INT NULL,
    `String` TEXT NULL
)
GO
CREATE TABLE IF NOT EXISTS SystemData (
    `SystemDataID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL,
    `Data` LONGBLOB NULL,
    `LastWriteTime` DATETIME NULL
)
GO
CREATE TABLE IF NOT EXISTS Users (
    `UserID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Name` TEXT NULL
)
GO
INSERT IGNORE INTO JobStates (JobStateID, Code, Description) VALUES
    (1, 'CREA', 'Created'), (2, 'SENT', 'Sent'), (3, 'CANC', 'Cancelled'), (4, 'ERRO', 'Error'),
    (5, 'PAUS', 'Paused'), (6, 'DELE', 'Deleting'), (7, 'SPOO', 'Spooling'), (8, 'PRIN', 'Printing'),
    (9, 'OFFL', 'Offline'), (10, 'PAPR', 'Paper Out'), (11, 'PRTD', 'Printed'), (12, 'DELD', 'Deleted'),
    (13, 'BLOC', 'Blocked'), (14, 'USER', 'User Intervention'), (15, 'REST', 'Restarting'), (16, 'COMP', 'Complete')
GO
--@ message IDS_CREATESQL_PROCEDURES
CREATE OR REPLACE PROCEDURE SpGetDBVersion(OUT Version INT, OUT DbDescription VARCHAR(100))
BEGIN
    SET Version = 1;
    SET DbDescription = 'System database';
END
GO
CREATE OR REPLACE PROCEDURE SpGetBackupPath(OUT BackupPath VARCHAR(300), OUT returncode INT)
BEGIN
    SET BackupPath = @@datadir;
    SET returncode = 1;
END
GO
CREATE OR REPLACE PROCEDURE SpFindPrintJobId(IN spoolerId INT, IN printerName TEXT, IN computerName TEXT, IN domain TEXT,
    IN partOfDomain TINYINT(1), IN submittedUtcTimeMin BIGINT, IN submittedUtcTimeMax BIGINT, OUT id INT)
BEGIN
    SET id = NULL;
    SELECT j.PrintJobID INTO id FROM BtPrintJobs j
        JOIN Printers p ON p.PrinterID = j.PrinterID
        JOIN Servers s ON s.ServerID = j.ServerID
        WHERE j.SpoolerID = spoolerId AND p.Name = printerName AND s.Name = computerName
            AND ((partOfDomain AND s.Domain = domain) OR (NOT partOfDomain AND s.Workgroup = domain))
            AND j.CreatedUTC BETWEEN submittedUtcTimeMin AND submittedUtcTimeMax
        ORDER BY j.PrintJobID DESC LIMIT 1;
    IF id IS NULL THEN
        SET id = -2147483648;
    END IF;
END
GO
INSERT IGNORE INTO BtObjectNames (ObjectNameID, Name) VALUES (1, 'ObjectString'), (2, 'HumanReadableValue'), (3, 'HexEncodedValue')
GO
