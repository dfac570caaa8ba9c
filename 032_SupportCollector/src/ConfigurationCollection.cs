/*
 * Groups file paths that are stored together under one archive folder name, which is fixed at
 * construction.
 */
namespace SupportCollector {
    class ConfigurationCollection : BaseFileCollector
    {
        private string _archiveFolder;

        public ConfigurationCollection(string archiveFolder )
        {
            _archiveFolder = archiveFolder;
        }

        public void Add(string file )
        {
            _files.Add(file);
        }

        public string ArchiveFolder { get { return _archiveFolder; } }
    }
}
