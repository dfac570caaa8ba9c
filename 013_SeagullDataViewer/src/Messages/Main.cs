/*
 * Shows application messages in a grid. The plugin's current filter type is read on each query:
 * Custom selects the custom-criteria path, and ByApplication or ByComputer choose the sort field.
 * No filter string is added here, so the views differ only in their order.
 */
using System;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.Messages
{
    /// <summary>The application messages grid: all messages, by application, by computer or a custom criteria.</summary>
    class Main : BasePluginMainControl
    {
        private readonly ViewerPlugin _plugin;

        public Main(ViewerPlugin plugin)
            : base(plugin, typeof(LogMessage), ViewerPlugin.RegistryPath, "EventTimeUTC",
                "EventTimeUTC", "Application", "Computer", "Severity", "Category", "Number", "Message", "Response")
        {
            _plugin = plugin;
        }

        protected override bool IsCustomFilter { get { return _plugin.CurrentFilterType == FilterTypes.Custom; } }

        protected override string SortField
        {
            get
            {
                switch (_plugin.CurrentFilterType)
                {
                    // The application and computer views group rows by sorting on that column, not
                    // by filtering them.
                    case FilterTypes.ByApplication: return "Application";
                    case FilterTypes.ByComputer: return "Computer";
                    default: return base.SortField;
                }
            }
        }
    }
}
