using System;
using System.IO;

namespace Commander.Managed
{
    internal class Support
    {
        /// <summary>
        /// Finds a file name that is not currently in use nor exist, and then optionally open for write
        /// </summary>
        /// <param name="fileName">The expected file name. Upon exit if this methods it will be set to the ampended file if a name clash occurred</param>
        /// <param name="bOpen">If true then opens the file for write</param>
        public static FileStream FindAvailableFile(ref string fileName, bool bOpen) {

            int ordinal = 0;
            bool gotCandidate = false;

            string candidateName = fileName;
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            FileStream fsToOpen = null;

            // The directory must already exist; otherwise the loop would never find a name it can
            // create.
            if (! Directory.Exists(Path.GetDirectoryName(fileName)))
                throw new System.Exception();
            
            do {
                if (! File.Exists(candidateName))
                {
                    gotCandidate = true;
                    if (bOpen) {
                        try {
                            // CreateNew fails if another process created the file after the Exists
                            // check, and that failure moves the search on to the next ordinal.
                            fsToOpen = new FileStream(candidateName, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                            gotCandidate = fsToOpen.CanWrite;
                        } catch (System.Exception) {
                            if (! File.Exists(candidateName) && ! Directory.Exists(candidateName))
                                throw;
                            gotCandidate = false;
                        }
                    }
                }

                if (!gotCandidate)
                    candidateName = Path.GetDirectoryName(fileName) + "\\" + fileNameWithoutExtension + "(" + ++ordinal + ")" + extension;
                
            } while (!gotCandidate);

            fileName = candidateName;
            return fsToOpen;
        }

        /// <summary>
        /// Returns only the chosen name without creating the file, so the name can be taken by
        /// someone else before it is used.
        /// </summary>
        public static string FindAvailableFile(string fileName)
        {
            Support.FindAvailableFile(ref fileName, false);
            return fileName;
        }
    }
}
