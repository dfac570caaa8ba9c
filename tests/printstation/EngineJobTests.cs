using System;
using System.IO;
using System.Linq;
using System.Threading;
using PrintStation.Support;
using PrintStation.Tasks;
using PrintStation.UI.MessageResponse;
using Seagull.BarTender;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Xunit;

namespace Seagull.Tests.PrintStation
{
    /// <summary>
    /// P5.1, P5.3, P5.4: the engine start is refused by the licensed proxy, so the print paths are
    /// tried from behind it, on the engine stand-in's task manager started directly.
    /// </summary>
    public class EngineJobTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "printstation-" + Guid.NewGuid().ToString("N"));
        private readonly TaskManager _taskManager = new TaskManager();

        public EngineJobTests()
        {
            Directory.CreateDirectory(_dir);
            LabelEngineSettings.JobFolder = Path.Combine(_dir, "jobs");
            _taskManager.Start(1);
        }

        public void Dispose()
        {
            _taskManager.Dispose();
            Directory.Delete(_dir, true);
        }

        private string Label(string name, params string[] lines)
        {
            string path = Path.Combine(_dir, name + ".btw");
            File.WriteAllText(path, "# label format\n" + string.Join("\n", lines) + "\n");
            return path;
        }

        /// <summary>Queues the task as the wizards do and waits for its Completed event.</summary>
        private TaskStatus Run(Task task)
        {
            using (ManualResetEventSlim completed = new ManualResetEventSlim())
            {
                task.Completed += (sender, e) => completed.Set();
                _taskManager.TaskQueue.QueueTask(task);
                Assert.True(completed.Wait(10000));
                return task.Status;
            }
        }

        [Fact]
        public void EngineStartIsRefusedByTheLicensedProxy()
        {
            LicensedTaskManager proxy = new LicensedTaskManager();
            Assert.Throws<InvalidOperationException>(() => proxy.Start(1, new EngineSettings()));
            Assert.Null(proxy.TaskManager);
            Assert.False(proxy.IsVersionOrBetter("9.3"));
        }

        [Fact]
        public void PrintWizardStepsPrintWithTheChosenPrinterAndCopies()
        {
            string file = Label("shipping", "Printer: Front", "Copies: 2", "SubString: Name = Widget");

            // Reading page: the format is read and kept open.
            LabelFormat format = new LabelFormat(file);
            GetLabelFormatTask read = new GetLabelFormatTask(format) { CloseFormatAfterCompletion = false };
            Assert.Equal(TaskStatus.Completed, Run(read));
            Assert.Equal("Front", format.PrintSetup.PrinterName);
            Assert.Equal(2, format.PrintSetup.IdenticalCopiesOfLabel);

            // Printing page of the full wizard: the copies chosen and the site's default printer.
            BtTask_Print print = new BtTask_Print(file) { IdenticalCopies = 5, SerializedCopies = 3, SaveAfterPrint = true, CloseFormatAfterCompletion = false };
            print.SaveAfterPrintCondition = PrintLabelFormatTask.SaveAfterPrintConditions.IfFieldsChanged;
            print.LabelFormat.PrintSetup.PrinterName = "Dock2";
            Assert.Equal(TaskStatus.Completed, Run(print));
            string job = File.ReadAllText(print.JobFile);
            Assert.Contains("Printer: Dock2", job);
            Assert.Contains("Copies: 5", job);
            Assert.Contains("Serialized: 3", job);
            Assert.Contains("SubString: Name = Widget", job);

            // Instant print sets no copies: the format's own count and printer are used.
            BtTask_Print instant = new BtTask_Print(file);
            Assert.Equal(TaskStatus.Completed, Run(instant));
            job = File.ReadAllText(instant.JobFile);
            Assert.Contains("Printer: Front", job);
            Assert.Contains("Copies: 2", job);

            // A format that is gone fails with an error message, which the wizard shows.
            BtTask_Print gone = new BtTask_Print(Path.Combine(_dir, "gone.btw"));
            Assert.Equal(TaskStatus.Failed, Run(gone));
            Assert.Contains(gone.Messages, m => m.Severity == MessageSeverity.Error);
        }

        [Fact]
        public void CommandFileRunsItsPrints()
        {
            Label("shipping", "Printer: Front", "SubString: Name = Widget");
            string script = Path.Combine(_dir, "run.btxml");
            File.WriteAllText(script, "<XmlScript><Command><Print><Format>shipping.btw</Format>" +
                "<NamedSubString Name=\"Name\"><Value>Gadget</Value></NamedSubString></Print></Command></XmlScript>");

            XMLScriptTask task = new XMLScriptTask(script, XMLSourceType.File) { CloseFormatsAfterCompletion = false };
            Assert.Equal(TaskStatus.Completed, Run(task));
            Assert.Single(task.JobFiles);
            Assert.Contains("SubString: Name = Gadget", File.ReadAllText(task.JobFiles[0]));
        }

        [Fact]
        public void OpenDocumentsAreListedOnceForTheNextStart()
        {
            string a = Label("a"), b = Label("b");
            BarTenderTaskHelper.LoadBarTenderDocument(a, _taskManager);
            BarTenderTaskHelper.LoadBarTenderDocument(b, _taskManager);
            BarTenderTaskHelper.RefreshBarTenderDocument(a, _taskManager);
            BarTenderTaskHelper.LoadBarTenderDocument("", _taskManager);
            LabelFormatDocuments documents = _taskManager.TaskEngines[0].Documents;
            for (int stable = 0, i = 0; stable < 3 && i < 100; i++, Thread.Sleep(100))
                stable = (documents.Count == 2) ? stable + 1 : 0;

            // On close the queue is cleared and the open documents are asked for (the MRU list).
            _taskManager.TaskQueue.Clear();
            BtTask_GetOpenDocument task = new BtTask_GetOpenDocument();
            Assert.Equal(TaskStatus.Succeeded, _taskManager.TaskQueue.QueueTaskAndWait(task, 10000));
            Assert.Equal(new[] { a, b }, task.OpenDocumentPathsCollection.OrderBy(p => p).ToArray());
        }

        [Fact]
        public void MessageWindowListsMessagesOfTheChosenSeverity()
        {
            Messages messages = new Messages
            {
                new Message("error", 1, MessageSeverity.Error, "Print"),
                new Message("warning", 2, MessageSeverity.Warning, "Print"),
                new Message("note", 3, MessageSeverity.Information, "Print")
            };
            Assert.Equal(new[] { "error" }, new MessageCollection(messages, AppData.SeverityLevel.Errors).Select(m => m.Text));
            Assert.Equal(new[] { "error", "warning" }, new MessageCollection(messages, AppData.SeverityLevel.ErrorsAndWarnings).Select(m => m.Text));
            Assert.Equal(3, new MessageCollection(messages, AppData.SeverityLevel.All).Count);
        }
    }
}
