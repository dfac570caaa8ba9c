using System;
using System.Collections.Generic;
using System.Threading;

namespace Seagull.BtPool
{
    /// <summary>
    /// Dispatcher for the label engines. One consumer thread moves tasks from the master queue to
    /// the next idle BtQueue in round-robin order, and each BtQueue drives one engine. A null task
    /// is the stop signal for the consumer.
    /// </summary>
    public class BtPool
    {
        private BtQueue[] m_btQueues;
        private bool m_bDisposed;
        private Thread m_masterTaskQueueThread;

        private Queue<BtTask> m_masterTaskQueue = new Queue<BtTask>();

        private int m_lastQ;
        private int m_nNumQueues = 1;
        private object m_objLock = new object();

        // C'tor

        public BtPool()
        {
        }

        ~BtPool()
        {
            lock (this.m_objLock)
            {
                this.Dispose(false);
            }
        }

        public void Close()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            lock (this.m_objLock)
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Idle queues are disposed first, then every queue. After that a null task is posted so
        /// Consume returns. The posted null must go in after the queues are disposed, because the
        /// consumer exits when it sees it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this.m_objLock)
            {
                if (!this.m_bDisposed && this.m_btQueues != null)
                {
                    int cnt = 0;
                    // For all queus
                    for (cnt = 0; cnt < this.m_nNumQueues; cnt++)
                    {
                        BtQueue q = this.m_btQueues[cnt];
                        if (q.IsBusy() == false)
                        {
                            // Kill the ones that aren't now running
                            q.Dispose();
                        }
                    }

                    // For the busy ones 
                    for (cnt = 0; cnt < this.m_nNumQueues; cnt++)
                    {
                        BtQueue q = this.m_btQueues[cnt];
                        q.Dispose();
                    }
                    //Just posting null, dispose happens before thread can kill it self knocking us unfortunately out
                    this.SubmitTask(null);
                    // Wait releases m_objLock until Consume pulses on reaching the null, so
                    // Dispose does not return while the consumer is still running.
                    if (this.m_masterTaskQueueThread != null)
                    {
                        System.Threading.Monitor.Wait(this.m_objLock);
                    }
                }

                this.m_bDisposed = true;
            }
        }

