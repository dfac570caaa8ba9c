/*
 * Builds a zip archive on top of Ionic.Zip's ZipFile from dump files, configuration collections
 * and user-chosen files, and writes it to the constructor's path when Save is called. Dump and
 * user files are flattened into "Dump" and "User Files" folders. A name already used in its folder
 * gets a numbered suffix, and such entries, along with vault items, are deferred: callbacks open
 * their streams only while Save writes them.
 */
using System;
using System.IO;
using Ionic.Zip;
using System.Collections.Specialized;

namespace SupportCollector
{
    internal class ZipPackage : ZipFile, IDisposable
    {
        private string _fileName;
        /// <summary>
        /// Maps each file name used in the archive to its source path, or to null when AddFile
        /// added the file directly; StringDictionary keys are case-insensitive, so "A.txt" and
        /// "a.txt" collide.
        /// </summary>
        private StringDictionary _userFiles = new StringDictionary();
        private StringDictionary _dumpFiles = new StringDictionary();
        private VaultHelper _vaultHelper = new VaultHelper();

        public ZipPackage(string fileName)
        {
            _fileName = fileName;
        }

        public new void Dispose()
        {
            base.Dispose();
        }

        public void AddDumpFiles(ref DumpFileCollector dumpFileCollection )
        { 
            foreach (var file in dumpFileCollection.Files)
            {
                string fName = Path.GetFileName(file);
                string fNameOnly = Path.GetFileNameWithoutExtension(file);
                string ext = Path.GetExtension(file);
                int counter = 1;
                bool isRenamed = false;
                // Example: a second app.dmp becomes app_1.dmp; a third tries app_1.dmp, finds it
                // taken, and becomes app_2.dmp.
                while (_dumpFiles.ContainsKey(fName))
                {
                    isRenamed = true;
                    fName = string.Format(fNameOnly + "_{0}" + ext, counter.ToString() );
                    counter++;
                }

                if (isRenamed)
                {
                    string zipName = "Dump" + "\\" + fName;
                    // The source file is opened only during Save, so it must still exist at that
                    // point.
                    base.AddEntry( zipName, this.OpenDumpFileForWrite, this.CloseDumpFile );
                    _dumpFiles.Add(fName, file); 
                }
                else
                {
                    base.AddFile(file, "Dump");
                    _dumpFiles.Add(fName, null); 
                }
            }
        }

        private Stream OpenDumpFileForWrite(string entryName)
        {
            Stream fileStream = Stream.Null;
            string fName = Path.GetFileName(entryName);
            // A null value means the name was recorded for a direct AddFile entry; Stream.Null
            // then gives an empty entry.
            if (_dumpFiles[fName] != null)
            {
                fileStream = File.Open(_dumpFiles[fName], FileMode.Open, FileAccess.Read);
            }
            return fileStream;
        }

        private void CloseDumpFile(string entryName, Stream dumpStream)
        {
            if (dumpStream != null)
            {
                dumpStream.Close();
            }
        }

        public void AddConfigurationFiles( ref ConfigurationFilesCollector configCollector )
        {
            foreach (var config in configCollector.Collections)
            {
                // All files of one collection go into that collection's ArchiveFolder inside the
                // archive.
                base.AddFiles( config.Files, config.ArchiveFolder );
            }
        }

        public void AddUserFile(string file )
        {
            bool isVaultFile = file.StartsWith(VaultHelper.VaultPrefix);
            // A vault item that the helper reports as missing is skipped without error.
            if (isVaultFile && !_vaultHelper.VaultItemExists(file))
                return;
            string fName = Path.GetFileName(file);
            string fNameOnly = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file);
            int counter = 1;
            bool isRenamed = false;
            while (_userFiles.ContainsKey(fName))
            {
                isRenamed = true;
                fName = string.Format(fNameOnly + "_{0}" + ext, counter.ToString() );
                counter++;
            }

            // Vault items always take the deferred path, because AddFile reads from a path on
            // disk.
            if (isRenamed || isVaultFile)
            {
                string zipName = "User Files" + "\\" + fName;
                base.AddEntry( zipName, this.OpenFileForWrite, this.CloseOpenFile );
                _userFiles.Add(fName, file); 
            }
            else
            {
                base.AddFile(file, "User Files");
                _userFiles.Add(fName, null); 
            }
        }

        public void Save()
        {
            // Writes to the name passed to the constructor; the sources of deferred entries are
            // opened here.
            base.Save( _fileName );
        }

        private Stream OpenFileForWrite(string entryName)
        {
            Stream fileStream = Stream.Null;
            string fName = Path.GetFileName(entryName);
            if (_userFiles[fName] != null)
            {
                // Stored paths that start with "lib:" are streamed from the vault helper, and all
                // others are opened read-only from disk.
                if( _userFiles[fName].StartsWith("lib:") )
                {
                    fileStream = _vaultHelper.GetVaultItemStream(_userFiles[fName]);
                }
                else
                {
                    fileStream = File.Open(_userFiles[fName], FileMode.Open, FileAccess.Read);
                }
            }

            return fileStream;
        }

        private void CloseOpenFile(string entryName, Stream openFileStream)
        {
            if (openFileStream != null)
            {
                openFileStream.Close();
            }
        }
    }
}
