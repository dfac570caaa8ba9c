// Stand-in for the label print engine's print-server task manager and tasks: runs tasks in-process and "prints" by writing each resolved job as a text file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace Seagull.BarTender
{
    /// <summary>Where the stand-in engine writes print jobs: the appSettings key "LabelEngine.JobFolder", else a folder under the temp path.</summary>
    public static class LabelEngineSettings
    {
        private static string _jobFolder;

        public static string JobFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_jobFolder))
                    _jobFolder = ConfigurationManager.AppSettings["LabelEngine.JobFolder"];
                if (string.IsNullOrEmpty(_jobFolder))
                    _jobFolder = Path.Combine(Path.GetTempPath(), "LabelEngineJobs");
                return _jobFolder;
            }
            set { _jobFolder = value; }
        }

        private static int _jobNumber;

        /// <summary>The path of a new job file in the job folder: PREFIX-yyyyMMdd-HHmmss-NNNN.txt, NNNN the engine's next job number (one count for every kind of job, so no two files of a second share a name).</summary>
        internal static string NewJobFile(string prefix)
        {
            return Path.Combine(JobFolder, string.Format("{0}-{1:yyyyMMdd-HHmmss}-{2:D4}.txt", prefix, DateTime.Now, Interlocked.Increment(ref _jobNumber)));
        }
    }
}

namespace Seagull.BarTender.PrintServer
{
    public enum TaskStatus { Created, Running, Succeeded, Failed, Timeout, Aborted, Error, Completed = Succeeded }

    public partial class TaskManager : IDisposable
    {
        private TaskQueue _queue;

        public string EngineVersion { get { return "1.0"; } }
        public bool IsStarted { get { return _queue != null; } }

        public TaskQueue TaskQueue
        {
            get
            {
                if (_queue == null)
                    throw new InvalidOperationException("The task manager is not started.");
                return _queue;
            }
        }

        /// <summary>Starts the engine; the stand-in runs its tasks in the caller's process.</summary>
        public void Start(int numberOfTaskEngines)
        {
            if (numberOfTaskEngines < 1)
                throw new ArgumentOutOfRangeException("numberOfTaskEngines");
            _queue = new TaskQueue();
            StartEngines(numberOfTaskEngines);
        }

        public void Stop() { _queue = null; }
        public void Terminate() { Stop(); }
        public void Dispose() { Stop(); }
    }

    public partial class TaskQueue
    {
        private readonly object _lock = new object();

        /// <summary>Runs the task on a worker thread and waits up to timeout milliseconds (-1: no limit).</summary>
        public TaskStatus QueueTaskAndWait(Task task, int timeout)
        {
            Enqueue(task);
            // All tasks take this one lock and run on the queue's single engine, the first one
            // started. So this stub runs tasks one at a time whatever the number of engines, while
            // the print server spreads tasks over its engines in parallel.
            Thread worker = new Thread(() => { lock (_lock) Run(task); });
            worker.IsBackground = true;
            worker.Start();
            if (!worker.Join(timeout < 0 ? Timeout.Infinite : timeout))
                return TaskStatus.Timeout;
            return task.Status;
        }

        public void QueueTask(Task task)
        {
            Enqueue(task);
            ThreadPool.QueueUserWorkItem(_ => { lock (_lock) Run(task); });
        }
    }
}

namespace Seagull.BarTender.PrintServer.Tasks
{
    using Seagull.BarTender.PrintServer;

    public abstract partial class Task
    {
        private readonly Messages _messages = new Messages();

        public TaskStatus Status { get; private set; }
        public bool IsComplete { get { return Status == TaskStatus.Succeeded; } }
        public Messages Messages { get { return _messages; } }

        internal void Run()
        {
            Status = TaskStatus.Running;
            try
            {
                Execute();
                Status = _messages.Any(m => m.Severity == MessageSeverity.Error) ? TaskStatus.Failed : TaskStatus.Succeeded;
            }
            catch (Exception ex)
            {
                _messages.Add(new Message(ex.Message, 0, MessageSeverity.Error, GetType().Name));
                Status = TaskStatus.Failed;
            }
            RaiseCompleted();
        }

        protected virtual void Execute()
        {
            if (!OnRun())
                throw new InvalidOperationException(GetType().Name + " did not run.");
        }
    }

    /// <summary>Reads a label format's data (setup, substrings, prompts, fields).</summary>
    public class GetLabelFormatTask : Task
    {
        public GetLabelFormatTask(LabelFormat labelFormat) { LabelFormat = labelFormat; }
        public GetLabelFormatTask(string fileName) : this(new LabelFormat(fileName)) { }

        public LabelFormat LabelFormat { get; private set; }
        /// <summary>
        /// This stub never reads this flag. The format is only loaded here and never opened in an
        /// engine's documents, so nothing stays open to close. The real task uses the flag to
        /// choose whether its engine closes the format after the task.
        /// </summary>
        public bool CloseFormatAfterCompletion { get; set; } = true;

