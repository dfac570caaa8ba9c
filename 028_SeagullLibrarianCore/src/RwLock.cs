using System;
using System.Threading;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Base for settings objects whose properties are read and written under one reader/writer lock
    /// per instance.
    /// </summary>
    [Serializable]
    public class RwLock
    {
        /// <summary>
        /// Gets ReaderWriterLock object for comparing / storing variables
        /// </summary>
        public ReaderWriterLock Lock
        {
            get
            {
                return m_lock;
            }
        }

        /// <summary>
        /// Gets value under ReaderLock 
        /// </summary>
        protected T GetValueWithLock<T>(T var)
        {
            // Timeout -1 waits forever. The value is already copied in by the argument, so the
            // lock guards only a local copy.
            m_lock.AcquireReaderLock(-1/*minus infinitive*/);
            T tmp = var;
            m_lock.ReleaseReaderLock();
            return tmp;
        }

        /// <summary>
        /// Sets value under WriterLock
        /// </summary>
        protected void SetValueWithLock<T>(ref T var, T value)
        {
            // A lock thread that already holds the writer lock may reacquire it, which Update and
            // Clone in the derived classes rely on.
            m_lock.AcquireWriterLock(-1/*minus infinitive*/);
            try
            {
                var = value;
            }
            finally
            {
                // Ensure that the lock is released.
                m_lock.ReleaseWriterLock();
            }
        }

        private ReaderWriterLock m_lock = new ReaderWriterLock();
    }
}
