/*
 * Collects per-thread performance messages and publishes their totals as Windows performance
 * counters. Producers call PostResult, which only enqueues. A TemplateThread with this object as
 * its worker waits on the queue's MessageAvailable handle; Execute then drains the queue, merges
 * each message into one entry per ThreadID, re-sums all entries and writes the sums to the
 * counters. Publishing follows the PerformancePublish setting, which is checked on every Execute,
 * and the counter category and counters are created lazily when it is on. Stop tears everything
 * down, including deleting the category, so a later Start begins from an empty state.
 */
namespace Seagull.BtSystem.Server {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Seagull.Framework.Threading;
    using ServiceProperties = Seagull.BtSystem.Server.Properties;

    /// <summary>
    /// this object is intended to be a singleton
    /// </summary>
    internal class PerformancePublisher : IThreadWorker {
        /// <summary>
        /// Creation, deletion and every counter instance all use this one category name, so
        /// changing it makes the code create and delete a different category.
        /// </summary>
        private const string cnsCategory = "BtSystem.Service";
        private const string cnsAvgLog = "Logging: Average Print Job Log Time";
        private const string cnsAvgDb = "Logging: Average Print Job Store Time for Database";
        private const string cnsAvgDeser = "Logging: Average Print Job XML Deserialize Time";
        private const string cnsRetries = "Logging: Logging Retries";
        private const string cnsItemsInQ = "Queue: Total Items";
        private const string cnsJobsProc = "Print Job: Total Processed";
        private const string cnsJobsDone = "Print Job: Total Logged";
        private const string cnsXMLResp = "Print Job: XML Responses Received";
        private const string cnsPrintersInDal = "Print Job Monitor: Total Printers";
        private const string cnsPrintJobsInDal = "Print Job Monitor: Total Print Jobs";
        private const string cnsCollectedDalPrintJobs = "Print Job Monitor: Garbage Collected Print Jobs";

        /// <summary>
        /// Hand-off point between posting threads and the publisher thread.
        /// </summary>
        private ThreadMessageQueue<PerformanceMsg> m_queue;
        /// <summary>
        /// Holds the latest merged state for each ThreadID; Execute updates it and Stop clears it.
        /// </summary>
        private List<PerformanceMsg> m_stats;
        private TemplateThread m_thread;
        /// <summary>
        /// Reusable scratch total that UpdateCounters clears and refills on each call.
        /// </summary>
        private PerformanceMsg m_summer;
        private PerformanceCounter m_itemsInQ;
        private PerformanceCounter m_XMLResp;
        private PerformanceCounter m_jobsProc;
        private PerformanceCounter m_jobsDone;
        private PerformanceCounter m_retries;
        private PerformanceCounter m_avgLogT;
        private PerformanceCounter m_avgDesT;
        private PerformanceCounter m_avgDbT;
        private PerformanceCounter m_printersInDal;
        private PerformanceCounter m_printJobsInDal;
        private PerformanceCounter m_collectedDalPrintJobs;
        /// <summary>
        /// Last applied state of the PerformancePublish setting; TestEnabled compares the current
        /// setting against it to detect changes.
        /// </summary>
        private bool m_bEnabled = false;
        /// <summary>
        /// Once set, CreateCategories returns at once without touching the machine's category list.
        /// </summary>
        private bool m_bCategoriesCreated = false;
        /// <summary>
        /// Created eagerly by the static initializer, giving one shared instance for the process.
        /// </summary>
        private static readonly PerformancePublisher m_Instance = new PerformancePublisher();

        public static PerformancePublisher Instance {
            get { return m_Instance; }
        }
        /// <summary>
        /// not public because this a singleton class
        /// use the static Instance property
        /// </summary>
        protected PerformancePublisher() {
            m_queue = new ThreadMessageQueue<PerformanceMsg>();
            m_stats = new List<PerformanceMsg>();
            m_summer = new PerformanceMsg();
        }
        /// <summary>
        /// launches the thread
        ///   may create and launch the thread object
        /// </summary>
        /// <returns>true if started, false if not</returns>
        public bool Start() {
            // A live thread means the publisher is already running, so there is nothing to do.
            if (m_thread != null && m_thread.IsAlive == true)
                return true;
            // A stopped but still referenced thread object is restarted rather than replaced; Stop
            // drops the reference, so the next Start after it builds a new one.
            if (m_thread == null) { ;
                m_thread = new TemplateThread();
                if (m_thread == null) {
                    return false;
                }
                m_thread.Worker = this;
            }
            return m_thread.Start();
        }
        /// <summary>
        /// shuts down the thread
        /// </summary>
        public bool Stop() {
            if (m_thread == null)
                return true;
            if (m_thread.IsAlive == true)
                m_thread.Stop(TimeSpan.FromSeconds(5));
            if (m_queue != null)
                m_queue.Clear();
            if (m_stats != null)
                m_stats.Clear();
            // Dropping the thread, the flags and the counters makes the next Start and enable
            // recreate the thread, the category and the counters.
            m_thread = null;
            // Deletes the category from the machine, not just the counter objects held here.
            DeleteCategories();
            m_bCategoriesCreated = false;
            m_bEnabled = false;
            m_itemsInQ = m_XMLResp = m_jobsProc = m_jobsDone = m_retries = m_avgLogT = m_avgDesT = m_avgDbT = m_printersInDal = m_printJobsInDal = m_collectedDalPrintJobs = null;
            return true;
         }

