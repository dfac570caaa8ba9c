using System.Threading;
using System.Collections.Generic;

namespace Seagull.Framework.Threading
{
    /// <summary>
    /// The ThreadMessgeQueue class supports the sharing of data between two
    /// supported worker threads.
    /// </summary>
    /// <typeparam name="T">Messages to be queued must be derived from this type.</typeparam>
    public class ThreadMessageQueue<T>
    {
        /// <summary>
        /// MessageAvailable is the only member needed by the worker thread to
        /// check for incoming messages.
        /// </summary>
        /// <seealso cref="T:System.Threading.WaitHandle.WaitOne()"/>
        /// <seealso cref="T:System.Threading.WaitHandle.WaitAny(WaitHandle[],int,bool,bool)"/>
        /// <remarks>
        /// As a one line example, check for incoming messages by adding
        /// <code>MessageQueue.MessageAvailable</code> to the array of WaitHandles
        /// used by WaitAny in the worker thread. Then have the worker thread call
        /// <see cref="M:Receive()"/> to retrieve exactly one message.
        /// </remarks>
        public WaitHandle MessageAvailable
        {
            get { return m_msgAvailable; }
        }

        /// <summary>
        /// Sends a message to the worker thread. This is thread safe.
        /// </summary>
        /// <param name="message">The message</param>
        public void Send(T message)
        {
            // Don't allow access to m_q while in the sender's thread.
            lock (m_q)
            {
                m_q.Enqueue(message);
                // Released inside the lock after the enqueue, so a thread woken by the semaphore
                // always finds a message to Receive; one signal per message sent.
                m_msgAvailable.Release();
            }
        }

        /// <summary>
        /// Retrieves a message from the queue. This is thread safe.
        /// </summary>
        /// <returns>The message</returns>
        /// <remarks>
        /// Regardless of the number of messages in the queue, one must be
        /// extracted via calling this function for each <see cref="MessageAvailable"/>
        /// event encountered.
        /// </remarks>
        public T Receive()
        {
            T receivedMsg = default(T);

            // Don't allow access to m_q while in the worker thread.
            lock (m_q)
            {
                // An empty queue gives default(T), null for reference types, which cannot be told
                // apart from a queued default value.
                if (m_q.Count > 0)
                {
                    receivedMsg = m_q.Dequeue();
                }
            }
            return receivedMsg;
        }

        /// <summary>
        /// Returns the message at the front of the queue without removing it. This is thread safe.
        /// </summary>
        /// <returns>The message at the front of the queue.</returns>
        public T Peek()
        {
            T receivedMsg = default(T);

            // Don't allow access to m_q while in the worker thread.
            lock (m_q)
            {
                if (m_q.Count > 0)
                {
                    receivedMsg = m_q.Peek();
                }
            }
            return receivedMsg;
        }

        /// <summary>
        /// Clears all messages from the queue. This is thread safe.
        /// </summary>
        public void Clear()
        {
            // Don't allow access to m_q while in the sender's thread.
            lock (m_q)
            {
                if (m_q.Count > 0)
                {
                    // Drain the pending signal of each discarded message, so the worker is not
                    // woken for messages that no longer exist.
                    for (int i = m_q.Count; i > 0; i--)
                    {
                        m_msgAvailable.WaitOne(0);
                    }
                    m_q.Clear();
                    m_q.TrimExcess();
                }
            }
        }

        private Queue<T> m_q = new Queue<T>();
        /// <summary>
        /// Starts with no signals and a limit of int.MaxValue, so Send does not block on the count.
        /// </summary>
        private Semaphore m_msgAvailable =
            new Semaphore(0, int.MaxValue);
    }
}
