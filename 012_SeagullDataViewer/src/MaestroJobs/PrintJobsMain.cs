/*
 * Supplies the print-job views of the data viewer: a main grid of spooler jobs and a detail grid
 * of the printer events for one job. PrintJobsMain reads the plugin's current filter type on each
 * query to pick a filter string, a sort field or the custom-criteria path. Focus changes in the
 * main grid raise FocusedRowChanged with the job id, and a listener can pass that id to
 * PrintJobsDetails.Populate to load the matching events.
 */
using System;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.MaestroJobs
{
    /// <summary>The spooler jobs grid: all, with errors, with warnings, by computer, by printer, or a custom criteria.</summary>
    class PrintJobsMain : BasePluginMainControl
    {
        private readonly MaestroJobsPlugin _plugin;

        public event MaestroJobHandler FocusedRowChanged;

        public PrintJobsMain(MaestroJobsPlugin plugin)
            : base(plugin, typeof(MaestroJob), MaestroJobsPlugin.RegistryPath, "CreatedTimeUTC",
                "CreatedTimeUTC", "Document", "Printer", "Computer", "UserName", "JobState", "TotalPages", "PrintedPages", "NumberOfErrors", "NumberOfWarnings")
        {
            _plugin = plugin;
        }

        /// <summary>The id of the focused job, or -1.</summary>
        public int CurrentJobID { get { MaestroJob job = FocusedRow as MaestroJob; return job == null ? -1 : job.Id; } }

        protected override bool IsCustomFilter { get { return _plugin.CurrentFilterType == MaestroJobFilterTypes.Custom; } }

        protected override string GetFilterString()
        {
            // Only the error and warning views add a filter. The by-computer views change the sort
            // instead, and every other type gets an empty string.
            switch (_plugin.CurrentFilterType)
            {
                case MaestroJobFilterTypes.JobsWithErrors: return "[NumberOfErrors] > 0";
                case MaestroJobFilterTypes.JobsWithWarnings: return "[NumberOfWarnings] > 0";
                default: return string.Empty;
            }
        }

        protected override string SortField
        {
            get
            {
                switch (_plugin.CurrentFilterType)
                {
                    case MaestroJobFilterTypes.JobsByComputer: return "Computer";
                    case MaestroJobFilterTypes.JobsByComputerAndPrinter: return "Printer";
                    default: return base.SortField;
                }
            }
        }

        protected override void OnFocusedRowChanged(object row)
        {
            // A null row does not raise the event, so listeners never get the -1 id.
            if (FocusedRowChanged != null && row != null)
                FocusedRowChanged(this, CurrentJobID);
        }
    }

    /// <summary>The printer events of the selected spooler job.</summary>
    class PrintJobsDetails : DetailGrid
    {
        public PrintJobsDetails(MaestroJobsPlugin plugin)
            : base(typeof(PrinterEvent), MaestroJobsPlugin.RegistryPath + @"\Details", "EventTimeUTC", "PrinterState", "Severity", "Message")
        {
        }

        /// <summary>
        /// Only clears the grid and starts no retrieval.
        /// </summary>
        public void ClearAndRetrievingSync() { Clear(); }

        public void Populate(int maestroJobID)
        {
            // Builds the criterion from the id. For example, 42 gives "[PrintJobId] = 42".
            Populate("[PrintJobId] = " + maestroJobID, "EventTimeUTC");
        }
    }
}
