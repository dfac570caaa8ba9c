namespace Seagull.Framework.Threading
{
    using System;
    using System.Threading;

    /// <summary>
    /// Runs an <see cref="IThreadWorker"/> on a background thread: Initialize once, then Execute
    /// each time one of its wait handles is set or <see cref="SyncroTimeout"/> passes, until
    /// Execute returns false (a worker that NeedsReset is Reset instead and goes on when Reset
    /// returns true) or <see cref="Stop"/> is called; Shutdown runs last.
    /// </summary>
    public class TemplateThread
    {
        private readonly SyncroSet _syncroSet = new SyncroSet();
        private readonly ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
        private TimeSpan _syncroTimeout = TimeSpan.FromSeconds(1);
        private IThreadWorker _worker;
        private Thread _thread;

        public TemplateThread()
        {
            _syncroSet.Add(_shutdownEvent, true);
        }

        public IThreadWorker Worker
        {
            get { return _worker; }
            set { _worker = value; }
        }

        /// <summary>
        /// Gets or sets the longest wait between two Execute calls.
        /// </summary>
        public TimeSpan SyncroTimeout
        {
            get { return _syncroTimeout; }
            set { _syncroTimeout = value; }
        }

        /// <summary>
        /// Gets the handle that ended the last wait, or null when it timed out.
        /// </summary>
        public WaitHandle TriggeredHandle
        {
            get { return _syncroSet.TriggeredHandle; }
        }

        public bool IsRunning
        {
            get { return _thread != null && _thread.IsAlive; }
        }

        /// <summary>
        /// Gets whether the thread runs (same as <see cref="IsRunning"/>).
        /// </summary>
        public bool IsAlive
        {
            get { return IsRunning; }
        }

        /// <summary>
        /// Gets or sets the name the thread gets when it starts (the worker's type name when unset).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Sets a handle shared by several threads whose signal ends this one too.
        /// </summary>
        public WaitHandle GlobalShutdownEvent
        {
            set { _syncroSet.Add(value, true); }
        }

        /// <summary>
        /// True once the thread has been asked to end (Stop or a set shutdown handle).
        /// </summary>
        public bool ShutdownSignaled()
        {
            return _shutdownEvent.WaitOne(0);
        }

        /// <summary>
        /// Adds a handle whose signal wakes the worker; a shutdown handle ends the thread.
        /// </summary>
        public void AddWaitHandle(WaitHandle handle, bool isShutdown)
        {
            _syncroSet.Add(handle, isShutdown);
        }

        public bool Start()
        {
            if (_worker == null || IsRunning)
            {
                return false;
            }
            _shutdownEvent.Reset();
            _thread = new Thread(Run);
            _thread.IsBackground = true;
            _thread.Name = Name ?? _worker.GetType().Name;
            _thread.Start();
            return true;
        }

        /// <summary>
        /// Signals the thread to end and waits up to the timeout; true when it ended.
        /// </summary>
        public bool Stop(TimeSpan timeout)
        {
            _shutdownEvent.Set();
            if (_thread == null || _thread == Thread.CurrentThread)
            {
                return true;
            }
            return _thread.Join(timeout);
        }

        private void Run()
        {
            IThreadWorker worker = _worker;
            try
            {
                if (worker.Initialize(this))
                {
                    while (true)
                    {
                        int index = _syncroSet.WaitAny(_syncroTimeout);
                        if (index == SyncroSet.WaitError || _syncroSet.IsShutdownHandle(index))
                        {
                            break;
                        }
                        if (!Execute(worker))
                        {
                            break;
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                worker.OnException(ex);
            }
            try
            {
                worker.Shutdown(this);
            }
            catch (Exception ex)
            {
                worker.OnException(ex);
            }
        }

        /// <summary>
        /// An exception is handed to the worker and the loop goes on; a worker that then needs a
        /// reset goes on only when Reset returns true.
        /// </summary>
        private bool Execute(IThreadWorker worker)
        {
            bool goOn;
            try
            {
                goOn = worker.Execute(this);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                worker.OnException(ex);
                goOn = true;
            }
            if (worker.NeedsReset)
            {
                return worker.Reset(this);
            }
            return goOn;
        }
    }
}
