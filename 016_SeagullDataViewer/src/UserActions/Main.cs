/*
 * Shows permission-check events in a grid. The plugin's current filter type is read on each query:
 * Denied adds a filter on the Denied column, Custom selects the custom-criteria path, and the
 * by-action, by-user and by-computer views only change the sort field.
 */
using System;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.UserActions
{
    /// <summary>The permission checks grid: all, by action, by user, by computer, denied only, or a custom criteria.</summary>
    class Main : BasePluginMainControl
    {
        private readonly ViewerPlugin _plugin;

        public Main(ViewerPlugin plugin)
            : base(plugin, typeof(SecurityEvent), ViewerPlugin.RegistryPath, "EventTimeUTC",
                "EventTimeUTC", "EventType", "UserName", "Computer", "Application", "Permission")
        {
            _plugin = plugin;
        }

        protected override bool IsCustomFilter { get { return _plugin.CurrentFilterType == FilterTypes.Custom; } }

        protected override string GetFilterString()
        {
            // Only the Denied view filters rows. Every other type returns an empty string.
            return _plugin.CurrentFilterType == FilterTypes.Denied ? "[Denied] = true" : string.Empty;
        }

        protected override string SortField
        {
            get
            {
                switch (_plugin.CurrentFilterType)
                {
                    // The by-action view sorts on the Permission column.
                    case FilterTypes.ByAction: return "Permission";
                    case FilterTypes.ByUser: return "UserName";
                    case FilterTypes.ByComputer: return "Computer";
                    default: return base.SortField;
                }
            }
        }
    }
}
