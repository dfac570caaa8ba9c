using System;

namespace Seagull.Security
{
    /// <summary>
    /// The security document as last read from the local cache file, shared by the process.
    /// </summary>
    internal static class SecurityDocCache
    {
        static readonly object _lock = new object();
        static SecurityXmlDoc _doc;
        static DateTime _fileTime;
        static DateTime _updateTime;

        /// <summary>
        /// Reads the cache file again, always or only when its write time changed. The update
        /// time moves forward on every read.
        /// </summary>
        public static void Refresh(RefreshCondition condition)
        {
            lock (_lock)
            {
                DateTime fileTime = StorageManager.GetCacheFileTime();

                if (_doc != null && condition == RefreshCondition.OnFileChanged && fileTime == _fileTime)
                    return;

                _doc = StorageManager.ReadCacheFile();
                _fileTime = fileTime;

                DateTime now = DateTime.Now;
                _updateTime = now > _updateTime ? now : _updateTime.AddTicks(1);
            }
        }

        public static SecurityXmlDoc CachedDoc
        {
            get
            {
                lock (_lock)
                {
                    if (_doc == null)
                        Refresh(RefreshCondition.OnFileChanged);

                    return _doc;
                }
            }
        }

        public static DateTime CachedDocLastUpdateTime
        {
            get { lock (_lock) { return _updateTime; } }
        }
    }
}
