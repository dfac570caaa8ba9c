using System;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;


using PrintStation.Tasks;

namespace PrintStation.Support
{
    /// <summary>
    /// BarTenderTaskHelper simplifies the task of using TaskManager, TaskQueue and Task classes to 
    /// manage tasks in the task queue. Users only need specify a file name when creating task
    /// and call a function to queue the task.
    /// </summary>
    public class BarTenderTaskHelper
    {
        /// <summary>
        /// Queues an open of the document; an empty name does nothing, and with no task manager,
        /// passed or singleton, nothing is queued.
        /// </summary>
        public static void LoadBarTenderDocument(string formatFullName, TaskManager taskManager)
        {
            if (String.IsNullOrEmpty(formatFullName))
                return;

            if (taskManager == null)
            {
                taskManager = TaskManagerSingleton.GetInstance();
                if (taskManager == null)
                    return;
            }

            // Create a task
            var newTask = new BtTask_OpenDocument(formatFullName);
            // The priority is set by casting a raw number to TaskPriority.
            newTask.Priority = (TaskPriority)(-100);
            if (taskManager != null)
            {
                // Add the task to the TaskQueue
                taskManager.TaskQueue.QueueTask(newTask);
            }
           
        }

        /// <summary>
        /// Queues a reopen with RefreshDocument set, using the same null and empty rules as
        /// LoadBarTenderDocument but default priority.
        /// </summary>
        public static void RefreshBarTenderDocument(string formatFullName, TaskManager taskManager)
        {
            if (String.IsNullOrEmpty(formatFullName))
                return;

            if (taskManager == null)
            {
                taskManager = TaskManagerSingleton.GetInstance();
                if (taskManager == null)
                    return;
            }

             // refresh the document (used when EN printing via network)
            var newTask = new BtTask_OpenDocument(formatFullName);
            newTask.RefreshDocument = true;
            if (taskManager != null)
            {
                // Add the task to the TaskQueue
                taskManager.TaskQueue.QueueTask(newTask);
            }            
        }
    }
}