        /// <summary>
        /// Counts tasks not yet handed to a BtQueue. It is read without taking the lock.
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_masterTaskQueue.Count;
            }
        }

        public int NumberOfProcesses
        {
            get
            {
                return this.m_nNumQueues;
            }
        }

        /// <summary>
        /// Startup a pool
        /// </summary>
        /// <param name="nNumQueues">Count of instances of BT to start, can be 0</param>
        /// <returns>True if OK, else false</returns>
        public bool Initialize(int nNumQueues)
        {
            bool bOK = false;

            if (nNumQueues > 0)
            {
                this.m_nNumQueues = nNumQueues;
            }
            else
            {
                // Zero or negative input still builds one queue.
                this.m_nNumQueues = 1; //make sure we make at least one BtQ
            }
            this.m_btQueues = new BtQueue[this.m_nNumQueues];

            // For all queues that we are to make
            for (int cnt = 0; cnt < this.m_nNumQueues; cnt++)
            {
                // If building queue cnt throws, the count is cut to cnt so later loops only touch
                // built queues. If the first one fails, the count is 0, no consumer starts and the
                // method returns false.
                try
                {
                    // Make one
                    this.m_btQueues[cnt] = new BtQueue();
                }
                catch
                {
                    // Problem - record the number so we don't try to free attempt null objects above
                    this.m_nNumQueues = cnt;
                    break;
                }
            }

            if (this.m_nNumQueues > 0)
            {
                // Get the master queue online to accept requests
                this.m_masterTaskQueueThread = new Thread(new ThreadStart(this.Consume));
                this.m_masterTaskQueueThread.Start();
                // Spins until the consumer thread reports alive.
                do
                {
                    // Ensure it's alive
                } while (!this.m_masterTaskQueueThread.IsAlive);
                // Say it's OK
                bOK = true;
            }

            return bOK;
        }

        /// <summary>
        /// Shrinking runs under m_objLock; growing runs without it. Shrinking disposes the tail queues but keeps the array length,
        /// while growing copies the existing queues into a larger array.
        /// </summary>
        public void Resize(int nNumQueues)
        {
            if (nNumQueues == this.m_nNumQueues)
            {
                //The same
                return;
            }

            if (nNumQueues < this.m_nNumQueues)
            {
                //Requested smaller
                lock (this.m_objLock)
                {
                    for (int cnt = nNumQueues; cnt < this.m_nNumQueues; cnt++)
                    {
                        // Dead of night - no quarter
                        this.m_btQueues[cnt].Dispose();
                    }
                    this.m_nNumQueues = nNumQueues;
                }
            }
            else
            {
                //Requested larger
                BtQueue[] tmp = new BtQueue[nNumQueues];
                Array.Copy(this.m_btQueues, tmp, this.m_nNumQueues);
                this.m_btQueues = tmp;
                for (int cnt = this.m_nNumQueues; cnt < nNumQueues; cnt++)
                {
                    // Make one
                    try
                    {
                        this.m_btQueues[cnt] = new BtQueue();
                    }
                    catch
                    {
                        // Problem - record the number so we don't try to free attempt null objects above
                        nNumQueues = cnt;
                        break;
                    }
                }
            }
            this.m_nNumQueues = nNumQueues;
        }

        /// <summary>
        /// The null stop signal is accepted. Pulse wakes Consume if it is waiting on an empty
        /// queue.
        /// </summary>
        public void SubmitTask(BtTask task)
        {
            lock (this.m_objLock)
            {
                this.m_masterTaskQueue.Enqueue(task);

                // Signal consumer that task has arrived
                System.Threading.Monitor.Pulse(this.m_objLock);
            }
        }

        public bool SubmitTaskAsyncWait(BtTask task)
        {
            return (this.SubmitTaskAsyncWait(task, -1));
        }

        /// <summary>
        /// Wait asynchronously for a task to complete
        /// </summary>
        /// <param name="task">Task to submit</param>
        /// <param name="msTimeout">Timeout period in ms, -1 for infinite wait</param>
        /// <returns>True if OK, else false for time out or fail</returns>
        public bool SubmitTaskAsyncWait(BtTask task, int msTimeout)
        {
            // If not initialized, nothing can happen, immediate return as if failure
            if (this.m_nNumQueues <= 0)
            {
                return false;
            }

            // TimeLimit is the same value the BtQueue uses for its reset timer, so a stuck engine
            // is restarted after msTimeout.
            task.TimeLimit = msTimeout;
            ThreadPool.QueueUserWorkItem(new WaitCallback(SubmitTaskAsyncWait_Work), task);
            // Wait for the task to start, so we know that the ResultHandle is OK
            bool bOK = false;
            // This wait has no timeout. It ends only when a BtQueue consumer picks up the task.
            bOK = task.TaskSubmitted.WaitOne();
            if (bOK == false)
            {
                return bOK;
            }
            // Now wait for the task to finish
            bOK = task.TaskComplete.WaitOne(msTimeout, false);
            return bOK;
        }

        /// <summary>
        /// Version comparison check
        /// </summary>
        /// <param name="majorRequired">int major version</param>
        /// <param name="minorRequired">string minor version</param>
        /// <param name="servicePackRequired">int service pack, use 0 for the exact version, no pack</param>
        /// <returns>True if app version in first queue is at least the requred version</returns>
        public bool IsAppVersionOrGreater(int majorRequired, string minorRequired, int servicePackRequired)
        {
            if (this.m_nNumQueues < 1)
            {
                return false;
            }

            // Only queue 0 is checked; the other engines are assumed to be the same version.
            return this.m_btQueues[0].IsAppVersionOrGreater(majorRequired, minorRequired, servicePackRequired);
        }

        /// <summary>
        /// App version info from first queue
        /// </summary>
        public string FullVersion
        {
            get
            {
                if (this.m_nNumQueues < 1)
                {
                    return String.Empty;
                }

                return this.m_btQueues[0].AppFullVersion;
            }
        }

        /// <summary>
        /// The lock is held for the whole hand-off. A task is peeked and only dequeued once a queue
        /// accepts it, so a task refused by a queue whose engine failed to restart stays first. If
        /// every queue is busy the loop repeats at once, because Count is still non-zero and no
        /// Wait happens.
        /// </summary>
        private void Consume()
        {
            while (true)
            {
                BtTask task;
                lock (this.m_objLock)
                {
                    // Wait until there are new tasks, but don't wait for anyone to abort or anything
                    while (this.m_masterTaskQueue.Count == 0)
                    {
                        System.Threading.Monitor.Wait(this.m_objLock);
                    }

                    // A null at the head stops the consumer even when no queue remains
                    if (this.m_masterTaskQueue.Peek() == null)
                    {
                        System.Threading.Monitor.Pulse(this.m_objLock);
                        return;
                    }

                    if (this.m_nNumQueues > 0)
                    {
                        int tmpLast;
                        BtQueue q = null;
                        // For all queues
                        for (tmpLast = 0; tmpLast < this.m_nNumQueues; tmpLast++)
                        {
                            // Guord against sneaky multi-core race condition
                            if (this.m_lastQ >= this.m_nNumQueues)
                            {
                                this.m_lastQ = 0;
                            }
                            q = this.m_btQueues[this.m_lastQ++];
                            if (q.IsBusy() == false)
                            {
                                // Readify the next task
                                task = this.m_masterTaskQueue.Peek();
                                // Don't lose null's
                                if (task == null)
                                {
                                    System.Threading.Monitor.Pulse(this.m_objLock);
                                    return;
                                }

                                // Try to stick it in a Q
                                if (q.SubmitTask(task))
                                {
                                    // Make it official
                                    task = this.m_masterTaskQueue.Dequeue();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SubmitTaskAsyncWait_Work(object inTask)
        {
            BtTask task = (BtTask)(inTask);

            // Just dispatch...
            this.SubmitTask(task);
        }

        public bool IsAlive()
        {
            for (int cnt = 0; cnt < this.m_nNumQueues; cnt++)
            {
                // If any worker is alive, return true
                if (this.m_btQueues[cnt].IsApplicationAlive)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
