using System;
using System.Collections.Generic;
using System.Threading;
using BarTender;

namespace Seagull.BtPool
{
    /// <summary>
    /// Wraps one engine instance with its own consumer thread, which runs tasks one at a time. The
    /// running task stays in m_taskQ until it finishes, so IsBusy stays true for its whole run.
    /// </summary>
    public class BtQueue : IDisposable
    {
        private Thread m_queueThread;
        private Queue<BtTask> m_taskQ = new Queue<BtTask>();
        private BtApp m_btApp;
        private bool m_bDisposed;
        private object m_objLock = new object();

        /// <summary>
        /// Throws when the engine is not alive, which makes BtPool stop creating queues at this
        /// one.
        /// </summary>
        public BtQueue()
        {
            this.m_btApp = new BtApp();
            // Will start if not already up
            this.m_btApp.Initialize();
            // Raise an exception if can't, any reason
            if(!this.m_btApp.IsAlive())
            {
                throw new Exception("Can't start BarTender");
            }
            // Startup consumer thread
            this.m_queueThread = new Thread(new ThreadStart(this.Consume));
            this.m_queueThread.Start();
            // Make sure it's alive
            do
            {
            } while (!this.m_queueThread.IsAlive);
        }

        ~BtQueue()
        {
            lock (this.m_objLock)
            {
                this.Dispose(false);
            }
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
        /// Posts the null stop signal and waits for the consumer's pulse, then closes the engine
        /// only after the thread no longer uses it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this.m_objLock)
            {
                if (!this.m_bDisposed)
                {
                    // Just posting null, dispose happens before thread can kill it self knocking us unfortunately out
                    this.SubmitTask(null);
                    System.Threading.Monitor.Wait(this.m_objLock);

                    this.m_btApp.Close();
                }

                this.m_bDisposed = true;
            }
        }

        /// <summary>
        /// Restarts a dead engine before accepting a task. If the restart fails, false is returned
        /// and the task is not queued. A null stop request skips these checks.
        /// </summary>
        public bool SubmitTask(BtTask task)
        {
            bool bOK = false;
            // Lock access
            lock (this.m_objLock)
            {
                //Abort condition
                if (task != null)
                {
                    // If BT is closed
                    if (!this.m_btApp.IsAlive())
                    {
                        // Clean up old object
                        this.m_btApp.Dispose();
                        this.m_btApp = new BtApp();
                        this.m_btApp.Initialize();
                        if (!this.m_btApp.IsAlive())
                        {
                            // Give Up...
                            return false;
                        }
                    }
                    // If the task needs it, give it our
                    task.BarTenderApplication = this.m_btApp;
                }
                // Stuff it was a request or a NULL abort request
                this.m_taskQ.Enqueue(task);

                // Signal consumer that task has arrived
                System.Threading.Monitor.Pulse(this.m_objLock);
                bOK = true;
            }
            return bOK;
        }

        /// <summary>
        /// Is this Q handing a task?
        /// </summary>
        public bool IsBusy()
        {
            // Is current task done
            bool bRet;
            lock (this.m_objLock)
            {
                // The count includes the task that is currently running.
                bRet = this.m_taskQ.Count != 0;
            }
            return bRet;
        }

