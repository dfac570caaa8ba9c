/*
 * Queued task that gathers the file names of the documents the print engine has open into a list,
 * which the caller reads after the task has run; it then finishes through the base Task's run
 * logic.
 */
using System;
using System.Collections.Generic;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BarTender.Print;


namespace PrintStation.Tasks
{
    public class BtTask_GetOpenDocument : Task
    {
        public BtTask_GetOpenDocument()
        {
            OpenDocumentPathsCollection = new List<string>();
        }

        public List<string> OpenDocumentPathsCollection { get; private set; }

        protected override bool OnRun()
        {
            foreach (LabelFormatDocument item in Engine.Documents)
            {
                try
                {
                    // The Contains check keeps each path only once even when the same file is open
                    // more than once, and a failing read skips only that one document.
                    if (!OpenDocumentPathsCollection.Contains(item.FileName))
                    {
                        OpenDocumentPathsCollection.Add(item.FileName);
                    }
                }
                catch { } // usually invalid file path.
            }

            return base.OnRun();
        }
    }
}
