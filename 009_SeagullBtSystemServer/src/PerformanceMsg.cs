/*
 * Carries one worker thread's counts and timing totals to the performance publisher, which also
 * uses instances as its stored per-thread entry and as its running sum across threads. All twelve
 * fields are plain ints exposed through properties. The Average properties divide the timing
 * totals by JobsComplete. CopyVitals copies every field and Clear zeroes every field, so an
 * instance can be duplicated or reused as an accumulator.
 */
namespace Seagull.BtSystem.Server {
    /// <summary>
    /// contains data sent to perf publishing thread
    /// </summary>
    internal class PerformanceMsg {
        /// <summary>
        /// The publisher uses this as the key for merging messages from the same thread into one
        /// entry.
        /// </summary>
        private int m_threadId = 0;
        private int m_itemsInQ = 0;
        private int m_XMLResponses = 0;
        private int m_jobsProcessed = 0;
        private int m_jobsComplete = 0;
        private int m_retries = 0;
        private int m_logTime = 0;
        private int m_deserialTime = 0;
        private int m_dbStoreTime = 0;
        private int m_printersInDal = 0;
        private int m_printJobsInDal = 0;
        private int m_collectedDalPrintJobs = 0;

        public int ThreadID {
            get { return m_threadId; }
            set { m_threadId = value; }
        }
        public int ItemsInQ {
            get { return m_itemsInQ; }
            set { m_itemsInQ = value; }
        }
        public int JobsProcessed {
            get { return m_jobsProcessed; }
            set { m_jobsProcessed = value; }
        }
        public int JobsComplete {
            get { return m_jobsComplete; }
            set { m_jobsComplete = value; }
        }
        /// <summary>
        /// Number of threads processing XML responses
        /// </summary>
        public int XMLResponses {
            get { return m_XMLResponses; }
            set { m_XMLResponses = value; }
        }
        public int Retries {
            get { return m_retries; }
            set { m_retries = value; }
        }
        public int LogTime {
            get { return m_logTime; }
            set { m_logTime = value; }
        }
        public int DeserializeTime {
            get { return m_deserialTime; }
            set { m_deserialTime = value; }
        }
        public int DbStoreTime {
            get { return m_dbStoreTime; }
            set { m_dbStoreTime = value; }
        }
        public int PrintersInDal {
            get { return m_printersInDal; }
            set { m_printersInDal = value; }
        }
        public int PrintJobsInDal {
            get { return m_printJobsInDal; }
            set { m_printJobsInDal = value; }
        }
        public int CollectedDalPrintJobs {
            get { return m_collectedDalPrintJobs; }
            set { m_collectedDalPrintJobs = value; }
        }
        public int AverageLogTime {
            // Integer division truncates, and zero completed jobs gives 0 instead of a division
            // error; for example, LogTime 250 over 4 completed jobs gives 62.
            get { return (m_jobsComplete == 0) ? 0: m_logTime / m_jobsComplete; }
        }
        public int AverageDeserializeTime {
            get { return (m_jobsComplete == 0) ? 0: m_deserialTime / m_jobsComplete; }
        }
        public int AverageDbStoreTime {
            get { return (m_jobsComplete == 0) ? 0: m_dbStoreTime / m_jobsComplete; }
        }
        public PerformanceMsg() {
        }
        /// <summary>
        /// Copy constructor; a null argument leaves every field at zero.
        /// </summary>
        public PerformanceMsg(PerformanceMsg rhs) {
            CopyVitals(rhs);
        }
        public void CopyVitals(PerformanceMsg rhs) {
            // A null source is ignored and the current values are kept.
            if (rhs == null)
                return;
            m_threadId = rhs.m_threadId;
            m_itemsInQ = rhs.m_itemsInQ;
            m_XMLResponses = rhs.m_XMLResponses;
            m_jobsProcessed = rhs.m_jobsProcessed;
            m_jobsComplete = rhs.JobsComplete;
            m_retries = rhs.m_retries;
            m_logTime = rhs.LogTime;
            m_deserialTime = rhs.m_deserialTime;
            m_dbStoreTime = rhs.m_dbStoreTime;
            m_printersInDal = rhs.m_printersInDal;
            m_printJobsInDal = rhs.m_printJobsInDal;
            m_collectedDalPrintJobs = rhs.m_collectedDalPrintJobs;
        }
        /// <summary>
        /// The publisher calls this to zero its sum before re-adding all entries.
        /// </summary>
        public void Clear() {
            m_threadId = 0;
            m_itemsInQ = 0;
            m_XMLResponses = 0;
            m_jobsProcessed = 0;
            m_jobsComplete = 0;
            m_retries = 0;
            m_logTime = 0;
            m_deserialTime = 0;
            m_dbStoreTime = 0;
            m_printersInDal = 0;
            m_printJobsInDal = 0;
            m_collectedDalPrintJobs = 0;
        }
    }
}
