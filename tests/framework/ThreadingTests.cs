/*
 * Tests the worker thread template with a worker driven by a message queue, and a culture read
 * from the registry. QueueWorker registers the queue's signal in Initialize, and Execute receives
 * one message per wakeup from that signal. It logs the message, throws on "fail" after setting
 * NeedsReset, and returns false on "stop" to end the run. Reset, Shutdown and OnException append
 * to the same log, so each test checks the lifecycle order through its entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Seagull.Framework.Threading;
using Seagull.Framework.Utility;
using Xunit;

namespace Seagull.Tests.Framework
{
    public class ThreadingTests
    {
        class QueueWorker : IThreadWorker
        {
            /// <summary>
            /// Messages sent from the test thread are received on the worker thread in Execute.
            /// </summary>
            public readonly ThreadMessageQueue<string> Queue = new ThreadMessageQueue<string>();
            public readonly List<string> Log = new List<string>();
            public bool NeedsReset { get; set; }

            public bool Initialize(TemplateThread context)
            {
                context.AddWaitHandle(Queue.MessageAvailable, false);
                return true;
            }

            public bool Execute(TemplateThread context)
            {
                // A wakeup not caused by the queue keeps the loop running without receiving
                // anything.
                if (context.TriggeredHandle != Queue.MessageAvailable)
                {
                    return true;
                }
                string message = Queue.Receive();
                if (message == "fail")
                {
                    // NeedsReset is set before throwing. The first test's expected log shows the
                    // exception followed by "reset".
                    NeedsReset = true;
                    throw new InvalidOperationException(message);
                }
                Log.Add(message);
                // Returning false on "stop" ends the run, after which "shutdown" is logged.
                return message != "stop";
            }

            public bool Reset(TemplateThread context)
            {
                Log.Add("reset");
                NeedsReset = false;
                return true;
            }

            public bool Shutdown(TemplateThread context)
            {
                Log.Add("shutdown");
                return true;
            }

            public void OnException(Exception ex)
            {
                Log.Add("exception " + ex.Message);
            }
        }

        [Fact]
        public void WorkerRunsQueuedMessagesUntilItStops()
        {
            QueueWorker worker = new QueueWorker();
            // A 50 ms SyncroTimeout keeps the loop cycling quickly while the messages are queued.
            TemplateThread thread = new TemplateThread { Worker = worker, SyncroTimeout = TimeSpan.FromMilliseconds(50) };
            Assert.True(thread.Start());
            worker.Queue.Send("a");
            worker.Queue.Send("fail");
            worker.Queue.Send("b");
            worker.Queue.Send("stop");

            // Waits up to 5 seconds for the thread to end after "stop".
            Assert.True(SpinWait.SpinUntil(() => !thread.IsRunning, 5000));
            // "fail" is never logged as a message, yet the following "b" is still handled after
            // the reset.
            Assert.Equal(new[] { "a", "exception fail", "reset", "b", "stop", "shutdown" }, worker.Log);
        }

        [Fact]
        public void StopEndsAWaitingWorker()
        {
            QueueWorker worker = new QueueWorker();
            // A one-minute timeout means the worker is waiting when Stop is called. Stop must
            // still end it within 5 seconds, running only Shutdown.
            TemplateThread thread = new TemplateThread { Worker = worker, SyncroTimeout = TimeSpan.FromMinutes(1) };
            thread.Start();
            Assert.True(thread.Stop(TimeSpan.FromSeconds(5)));
            Assert.Equal(new[] { "shutdown" }, worker.Log);
        }

        [Fact]
        public void UICultureComesFromTheRegistry()
        {
            // The current culture name is saved so the registry value can be restored in finally.
            string saved = CultureSupport.CurrentCultureName;
            CultureInfo seen = null;
            try
            {
                Assert.True(CultureSupport.SetCultureRegistryValue(new CultureInfo("de-DE")));
                // A fresh thread is used because UpdateCurrentUICulture sets the calling thread's
                // UI culture, and the check reads it there.
                Thread thread = new Thread(() => { CultureSupport.UpdateCurrentUICulture(); seen = Thread.CurrentThread.CurrentUICulture; });
                thread.Start();
                thread.Join();
            }
            finally
            {
                CultureSupport.SetCultureRegistryValue(new CultureInfo(saved));
            }
            // Checked after the registry is restored. The value was captured by the worker thread
            // before it was joined.
            Assert.Equal("de-DE", seen.Name);
        }
    }
}
