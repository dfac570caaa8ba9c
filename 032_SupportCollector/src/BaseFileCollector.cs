/*
 * Tracks a set of file paths for its subclasses to fill and reports their count, a copy of the
 * paths and their combined size.
 */
using System.IO;
using System.Collections.Specialized;

namespace SupportCollector
{
    class BaseFileCollector
    {
        protected StringCollection _files = new StringCollection();
        public BaseFileCollector() { }

        /// <summary>
        /// Sums lengths at read time and skips paths that no longer exist, so the total can change
        /// between reads while Count still includes missing files.
        /// </summary>
        public long TotalSize
        { 
            get
            {
                long totalSize = 0;
                foreach (var file in _files)
                {
                    if (File.Exists(file))
                    {
                        FileInfo info = new FileInfo(file);
                        totalSize += info.Length;
                    }
                }
                return totalSize;
            }
        }

        /// <summary>
        /// Returns a copy, so changing the array leaves _files untouched.
        /// </summary>
        public string[] Files
        {
            get
            {
                string[] files = new string[_files.Count];
                _files.CopyTo(files, 0);
                return files;
            }
        }

        public int Count { get{ return _files.Count; } }
    }
}
