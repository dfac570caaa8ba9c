/*
 * Groups wait handles so a caller can wait on any or all of them, and flags some as shutdown
 * handles. Add, Remove and Clear edit a list of SyncroItem entries and drop the cached handle
 * array. PrepareWaitHandles rebuilds that array from the list, in list order, before WaitAny or
 * WaitAll uses it. WaitAny stores its result index, and TimedOut, ErroredOut, TriggeredIndex and
 * TriggeredHandle read that stored value.
 */
namespace Seagull.Framework.Threading
{
    #region using

    using System;
    using System.Threading;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// This class represents the handles information
    /// </summary>
    internal class SyncroItem
    {
        private WaitHandle m_handle;
        private bool m_bIsShutdown;

        public WaitHandle Handle
        {
            get { return m_handle; }
            set { m_handle = value; }
        }

        public bool IsShutdown
        {
            get { return m_bIsShutdown; }
            set { m_bIsShutdown = value; }
        }

        internal SyncroItem() {}

        internal SyncroItem(WaitHandle handle, bool bIsShutdown)
        {
            m_handle = handle;
            m_bIsShutdown = bIsShutdown;
        }

        /// <summary>
        /// Compares the WaitHandle references only, so two items wrapping the same handle match
        /// whatever their shutdown flags; Add and Remove use this to find entries.
        /// </summary>
        public bool HandleMatches(SyncroItem si)
        {
            return (si.m_handle == m_handle) ? true : false;
        }
    }

    /// <summary>
    /// This class represents a set of wait handles that make up an event
    /// to be waited upon.
    /// </summary>
    public class SyncroSet
    {
        /// <summary>
        /// Index meaning no wait ran or the set was empty; it cannot clash with a real index or
        /// with WaitHandle.WaitTimeout.
        /// </summary>
        public static readonly int WaitError = -1;

        private List<SyncroItem> m_syncroItems = new List<SyncroItem>();
        /// <summary>
        /// Cached array handed to WaitHandle; any change to the list sets it to null so
        /// PrepareWaitHandles rebuilds it.
        /// </summary>
        WaitHandle[] m_waitHandles;
        /// <summary>
        /// Starts at WaitError, so ErroredOut is true before any WaitAny call.
        /// </summary>
        int m_handleIndex = WaitError;

        #region public properties
        /// <summary>
        /// Only WaitAny updates the stored index; WaitAll leaves it unchanged.
        /// </summary>
        public bool TimedOut
        {
            get { return (m_handleIndex == WaitHandle.WaitTimeout) ? true : false; }
        }

        public bool ErroredOut
        {
            get { return (m_handleIndex == WaitError) ? true : false; }
        }

        public int TriggeredIndex
        {
            get { return m_handleIndex; }
        }

        public int Count
        {
            get
            {
              if (m_syncroItems != null)
                return m_syncroItems.Count;
              return 0;
            }
        }

        public WaitHandle TriggeredHandle
        {
            get
            {
                // After Add, Remove or Clear the cached array is null, so this returns null even
                // though the earlier index is still stored.
                if ((m_handleIndex == WaitError) || (m_handleIndex == WaitHandle.WaitTimeout))
                    return null;
                if (null == m_waitHandles)
                    return null;
                if ((m_handleIndex < 0) || m_handleIndex >= m_waitHandles.Length)
                    return null;
                return m_waitHandles[m_handleIndex];
            }
        }
        #endregion

        #region public methods
        public int WaitAny(TimeSpan timeout)
        {
            // Reset first so that an empty set reports ErroredOut rather than a stale index from
            // an earlier wait.
            m_handleIndex = WaitError;

            if (!PrepareWaitHandles())
                return WaitError;

            // Example: with three handles where only the second is signaled, this stores 1, and
            // TriggeredHandle then returns the second handle added.
            m_handleIndex = WaitHandle.WaitAny(m_waitHandles, timeout, false);

            return m_handleIndex;
        }

        public bool WaitAll(TimeSpan timeout)
        {
            if (!PrepareWaitHandles())
                return false;

            // The result is only returned, not stored; an empty set returns false, the same as a
            // timeout.
            return WaitHandle.WaitAll(m_waitHandles, timeout, false);
        }

        /// <summary>
        /// Adds a Handle to be synced-on.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="bIsShutdown"></param>
        public void Add(WaitHandle handle, bool bIsShutdown)
        {
            if (null == handle)
                return;

            SyncroItem si = new SyncroItem(handle, bIsShutdown);

            // already in there?
            if (null != m_syncroItems.Find(si.HandleMatches))
                return;

            m_syncroItems.Add(si);
            // Drops the cache so the next wait includes the new handle.
            m_waitHandles = null;
        }

        /// <summary>
        /// Removes a Handle from the list.
        /// </summary>
        /// <param name="handle"></param>
        public void Remove(WaitHandle handle)
        {
            // A null handle removes nothing, because Add never stores a null handle.
            if (0 == m_syncroItems.Count)
                return;

            SyncroItem si = new SyncroItem(handle, false);

            for (int i = 0; i < m_syncroItems.Count; i++)
            {
                if (m_syncroItems[i].HandleMatches(si))
                {
                    // Stops at the first match; Add keeps handles unique, so there is at most one.
                    m_syncroItems.RemoveAt(i);
                    m_waitHandles = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Clear the Sync Items
        /// </summary>
        public void Clear()
        {
            if (m_syncroItems != null)
               m_syncroItems.Clear();
            m_waitHandles = null;
        }

        /// <summary>
        /// Determines if any events with the IsShutdown flag are set.
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        public bool IsShutdownSignaled()
        {
            if (0 == m_syncroItems.Count)
                return false;

            foreach (SyncroItem si in m_syncroItems)
            {
                if (si.IsShutdown)
                {
                    // Polls with a zero timeout so this never blocks; for an auto-reset event a
                    // successful poll also consumes the signal.
                    if (si.Handle.WaitOne(TimeSpan.Zero, false))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The index is into the list, which has the same order as the wait array, so an index
        /// returned by WaitAny can be passed here if the list has not changed since.
        /// </summary>
        public bool IsShutdownHandle(int index)
        {
            if (m_syncroItems == null ||
                index < 0 || index >= m_syncroItems.Count)
            {
                return false;
            }

            return m_syncroItems[index].IsShutdown;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Create an array of WaitHandles and take care of the
        /// housekeeping issues associated with an empty list
        /// or a call-after-change nature.
        /// </summary>
        /// <returns></returns>
        protected bool PrepareWaitHandles()
        {
            // make sure list isn't empty
            if (null == m_syncroItems || 0 == m_syncroItems.Count)
                return false;

            // Reuses the cache when its length matches; every change also sets it to null, so an
            // outdated array of equal length is never kept.
            if (m_waitHandles != null && m_syncroItems.Count == m_waitHandles.Length)
                return true;

            m_waitHandles = null;

            m_waitHandles = new WaitHandle[m_syncroItems.Count];

            for (int i = 0; i < m_syncroItems.Count; i++)
            {
                m_waitHandles[i] = m_syncroItems[i].Handle;
            }
            return true;
        }

        #endregion
    }
}