        /// <summary>
        /// The caller is not blocked: the message is only queued, and the merging happens on the
        /// publisher thread.
        /// </summary>
        public void PostResult(PerformanceMsg result) {
            if (m_queue != null)
                m_queue.Send(result);
        }
        #region IThreadWorker Members

        /// <summary>
        /// The thread is never asked to reset, and Reset itself reports false.
        /// </summary>
        public bool NeedsReset { get { return false; } }

        public bool Initialize(TemplateThread context) {
            if (context == null)
                return false;
            context.SyncroTimeout = TimeSpan.FromSeconds(1);
            // Registers the queue's signal so that a posted message wakes the thread.
            context.AddWaitHandle(m_queue.MessageAvailable, false); //false=automatic reset on Set
            // The setting is read here only to fail start-up early. m_bEnabled is still false
            // afterwards, so the first Execute runs TestEnabled's create path again, which
            // finishes at once because the category flag and counter fields are already set.
            if (ServiceProperties.DataServiceSettings.PerformancePublish == true) {
                if (CreateCategories() == false)
                    return false;
                if (CreateCounters() == false) {
                    Trace.TraceWarning("PerformanceMonitor: Could not create Perf Counters.");
                    return false;
                }
            }
            return true;
        }

        public bool Execute(TemplateThread context) {
            if (context == null)
                return false;
            // While publishing is disabled the queue is not drained, so posted messages wait until
            // it is turned on.
            if (TestEnabled() == false)
                return true;
            // Nothing is drained unless the queue's handle is the one that woke the thread.
            if (context.TriggeredHandle != m_queue.MessageAvailable)
                return true;
            // Counts messages so that shutdown is polled only now and then: the first check comes
            // before the 22nd message in a burst, and later checks come every 21 messages.
            int loopCounter = 0;
            PerformanceMsg msg = m_queue.Receive();
            while (msg != null) {
                if (loopCounter > 20 && context.ShutdownSignaled()) {
                    return false; // breaks out of thread execution
                }
                if (loopCounter > 20)
                    loopCounter = 0;
                // Each message is merged and the counters rewritten straight away, so the counters
                // reflect every message rather than a batch.
                UpdateStats(msg);
                UpdateCounters();
                msg = m_queue.Receive();
                loopCounter++;
            }
            return true;
        }

        public bool Reset(TemplateThread context) {
            return false;
        }

        public bool Shutdown(TemplateThread context) {
            return true;
        }

        #endregion

        public void OnException(Exception ex) {
            //this exception should have already been logged
        }

        private bool TestEnabled() {
            // Outcomes: if the setting turns on and creation succeeds, m_bEnabled becomes true. If
            // either creation fails, m_bEnabled stays false and creation is retried on the next
            // Execute. If the setting turns off, the method returns false and the counters keep
            // their last values.
            bool bNewValue = ServiceProperties.DataServiceSettings.PerformancePublish;
            if (m_bEnabled == bNewValue)
                return bNewValue;
            if (bNewValue == true)
                bNewValue = CreateCategories() && CreateCounters();
            m_bEnabled = bNewValue;
            return bNewValue;
        }

