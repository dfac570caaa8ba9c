/*
 * Takes printer and inventory events from remote callers, queues each one as a work item on the
 * shared JobThreadManager, and later writes it to the database in one transaction. Each public
 * entry point only stamps the receive time and queues the raw XML. The work item's Execute later
 * parses the XML and resolves server, application, string, printer, user and job ids. It then
 * inserts or updates the event, job, item and attribute rows. ServerInfo caches the local server's
 * name, domain and database row id for the process, so events from this machine reuse one id.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Security;
using System.Security.Cryptography;
using System.Timers;
using System.Xml;
using Seagull.BtSystem;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using System.Net;
using System.Net.Sockets;

namespace Seagull.BtSystem.Server
{
    public class PrintService : MarshalByRefObject, IPrintService
    {
        #region constructors
        /// <summary>
        /// Every queued work item goes to this manager, and the instance keeps no other state.
        /// </summary>
        public PrintService(JobThreadManager jobThreadManager)
        {
            m_jobThreadManager = jobThreadManager;
        }
        #endregion

        #region BaseService overrides
        /// <summary>
        /// Remoting lease: the object lives 30 seconds after activation, and each incoming call
        /// extends the lease so that at least 30 seconds remain again.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            lease.InitialLeaseTime = TimeSpan.FromSeconds(30.0);
            lease.RenewOnCallTime = TimeSpan.FromSeconds(30.0);

            return lease;
        }
        #endregion

        #region IPrintService members
        /// <summary>
        /// Only the XML and the receive time are queued, so the remote caller returns before any
        /// database work or XML parsing happens.
        /// </summary>
        public void LogPrinterEvent(string xml, object data)
        {
            try
            {
                LogPrinterEventWorkItem workItem = new LogPrinterEventWorkItem();
                workItem.Xml = xml;
                // Local time and UTC are read here, at receive time, so queue delay does not move
                // the timestamps stored with the event.
                workItem.DateTime = DateTime.Now;
                workItem.UTC = DateTime.UtcNow;
                // From here processing is asynchronous: any parse or database failure surfaces in
                // the work item's Execute, not to this caller.
                m_jobThreadManager.QueueUserWorkItem(workItem);
            }
            catch (Exception ex)
            {
                // A queueing failure is traced and swallowed, so the remote caller never sees an
                // exception from this method.
                DataServiceTrace.TraceError(MsgNum.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": ",
                    ex);
            }
        }
        /// <summary>
        /// Same flow as LogPrinterEvent, but the queued item later writes inventory tables instead
        /// of printer tables.
        /// </summary>
        public void LogInventoryEvent(string xml, object data)
        {
            try
            {
                LogInventoryEventWorkItem workItem = new LogInventoryEventWorkItem();
                workItem.Xml = xml;
                workItem.DateTime = DateTime.Now;
                workItem.UTC = DateTime.UtcNow;
                m_jobThreadManager.QueueUserWorkItem(workItem);
            }
            catch (Exception ex)
            {
                DataServiceTrace.TraceError(MsgNum.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR,
                    DataServiceTrace.CategoryBtSystemService,
                    BtStrings.IDS_A_MESSAGE_COULD_NOT_BE_LOGGED_DUE_TO_THE_FOLLOWING_ERROR + ": ",
                    ex);
            }
        }
        #endregion

        #region event work items
        /// <summary>
        /// Serializable carrier for one printer event: the XML plus the two receive timestamps,
        /// which Execute reads back from the stateInfo argument.
        /// </summary>
        [Serializable]
        private class LogPrinterEventWorkItem : BaseUserWorkItem
        {
            #region embedded data members
            private string m_xml;
            private DateTime m_dateTime;
            private DateTime m_utc;
            #endregion

            #region properties
            public string Xml
            {
                get { return m_xml; }
                set { m_xml = value; }
            }
            public DateTime DateTime
            {
                get { return m_dateTime; }
                set { m_dateTime = value; }
            }
            public DateTime UTC
            {
                get { return m_utc; }
                set { m_utc = value; }
            }
            #endregion

            #region BaseUserWorkItem Members
            /// <summary>
            /// Resolves all foreign ids first, then saves the printer event. When the event carries
            /// an active job, it also inserts or updates the job row and links the event to it.
            /// Everything runs on one connection inside one transaction, so a failure before the
            /// commit leaves it uncommitted.
            /// </summary>
            protected override bool Execute(object stateInfo)
            {
                LogPrinterEventWorkItem workItem = stateInfo as LogPrinterEventWorkItem;

                // Each rejected input follows the same pattern: CancelRetryMode, log, return
                // false.
                if (workItem == null)
                {
                    CancelRetryMode();
                    LogErrorMessage("NULL command arguments");
                    return false;
                }

                Seagull.BtSystem.Event evt = Seagull.BtSystem.Event.Deserialize(workItem.Xml);
                // The event is accepted when it carries a message or a printer, or both. For
                // example, a printer with no message passes, and an empty Computer element is
                // rejected.
                if (evt == null || evt.Computer == null ||
                   (evt.Computer.Message == null && evt.Computer.Printer == null))
                {
                    CancelRetryMode();
                    LogErrorMessage(MessagePrefix + BtStrings.IDS_PRINTER_MESSAGE_IS_EMPTY);
                    return false;
                }

                // The connection is stored in the base class field m_connection, and every entity
                // and cache lookup below is given this same connection so that it joins the
                // transaction.
                m_connection = EntityFactory.CreateConnection(true);

                bool bIsNewString = false;
                PmPrinterEventsEntity printerEvent = EntityFactory.CreateEntity<PmPrinterEventsEntity>(m_connection);
                StringResourceCache stringResourceCache = StringResourceCache.Instance;
                ApplicationCache applicationCache = ApplicationCache.Instance;
                
                // put the work in a transation (used by the EntityFactory)
                m_connection.BeginTransaction();

                // insert server record
                int computerId = ServerInfo.GetId(true, m_connection, evt.Computer.Name, evt.Computer.DnsDomain, evt.Computer.Workgroup);

                // These cache lookups run after BeginTransaction, so any rows they create belong
                // to the same transaction as the event.
                printerEvent.ApplicationId = applicationCache.FindId(evt.AppName,
                                                                     evt.AppVersion,
                                                                     evt.AppVersionId,
                                                                     evt.AppVersionMajor,
                                                                     evt.AppVersionMinor,
                                                                     evt.AppVersionBuild,
                                                                     m_connection);
                printerEvent.ComputerId = computerId;
                printerEvent.Guid = evt.Guid;
                printerEvent.EventId = evt.Id;
                printerEvent.InstanceId = evt.AppInstancePid;
                printerEvent.InstanceGuid = evt.AppInstanceGuid;
                // Severity and category text are stored as ids into the string resource table,
                // each looked up within its own category.
                printerEvent.SeverityStringID = stringResourceCache.FindId(EResourceCategories.SeverityId,
                                                                           evt.Severity,
                                                                           m_connection);
                printerEvent.CategoryStringID = stringResourceCache.FindId(EResourceCategories.CategoryId,
                                                                           evt.Category,
                                                                           m_connection);
                // Times are stored as raw tick counts. For example, the local and UTC values of
                // one event differ by the machine's UTC offset expressed in ticks.
                printerEvent.DateTime = workItem.DateTime.Ticks;
                printerEvent.UTC = workItem.UTC.Ticks;
                // One strings entity is reused for both the message text and the printer status.
                // Its text is keyed by its SHA1 hash, so identical text saved twice resolves to
                // the same row id.
                PmStringsEntity eventMessage = EntityFactory.CreateEntity<PmStringsEntity>(m_connection);
                eventMessage.SecondaryKey = SHA1Key.GenerateKey(string.Empty);
                eventMessage.FlagSelectedForSubKey(true);
                eventMessage.Text = string.Empty;
                // With no message, the empty string's key and text stay in place, so such events
                // all share the id of one empty-string row.
                if (evt.Computer.Message != null)
                {
                    eventMessage.SecondaryKey = SHA1Key.GenerateKey(evt.Computer.Message);
                    eventMessage.Text = evt.Computer.Message;
                }
                // The message id is read from the entity after the save, whether or not a new row
                // was written.
                eventMessage.SaveEntityUnique(FindMode.FindBySecondaryKey, out bIsNewString);
                printerEvent.MessageId = eventMessage.Id;
                // Only with a printer present are the printer id, printer state and job linkage
                // filled in. Without one, the event is saved as it stands in the else branch.
                if (evt.Computer.Printer != null)
                {
                    PrinterCache printerCache = PrinterCache.Instance;

                    // save the printer id
                    int printerId = printerCache.FindId(evt.Computer.Printer.Name,
                                                 evt.Computer.Printer.Model,
                                                 evt.Computer.Name,
                                                 evt.Computer.Printer.Port,
                                                 evt.Computer.Printer.Comment,
                                                 computerId,
                                                 m_connection);
                    printerEvent.PrinterId = printerId;

                    // save the printer state
                    eventMessage.ToggleAllSelected(false);
                    // A null or empty status both map to the shared empty-string row, in the same
                    // way a missing message does.
                    if (!string.IsNullOrEmpty(evt.Computer.Printer.Status))
                    {
                        eventMessage.SecondaryKey = SHA1Key.GenerateKey(evt.Computer.Printer.Status);
                        eventMessage.FlagSelectedForSubKey(true);
                        eventMessage.Text = evt.Computer.Printer.Status;
                    }
                    else
                    {
                        eventMessage.SecondaryKey = SHA1Key.GenerateKey(string.Empty);
                        eventMessage.FlagSelectedForSubKey(true);
                        eventMessage.Text = string.Empty;
                    }
                    eventMessage.SaveEntityUnique(FindMode.FindBySecondaryKey, out bIsNewString);
                    printerEvent.PrinterStateId = eventMessage.Id;

                    // save the event
                    int printerEventId = printerEvent.Save();
                    // Job rows are touched only while the job is not finished. The comparison with
                    // "Completed" is exact and case-sensitive, so "completed" still counts as an
                    // active job.
                    if (evt.Computer.Printer.Job != null && evt.Computer.Printer.Job.Status != "Completed")
                    {
                        // look up the job state
                        printerEvent.ToggleAllSelected(false);
                        // The event was just saved; setting its Id makes the Update at the end of
                        // this block target that row rather than insert a new one.
                        printerEvent.Id = printerEventId;
                        JobStatesEntity jobStates = EntityFactory.CreateEntity<JobStatesEntity>(m_connection);
                        jobStates.Description = evt.Computer.Printer.Job.Status;
                        // The job state description is turned into an id in the job states table.
                        printerEvent.PrintJobStateId = jobStates.LookupKey(true, false);

                        // save the identifier and state of the job
                        PmPrintJobEntity printJob = EntityFactory.CreateEntity<PmPrintJobEntity>(m_connection);
                        printJob.Guid = evt.Computer.Printer.Job.Guid;
                        // The job is looked up by its Guid, and the result decides between a full
                        // insert and a partial update below.
                        int printJobId = printJob.LookupKey(true, true);

                        printJob.ToggleAllSelected(false);
                        printJob.CurrentStateId = printerEvent.PrintJobStateId;
                        printJob.CurrentStatusId = printerEventId;
                        // int.MinValue is treated as no existing job. The new row gets every job
                        // field, while the current state and current status id set just above
                        // apply to both branches.
                        if (printJobId == int.MinValue)
                        {
                            printJob.Guid = evt.Computer.Printer.Job.Guid;
                            printJob.ComputerId = computerId;
                            printJob.SpoolerId = evt.Computer.Printer.Job.Id;
                            printJob.UserId = UsersCache.Instance.FindId(evt.Computer.Printer.Job.User, m_connection);
                            // Leading backslashes are stripped from the client name, so "\\\\HOST"
                            // is stored as "HOST".
                            printJob.Client = evt.Computer.Printer.Job.Computer.TrimStart('\\');
                            printJob.Document = evt.Computer.Printer.Job.Document;
                            printJob.Size = evt.Computer.Printer.Job.Size;
                            printJob.TotalPages = evt.Computer.Printer.Job.TotalPages;
                            printJob.PrintedPages = evt.Computer.Printer.Job.PrintedPages;
                            printJob.PrinterId = printerId;
                            printJob.CreatedDateTime = evt.Computer.Printer.Job.SubmittedTime.Ticks;
                            // ToUniversalTime converts the submitted time as local time unless its
                            // Kind is already Utc. The local and UTC created values therefore
                            // differ by the offset.
                            printJob.CreatedUTC = evt.Computer.Printer.Job.SubmittedTime.ToUniversalTime().Ticks;
                            printJob.SchedulePriority = evt.Computer.Printer.Job.SchedulePriority;
                            printJob.ScheduleStartTime = evt.Computer.Printer.Job.ScheduleStartTime.Ticks;
                            printJob.ScheduleUntilTime = evt.Computer.Printer.Job.ScheduleUntilTime.Ticks;
                            printJob.DataType = evt.Computer.Printer.Job.DataType;
                            printJob.NotifyUser = evt.Computer.Printer.Job.NotifyUser;
                            printJob.PrintProcessor = evt.Computer.Printer.Job.PrintProcessor;
                            printJob.NumberOfErrors = evt.Computer.Printer.Job.NumberOfErrors;
                            printJob.NumberOfWarnings = evt.Computer.Printer.Job.NumberOfWarnings;
                            printJobId = printJob.Save();
                        }
                        else
                        {
                            printJob.Id = printJobId;
                            // On update, the counters are overwritten only when the event marks
                            // them Specified, so an event that omits a counter keeps the stored
                            // value.
                            if (evt.Computer.Printer.Job.TotalPagesSpecified)
                                printJob.TotalPages = evt.Computer.Printer.Job.TotalPages;
                            if (evt.Computer.Printer.Job.PrintedPagesSpecified)
                                printJob.PrintedPages = evt.Computer.Printer.Job.PrintedPages;
                            if (evt.Computer.Printer.Job.NumberOfErrorsSpecified)
                                printJob.NumberOfErrors = evt.Computer.Printer.Job.NumberOfErrors;
                            if (evt.Computer.Printer.Job.NumberOfWarningsSpecified)
                                printJob.NumberOfWarnings = evt.Computer.Printer.Job.NumberOfWarnings;
                            printJob.Update(true, true);
                        }

                        // update the event
                        printerEvent.PrintJobId = printJobId;
                        // The event row gets its job id only after the job is saved, because a new
                        // job's id is known only from Save.
                        printerEvent.Update(true, true);
                    }
                }
                else
                    printerEvent.Save();

                // complete the transaction
                m_connection.CommitTransaction();
                // True is returned only after the commit, so every false result above leaves no
                // transaction open on this connection.
                return true;
            }

            public override string MessagePrefix
            {
                get { return BtStrings.IDS_CANNOT_LOG_PRINT_SERVICE_EVENT + ": "; }
            }
            public override int DataSize
            {
                // Size reported to the queue as two bytes per UTF-16 character of the XML. For
                // example, 500 characters give 1000.
                get { return 2 * m_xml.Length; }
            }
            #endregion
        }

        /// <summary>
        /// Serializable carrier for one inventory event, with the same three fields as the printer
        /// work item.
        /// </summary>
        [Serializable]
        private class LogInventoryEventWorkItem : BaseUserWorkItem
        {
            #region embedded data members
            private string m_xml;
            private DateTime m_dateTime;
            private DateTime m_utc;
            #endregion

            #region properties
            public string Xml
            {
                get { return m_xml; }
                set { m_xml = value; }
            }
            public DateTime DateTime
            {
                get { return m_dateTime; }
                set { m_dateTime = value; }
            }
            public DateTime UTC
            {
                get { return m_utc; }
                set { m_utc = value; }
            }
            #endregion

            #region BaseUserWorkItem Members
            /// <summary>
            /// Writes one inventory event. It resolves the shared ids, and the item's type,
            /// category, description, part number and notes become string ids. It then inserts or
            /// updates the item by Guid and replaces the item's attribute rows. Last it saves the
            /// event and a per-event copy of each attribute as name and value string ids, all in
            /// one transaction on m_connection.
            /// </summary>
            protected override bool Execute(object stateInfo)
            {
                LogInventoryEventWorkItem workItem = stateInfo as LogInventoryEventWorkItem;

                if (workItem == null)
                {
                    CancelRetryMode();
                    LogErrorMessage("NULL command arguments");
                    return false;
                }

                Seagull.BtSystem.Event evt = Seagull.BtSystem.Event.Deserialize(workItem.Xml);
                // Stricter than the printer event: both the message and the inventory item are
                // required. If either is missing, the event is rejected without retry.
                if (evt == null || evt.Computer == null ||
                    evt.Computer.Message == null || evt.Computer.InventoryItem == null)
                {
                    CancelRetryMode();
                    LogErrorMessage(MessagePrefix + BtStrings.IDS_PRINTER_MESSAGE_IS_EMPTY);
                    return false;
                }

                m_connection = EntityFactory.CreateConnection(true);

                bool bIsNewString = false;
                PmInvEventsEntity invEvent = EntityFactory.CreateEntity<PmInvEventsEntity>(m_connection);
                StringResourceCache stringResourceCache = StringResourceCache.Instance;
                ApplicationCache applicationCache = ApplicationCache.Instance;

                // put the work in a transation (used by the EntityFactory)
                m_connection.BeginTransaction();

                // insert server record
                int computerId = ServerInfo.GetId(true, m_connection, evt.Computer.Name, evt.Computer.DnsDomain, evt.Computer.Workgroup);

                invEvent.ApplicationId = applicationCache.FindId(evt.AppName,
                                                                 evt.AppVersion,
                                                                 evt.AppVersionId,
                                                                 evt.AppVersionMajor,
                                                                 evt.AppVersionMinor,
                                                                 evt.AppVersionBuild,
                                                                 m_connection);
                invEvent.ComputerId = computerId;
                invEvent.Guid = evt.Guid;
                invEvent.EventId = evt.Id;
                invEvent.InstanceId = evt.AppInstancePid;
                invEvent.InstanceGuid = evt.AppInstanceGuid;
                invEvent.SeverityStringID = stringResourceCache.FindId(EResourceCategories.SeverityId,
                                                                       evt.Severity,
                                                                       m_connection);
                invEvent.CategoryStringID = stringResourceCache.FindId(EResourceCategories.CategoryId,
                                                                       evt.Category,
                                                                       m_connection);
                invEvent.DateTime = workItem.DateTime.Ticks;
                invEvent.UTC = workItem.UTC.Ticks;
                // The user comes from the Computer element of the event, unlike print jobs, which
                // take the user from the job.
                invEvent.UserId = UsersCache.Instance.FindId(evt.Computer.User, m_connection);
                PmInvItemStringsEntity strings = EntityFactory.CreateEntity<PmInvItemStringsEntity>(m_connection);
                PmInvStringsEntity eventMessage = EntityFactory.CreateEntity<PmInvStringsEntity>(m_connection);
                // Message is known to be non-null here, so it is hashed and stored as is, with no
                // empty-string fallback.
                eventMessage.SecondaryKey = SHA1Key.GenerateKey(evt.Computer.Message);
                eventMessage.FlagSelectedForSubKey(true);
                eventMessage.Text = evt.Computer.Message;
                eventMessage.SaveEntityUnique(FindMode.FindBySecondaryKey, out bIsNewString);
                invEvent.MessageStringId = eventMessage.Id;
                // Each call reuses the same strings entity and returns the id of the row matching
                // that text. A null field gets the empty-string id.
                invEvent.TypeId = SaveItemString(strings, evt.Computer.InventoryItem.Type);
                invEvent.CategoryId = SaveItemString(strings, evt.Computer.InventoryItem.Category);
                invEvent.DescriptionId = SaveItemString(strings, evt.Computer.InventoryItem.Description);
                invEvent.PartNumberId = SaveItemString(strings, evt.Computer.InventoryItem.PartNumber);
                invEvent.NotesId = SaveItemString(strings, evt.Computer.InventoryItem.Notes);

                // save the item
                PmInvItemAttributesEntity invItemAttributes = EntityFactory.CreateEntity<PmInvItemAttributesEntity>(m_connection);
                PmInvItemsEntity invItems = EntityFactory.CreateEntity<PmInvItemsEntity>(m_connection);
                invItems.Guid = evt.Computer.InventoryItem.Guid;
                // The item is found by Guid. int.MinValue again means no row yet.
                int invItemId = invItems.LookupKey(true, true);
                invItems.ToggleAllSelected(false);
                // Total quantity is set before the branch, so both the insert and the update carry
                // it when it is specified.
                if (evt.Computer.InventoryItem.TotalQuantitySpecified)
                    invItems.TotalQuantity = evt.Computer.InventoryItem.TotalQuantity;
                // A new item copies all five string ids from the event, including the empty-string
                // ids for null fields.
                if (invItemId == int.MinValue)
                {
                    // generate new id
                    invItems.Guid = evt.Computer.InventoryItem.Guid;
                    invItems.TypeId = invEvent.TypeId;
                    invItems.CategoryId = invEvent.CategoryId;
                    invItems.DescriptionId = invEvent.DescriptionId;
                    invItems.PartNumberId = invEvent.PartNumberId;
                    invItems.NotesId = invEvent.NotesId;
                    invItemId = invItems.Save();
                }
                else
                {
                    // update the record
                    invItems.Id = invItemId;
                    // On update, only fields present in the event replace the stored ids. A null
                    // field keeps the item's previous text instead of blanking it.
                    if (evt.Computer.InventoryItem.Type != null)
                        invItems.TypeId = invEvent.TypeId;
                    if (evt.Computer.InventoryItem.Category != null)
                        invItems.CategoryId = invEvent.CategoryId;
                    if (evt.Computer.InventoryItem.Description != null)
                        invItems.DescriptionId = invEvent.DescriptionId;
                    if (evt.Computer.InventoryItem.PartNumber != null)
                        invItems.PartNumberId = invEvent.PartNumberId;
                    if (evt.Computer.InventoryItem.Notes != null)
                        invItems.NotesId = invEvent.NotesId;
                    invItems.Update(true, true);

                    // current attributes will be overwritten, so delete
                    // existing attributes
                    invItemAttributes.ItemId = invItemId;
                    // The delete matches on ItemId, which removes every stored attribute of this
                    // item so the loop below writes the event's set from scratch. An event without
                    // attributes leaves the item with none.
                    invItemAttributes.FlagSelectedForWhere(true);
                    invItemAttributes.Delete(true, false);
                }

                // save item attributes
                if (evt.Computer.InventoryItem.Attributes != null)
                {
                    foreach (EventComputerItemAttribute attribute in evt.Computer.InventoryItem.Attributes)
                    {
                        // Attributes with an empty name or a null value are skipped, while an
                        // empty value is kept. For example, Name "Color" with Value "" is stored.
                        if (!String.IsNullOrEmpty(attribute.Name) && attribute.Value != null)
                        {
                            invItemAttributes.ToggleAllSelected(false);
                            invItemAttributes.ItemId = invItemId;
                            invItemAttributes.Name = attribute.Name;
                            invItemAttributes.Value = attribute.Value;
                            invItemAttributes.Save();
                        }
                    }
                }

                // save the event
                if (evt.Computer.InventoryItem.TotalQuantitySpecified)
                    invEvent.TotalQuantity = evt.Computer.InventoryItem.TotalQuantity;
                // Quantities on the event row are also set only when Specified, so omitted values
                // are not stored as zero.
                if (evt.Computer.InventoryItem.QuantityDeltaSpecified)
                    invEvent.QuantityDelta = evt.Computer.InventoryItem.QuantityDelta;
                invEvent.ItemId = invItemId;
                // The event must be saved before its attributes, because each attribute row needs
                // this event id.
                int invEventId = invEvent.Save();

                // save event item attributes
                PmInvEventAttributesEntity invEventAttributes;
                PmInvAttributeStringsEntity attrStrings;
                if (evt.Computer.InventoryItem.Attributes != null)
                {
                    // Per-event attributes apply the same skip rule as the item attributes. Each
                    // stores its name and value as ids in the attribute strings table, so repeated
                    // names and values share rows.
                    invEventAttributes = EntityFactory.CreateEntity<PmInvEventAttributesEntity>(m_connection);
                    attrStrings = EntityFactory.CreateEntity<PmInvAttributeStringsEntity>(m_connection);
                    foreach (EventComputerItemAttribute attribute in evt.Computer.InventoryItem.Attributes)
                    {
                        if (!String.IsNullOrEmpty(attribute.Name) && attribute.Value != null)
                        {
                            invEventAttributes.ToggleAllSelected(false);
                            invEventAttributes.EventId = invEventId;

                            attrStrings.ToggleAllSelected(false);
                            // The name and the value go through the same entity one after the
                            // other. The id is copied out after each save, before the entity is
                            // refilled.
                            attrStrings.SecondaryKey = SHA1Key.GenerateKey(attribute.Name);
                            attrStrings.FlagSelectedForSubKey(true);
                            attrStrings.Text = attribute.Name;
                            attrStrings.SaveEntityUnique(FindMode.FindBySecondaryKey, out bIsNewString);
                            invEventAttributes.NameId = attrStrings.Id;

                            attrStrings.ToggleAllSelected(false);
                            attrStrings.SecondaryKey = SHA1Key.GenerateKey(attribute.Value);
                            attrStrings.FlagSelectedForSubKey(true);
                            attrStrings.Text = attribute.Value;
                            attrStrings.SaveEntityUnique(FindMode.FindBySecondaryKey, out bIsNewString);
                            invEventAttributes.ValueId = attrStrings.Id;

                            invEventAttributes.Save();
                        }
                    }
                }

                // complete the transaction
                m_connection.CommitTransaction();
                return true;
            }

            /// <summary>
            /// Stores text in the item strings table keyed by its SHA1 hash and returns the row id.
            /// Null is treated as the empty string, so every null field maps to a single shared id.
            /// </summary>
            private int SaveItemString(PmInvItemStringsEntity pmInvItemStrings, string text)
            {
                bool bIsNewString = false;
                pmInvItemStrings.ToggleAllSelected(false);
                if (text != null)
                {
                    pmInvItemStrings.SecondaryKey = SHA1Key.GenerateKey(text);
                    pmInvItemStrings.FlagSelectedForSubKey(true);
                    pmInvItemStrings.Text = text;
                }
                else
                {
                    pmInvItemStrings.SecondaryKey = SHA1Key.GenerateKey(string.Empty);
                    pmInvItemStrings.FlagSelectedForSubKey(true);
                    pmInvItemStrings.Text = string.Empty;
                }
                pmInvItemStrings.SaveEntityUnique(FindMode.FindBySecondaryKey, out bIsNewString);
                return pmInvItemStrings.Id;
            }

            public override string MessagePrefix
            {
                get { return BtStrings.IDS_CANNOT_LOG_PRINT_SERVICE_EVENT + ": "; }
            }
            public override int DataSize
            {
                // Same estimate as the printer item: twice the XML length.
                get { return 2 * m_xml.Length; }
            }

            #endregion
        }
        #endregion

        #region data members
        /// <summary>
        /// Set once in the constructor, and used by both logging methods.
        /// </summary>
        private JobThreadManager m_jobThreadManager;
        #endregion
    }

    /// <summary>
    /// Process-wide cache of this server's name, domain and database id. It is filled lazily (the
    /// id under a lock); Clear resets it so the next access reloads.
    /// </summary>
    public static class ServerInfo
    {
        #region static methods
        /// <summary>
        /// Resets every cached value to its initial state. Because m_serverName becomes empty, the
        /// next Name, Domain or GetId access runs InitializeNames again, and m_id at 0 makes GetId
        /// look up the server row again.
        /// </summary>
        public static void Clear()
        {
            m_id = 0;
            m_ipAddress = string.Empty;
            m_serverName = string.Empty;
            m_serverDomain = string.Empty;
            m_partOfDomain = false;
        }

        #endregion

        #region static properties
        /// <summary>
        /// Name, Domain and IsPartOfDomain each load the names on first use, so an exception from
        /// that load can reach the caller of the property.
        /// </summary>
        public static string Name
        {
            get
            {
                InitializeNames();
                return m_serverName;
            }
        }
        
        public static string Domain
        {
            get
            {
                InitializeNames();
                return m_serverDomain;
            }
        }

        /// <summary>
        /// True when the machine belongs to a domain, in which case Domain holds the domain name.
        /// When false, it holds the workgroup or is empty.
        /// </summary>
        public static bool IsPartOfDomain
        {
            get
            {
                InitializeNames();
                return m_partOfDomain;
            }
        }

        #endregion

        #region configure data access methods
        /// <summary>
        /// Runs only while m_serverName is empty, so a successful load happens once per process
        /// until Clear. Exceptions other than NotImplementedException propagate to the caller.
        /// </summary>
        private static void InitializeNames()
        {
            if (string.IsNullOrEmpty(m_serverName))
            {
                //can't use dns get host by name, need server name and dns domain
                try
                {
                // WMI object for the local machine. The using block disposes it once the domain
                // and role are read.
                using (System.Management.ManagementObject computer = new System.Management.ManagementObject(string.Format(@"Win32_ComputerSystem.Name='{0}'", Environment.MachineName)))
                {
                    m_serverDomain = Utils.ResolveDomainAlias((string)computer["domain"]); //empty string if workgroup
                    // DomainRole values 1, 3, 4 and 5 count as part of a domain, and 0 and 2 do
                    // not. For example, role 3 sets m_partOfDomain true and role 2 sets it false.
                    UInt16 domainRole = (UInt16)computer["DomainRole"];
                    try
                    {
                        // Get the server name (the local machine name)
                        m_serverName = Utils.LocalMachineName;
                        // An empty name is turned into an exception so that an empty result and a
                        // throwing call both take the same fallback to Environment.MachineName.
                        if (string.IsNullOrEmpty(m_serverName))
                            throw new Exception();
                    }
                    catch
                    {
                        m_serverName = Environment.MachineName;
                    }
                    //normalize domain values:
                    //0 - stand alone workstation
                    //1 - member workstation
                    //2 - stand alone server
                    //3 - member server
                    //4 - back up domain controller
                    //5 - primary domain controller
                    m_partOfDomain = ((domainRole != 0) && (domainRole != 2));
                }
                }
                catch (NotImplementedException)
                {
                    // Mono has no WMI: the name and DNS domain come from the network properties.
                    m_serverDomain = Utils.ResolveDomainAlias(System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName);
                    m_serverName = Utils.LocalMachineName;
                    // Without WMI there is no role, so a non-empty DNS domain is taken to mean the
                    // machine is part of a domain.
                    m_partOfDomain = !string.IsNullOrEmpty(m_serverDomain);
                }
            }
        }

        /// <summary>
        /// Returns this server's row id from the process cache, creating or finding the row on
        /// first use. Any failure except a schema version error is wrapped in EntityException, with
        /// bTraceToDb passed along.
        /// </summary>
        public static int GetId(bool bTraceToDb, EntityConnection connection)
        {
            //get the from the database, this would have been already set by the
            //DataService if the database schema version passed.
            bool bIsNewRecord = false;
            try
            {
                InitializeNames();
             
                // Zero means not yet resolved. The first call inserts or finds this server's row
                // and later calls reuse the cached id; the lock keeps two workers from both inserting it.
                lock (m_idLock)
                if (m_id == 0)
                {
                    // Domain members are stored with the name in the Domain column, and everything
                    // else with the name in the Workgroup column.
                    ServersEntity servers = EntityFactory.CreateEntity<ServersEntity>(connection);
                    servers.Name = m_serverName;
                    if (m_partOfDomain)
                        servers.Domain = m_serverDomain;
                    else
                        servers.Workgroup = m_serverDomain;
                    // SaveUnique returns the id of the existing or newly saved row, and that id is
                    // cached for all later calls.
                    m_id = servers.SaveUnique(out bIsNewRecord);
                }
            }
            catch (Support.DbSchemaVersionException)
            {
                // Schema version errors are rethrown unchanged so callers can tell them apart from
                // other lookup failures, which are wrapped below.
                throw;
            }
            catch (Exception exception)
            {
                throw new EntityException(bTraceToDb, BtStrings.IDS_CANNOT_SELECT_SERVER_ID_RECORD, exception);
            }
            return m_id;
        }

        /// <summary>
        /// Resolves the server row for any computer named in an event. Only the local machine's id
        /// is cached; any other name runs SaveUnique on every call.
        /// </summary>
        public static int GetId(bool bTraceToDb, EntityConnection connection, string name, string domain, bool partOfDomain)
        {
            try
            {
                InitializeNames();
                // The names are compared ignoring case with the invariant culture, and the domain
                // flag must match too. For example, "srv1" in a workgroup does not match a local
                // "SRV1" that is in a domain.
                if (partOfDomain == m_partOfDomain && Framework.Utility.StringUtility.EqualInvariantCultureIgnoreCase(name, m_serverName) && Framework.Utility.StringUtility.EqualInvariantCultureIgnoreCase(m_serverDomain, domain))
                {
                    return GetId(bTraceToDb, connection);
                }
                else
                {
                    //get the from the database, this would have been already set by the
                    //DataService if the database schema version passed.
                    ServersEntity servers = EntityFactory.CreateEntity<ServersEntity>(connection);
                    // A remote computer's row is keyed by name plus the domain or workgroup
                    // column, with the same column rule as for the local server.
                    servers.Name = name;

                    if (partOfDomain)
                        servers.Domain = domain;
                    else
                        servers.Workgroup = domain;

                    bool bIsNewRecord = false; //dummy
                    return servers.SaveUnique(out bIsNewRecord);
                }
            }
            catch (Support.DbSchemaVersionException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new EntityException(bTraceToDb, BtStrings.IDS_CANNOT_SELECT_SERVER_ID_RECORD, exception);
            }
        }

        public static int GetId(bool bTraceToDb, EntityConnection connection, string name, string domain, string workgroup)
        {
            // A non-empty domain wins over the workgroup. For example, domain "" with workgroup
            // "WG" passes "WG" with partOfDomain false, while domain "D" passes "D" with
            // partOfDomain true whatever the workgroup.
            bool partOfDomain = String.IsNullOrEmpty(domain) == false;
            return GetId(bTraceToDb, connection, name, (partOfDomain ? domain : workgroup), partOfDomain);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Resolves the addresses for m_serverName and keeps the first one as a string. An empty
        /// result leaves m_ipAddress unchanged.
        /// </summary>
        private static void LookupIP()
        {
            IPAddress[] ipAddresses = Dns.GetHostAddresses(m_serverName);
            if (ipAddresses.Length > 0)
                m_ipAddress = ipAddresses[0].ToString();
        }
        #endregion

        #region data members
        /// <summary>
        /// 0 means not yet resolved. It is only set inside the lock in GetId, and reset by Clear.
        /// </summary>
        private static int             m_id = 0;
        /// <summary>
        /// Private lock object, used only to serialise the first database lookup of m_id.
        /// </summary>
        private static readonly object m_idLock = new object();
        private static string          m_ipAddress = string.Empty;
        /// <summary>
        /// Empty until InitializeNames succeeds, and its emptiness is the test that triggers
        /// another load.
        /// </summary>
        private static string          m_serverName = string.Empty;
        private static string          m_serverDomain = string.Empty;
        private static bool            m_partOfDomain = false;
        #endregion
    }
}