        protected override void Execute() { LabelFormat.Load(); }
    }

    /// <summary>
    /// Runs an XML script: each print of each command, RepeatCount times, is resolved against its
    /// label format (overrides applied) and written as one text file into the job folder.
    /// </summary>
    public class XMLScriptTask : Task
    {
        private readonly string _source;
        private readonly XMLSourceType _sourceType;
        private readonly List<string> _jobFiles = new List<string>();

        public XMLScriptTask(string source, XMLSourceType sourceType) { _source = source; _sourceType = sourceType; }

        public bool CloseFormatsAfterCompletion { get; set; } = true;

        /// <summary>The job files written by the run.</summary>
        public IList<string> JobFiles { get { return _jobFiles; } }

        protected override void Execute()
        {
            XmlScript script;
            string baseFolder;
            if (_sourceType == XMLSourceType.File)
            {
                using (Stream stream = File.OpenRead(_source))
                    script = XmlScript.Deserialize(stream, true);
                baseFolder = Path.GetDirectoryName(Path.GetFullPath(_source));
            }
            else
            {
                script = XmlScript.Deserialize(_source);
                baseFolder = Environment.CurrentDirectory;
            }
            if (script.HasUnsupportedElements)
                Messages.Add(new Message("The script holds elements that are not supported; they were skipped.", 0, MessageSeverity.Warning, "Script"));
            Directory.CreateDirectory(LabelEngineSettings.JobFolder);
            foreach (XmlScriptCommand command in script.Commands ?? new XmlScriptCommand[0])
            {
                int repeat = Math.Max(1, command.RepeatCount);
                for (int r = 0; r < repeat; r++)
                    foreach (XmlScriptCommandPrint print in command.Prints ?? new XmlScriptCommandPrint[0])
                        PrintOne(print, baseFolder);
            }
        }

        private void PrintOne(XmlScriptCommandPrint print, string baseFolder)
        {
            string fileName = print.Format == null ? null : print.Format.Value;
            if (string.IsNullOrEmpty(fileName))
            {
                Messages.Add(new Message("A print command names no label format.", 0, MessageSeverity.Error, "Print"));
                return;
            }
            LabelFormat format = new LabelFormat(Path.Combine(baseFolder, fileName));
            try
            {
                format.Load();
            }
            catch (Exception ex)
            {
                Messages.Add(new Message(string.Format("Cannot open label format '{0}': {1}", fileName, ex.Message), 0, MessageSeverity.Error, "Print"));
                return;
            }
            PrintSetupFullType setup = print.PrintSetup ?? new PrintSetupFullType();
            foreach (NamedSubStringType named in print.NamedSubStrings ?? new List<NamedSubStringType>())
            {
                SubString subString = format.SubStrings[named.Name];
                if (subString == null)
                    Messages.Add(new Message(string.Format("The label format has no substring '{0}'.", named.Name), 0, MessageSeverity.Warning, "Print"));
                else
                    subString.Value = named.Value;
            }
            foreach (QueryPromptType prompt in print.QueryPrompts ?? new List<QueryPromptType>())
            {
                QueryPrompt queryPrompt = format.QueryPrompts[prompt.Name];
                if (queryPrompt == null)
                    Messages.Add(new Message(string.Format("The label format has no query prompt '{0}'.", prompt.Name), 0, MessageSeverity.Warning, "Print"));
                else
                    queryPrompt.Value = prompt.Value;
            }

            StringBuilder job = new StringBuilder();
            job.AppendLine("Format: " + format.FileName);
            job.AppendLine("Printer: " + (setup.Printer ?? format.PrintSetup.PrinterName));
            job.AppendLine("Tray: " + (setup.PaperTray ?? format.PageSetup.Tray));
            job.AppendLine("Copies: " + (setup.IdenticalCopiesOfLabel ?? format.PrintSetup.IdenticalCopiesOfLabel.ToString()));
            job.AppendLine("Serialized: " + (setup.NumberSerializedLabels ?? format.PrintSetup.NumberOfSerializedLabels.ToString()));
            job.AppendLine("Prompting: " + ((setup.EnablePromptingSpecified ? setup.EnablePrompting : format.PrintSetup.EnablePrompting) ? "yes" : "no"));
            if (setup.UseDatabaseSpecified && setup.UseDatabase)
                job.AppendLine("RecordRange: " + (setup.RecordRange ?? format.PrintSetup.RecordRange));
            if (print.MediaHandling != null)
                job.AppendLine(string.Format("MediaHandling: {0}, {1}, {2}, {3}", print.MediaHandling.Action, print.MediaHandling.Occurrence,
                    print.MediaHandling.DataItemName, print.MediaHandling.NumberLabels));
            format.AppendValues(job);

            string path = LabelEngineSettings.NewJobFile("job");
            File.WriteAllText(path, job.ToString(), new UTF8Encoding(false));
            _jobFiles.Add(path);
        }
    }
}
