using System;
using System.Collections.Generic;

namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>The documents held open in the engine, by full path, with the file's last write time (UTC) when opened.</summary>
    public class DocumentCacheInfo
    {
        private readonly Dictionary<string, DateTime> _documents = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        public void Add(string fullPath, DateTime lastWriteTimeUtc) { lock (_documents) _documents[fullPath] = lastWriteTimeUtc; }
        public void Update(string fullPath, DateTime lastWriteTimeUtc) { Add(fullPath, lastWriteTimeUtc); }
        public bool Contains(string fullPath) { lock (_documents) return _documents.ContainsKey(fullPath); }
        public void Clear() { lock (_documents) _documents.Clear(); }

        public bool GetLastModifiedTime(string fullPath, out DateTime lastWriteTimeUtc)
        {
            lock (_documents)
                return _documents.TryGetValue(fullPath, out lastWriteTimeUtc);
        }
    }
}