        /// <summary>
        /// add or update thread
        /// </summary>
        /// <param name="msg"></param>
        private void UpdateStats(PerformanceMsg msg) {
            // Linear search over the list, which grows by one entry per distinct ThreadID; a
            // message with an unseen ThreadID is itself stored as that thread's entry, and entries
            // are removed only by Stop.
            foreach (PerformanceMsg entry in m_stats) {
                if (entry.ThreadID == msg.ThreadID) {
                    //update
                    entry.ItemsInQ = msg.ItemsInQ;
                    // XMLResponses and CollectedDalPrintJobs are added to the entry as increments,
                    // while the other counts replace the entry's values as current totals.
                    entry.XMLResponses += msg.XMLResponses;
                    entry.JobsProcessed = msg.JobsProcessed;
                    entry.JobsComplete = msg.JobsComplete;
                    entry.Retries = msg.Retries;
                    entry.PrintersInDal = msg.PrintersInDal;
                    entry.PrintJobsInDal = msg.PrintJobsInDal;
                    entry.CollectedDalPrintJobs += msg.CollectedDalPrintJobs;
                    // A time of zero or less is treated as nothing new measured, so the entry
                    // keeps its last positive time.
                    if (msg.LogTime > 0)
                        entry.LogTime = msg.LogTime;
                    if (msg.DeserializeTime > 0)
                        entry.DeserializeTime = msg.DeserializeTime;
                    if (msg.DbStoreTime > 0)
                        entry.DbStoreTime = msg.DbStoreTime;
                    return;
                }
            }
            //not found, so add
            m_stats.Add(msg);
        }
        /// <summary>
        /// add up counter data and share witht perf counter objects
        /// </summary>
        private void UpdateCounters() {
            // Cleared first so the totals are rebuilt from the entries instead of accumulating
            // across calls.
            m_summer.Clear();
            // With no entries, the counters keep their previous values.
            if (m_stats.Count == 0)
                return;
            foreach (PerformanceMsg entry in m_stats) {
                //sum
                m_summer.ItemsInQ += entry.ItemsInQ;
                m_summer.XMLResponses += entry.XMLResponses;
                m_summer.JobsProcessed += entry.JobsProcessed;
                m_summer.JobsComplete += entry.JobsComplete;
                m_summer.Retries += entry.Retries;
                // Example: entries with LogTime 300 and 100 and JobsComplete 5 and 3 give
                // AverageLogTime 400 / 8 = 50.
                m_summer.LogTime += entry.LogTime;
                m_summer.DeserializeTime += entry.DeserializeTime;
                m_summer.DbStoreTime += entry.DbStoreTime;
                m_summer.PrintersInDal += entry.PrintersInDal;
                m_summer.PrintJobsInDal += entry.PrintJobsInDal;
                m_summer.CollectedDalPrintJobs += entry.CollectedDalPrintJobs;
            }
            //Update:
            m_itemsInQ.RawValue = m_summer.ItemsInQ;
            // RawValue sets each counter to the computed total directly rather than incrementing
            // it.
            m_XMLResp.RawValue = m_summer.XMLResponses;
            m_jobsProc.RawValue = m_summer.JobsProcessed;
            m_jobsDone.RawValue = m_summer.JobsComplete;
            m_retries.RawValue = m_summer.Retries;
            // The averages come from the summed totals, not from averaging each thread's own
            // average.
            m_avgLogT.RawValue = m_summer.AverageLogTime;
            m_avgDesT.RawValue = m_summer.AverageDeserializeTime;
            m_avgDbT.RawValue = m_summer.AverageDbStoreTime;
            m_printersInDal.RawValue = m_summer.PrintersInDal;
            m_printJobsInDal.RawValue = m_summer.PrintJobsInDal;
            m_collectedDalPrintJobs.RawValue = m_summer.CollectedDalPrintJobs;
        }

