using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;
using Seagull.BarTender.Print;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Serializable so a partly stored job can be kept and resumed; the entity and data-services
    /// fields are excluded and must be rebuilt through CreateEntities after deserialization.
    /// </summary>
    [Serializable]
    internal class PrintJobLogger : BaseLogger
    {
        /// <summary>
        /// Zero is also the value the lookup helpers return for an unknown, empty or not-yet-loaded
        /// option, so it cannot be told apart from an explicit "none".
        /// </summary>
        private const int cnNoneEnum = 0;

        /// <summary>
        /// Keys are lower-case and filled once by InitializeSecondaryStringTables; until then both
        /// lookups return 0 for every option.
        /// </summary>
        private Dictionary<string, int> m_mediaHandlingOptions = new Dictionary<string, int>();
        private Dictionary<string, int> m_objectPrintMethod = new Dictionary<string, int>();
        /// <summary>
        /// int.MinValue marks an ID not resolved yet; the same sentinel is written to the entity
        /// when nothing better is known.
        /// </summary>
        private int m_applicationID = int.MinValue;
        private int m_serverID = int.MinValue;
        private int m_printerID = int.MinValue;
        private int m_commandLineID = int.MinValue;
        /// <summary>
        /// Set from ReprintInfo in PopulateEntitiesForInitialStore; any value other than
        /// int.MinValue makes the job a reprint.
        /// </summary>
        private int m_parentPrintJobID = int.MinValue;
        private int m_spoolerId = int.MinValue;
        private int m_userID = int.MinValue;
        private int m_printJobNameID = int.MinValue;
        /// <summary>
        /// Index of the last message written for this job, so a retried StoreMessages resumes at
        /// the next one; -1 means none written yet.
        /// </summary>
        private int m_lastMessageStored = -1;
        /// <summary>
        /// Index of the last page committed by StoreLabels; -1 means none. Each page commits on its
        /// own, so a retry starts after the last committed page.
        /// </summary>
        private int m_lastPageStored = -1;
        private Guid m_printJobGUID = Guid.Empty;
        private DateTime m_changedDate = DateTime.Now;
        /// <summary>
        /// One bit per LogFlags stage that has finished, so a repeated StoreOperation skips stages
        /// already in the database.
        /// </summary>
        private BitFlags m_storageFlags = new BitFlags();
        /// <summary>
        /// True when Lookup found a print-job row for this GUID; the row is then updated instead of
        /// inserted, and only CREA is skipped.
        /// </summary>
        private bool m_bPreExistent;

        [NonSerialized]
        private BtPrintJobsEntity m_pjEntity;

        public Guid PrintJobGUID
        {
            get { return m_printJobGUID; }
            set { m_printJobGUID = value ; }
        }

        public int SpoolerId
        {
            get { return m_spoolerId; }
            set { m_spoolerId = value; }
        }

        public DateTime ChangedDate
        {
            get { return m_changedDate; }
            set { m_changedDate = value; }
        }

        /// <summary>
        /// A reprint is any job that has a parent print-job ID.
        /// </summary>
        public bool IsReprint
        {
            get { return (m_parentPrintJobID != int.MinValue); }
        }

        [NonSerialized]
        private XmlRequestCommandDataServices m_dataServices = null;
        public XmlRequestCommandDataServices DataServices
        {
            get { return m_dataServices; }
            set { m_dataServices = value; }
        }

        #region Utility Functions

        /// <summary>
        /// Resolves server, application, user and job-name IDs through the caches. It returns false
        /// only when there is no response to read, and the caller goes on unless the connection is
        /// broken.
        /// </summary>
        protected Boolean StoreMiscJobInfo()
        {
            // Cleared first so a failed or partial call never leaves IDs from an earlier job.
            m_applicationID = int.MinValue;
            m_serverID = int.MinValue;

            if (m_xmlResponse == null)
            {
                m_opException = null;
                return false;
            }

            m_serverID = ServerInfo.GetId(true, m_connection);

            ApplicationCache appCache = ApplicationCache.Instance;
            m_applicationID = appCache.FindId(m_xmlResponse.AppName,
                m_xmlResponse.AppVersion, m_xmlResponse.AppVersionId,
                m_xmlResponse.AppVersionMajor, m_xmlResponse.AppVersionMinor,
                m_xmlResponse.AppVersionBuild, m_connection);

            UsersCache usersCache = UsersCache.Instance;
            m_userID = usersCache.FindId(m_xmlResponse.User, m_connection);

            // The job name comes only from the submission; without one m_printJobNameID keeps its
            // earlier value.
            if (m_xmlSubmission != null)
            {
                PrintJobNamesCache printJobNameCache = PrintJobNamesCache.Instance;
                m_printJobNameID = printJobNameCache.FindId(m_xmlSubmission.JobName, m_connection);
            }

            return true;
        }

        /// <summary>
        /// Needs m_serverID resolved beforehand, because the printer record is keyed on the server
        /// as well as name, model, host, port and comment.
        /// </summary>
        protected Boolean StorePrinterInfo()
        {
            m_printerID = int.MinValue;

            if (m_xmlSummary == null)
            {
                return false;
            }

            PrinterCache pc = PrinterCache.Instance;
            m_printerID = pc.FindId(m_xmlSummary.Printer, m_xmlSummary.PrinterModel,
                m_xmlSummary.PrinterHost, m_xmlSummary.PrinterPort, m_xmlSummary.PrinterComment, m_serverID, m_connection);

            // During InitialStoreOperation the entity already exists, so the printer ID is copied
            // to it right away.
            if (m_pjEntity != null)
            {
                m_pjEntity.PrinterID = m_printerID;
            }

            return true;
        }

        /// <summary>
        /// Inserts or updates the main print-job row and its format inside one transaction. Every
        /// failure rolls back and clears the format name cache, since IDs that cache handed out may
        /// belong to rolled-back rows. Later stages depend on m_printJobID, which this sets.
        /// </summary>
        protected Boolean StoreMainJob()
        {
            FormatLogger formatLogger = null;

            FormatNameCache formatNameCache = FormatNameCache.Instance;

            m_connection.BeginTransaction();

            // Decides whether the row is inserted or updated and whether CREA is written by
            // StoreJobStateInfo.
            m_bPreExistent = Lookup(false);

            //
            // Reprints can produce a new XML Schema version which allows the printed label 
            // layout to be override. As such, we will always have ObjectCache and IPC njects 
            // associated with this format. However, as part of this override process, we have 
            // decided that we may use the originally logged format name but override the 
            // db stored format by moving it forward. In addition, this database stored format 
            // is a "short duration format" and will eventually fall off by design. For Reprint 
            // scenarios, this will cause a FormatLogger log failure. As such, we'll also support
            // the old style format label of using the originally logged format name.

            formatLogger = new FormatLogger(this);
            // Fills the entity from the summary and reprint data; it must run before the format
            // branches below overwrite the format fields.
            if (!PopulateEntitiesForStore())
            {
                m_connection.RollbackTransaction();
                return false;
            }

            // A reprint with a valid format ID points at the format recorded for the original job,
            // and the file name IDs are read from that format's row.
            if (IsReprint && m_dataServices != null && m_dataServices.ReprintInfo != null && 
                Utils.IsValidID(m_dataServices.ReprintInfo.FormatID))
            {
                m_pjEntity.FormatID = m_dataServices.ReprintInfo.FormatID;
                m_pjEntity.FormatBlobUsed = m_dataServices.ReprintInfo.DatabaseFormatUsed;

                BtFormatsEntity formatsEntity = EntityFactory.CreateEntity<BtFormatsEntity>(m_connection);
                formatsEntity.FormatID = m_dataServices.ReprintInfo.FormatID;
                formatsEntity.Find(true, false);

                m_pjEntity.BaseFormatFileNameID = formatsEntity.BaseFileNameID;
                m_pjEntity.FormatFileNameID = formatsEntity.FileNameID;
            }
            else if (!m_bPreExistent)
            {
                //
                // If we exited out without successful operation, we can leak these 
                // entries into the cache. The caches will purge to self-heal.
                //
                if (!formatLogger.Store(false))
                {
                    m_connection.RollbackTransaction();
                    formatNameCache.Clear();
                    return false;
                }

                m_pjEntity.FormatID = formatLogger.FormatID;
                m_pjEntity.FormatFileNameID = formatLogger.FormatFileNameID;
                m_pjEntity.BaseFormatFileNameID = formatLogger.BaseFormatFileNameID;
            }
            else
            {
                // An existing row can lack file name IDs; both the full path and the bare file
                // name (for example "C:\\f\\a.btw" and "a.btw") are resolved through the name
                // cache.
                if (m_pjEntity.FormatFileNameID == int.MinValue)
                {
                    BtFormatFileNamesEntity nameEntity = EntityFactory.CreateEntity<BtFormatFileNamesEntity>(m_connection);
                    m_pjEntity.FormatFileNameID = formatNameCache.FindId(m_xmlSummary.FormatName, nameEntity);
                    m_pjEntity.BaseFormatFileNameID = formatNameCache.FindId(
                        System.IO.Path.GetFileName(m_xmlSummary.FormatName), nameEntity);
                }

                formatLogger.FormatID = m_pjEntity.FormatID;
                if (!formatLogger.Update(false))
                {
                    m_connection.RollbackTransaction();
                    formatNameCache.Clear();
                    return false;
                }
            }

            // Written again after the format branches so the parent link is on the row that is
            // saved.
            m_pjEntity.PrintJobParentID = m_parentPrintJobID;

            //
            // We can only determine if the job completed successfully and whether or not 
            // all label material was accessible at the end of the print job, therefore, 
            // we will only change the m_pjEntity.ErrorOccured flag to the final state at 
            // the moment this job completes and assume a good run process to get to that 
            // point. If we encounter failures, we will flip false to true.
            //
            // Reprints should complain if any one reprint job generates a true...
            //

            if (m_xmlSubmission != null && m_xmlSubmission.Messages != null)
            {
                // One message with severity "Error" is enough; the flag is only ever raised here,
                // never cleared.
                foreach (ResponseMessageType msg in m_xmlSubmission.Messages)
                {
                    if (msg.Severity == "Error")
                    {
                        m_pjEntity.ErrorOccurred = true;
                        break;
                    }
                }
            }

            if (!m_bPreExistent)
            {
                m_printJobID = m_pjEntity.Save();
                if (!Utils.IsValidID(m_printJobID))
                {
                    m_connection.RollbackTransaction();
                    formatNameCache.Clear();
                    return false;
                }
            }
            else
            {
                // A total of 0 means none was recorded before, so the summary's count is taken; a
                // non-zero stored total is kept.
                if (m_pjEntity.TotalPages == 0)
                {
                    m_pjEntity.TotalPages = m_xmlSummary.TotalPages;
                }

                // Zero rows touched is a failure, because the row was found by Lookup a moment
                // ago.
                int lRecords = m_pjEntity.Update(true, true);
                if (lRecords <= 0)
                {
                    m_connection.RollbackTransaction();
                    formatNameCache.Clear();
                    return false;
                }
            }

            // Runs inside the same transaction so the state rows and the job row commit or roll
            // back together.
            StoreJobStateInfo();

            // Object checksums are saved only for original jobs; a reprint reuses the original
            // format.
            if (!IsReprint && formatLogger != null && !formatLogger.SaveObjectChecksums())
            {
                m_connection.RollbackTransaction();
                formatNameCache.Clear();
                return false;
            }

            m_connection.CommitTransaction();

            // Cleared after commit so later updates in this run are treated as inserts of a new
            // job.
            m_bPreExistent = false;
            return Utils.IsValidID(m_printJobID);
        }

        /// <summary>
        /// Writes one job-status row for the state code (CREA, SENT, CANC or ERRO) with the queue
        /// time from the submission, or the logger's changed date when that time is missing.
        /// </summary>
        private void AddJobStatus(BtJobStatusEntity jse, JobStatesEntity jobStates, String state)
        {
            // The entities are reused across calls, so all selections are cleared before new
            // values are set.
            jse.ToggleAllSelected(false);
            if (m_xmlSubmission == null || m_xmlSubmission.JobStatusElement == null)
            {
                //
                // We do not expect these to hit, but we should catch these type of
                // scenarios and not bomb out. Just use the server now date to mark 
                // the DB operation.
                //
                jse.ChangeDateTime = m_changedDate.Ticks;
                jse.UTC = m_changedDate.ToUniversalTime().Ticks;
            }
            else
            {
                jse.ChangeDateTime = m_xmlSubmission.JobStatusElement.TimeJobQueued.Ticks;
                jse.UTC = m_xmlSubmission.JobStatusElement.TimeJobQueued.ToUniversalTime().Ticks;
            }

            jobStates.ToggleAllSelected(false);
            jobStates.Code = state;

            //
            // For reprint operations, set the new PrintJobID for the table rather
            // than re-use the old one. It is possible that an exception occurred
            // during the last sequence of modifying, but don't rely on this.
            //
            jse.JobStateID = jobStates.LookupKey(true, false);
            // The status row always belongs to the current job ID, also for reprints, not the
            // parent's.
            jse.PrintJobID = m_printJobID;

            // If the insert fails for name binding, we could have exited with the flag true, but I 
            // do not wish to loop on retries as it would clutter things up. Additionally, 
            // descriptor table completion is heavily used as a test against the processing success 
            // of a BT8.2 submission. If descriptor insert fails, subsequent events will fail.

            if (Utils.IsValidID(jse.JobStateID))
            {
                // Without a known state code no row is written and JobStatusID stays as it was.
                jse.Save();
            }
        }

        /// <summary>
        /// Records state rows for the job and copies the last one written onto the job row. CREA is
        /// written only for a new row; SENT only for a completed print-to-file job; "Cancelled"
        /// gives CANC without the error flag; "Unknown" writes nothing; any other last status, or
        /// none, gives ERRO and sets ErrorOccurred.
        /// </summary>
        protected void StoreJobStateInfo()
        {
            JobStatesEntity jobStates = EntityFactory.CreateEntity<JobStatesEntity>(m_connection);
            BtJobStatusEntity jse = EntityFactory.CreateEntity<BtJobStatusEntity>(m_connection);
            bool bErrorDetected = false;

            if (!m_bPreExistent)
            {
                AddJobStatus(jse, jobStates, "CREA");
            }

            if (m_xmlSubmission != null)
            {
                if (m_xmlSubmission.JobCompletedSpecified && m_xmlSubmission.JobCompleted)
                {
                    if (m_xmlSubmission.PrintData != null && m_xmlSubmission.PrintData.Summary != null &&
                        m_xmlSubmission.PrintData.Summary.PrintSetupOptions != null &&
                        m_xmlSubmission.PrintData.Summary.PrintSetupOptions.PrintToFile)
                    {
                        // Since our DAL is the only active reader of these status codes, we will 
                        // start with the radical, yet straight forward notion of mapping things to 
                        // these fixed codes verses looking up these description codes and branch on 
                        // the text (the later being much slower!).

                        AddJobStatus(jse, jobStates, "SENT");
                    }
                }
                else
                {
                    if (m_xmlSubmission.JobLastStatus != null && m_xmlSubmission.JobLastStatus == "Cancelled")
                    {
                        AddJobStatus(jse, jobStates, "CANC");
                        // We're inserting a last minute state reality check. BT uses/sets JobLastStatus to 
                        // return "Unknown" in lieu of an exception; such jobs are not flagged as errors.
                    }
                    else if (m_xmlSubmission.JobLastStatus != null && m_xmlSubmission.JobLastStatus != "Unknown" ||
                        m_xmlSubmission.JobLastStatus == null)
                    {
                        AddJobStatus(jse, jobStates, "ERRO");
                        bErrorDetected = true;
                    }
                }
            }

            // Only a status row that was really saved updates the job's current state.
            if (Utils.IsValidID(jse.JobStatusID))
            {
                m_pjEntity.CurrentJobStatusID = jse.JobStatusID;
                m_pjEntity.CurrentJobStateID = jse.JobStateID;

                // We do not change this from false to true for Cancelled jobs, since we didn't 
                // have errors that occurred, we had a user action (albeit accidental or intentional).

                if (bErrorDetected)
                {
                    m_pjEntity.ErrorOccurred = true;
                }

                // Done even during InitialStoreOperation so the job row shows CREA straight away.
                m_pjEntity.Update(true, true);
            }
        }

        /// <summary>
        /// Stores one license-server check for the job. No check in the summary counts as success.
        /// Server address/port and result text are deduplicated with SaveUnique before the link row
        /// is written.
        /// </summary>
        protected Boolean StoreLicenseCheck(Object clientData)
        {
            LicenseServerCheckType lsc = m_xmlSummary.LicenseServerCheck;
            if (lsc == null)
            {
                return true;
            }

            LsLicenseServersEntity lse = EntityFactory.CreateEntity<LsLicenseServersEntity>(m_connection);
            LsCheckResultsEntity lcr = EntityFactory.CreateEntity<LsCheckResultsEntity>(m_connection);
            BtLicenseServerCheckEntity lscEntity = EntityFactory.CreateEntity<BtLicenseServerCheckEntity>(m_connection);
            StringResourceCache src = StringResourceCache.Instance;

            bool exists = false;
            lse.Address = lsc.Address;
            lse.Port = lsc.Port.ToString();
            lcr.Result = lsc.CheckResult;

            m_connection.BeginTransaction();

            // The exists flag is not used; only the returned IDs matter.
            int lseId = lse.SaveUnique(out exists);
            int lscrId = lcr.SaveUnique(out exists);

            if (!Utils.IsValidID(lseId) || !Utils.IsValidID(lscrId))
            {
                m_connection.RollbackTransaction();
                return false;
            }

            // When reprinting, we may be making a third entry on this table, however,
            // we may have an otherwise identical entry in the table. The DB has a
            // unique key of these 3 items and thus we'll often not insert a new entry
            // and we'll simply do nothing in this function if the key already exists.

            lscEntity.PrintJobID = m_printJobID;
            lscEntity.LicenseServerID = lseId;

            // After a retry the link row may already exist for this job and server; it is then
            // left alone and the stage is treated as done.
            if (m_bRetry)
            {
                if (Utils.IsValidID(lscEntity.FindKey(true, false, false)))
                {
                    m_connection.CommitTransaction();
                    return true;
                }
            }

            lscEntity.PrintJobID = m_printJobID;
            lscEntity.LicenseServerID = lseId;
            lscEntity.CheckResultID = lscrId;
            lscEntity.AsyncCheck = lsc.AsyncCheck;
            lscEntity.Retries = lsc.Retries;
            lscEntity.Timout = lsc.Timeout;
            lscEntity.CheckTypeReasonStringID = src.FindId( EResourceCategories.LicenseCheckReasons, 
                lsc.CheckReason, m_connection);
            lscEntity.ToggleAllSelected(true);
            // A plain insert; a duplicate key here fails the stage, and StoreOperation then checks
            // IsDuplicateInsertAttempt to mark it done.
            lscEntity.InsertNoKey(true);

            m_connection.CommitTransaction();

            return true;
        }

        /// <summary>
        /// Stores the command line once per distinct text, keyed by its SHA1 key. An empty command
        /// line returns false, so the stage stays unmarked and is tried again on the next
        /// StoreOperation.
        /// </summary>
        protected Boolean StoreCommandLine(Object clientData)
        {
            if (String.IsNullOrEmpty(m_xmlSummary.CommandLine))
            {
                return false;
            }

            BtPrintJobCommandLinesEntity cle = EntityFactory.CreateEntity<BtPrintJobCommandLinesEntity>(m_connection);
            bool exists = false;

            cle.SecondaryKey = SHA1Key.GenerateKey(m_xmlSummary.CommandLine);
            cle.FlagSelectedForSubKey(true);
            cle.CommandLine = m_xmlSummary.CommandLine;
            // The command line ID is read from the entity after the unique save, whether the row
            // was new or already there.
            cle.SaveEntityUnique(2, out exists);

            m_commandLineID = cle.CommandLineID;

            return Utils.IsValidID(m_commandLineID);
        }

        /// <summary>
        /// Links each submission message to the job, resuming after m_lastMessageStored. A message
        /// event is looked up by its GUID and inserted only when missing, so the same message can
        /// be shared by several jobs, such as reprints.
        /// </summary>
        protected Boolean StoreMessages(Object clientData)
        {
            if (m_xmlSubmission.Messages == null)
            {
                return true;
            }

            MessageLogEntity mle = EntityFactory.CreateEntity<MessageLogEntity>(m_connection);
            MessageStringsEntity mse = EntityFactory.CreateEntity<MessageStringsEntity>(m_connection);
            BtPrintJobMessagesEntity pjme = EntityFactory.CreateEntity<BtPrintJobMessagesEntity>(m_connection);

            MessageStringCache msc = MessageStringCache.Instance;
            int id = int.MinValue;

            //
            // CONSIDERED MOTIFS
            // =================
            //
            // When reprinting, we may be making a second entry on this table for a cloned
            // message set (an otherwise identical entry). Because our ODBC tier is able to
            // detect that an entry already exists, we would attempt to Save() an insert.

            //
            // If the first message (we're retried operation, that was in fact, 
            // inserting a duplicate message) in the list is a duplicate, then 
            // we must assume that others were successful.
            //

            bool bRetryDupCheck = true;

            m_connection.BeginTransaction();
            // Every path through the loop advances lastStored by one, so it always equals
            // the index of the message just handled; it becomes the resume index after the commit.
            int lastStored = m_lastMessageStored;
            for (int i = lastStored + 1; i < m_xmlSubmission.Messages.Length; i++)
            {
                ResponseMessageType msgVals = m_xmlSubmission.Messages[i];
                if (msgVals == null)
                {
                    // corruption detected. getting next entry.
                    bRetryDupCheck = false;
                    // A null entry is skipped but still counted so the resume index stays in step
                    // with the array; after it no duplicate check is made.
                    lastStored++;
                    continue;
                }

                mle.GUID = msgVals.Guid;
                // A valid ID means this GUID was stored before and only the job link is needed.
                id = mle.LookupKey(true, false);
                if (!Utils.IsValidID(id))
                {
                    StringResourceCache src = StringResourceCache.Instance;

                    mle.ApplicationID = m_applicationID;
                    mle.EventDateTime = System.DateTime.Now.Ticks;
                    mle.InstanceId = m_xmlResponse.AppInstancePid;
                    mle.InstanceGUID = m_xmlResponse.AppInstanceGuid;
                    mle.Number = msgVals.Id;           // This may not be MS_OK.
                    mle.ServerID = m_serverID;
                    mle.MessageStringID = msc.FindId(msgVals.Text, mse);    // This may not be MS_OK.
                    mle.UTC = System.DateTime.UtcNow.Ticks;

                    mle.SeverityStringID = src.FindId(EResourceCategories.Severity, msgVals.Severity, m_connection);
                    mle.CategoryStringID = src.FindId(EResourceCategories.Categories, msgVals.Category, m_connection);
                    mle.ResponseStringID = src.FindId(EResourceCategories.MessageResponses, msgVals.MessageResponse, m_connection);
                    mle.GUID = msgVals.Guid;
                    id = mle.Save();
                }

                pjme.MessageEventID = id;
                pjme.PrintJobID = m_printJobID;

                // On a retry only the first message handled is checked for an existing link; if it
                // exists it is skipped, and all later messages are inserted.
                if (m_bRetry)
                {
                    if (bRetryDupCheck)
                    {
                        bRetryDupCheck = false;
                        if (Utils.IsValidID(pjme.FindKey(true, false, false)))
                        {
                            // Advance lastStored since a later step can push an error.
                            lastStored++;
                            continue;
                        }
                    }
                }
                pjme.MessageEventID = id;
                pjme.PrintJobID = m_printJobID;

                pjme.Save();
                lastStored++;
            }
            m_connection.CommitTransaction();
            m_lastMessageStored = lastStored;

            return true;
        }

        /// <summary>
        /// Writes at most one options row per job, combining performance, media handling, print
        /// setup and object print method sections; it is created by the first section present and
        /// nothing is written when all are absent.
        /// </summary>
        protected Boolean StoreOptions(Object clientData)
        {
            ResponseCommandPrintPrintDataSummary o = m_xmlSummary;
            BtPrintJobOptionsEntity entity = null;
            StringResourceCache src = StringResourceCache.Instance;

            if (o.Performance != null)
            {
                entity = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>(m_connection);

                entity.PrintJobID = m_printJobID;
                entity.AllowFormatCaching = o.Performance.AllowFormatCaching;
                entity.AllowGraphicCaching = o.Performance.AllowGraphicsCaching;
                entity.AllowSerialization = o.Performance.AllowSerialization;
                entity.AllowStaticGraphics = o.Performance.AllowStaticGraphics;
                entity.AllowStaticObjects = o.Performance.AllowStaticObjects;
                entity.AllowVariableDataOptimization = o.Performance.AllowVariableDataOptimization;
                entity.WarnWhenUsingTrueTypeFonts = o.Performance.WarnWhenUsingTrueTypeFonts;
            }

            // Must run before any lookup below; otherwise every option maps to 0.
            InitializeSecondaryStringTables();

            if (o.MediaHandling != null)
            {
                // An empty or unparsable label count is stored as 0.
                int nLabels = 0;

                if (!String.IsNullOrEmpty(o.MediaHandling.NumberLabels))
                {
                    try
                    {
                        nLabels = int.Parse(o.MediaHandling.NumberLabels);
                    }
                    catch
                    {
                        // No update. nLabels defaults to 0.
                    }
                }

                if (entity == null)
                {
                    entity = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>(m_connection);
                }

                entity.PrintJobID = m_printJobID;
                // Option names map to small numbers (for example "btmhcut" to 7), which are then
                // resolved to string-resource IDs in the media-handling category.
                entity.ActionID = src.FindId( EResourceCategories.MediaHandling, LookupMediaHandlingOption(o.MediaHandling.Action), m_connection);
                entity.DataItemName = String.IsNullOrEmpty(o.MediaHandling.DataItemName) ? string.Empty : o.MediaHandling.DataItemName;
                entity.DataItemTypeID = src.FindId( EResourceCategories.MediaHandling, LookupMediaHandlingOption(o.MediaHandling.DataItemType), m_connection);
                entity.IgnoreCase = o.MediaHandling.IgnoreCase;
                entity.NumberLabels = nLabels;
                entity.OccurrenceID = src.FindId( EResourceCategories.MediaHandling, LookupMediaHandlingOption(o.MediaHandling.Occurrence), m_connection);
            }

            if (o.PrintSetupOptions != null)
            {
                if (entity == null)
                {
                    entity = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>(m_connection);
                }

                entity.PrintJobID = m_printJobID;
                entity.AutoPrintAgain = o.PrintSetupOptions.AutoPrintAgain;
                entity.EnablePrinterCodeModifier = o.PrintSetupOptions.EnablePrinterCodeModifier;
                entity.EnablePrompting = o.PrintSetupOptions.EnablePrompting;
                entity.LogPrintJob = o.PrintSetupOptions.LogPrintJob;
                entity.PrintToFile = o.PrintSetupOptions.PrintToFile;
                entity.PrintOnBothSides = o.PrintSetupOptions.PrintOnBothSides;
                entity.RefreshDatabases = o.PrintSetupOptions.RefreshDatabases;
                entity.ShowPrinterCode = o.PrintSetupOptions.ShowPrinterCode;

                BtOutputFileNamesEntity fneEntity = EntityFactory.CreateEntity<BtOutputFileNamesEntity>(m_connection);
                PrintToFileNameCache fnc = PrintToFileNameCache.Instance;
                // The output file name is deduplicated through its own cache.
                entity.PrintToFilenameID = fnc.FindId(o.PrintSetupOptions.PrintToFileFilename, fneEntity);
            }

            if (o.ObjectPrintMethod != null)
            {
                if (entity == null)
                {
                    entity = EntityFactory.CreateEntity<BtPrintJobOptionsEntity>(m_connection);
                }

                entity.PrintJobID = m_printJobID;
                entity.BoxesID = src.FindId(EResourceCategories.ObjectPrintMethods, LookupObjectPrintMethodOption(o.ObjectPrintMethod.Boxes), m_connection);
                entity.EllipsesID = src.FindId(EResourceCategories.ObjectPrintMethods, LookupObjectPrintMethodOption(o.ObjectPrintMethod.Ellipses), m_connection);
                entity.LinesID = src.FindId(EResourceCategories.ObjectPrintMethods, LookupObjectPrintMethodOption(o.ObjectPrintMethod.Lines), m_connection);
                entity.TrueTypeTextID = src.FindId(EResourceCategories.ObjectPrintMethods, LookupObjectPrintMethodOption(o.ObjectPrintMethod.TrueTypeText), m_connection);
                entity.Unsupported1DBarCodesID = src.FindId(EResourceCategories.ObjectPrintMethods, LookupObjectPrintMethodOption(o.ObjectPrintMethod.Unsupported1DBarCodes), m_connection);
                entity.Unsupported2DBarCodesID = src.FindId(EResourceCategories.ObjectPrintMethods, LookupObjectPrintMethodOption(o.ObjectPrintMethod.Unsupported2DBarCodes), m_connection);
            }

            if (entity != null)
            {
                m_connection.BeginTransaction();
                entity.Save();
                m_connection.CommitTransaction();
            }

            return true;
        }

        /// <summary>
        /// Logs every printed label with its objects, properties and substrings, resuming after
        /// m_lastPageStored. Each page is its own transaction, so a failure loses at most the page
        /// in progress.
        /// </summary>
        protected Boolean StoreLabels(Object clientData)
        {
            if (m_xmlSubmission.PrintData == null ||
                m_xmlSubmission.PrintData.Pages == null ||
                m_xmlSubmission.PrintData.Pages.Items == null)
            {
                return true;
            }

            StringResourceCache src = StringResourceCache.Instance;
            LabelObjectNameCache loc = LabelObjectNameCache.Instance;
            LabelObjectStringCache lstr = LabelObjectStringCache.Instance;

            BtPrintedLabelsEntity ple = EntityFactory.CreateEntity<BtPrintedLabelsEntity>(m_connection);
            BtObjectNamesEntity objectEntity = EntityFactory.CreateEntity<BtObjectNamesEntity>(m_connection);
            BtObjectsEntity objectEntity2 = EntityFactory.CreateEntity<BtObjectsEntity>(m_connection);
            BtObjectPropertiesEntity objPropDescrEntity = EntityFactory.CreateEntity<BtObjectPropertiesEntity>(m_connection);
            BtSubStringsEntity objSubStringEntity = EntityFactory.CreateEntity<BtSubStringsEntity>(m_connection);
            BtSubStringValuesEntity objSubStringValueEntity = EntityFactory.CreateEntity<BtSubStringValuesEntity>(m_connection);
            BtObjectPropertyValuesEntity objPropValueEntity = EntityFactory.CreateEntity<BtObjectPropertyValuesEntity>(m_connection);

            // Raised to 240 seconds because a page with many labels and objects is written in one
            // transaction.
            m_connection.Command.CommandTimeout = 240;

            PagesTypePage[] pages = m_xmlSubmission.PrintData.Pages.Items;

            int nLabelNameID = int.MinValue;
            string labelName = String.Empty;

            // Last object arrays logged for front and back labels; identical copies reuse them
            // instead of carrying their own.
            PagesTypePageLabelObject[] previousItems = null;
            PagesTypePageLabelObject[] previousBackItems = null;

            for (int i = m_lastPageStored + 1; i < pages.Length; i++)
            {
                PagesTypePage currentPage = pages[i];
                // A page without labels still gets one row with label numbers 0, so the page stays
                // on record.
                if (currentPage.Items == null || currentPage.Items.Length <= 0)
                {
                    m_connection.BeginTransaction();

                    ple.PrintJobID = m_printJobID;
                    ple.PrintedPageNumber = currentPage.PrintedPageNumber;
                    ple.LabelNumber = 0;    // Should have been caught by the ODBC tier trigger earlier.
                    ple.JobLabelNumber = 0;
                    // -1 stands for no media-handling action on this page.
                    ple.MediaHandlingAction = currentPage.MediaHandlingActionSpecified ? (int)currentPage.MediaHandlingAction : -1;
                    ple.Save();

                    m_connection.CommitTransaction();

                    m_lastPageStored++;

                    continue;
                }

                m_connection.BeginTransaction();

                // The entity objects are reused for every label and object; each field is set
                // again before each Save.
                for (int j = 0; j < currentPage.Items.GetLength(0); j++)
                {
                    PagesTypePageLabel label = currentPage.Items[j];
                    int labelId;
                    bool exists;

                    if (!String.IsNullOrEmpty(label.TemplateName))
                    {
                        // The template name ID is kept from the previous label and saved again
                        // only when the name changes or no ID is held.
                        if (labelName != label.TemplateName || nLabelNameID == int.MinValue)
                        {
                            labelName = label.TemplateName;
                            BtLabelTemplateNamesEntity ltne = EntityFactory.CreateEntity<BtLabelTemplateNamesEntity>(m_connection);
                            ltne.Name = label.TemplateName;
                            nLabelNameID = ltne.SaveUnique(out exists);
                        }
                    }
                    else
                    {
                        labelName = String.Empty;
                        nLabelNameID = int.MinValue;
                    }

                    ple.PrintJobID = m_printJobID;
                    ple.PrintedPageNumber = currentPage.PrintedPageNumber;
                    ple.LabelNumber = label.Position;
                    ple.JobLabelNumber = label.JobPosition;
                    ple.TemplateNameID = nLabelNameID;
                    ple.IsBack = label.Back;

                    // Report the media handling action on the last label in the
                    // page collection.

                    bool bLastLabel = (j == currentPage.Items.Length - 1) && currentPage.MediaHandlingActionSpecified;
                    ple.MediaHandlingAction = bLastLabel ? (int)currentPage.MediaHandlingAction : -1;

                    labelId = ple.Save();

                    if (Utils.IsValidID(labelId))
                    {
                        // At this juncture, we should have logged a printed label in the DB.
                        // We'll now log the various objects that printed on the label in question.

                        if (label.Items != null || label.IdenticalCopy)
                        {
                            PagesTypePageLabelObject[] objs = null;

                            //
                            // Check for the identical copy flag. If present and we have already 
                            // logged the identical object array for this label, we'll use the 
                            // label copy cache for the insert operations.

                            if (label.IdenticalCopy)
                            {
                                // Front and back copies use separate arrays. If no matching array
                                // was seen yet, objs stays null and the copy is logged without
                                // objects.
                                if (label.Back)
                                {
                                    if (previousBackItems != null)
                                    {
                                        objs = previousBackItems;
                                    }
                                }
                                else
                                {
                                    if (previousItems != null)
                                    {
                                        objs = previousItems;
                                    }
                                }
                            }
                            else
                            {
                                objs = label.Items;

                                //
                                // Copy the cache for use in any forthcoming cloned back items, 
                                // we must match the back with the front in terms of the front 
                                // existing when the back does...

                                if (label.Back)
                                {
                                    previousBackItems = label.Items;
                                }
                                else
                                {
                                    previousItems = label.Items;
                                }
                            }

                            // THIS OPTIMIZED (START)
                            // Things went very poorly with the original entity design 
                            // used on this next section of code. We have now optimized 
                            // things to make use of some extra api parameters and the 
                            // new generated entity code.

                            if (objs != null)
                            {
                                foreach (PagesTypePageLabelObject obj in objs)
                                {
                                    // Parent type 1 is looked up in the object-parent-types
                                    // category for every object.
                                    objectEntity2.ObjectParentTypeStringID = src.FindId(EResourceCategories.ObjectParentTypes, 1, m_connection);
                                    // The subtype, when given, is logged in place of the type and
                                    // also decides the "Picture" check.
                                    string sType = String.IsNullOrEmpty(obj.Subtype) ? obj.Type : obj.Subtype;
                                    objectEntity2.ObjectTypeStringID = src.FindId(EResourceCategories.ObjectTypes, sType, m_connection);
                                    objectEntity2.PrintedLabelID = labelId;
                                    objectEntity2.ImageKey = null;

                                    if (sType == "Picture" && obj.HashKey != null)
                                    {
                                        // The hash key arrives as Base64 text and is stored as
                                        // bytes; malformed text throws FormatException and fails
                                        // the page.
                                        objectEntity2.ImageKey = Convert.FromBase64String(obj.HashKey);
                                    }

                                    objectEntity2.ObjectNameID = loc.FindId(obj.Name, objectEntity);
                                    objectEntity2.Save();

                                    // The data-source, human-readable and hex-encoded values use
                                    // fixed property-name IDs; each is stored only when not null.
                                    StoreObjectProperty(objectEntity2, objPropDescrEntity, objPropValueEntity,
                                        LabelObjectNameCache.cnObjectStringNameID, obj.DatasourceValue);
                                    StoreObjectProperty(objectEntity2, objPropDescrEntity, objPropValueEntity,
                                        LabelObjectNameCache.cnHumanReadableValueNameID, obj.HumanReadableValue);
                                    StoreObjectProperty(objectEntity2, objPropDescrEntity, objPropValueEntity,
                                        LabelObjectNameCache.cnHexEncodedValueNameID, obj.HexEncodedValue);

                                    if (obj.Properties != null && obj.Properties.Items != null)
                                    {
                                        int nStringID;

                                        foreach (ObjectPropertyType itemProp in obj.Properties.Items)
                                        {
                                            // Free-form property names go through the object name
                                            // cache, the same one used for object names.
                                            nStringID = loc.FindId(itemProp.Name, objectEntity);
                                            StoreObjectProperty(objectEntity2, objPropDescrEntity, objPropValueEntity,
                                                nStringID, itemProp.Value);
                                        }
                                    }

                                    //
                                    // The following logs the SubStrings
                                    // =================================

                                    if (obj.Items != null && obj.Items.Length > 0)
                                    {
                                        foreach (PagesTypePageLabelObjectSubString item in obj.Items)
                                        {
                                            objSubStringEntity.TypeStringID = src.FindId(EResourceCategories.ObjectSubStringType, (int)item.Type, m_connection);
                                            // Must follow objectEntity2.Save(), which supplies the
                                            // object ID the substring is attached to.
                                            objSubStringEntity.ObjectID = objectEntity2.ObjectID;
                                            objSubStringEntity.StringNumber = item.Position;
                                            objSubStringEntity.ShareNameID = loc.FindId(item.Sharename, objectEntity);
                                            objSubStringEntity.SubStringValueID = lstr.FindId(item.Value.Text, objSubStringValueEntity);

                                            objSubStringEntity.Save();
                                        }
                                    }
                                }
                            }

                            // THIS OPTIMIZED (STOP)
                            // The entity cache is now gone on these tables and the 
                            // logging of labels is much faster than the previous design.
                        }
                    }
                }

                m_connection.CommitTransaction();

                m_lastPageStored++;
            }

            return true;
        }

        /// <summary>
        /// Links one property value to the object just saved. A null text writes nothing; the value
        /// text is deduplicated through the property cache.
        /// </summary>
        protected void StoreObjectProperty(BtObjectsEntity btoe, BtObjectPropertiesEntity btpe,
            BtObjectPropertyValuesEntity btpve, int objectNameID, string text)
        {
            if (text != null)
            {
                LabelObjectPropertyCache lpc = LabelObjectPropertyCache.Instance;

                btpe.ObjectID = btoe.ObjectID;
                btpe.ObjectNameID = objectNameID;
                btpe.ObjectPropertyValueID = lpc.FindId(text, btpve);
                btpe.Save();
            }
        }

        #endregion

        #region Lookup Functions

        /// <summary>
        /// Case-insensitive lookup by lowering the option; unknown, empty or not-yet-loaded options
        /// return 0, the same as "none".
        /// </summary>
        private int LookupMediaHandlingOption(string sOption)
        {
            if (String.IsNullOrEmpty(sOption) || m_mediaHandlingOptions.Count == 0)
            {
                return cnNoneEnum;
            }

            string opt = sOption.ToLowerInvariant();
            try
            {
                return m_mediaHandlingOptions[opt];
            }
            catch
            {
                return cnNoneEnum;
            }
        }

        /// <summary>
        /// Same rules as LookupMediaHandlingOption, applied to the object-print-method table.
        /// </summary>
        private int LookupObjectPrintMethodOption(string sOption)
        {
            if (String.IsNullOrEmpty(sOption) || m_objectPrintMethod.Count == 0)
            {
                return cnNoneEnum;
            }

            string opt = sOption.ToLowerInvariant();
            try
            {
                return m_objectPrintMethod[opt];
            }
            catch
            {
                return cnNoneEnum;
            }
        }

        #endregion

        #region Secondary String Tables

        /// <summary>
        /// Fills both tables once per logger; the media table's count is the guard, so both must be
        /// filled together.
        /// </summary>
        private void InitializeSecondaryStringTables()
        {
            if (m_mediaHandlingOptions.Count != 0)
            {
                return;
            }

            //
            // MEDIA HANDLING OPTIONS
            // ======================
            //

            m_mediaHandlingOptions.Add("none", cnNoneEnum);
            m_mediaHandlingOptions.Add("btmhafterdatachange", 1);
            m_mediaHandlingOptions.Add("btmhaftereverypage", 2);
            m_mediaHandlingOptions.Add("btmhaftereveryrecord", 3);
            m_mediaHandlingOptions.Add("btmhafteridenticalcopies", 4);
            m_mediaHandlingOptions.Add("btmhafternumberoflabels", 5);
            m_mediaHandlingOptions.Add("btmhatendofprintjob", 6);
            m_mediaHandlingOptions.Add("btmhcut", 7);
            m_mediaHandlingOptions.Add("btmhcutandpause", 8);
            m_mediaHandlingOptions.Add("btmdatabasefield", 9);
            m_mediaHandlingOptions.Add("btmhnamedobject", 10);
            m_mediaHandlingOptions.Add("btmhnamedsubstring", 11);
            m_mediaHandlingOptions.Add("btmhpagebreak", 12);
            m_mediaHandlingOptions.Add("btmhpause", 13);
            m_mediaHandlingOptions.Add("btmhdriversettings", 14);
            m_mediaHandlingOptions.Add("btmhwaitforlabeltakensensor", 15);

            //
            // OBJECT PRINT METHOD FLAGS TABLE
            // ===============================
            //

            m_objectPrintMethod.Add("none", cnNoneEnum);
            m_objectPrintMethod.Add("auto", 1);
            m_objectPrintMethod.Add("rastergraphics", 2);
            m_objectPrintMethod.Add("deviceellipse", 3);
            m_objectPrintMethod.Add("devicelines", 4);
            m_objectPrintMethod.Add("devicebox", 5);
            m_objectPrintMethod.Add("textoutput", 6);
        }

        #endregion

        public PrintJobLogger() { }

        /// <summary>
        /// First, short store made when the job starts, so the job and printer rows exist even if
        /// printing later fails.
        /// </summary>
        public bool InitializeStorageForDAL()
        {
            if (!PopulateEntitiesForInitialStore())
            {
                return false;
            }

            return SafeOperation(InitialStoreOperation, null);
        }
        
        /// <summary>
        /// Ensures a usable connection and a print-job entity bound to it. A connection without a
        /// command is disposed and replaced, and a new connection always gets new entities.
        /// </summary>
        public override bool CreateEntities()
        {
            //
            // Don't null out m_connection. This was causing the logger to be unable to save back 
            // objects after any of these entity creation operations were called!!!.
            //
            if (m_connection != null && m_connection.Command == null)
            {
                m_connection.Dispose();
                m_connection = null;
            }

            if (m_connection == null)
            {
                // Because new connections will each get new entities.
                m_pjEntity = null;
                m_mainEntity = null;

                m_connection = EntityFactory.CreateConnection(true);
            }

            if (m_connection == null)
            {
                // A connection objects or command object is needed for any work to be performed.
                return false;
            }

            if (m_pjEntity == null)
            {
                m_pjEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>(m_connection);
            }
            // BaseLogger works through m_mainEntity, so it must point at the same print-job
            // entity.
            m_mainEntity = m_pjEntity;

            return (m_pjEntity != null);
        }

        /// <summary>
        /// This function returns the base structure size of the serialized job information.
        /// </summary>
        /// <returns>Structure Size</returns>
        public override int DataSize()
        {
            // Sums the fixed-size fields: five ints (20 bytes), three 4-byte bools (12 bytes) and
            // a 16-byte Guid add 48 bytes to the base size, plus the size of the DateTime.
            int nBaseSize = base.DataSize() +
                sizeof(int) +                               // m_applicationID
                sizeof(int) +                               // m_printerID
                sizeof(int) +                               // m_commandLineID
                sizeof(int) +                               // m_parentPrintJobID
                sizeof(int) +                               // m_spoolerId
                (3 * sizeof(int)) +                         // 3 * 4 byte bool value
                Marshal.SizeOf(m_printJobGUID) +            // m_printJobGUID
                Marshal.SizeOf(m_changedDate);              // m_changedDate
            return nBaseSize;
        }

        /// <summary>
        /// This function initializes the state of the object to the original defaults.
        /// </summary>
        public override void Reset()
        {
            // Brings every ID back to its int.MinValue sentinel and both resume indices to -1 so a
            // reused logger starts a fresh job.
            base.Reset();
            m_applicationID = int.MinValue;
            m_serverID = int.MinValue;
            m_printerID = int.MinValue;
            m_commandLineID = int.MinValue;
            m_parentPrintJobID = int.MinValue;
            m_printJobNameID = int.MinValue;
            m_userID = int.MinValue;
            m_printJobGUID = System.Guid.Empty;
            m_changedDate = DateTime.Now;
            m_pjEntity = null;
            m_bRetry = false;
            m_lastMessageStored = -1;
            m_lastPageStored = -1;
            m_bPreExistent = false;
            m_storageFlags.Clear();
        }

        /// <summary>
        /// Finds the print-job row by the GUID set in PopulateEntitiesForLookup; it succeeds only
        /// when a row with a valid ID comes back.
        /// </summary>
        protected override bool LookupOperation(Object clientData)
        {
            if (m_pjEntity.Find(true, true) <= 0)
            {
                return false;
            }
            m_printJobID = m_pjEntity.PrintJobID;

            return Utils.IsValidID(m_printJobID);
        }

        /// <summary>
        /// Creates the print-job row with printer and format before printing. The connection is
        /// disposed at the end of the using block and then dropped, so the next operation opens a
        /// new one.
        /// </summary>
        protected bool InitialStoreOperation(Object clientData)
        {
            if (m_xmlSummary == null)
            {
                return false;
            }

            using (m_connection)
            {
                m_serverID = ServerInfo.GetId(true, m_connection);

                //
                // Fill in a printer record now that we have a serverID and the information is available. The is
                // needed as when a print attempt fails due to an exception, we don't want to loose the printer 
                // record as well for troubleshooting. There are many scenarios in which a bad format can get by 
                // this point and the ODBC trigger or the checksums on label formats must assert. In all such cases 
                // a missing print job is not the problem, but a misfire of the driver instead.
                //

                if (!StorePrinterInfo())
                {
                    return false;
                }

                m_connection.BeginTransaction();
                FormatLogger formatLogger;

                if (IsReprint && m_dataServices != null && m_dataServices.ReprintInfo != null &&
                    Utils.IsValidID(m_dataServices.ReprintInfo.FormatID))
                {
                    // A reprint reuses the original format ID and no new format is stored.
                    m_pjEntity.FormatID = m_dataServices.ReprintInfo.FormatID;
                    m_pjEntity.FormatBlobUsed = false;
                }
                else
                {
                    formatLogger = new FormatLogger(this);
                    if (!formatLogger.Store(false))
                    {
                        return false;
                    }

                    m_pjEntity.FormatID = formatLogger.FormatID;
                    m_pjEntity.FormatBlobUsed = false;
                }

                m_printJobID = m_pjEntity.Save();
                if (!Utils.IsValidID(m_printJobID))
                {
                    return false;
                }

                StoreJobStateInfo();

                m_connection.CommitTransaction();
            }

            m_connection = null;

            return true;
        }

        /// <summary>
        /// Stores the full job in stages. Each finished stage sets its flag so a repeated call only
        /// redoes what is still missing. A broken connection stops at once; other stage failures
        /// let later stages run. Returns true only once the labels are stored.
        /// </summary>
        protected override bool StoreOperation(Object clientData)
        {
            if (m_xmlResponse == null || m_xmlSubmission == null)
            {
                return false;
            }

            bool retVal = false;

            using (m_connection)
            {
                //
                // All these functions return success true, or a timout exception past
                // all the retries will be detected on return...

                if (!StoreMiscJobInfo())
                {
                    if (IsDbConnectionBroken())
                    {
                        return false;
                    }
                }

                if (!StorePrinterInfo())
                {
                    if (IsDbConnectionBroken())
                    {
                        return false;
                    }
                }

                if (!m_storageFlags.Test((int)LogFlags.CommandLine))
                {
                    if (!SafeOperation(StoreCommandLine, null))
                    {
                        if (IsDbConnectionBroken())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        m_storageFlags.Toggle((int)LogFlags.CommandLine, true);
                    }
                }

                if (!m_storageFlags.Test((int)LogFlags.MainJob))
                {
                    // The main job row has no SafeOperation wrapper, and its failure always stops,
                    // because every later stage needs m_printJobID.
                    if (!StoreMainJob())
                    {
                        return false;
                    }
                    else
                    {
                        m_storageFlags.Toggle((int)LogFlags.MainJob, true);
                    }
                }

                if (!m_storageFlags.Test((int)LogFlags.LicenseCheck))
                {
                    if (!SafeOperation(StoreLicenseCheck, null))
                    {
                        if (IsDbConnectionBroken())
                        {
                            return false;
                        }
                        // A duplicate insert means the check row already exists, so the stage
                        // counts as done.
                        if (IsDuplicateInsertAttempt())
                        {
                            m_storageFlags.Toggle((int)LogFlags.LicenseCheck, true);
                        }
                    }
                    else
                    {
                        m_storageFlags.Toggle((int)LogFlags.LicenseCheck, true);
                    }
                }

                if (!m_storageFlags.Test((int)LogFlags.Messages))
                {
                    if (!SafeOperation(StoreMessages, null))
                    {
                        if (IsDbConnectionBroken())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        m_storageFlags.Toggle((int)LogFlags.Messages, true);
                    }
                }

                if (!m_storageFlags.Test((int)LogFlags.Options))
                {
                    if (!SafeOperation(StoreOptions, null))
                    {
                        if (IsDbConnectionBroken())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        m_storageFlags.Toggle((int)LogFlags.Options, true);
                    }
                }

                if (!m_storageFlags.Test((int)LogFlags.Pages))
                {
                    if (!SafeOperation(StoreLabels, null))
                    {
                        // Any problems during SafeOperation(), rather than return false
                        // we will dump the object cache to insure that we don't have a
                        // self-induced bad cache that could be holding onto bad entries
                        // since we don't doa  rollback.

                        LabelObjectNameCache loc = LabelObjectNameCache.Instance;
                        // Label writes are not rolled back as a whole, so the object caches are
                        // cleared in case they hold IDs of rows lost with a failed page.
                        loc.Clear();
                        LabelObjectPropertyCache lpc = LabelObjectPropertyCache.Instance;
                        lpc.Clear();
                        LabelObjectStringCache lsc = LabelObjectStringCache.Instance;
                        lsc.Clear();
                    }
                    else
                    {
                        retVal = true;
                    }

                    if (retVal)
                    {
                        m_storageFlags.Toggle((int)LogFlags.Pages, true);
                    }
                }
                else
                {
                    // Labels were stored by an earlier call, so the whole job is complete.
                    retVal = true;
                }
            }

            // The using block disposed the connection; dropping it makes CreateEntities open a new
            // one next time.
            m_connection = null;

            return retVal;
        }

        #region Additional BaseLogger Functions

        /// <summary>
        /// Sets up the entity so Lookup finds the job by the submission GUID alone; an empty GUID
        /// can't identify a job and fails the lookup.
        /// </summary>
        protected override Boolean PopulateEntitiesForLookup()
        {
            if (m_xmlSubmission == null)
            {
                return false;
            }

            if (!CreateEntities())
            {
                return false;
            }

            m_pjEntity.ToggleAllSelected(false);

            //
            // The following check should have failed before we looked up a
            // duplicate message. If not we have a scenario that likely should 
            // not be allowed. Zeroed out guids (indicating XXP) should never 
            // get here.

            if (m_xmlSubmission.GUID != Guid.Empty)
            {
                //
                // Use this GUID key to lookup the single print job in the log.
                //
                m_pjEntity.GUID = m_xmlSubmission.GUID;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies known IDs and summary values onto the job entity. Totals, state and blob flag are
        /// set only for a new row, so values on an existing row are kept.
        /// </summary>
        protected bool PopulateEntitiesForInitialStore()
        {
            if (!CreateEntities())
            {
                return false;
            }

            m_pjEntity.ApplicationID = m_applicationID;
            m_pjEntity.ServerID = m_serverID;
            m_pjEntity.PrinterID = m_printerID;             // We may not have this during the initial log.
            m_pjEntity.CommandLineID = m_commandLineID;
            m_pjEntity.NameID = m_printJobNameID;
            m_pjEntity.UserID = m_userID;
            // GUID order: the one set on the logger, then the submission's, else empty.
            if (m_printJobGUID == Guid.Empty)
            {
                if (m_xmlSubmission != null)
                {
                    m_pjEntity.GUID = m_xmlSubmission.GUID;
                }
                else
                {

                    m_pjEntity.GUID = Guid.Empty;
                }
            }
            else
            {
                m_pjEntity.GUID = m_printJobGUID;
            }

            //
            // Preset values, we may not have the last state information...
            //
            if (!m_bPreExistent)
            {
                m_pjEntity.CurrentJobStateID = int.MinValue;
                m_pjEntity.CurrentJobStatusID = int.MinValue;
            }

            m_parentPrintJobID = m_dataServices != null && m_dataServices.ReprintInfo != null ?
                m_dataServices.ReprintInfo.PrintJobID : int.MinValue;
            m_pjEntity.PrintJobParentID = m_parentPrintJobID;

            if (m_spoolerId != int.MinValue)
            {
                m_pjEntity.SpoolerID = m_spoolerId;
            }

            if (m_xmlSummary != null)
            {
                m_pjEntity.IdenticalCopies = m_xmlSummary.NumberIdenticalCopies;
                m_pjEntity.SerializedCopies = m_xmlSummary.NumberSerializedLabels;
                m_pjEntity.TotalLabels = m_xmlSummary.TotalLabels;

                // Do not trust the reprint parameters.
                if (m_dataServices != null)
                {
                    // Values given with the reprint request replace the summary's copy counts.
                    if (m_dataServices.NumberIdenticalCopiesSpecified)
                    {
                        m_pjEntity.IdenticalCopies = m_dataServices.NumberIdenticalCopies;
                    }
                    if (m_dataServices.NumberSerializedLabelsSpecified)
                    {
                        m_pjEntity.SerializedCopies = m_dataServices.NumberSerializedLabels;
                    }
                }

                if (!m_bPreExistent)
                {
                    m_pjEntity.TotalPages = m_xmlSummary.TotalPages;
                }
                m_pjEntity.TotalPages = m_pjEntity.TotalPages;

                m_pjEntity.LabelWidth = m_xmlSummary.LabelWidth;
                m_pjEntity.LabelHeight = m_xmlSummary.LabelHeight;
                m_pjEntity.LabelRows = m_xmlSummary.PageRows;
                m_pjEntity.LabelColumns = m_xmlSummary.PageColumns;
            }
            else if (!m_bPreExistent)
            {
                m_pjEntity.IdenticalCopies = 0;
                m_pjEntity.SerializedCopies = 0;
                m_pjEntity.TotalLabels = 0;
                m_pjEntity.TotalPages = 0;
                m_pjEntity.LabelWidth = 0;
                m_pjEntity.LabelHeight = 0;
                m_pjEntity.LabelRows = 0;
                m_pjEntity.LabelColumns = 0;
            }
            if (!m_bPreExistent)
            {
                m_pjEntity.TotalPagesPrinted = 0;	  // Leave this to the server/library DLL settings
                m_pjEntity.FormatBlobUsed = false;    // Assume that nothing has gone wrong somewhere in the middleware.
            }

            m_pjEntity.CommandGuid = Guid.Empty;      // Leave this until the time comes to map XXP.NET and SAP commands.
            return true;
        }

        /// <summary>
        /// Adds the created time to the initial fields: the summary's date when set, otherwise the
        /// current server time, both local and UTC.
        /// </summary>
        protected override Boolean PopulateEntitiesForStore()
        {
            if (!PopulateEntitiesForInitialStore())
            {
                return false;
            }

            if (m_xmlSummary != null && m_xmlSummary.Date != DateTime.MinValue)
            {
                m_pjEntity.CreatedDateTime = m_xmlSummary.Date.Ticks;
                m_pjEntity.CreatedUTC = m_xmlSummary.Date.ToUniversalTime().Ticks;
            }
            else
            {
                // old server assembly support
                DateTime nowDate = DateTime.Now;
                m_pjEntity.CreatedDateTime = nowDate.Ticks;
                m_pjEntity.CreatedUTC = nowDate.ToUniversalTime().Ticks;
            }
            return true;
        }
        #endregion
    }
}
