namespace BatchMaker
{
    using System;
    using System.Windows.Forms;
    using Seagull.BarTender.Print;
    using Seagull.BarTender.PrintServer;
    using Seagull.BarTender.PrintServer.Tasks;

    /// <summary>
    /// Holds the one print engine task manager of the program: started in the background when
    /// the window opens, used to read label formats and run scripts, stopped when it closes.
    /// </summary>
    internal static class TaskManagerSingleton
    {
        private static readonly object s_lock = new object();
        private static TaskManager s_taskManager;

        public static void Initialize()
        {
            lock (s_lock)
            {
                if (s_taskManager == null)
                {
                    TaskManager taskManager = new TaskManager();
                    taskManager.Start(1);
                    s_taskManager = taskManager;
                }
            }
        }

        public static void DeleteInstance()
        {
            lock (s_lock)
            {
                if (s_taskManager != null)
                {
                    s_taskManager.Stop();
                    s_taskManager.Dispose();
                    s_taskManager = null;
                }
            }
        }

        /// <summary>
        /// Reads the label format's data and waits for it. Returns null when the engine cannot
        /// be started; with showErrors, the engine's messages of a failed read are shown.
        /// </summary>
        public static GetLabelFormatTask GetFormatData(string fileName, bool showErrors, IWin32Window owner)
        {
            TaskManager taskManager = GetTaskManager(owner);
            if (taskManager == null)
                return null;
            GetLabelFormatTask task = new GetLabelFormatTask(fileName);
            TaskStatus status = taskManager.TaskQueue.QueueTaskAndWait(task, -1);
            if (status != TaskStatus.Succeeded && showErrors)
                ShowMessages(task.Messages, owner);
            return task;
        }

        /// <summary>Runs the script text through the engine; its messages, if any, are shown.</summary>
        public static void PrintXml(string scriptText, IWin32Window owner)
        {
            TaskManager taskManager = GetTaskManager(owner);
            if (taskManager == null)
                return;
            XMLScriptTask task = new XMLScriptTask(scriptText, XMLSourceType.ScriptString);
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                taskManager.TaskQueue.QueueTaskAndWait(task, -1);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            if (task.Messages.Count > 0)
                ShowMessages(task.Messages, owner);
        }

        private static TaskManager GetTaskManager(IWin32Window owner)
        {
            try
            {
                Initialize();
                return s_taskManager;
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, Properties.Resources.IdsApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private static void ShowMessages(Messages messages, IWin32Window owner)
        {
            bool error = messages.Exists(m => m.Severity == MessageSeverity.Error);
            MessageBox.Show(owner, messages.ToString(), Properties.Resources.IdsApplicationName, MessageBoxButtons.OK,
                error ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
        }
    }
}
