/*
 * Shows printer events in a grid. The owning plugin's current filter type decides on each query
 * whether the custom criteria apply and which field sorts the rows. Both printer views sort by
 * Printer, and all other types use the base sort.
 */
using System;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.PrinterEvents
{
    /// <summary>The printer events grid: all, by computer and printer, or a custom criteria.</summary>
    class PrinterEventsMain : BasePluginMainControl
    {
        private readonly PrinterEventsPlugin _plugin;

        public PrinterEventsMain(PrinterEventsPlugin plugin)
            : base(plugin, typeof(PrinterEvent), PrinterEventsPlugin.RegistryPath, "EventTimeUTC",
                "EventTimeUTC", "Computer", "Printer", "Severity", "Category", "PrinterState", "Message")
        {
            _plugin = plugin;
        }

        protected override bool IsCustomFilter { get { return _plugin.CurrentFilterType == PrinterEventFilterTypes.Custom; } }

        protected override string SortField
        {
            get
            {
                // EventsByComputerAndPrinter and EventsByPrinter both give "Printer". Every other
                // type, Custom included, falls back to the base sort.
                return _plugin.CurrentFilterType == PrinterEventFilterTypes.EventsByComputerAndPrinter
                    || _plugin.CurrentFilterType == PrinterEventFilterTypes.EventsByPrinter ? "Printer" : base.SortField;
            }
        }
    }
}
