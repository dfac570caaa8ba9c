using System;
using System.IO;
using System.Text;

namespace Seagull.Security
{
    /// <summary>
    /// Keeps the security document: the shared copy in the system database or in a shared file,
    /// as the document's SecurityStorage says, and the local cache file that permission checks
    /// read.
    /// </summary>
    public static class StorageManager
    {
        static string _cacheFilePath = Path.Combine(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull"),
            Path.Combine("Security", "SecurityCache.xml"));

        /// <summary>
        /// The local cache file of the security document.
        /// </summary>
        public static string CacheFilePath
        {
            get { return _cacheFilePath; }
            set { _cacheFilePath = value; }
        }

        internal static DateTime GetCacheFileTime()
        {
            return File.Exists(_cacheFilePath) ? File.GetLastWriteTimeUtc(_cacheFilePath) : DateTime.MinValue;
        }

        /// <summary>
        /// The cached document; a new document with security off when there is none or it does
        /// not read.
        /// </summary>
        internal static SecurityXmlDoc ReadCacheFile()
        {
            return ReadFile(_cacheFilePath) ?? new SecurityXmlDoc();
        }

        static SecurityXmlDoc ReadFile(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    SecurityXmlDoc doc = new SecurityXmlDoc();
                    if (doc.Load(File.ReadAllText(path)))
                        return doc;
                }
            }
            catch
            {
            }

            return null;
        }

        static void WriteFile(string path, string xml)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            File.WriteAllText(path, xml, Encoding.Unicode);
        }

        /// <summary>
        /// The current shared document, read from where the cached document says it is kept.
        /// </summary>
        public static SecurityXmlDoc GetSecurityXmlDocument()
        {
            SecurityXmlDoc doc = ReadCacheFile();
            SecurityStorageElement storage = doc.SecurityStorage;

            if (storage.IsDatabase)
            {
                string errMsg = null;
                SecurityXmlDoc shared = SystemDatabase.GetSecurityXmlDocument(ref errMsg);
                if (shared == null)
                    throw new Exception(errMsg);
                doc = shared;
            }
            else if (storage.Method == SecurityStorageElement.FileMethod)
            {
                doc = ReadFile(storage.File) ?? doc;
            }

            return doc;
        }

        /// <summary>
        /// Writes the document to its shared storage, then to the local cache file.
        /// </summary>
        public static void Save(SecurityXmlDoc doc)
        {
            string xml = doc.ToXml();
            SecurityStorageElement storage = doc.SecurityStorage;

            if (storage.IsDatabase)
                SystemDatabase.SaveSecurityXml(xml);
            else if (storage.Method == SecurityStorageElement.FileMethod && !string.IsNullOrEmpty(storage.File))
                WriteFile(storage.File, xml);

            WriteFile(_cacheFilePath, xml);
        }

        /// <summary>
        /// Brings the cache file up to date with the shared document.
        /// </summary>
        public static void VerifyCacheFile()
        {
            SecurityXmlDoc doc = GetSecurityXmlDocument();
            string xml = doc.ToXml();

            if (!File.Exists(_cacheFilePath) || File.ReadAllText(_cacheFilePath) != xml)
                WriteFile(_cacheFilePath, xml);
        }

        /// <summary>
        /// Leaves the cache file writable for the next save.
        /// </summary>
        public static void ResetCacheFilePermissions()
        {
            if (File.Exists(_cacheFilePath))
                File.SetAttributes(_cacheFilePath, FileAttributes.Normal);
        }
    }
}
