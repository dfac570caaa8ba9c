// Stand-in for the label print engine's task engines, open documents, engine settings and label format print task (print-server side), joined to the task queue of TaskManager.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace Seagull.BarTender.Print
{
    public enum SaveOptions { DoNotSaveChanges, SaveChanges }

    public enum VisibleWindows { None, InteractiveDialogs, All }

    /// <summary>Document limits handed to the engine when it starts (0: no limit).</summary>
    public class EngineSettings
    {
        public int OpenDocumentLimit { get; set; }
        public int OpenDocumentIdleTime { get; set; }
        public int OpenDocumentRefreshTime { get; set; }
    }

    /// <summary>A label format held open by a task engine.</summary>
    public class LabelFormatDocument : LabelFormat
    {
        public LabelFormatDocument(string fileName) : base(fileName) { }
    }

    /// <summary>The documents open in one task engine, keyed by full path.</summary>
    public class LabelFormatDocuments : IEnumerable<LabelFormatDocument>
    {
        private readonly List<LabelFormatDocument> _documents = new List<LabelFormatDocument>();

        public int Count { get { lock (_documents) return _documents.Count; } }

        /// <summary>Returns the open document of the file, reading the file first when it is not open.</summary>
        public LabelFormatDocument Open(string fileName)
        {
            string path = Path.GetFullPath(fileName);
            lock (_documents)
            {
                LabelFormatDocument document = _documents.Find(d => string.Equals(d.FileName, path, StringComparison.OrdinalIgnoreCase));
                if (document == null)
                {
                    document = new LabelFormatDocument(path);
                    document.Load();
                    _documents.Add(document);
                }
                return document;
            }
        }

        /// <summary>Closes the file's document; the stand-in never changes a file, so there is nothing to save.</summary>
        public void Close(string fileName, SaveOptions saveOptions)
        {
            string path = Path.GetFullPath(fileName);
            lock (_documents)
                _documents.RemoveAll(d => string.Equals(d.FileName, path, StringComparison.OrdinalIgnoreCase));
        }

        public void CloseAll()
        {
            lock (_documents)
                _documents.Clear();
        }

        public IEnumerator<LabelFormatDocument> GetEnumerator()
        {
            lock (_documents)
                return new List<LabelFormatDocument>(_documents).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Seagull.BarTender.PrintServer
{
    public enum TaskPriority { Lowest = -200, Low = -100, Normal = 0, High = 100 }

    /// <summary>One engine of the task manager: its open documents and window settings.</summary>
    public class TaskEngine
    {
        private readonly LabelFormatDocuments _documents = new LabelFormatDocuments();

        public LabelFormatDocuments Documents { get { return _documents; } }
        public IntPtr ParentWindow { get; set; }
        public bool TopMost { get; set; }
        public VisibleWindows VisibleWindows { get; set; }

        /// <summary>Stops the engine; its documents are closed.</summary>
        public void Terminate() { _documents.CloseAll(); }
    }

    public class TaskEngines : List<TaskEngine> { }

    public class TaskEventArgs : EventArgs
    {
        public TaskEventArgs(TaskEngine taskEngine) { TaskEngine = taskEngine; }
        public TaskEngine TaskEngine { get; private set; }
    }

    public partial class TaskManager
    {
        private readonly TaskEngines _engines = new TaskEngines();

        public TaskEngines TaskEngines { get { return _engines; } }

        private void StartEngines(int numberOfTaskEngines)
        {
            _engines.Clear();
            for (int i = 0; i < numberOfTaskEngines; i++)
                _engines.Add(new TaskEngine());
            _queue.Engine = _engines[0];
        }

        /// <summary>Takes a queued task off the queue before it runs; a running task finishes.</summary>
        public void AbortTask(Task task)
        {
            if (_queue != null && _queue.Remove(task))
                task.Abort(_queue.Engine);
        }
    }

    public partial class TaskQueue
    {
        private readonly List<Task> _pending = new List<Task>();

        internal TaskEngine Engine { get; set; }

        private void Enqueue(Task task)
        {
            lock (_pending)
                _pending.Add(task);
        }

        internal bool Remove(Task task)
        {
            lock (_pending)
                return _pending.Remove(task);
        }

        /// <summary>Runs the task on the queue's engine unless Clear or AbortTask took it off first.</summary>
        private void Run(Task task)
        {
            if (!Remove(task))
                return;
            task.Engine = Engine;
            task.Run();
        }

        /// <summary>Drops the tasks that wait in the queue.</summary>
        public void Clear()
        {
            lock (_pending)
                _pending.Clear();
        }
    }
}

namespace Seagull.BarTender.PrintServer.Tasks
{
    using Seagull.BarTender.PrintServer;

    public abstract partial class Task
    {
        public TaskEngine Engine { get; internal set; }
        public TaskPriority Priority { get; set; }

        public event EventHandler<TaskEventArgs> Completed;
        public event EventHandler<TaskEventArgs> Aborted;

        /// <summary>The task's own work, run on its engine; false fails the task.</summary>
        protected virtual bool OnRun() { return true; }

        internal void Abort(TaskEngine engine)
        {
            Status = TaskStatus.Aborted;
            EventHandler<TaskEventArgs> aborted = Aborted;
            if (aborted != null)
                aborted(this, new TaskEventArgs(engine));
        }

        private void RaiseCompleted()
        {
            EventHandler<TaskEventArgs> completed = Completed;
            if (completed != null)
                completed(this, new TaskEventArgs(Engine));
        }
    }

    /// <summary>
    /// Prints a label format: the file is read, the printer set on LabelFormat (when set) replaces
    /// the file's, OnPrinting may change the rest, and the resolved job is written as one text file
    /// into the job folder (LabelEngineSettings.JobFolder).
    /// </summary>
    public class PrintLabelFormatTask : Task
    {
        public enum SaveAfterPrintConditions { Always, IfFieldsChanged }


        public PrintLabelFormatTask(string fileName) : this(new LabelFormat(fileName)) { }
        public PrintLabelFormatTask(LabelFormat labelFormat) { LabelFormat = labelFormat; }

        public LabelFormat LabelFormat { get; private set; }
        public bool SaveAfterPrint { get; set; }
        public SaveAfterPrintConditions SaveAfterPrintCondition { get; set; }
        public bool CloseFormatAfterCompletion { get; set; } = true;

        /// <summary>The job file written by the run.</summary>
        public string JobFile { get; private set; }

        /// <summary>Called with the format read from the file, before it prints.</summary>
        protected virtual void OnPrinting(LabelFormat format) { }

        protected override void Execute()
        {
            LabelFormat format = new LabelFormat(LabelFormat.FileName);
            format.Load();
            if (!string.IsNullOrEmpty(LabelFormat.PrintSetup.PrinterName))
                format.PrintSetup.PrinterName = LabelFormat.PrintSetup.PrinterName;
            OnPrinting(format);

            StringBuilder job = new StringBuilder();
            job.AppendLine("Format: " + format.FileName);
            job.AppendLine("Printer: " + format.PrintSetup.PrinterName);
            job.AppendLine("Tray: " + format.PageSetup.Tray);
            job.AppendLine("Copies: " + format.PrintSetup.IdenticalCopiesOfLabel);
            job.AppendLine("Serialized: " + format.PrintSetup.NumberOfSerializedLabels);
            format.AppendValues(job);

            Directory.CreateDirectory(LabelEngineSettings.JobFolder);
            JobFile = LabelEngineSettings.NewJobFile("print");
            File.WriteAllText(JobFile, job.ToString(), Encoding.UTF8);
        }
    }
}

namespace Seagull.Interop
{
    using Seagull.BarTender.PrintServer;

    /// <summary>
    /// The licensed start of the engine. This stand-in has no licensed engine behind it: Start
    /// always refuses, so TaskManager stays null.
    /// </summary>
    public class SeagullProxy
    {
        public TaskManager TaskManager { get; private set; }

        /// <summary>The licence key stored for the proxy; none is stored here.</summary>
        protected string Internal { get { return null; } }

        public void Start(int numberOfTaskEngines, string id, string password, string licenseKey, EngineSettings engineSettings)
        {
            throw new InvalidOperationException("The print engine refused to start: no licensed engine is available.");
        }
    }

    /// <summary>A licence key string, held as given (the stand-in neither decrypts nor encrypts).</summary>
    public class LicenseKeyManaged
    {
        private string _key = string.Empty;

        public void DecryptFromString(string keyString, string code) { _key = keyString ?? string.Empty; }
        public string EncryptToString(string code) { return _key; }
        public string GetKeyString() { return _key; }
    }
}