        private bool CreateCategories() {
            if (m_bCategoriesCreated)
                return true;
            bool result = true;
            try {
                //make sure not there with different setup
                if (PerformanceCounterCategory.Exists(cnsCategory)) {
                    // An existing category is accepted as is, without checking that it holds these
                    // eleven counters.
                    m_bCategoriesCreated = true;
                    return result;
                }
                CounterCreationDataCollection ccdc = new CounterCreationDataCollection(); 
                // Add the counter.
                CounterCreationData ccd1 = new CounterCreationData();
                ccd1.CounterName = cnsItemsInQ;
                ccd1.CounterHelp = "Total number of Items In Queue";
                // Every counter uses NumberOfItems32, so each one shows the raw integer written to
                // it, including the millisecond averages.
                ccd1.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd1);
                // Add the counter.
                CounterCreationData ccd2 = new CounterCreationData();
                ccd2.CounterName = cnsXMLResp;
                ccd2.CounterHelp = "Total number of XML Print Responses Received";
                ccd2.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd2);
                CounterCreationData ccd3 = new CounterCreationData();
                ccd3.CounterName = cnsJobsProc;
                ccd3.CounterHelp = "Total number of Print Jobs Processed in Q";
                ccd3.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd3);
                CounterCreationData ccd4 = new CounterCreationData();
                ccd4.CounterName = cnsJobsDone;
                ccd4.CounterHelp = "Total number of Print Jobs Logged to DB";
                ccd4.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd4);
                CounterCreationData ccd5 = new CounterCreationData();
                ccd5.CounterName = cnsRetries;
                ccd5.CounterHelp = "Total number of Logging Retries";
                ccd5.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd5);
                CounterCreationData ccd6 = new CounterCreationData();
                ccd6.CounterName = cnsAvgLog;
                ccd6.CounterHelp = "Average Time To Log Print Job (msec)";
                ccd6.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd6);
                CounterCreationData ccd7 = new CounterCreationData();
                ccd7.CounterName = cnsAvgDeser;
                ccd7.CounterHelp = "Average Time To Deserialize Print Job (msec)";
                ccd7.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd7);
                CounterCreationData ccd8 = new CounterCreationData();
                ccd8.CounterName = cnsAvgDb;
                ccd8.CounterHelp = "Average Time To Store Print Job in Database (msec)";
                ccd8.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd8);
                CounterCreationData ccd9 = new CounterCreationData();
                ccd9.CounterName = cnsPrintersInDal;
                ccd9.CounterHelp = "Total number of Printers DAL Listener";
                ccd9.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd9);
                CounterCreationData ccd10 = new CounterCreationData();
                ccd10.CounterName = cnsPrintJobsInDal;
                ccd10.CounterHelp = "Total number of Print Jobs In DAL Listener";
                ccd10.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd10);
                CounterCreationData ccd11 = new CounterCreationData();
                ccd11.CounterName = cnsCollectedDalPrintJobs;
                ccd11.CounterHelp = "Total number of DAL Print Jobs collected by DAL GC";
                ccd11.CounterType = PerformanceCounterType.NumberOfItems32;
                ccdc.Add(ccd11);
                // Create the category.
                PerformanceCounterCategory.Create(cnsCategory, "BtSystem.Service Performance Indicators", PerformanceCounterCategoryType.SingleInstance, ccdc);
                m_bCategoriesCreated = true;
            }
            catch (Exception ex) {
                // Any exception is traced as a warning and reported as false, and
                // m_bCategoriesCreated stays false so a later call tries again.
                result = false;
                Trace.TraceWarning("BtSystem.Service: Unable to create Performance Categories: " + ex.Message);
            }
            return result;
        }

        private void DeleteCategories() {
            try {
                //make sure is there
                if (!PerformanceCounterCategory.Exists(cnsCategory))
                    return;
                PerformanceCounterCategory.Delete(cnsCategory);
            }
            catch (Exception ex) {
                // A failure to delete is only traced, so Stop still completes and returns true.
                Trace.TraceWarning("BtSystem.Service: Unable to remove Performance Categories: " + ex.Message);
            }
        }

        private bool CreateCounters() {
            // Each counter is created only if it is missing, so repeated calls after a partial
            // success fill in the gaps without replacing existing objects.
            if (m_itemsInQ == null)
                m_itemsInQ = CreateCounter(cnsItemsInQ);
            if (m_XMLResp == null)
                m_XMLResp = CreateCounter(cnsXMLResp);
            if (m_jobsProc == null)
                m_jobsProc = CreateCounter(cnsJobsProc);
            if (m_jobsDone == null)
                m_jobsDone = CreateCounter(cnsJobsDone);
            if (m_retries == null)
                m_retries = CreateCounter(cnsRetries);
            if (m_avgLogT == null)
                m_avgLogT = CreateCounter(cnsAvgLog);
            if (m_avgDesT == null)
                m_avgDesT = CreateCounter(cnsAvgDeser);
            if (m_avgDbT == null)
                m_avgDbT = CreateCounter(cnsAvgDb);
            if (m_printersInDal == null)
                m_printersInDal = CreateCounter(cnsPrintersInDal);
            if (m_printJobsInDal == null)
                m_printJobsInDal = CreateCounter(cnsPrintJobsInDal);
            if (m_collectedDalPrintJobs == null)
                m_collectedDalPrintJobs = CreateCounter(cnsCollectedDalPrintJobs);
            return m_itemsInQ != null && m_jobsDone != null && m_retries != null && m_avgLogT != null && m_avgDesT != null && m_avgDbT != null && m_printersInDal != null && m_printJobsInDal != null && m_collectedDalPrintJobs != null;
        }

        private PerformanceCounter CreateCounter(string sName) {
            PerformanceCounter counter;
            // Passing false opens the counter as writable, which the RawValue assignments require.
            counter = new PerformanceCounter(cnsCategory, sName, false);
            // "." names the local machine.
            counter.MachineName = ".";
            return counter;
        }
    }
}