        private void Consume()
        {
            try
            {
                // Forever
                while (true)
                {
                    // This is primarily so we can exit gracefully
                    BtTask task;
                    lock (this.m_objLock)
                    {
                        // Wait until there are new tasks
                        // Return if abort request received
                        while (this.m_taskQ.Count == 0)
                        {
                            System.Threading.Monitor.Wait(this.m_objLock);
                        }

                        // There must be now at least one task

                        task = this.m_taskQ.Peek();

                        // Allow final pickup of no task, exit without deque
                        if (task == null)
                        {
                            // Pulse wakes the Wait in Dispose. The null is removed here so the
                            // queue reads as idle afterwards.
                            System.Threading.Monitor.Pulse(this.m_objLock);
                            this.m_taskQ.Dequeue();
                            return;
                        }
                    }

                    //Tell the masternqueue that we've got this task
                    task.TaskSubmitted.Set();

                    TimerCallback callback;
                    System.Threading.Timer timer;
                    if (task.TimeLimit != -1)
                    {
                        // Setup the timeout, to restart BT if the request times out
                        callback = new TimerCallback(this.Reset);
                        // One-shot timer: it fires after TimeLimit ms, and the period of -1 stops
                        // it repeating. If the task overruns, Reset runs on a timer thread.
                        timer = new System.Threading.Timer(callback, this, task.TimeLimit, -1);

                        // Run this task
                        task.Run();

                        // The timer is stopped before disposal so that Reset cannot fire after the
                        // task has finished.
                        timer.Change(-1, -1);
                        timer.Dispose();
                    }
                    else
                    {
                        // Run this task
                        task.Run();
                    }

                    // The task is dequeued only after Run returns. This is the point where IsBusy
                    // turns false.
                    lock (this.m_objLock)
                    {
                        // TurfIt...
                        this.m_taskQ.Dequeue();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
        }
        /// <summary>
        /// Timeout recovery. It drops the running task, replaces the engine, aborts the old
        /// consumer and starts a new one. TaskComplete is not set, so a waiter ends by its own
        /// timeout.
        /// </summary>
        private void Reset(object stateInfo)
        {
            lock (this.m_objLock)
            {
                if (this.m_taskQ.Count > 0)
                {
                    this.m_taskQ.Dequeue();
                }
                if (this.m_btApp != null)
                {
                    this.m_btApp.Dispose();
                }
                this.m_btApp = new BtApp();
                // Will start if not already up
                this.m_btApp.Initialize();
                this.m_queueThread.Abort();

                // Startup consumer thread
                this.m_queueThread = new Thread(new ThreadStart(this.Consume));
                this.m_queueThread.Start();
                // Make sure it's alive
                do
                {
                } while (!this.m_queueThread.IsAlive);
            }
        }

        /// <summary>
        /// Is the Bart Process alive
        /// </summary>
        public bool IsApplicationAlive
        {
            get
            {
                return this.m_btApp.Application != null && this.m_btApp.IsAlive();
            }
        }

        /// <summary>
        /// Check for the BT version
        /// </summary>
        /// <param name="majorRequired">Required major version</param>
        /// <param name="minorRequired">Required minor version</param>
        /// <param name="servicePackRequired">Required SP, use 0 if just looking for the version, not in SP</param>
        public bool IsAppVersionOrGreater(int majorRequired, string minorRequired, int servicePackRequired)
        {
            if (!this.IsApplicationAlive)
            {
                return false;
            }

            // Get the actual
            string appVersion = this.m_btApp.Application.FullVersion;
            // Long version strings can be dropped
            string[] verParts = appVersion.Split('.');
            int app = 0;
            // An unparsable major becomes 0 and compares as older.
            int.TryParse(verParts[0], out app);    //Drop any parse errors

            // Do the comparison
            bool ok = true;
            if (majorRequired > app)
            {
                ok = false;
            }
            else if (majorRequired < app)
            {
                ok = true;
            }
            else
            {
                // Deal with minors
                // Divide at the service pack boundary
                string[] minors = verParts[1].Split(' ');
                string appMinor = minors[0];
                // Pad these out so we can compare the full minor string, not as int
                int padNumber = Math.Max(minorRequired.Length, appMinor.Length);
                appMinor = appMinor.PadRight(padNumber, '0');
                minorRequired = minorRequired.PadRight(padNumber, '0');

                if (minorRequired.CompareTo(appMinor) > 0)
                {
                    ok = false;
                }
                else if (minorRequired.CompareTo(appMinor) < 0)
                {
                    ok = true;
                }
                else if (ok && servicePackRequired > 0)
                {
                    // Deal with SP's if the request is for one
                    if (minors.Length > 1)
                    {
                        // The first two characters are removed, so "SP3" gives 3. A token that
                        // fails to parse counts as 0.
                        string spa = minors[1].Remove(0,2);  //Remove the SP and space
                        int app_minor_sp = 0;
                        int.TryParse(spa, out app_minor_sp);    //Drop any parse errors
                        ok = app_minor_sp >= servicePackRequired;
                    }
                    else
                    {
                        //No SP's, no do
                        ok = false;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Get BT app's version
        /// </summary>
        public string AppFullVersion
        {
            get
            {
                if (this.m_btApp.Application == null)
                {
                    return String.Empty;
                }

                return this.m_btApp.Application.FullVersion;
            }
        }
    }
}
