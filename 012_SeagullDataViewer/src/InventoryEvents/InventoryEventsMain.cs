/*
 * Provides the inventory events plug-in's two grids: the main list of events and a details list
 * for the focused event's item. The main grid takes its filter mode from the plug-in and reports
 * focus changes through FocusedEventChanged. The details grid loads every event that shares the
 * given event's item id.
 */
using System;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.InventoryEvents
{
    /// <summary>The inventory events grid: all, by item, or a custom criteria.</summary>
    class InventoryEventsMain : BasePluginMainControl
    {
        private readonly InventoryEventsPlugin _plugin;

        public event InventoryEventHandler FocusedEventChanged;

        public InventoryEventsMain(InventoryEventsPlugin plugin)
            : base(plugin, typeof(InventoryEvent), InventoryEventsPlugin.RegistryPath, "EventTimeUTC",
                "EventTimeUTC", "Computer", "UserName", "ItemType", "Description", "QuantityDelta", "TotalQuantity", "Message")
        {
            _plugin = plugin;
        }

        public InventoryEvent CurrentEvent { get { return FocusedRow as InventoryEvent; } }

        protected override bool IsCustomFilter { get { return _plugin.CurrentFilterType == InventoryEventFilterTypes.Custom; } }

        protected override string SortField
        {
            // GroupByDescription sorts by Description, and every other filter mode falls back to
            // the base sort field.
            get { return _plugin.CurrentFilterType == InventoryEventFilterTypes.GroupByDescription ? "Description" : base.SortField; }
        }

        protected override void OnFocusedRowChanged(object row)
        {
            // Nothing is raised without a listener or for a null row. The row is cast directly, so
            // a row of any other type throws.
            if (FocusedEventChanged != null && row != null)
                FocusedEventChanged(this, (InventoryEvent)row);
        }
    }

    /// <summary>The other events of the selected event's inventory item.</summary>
    class InventoryEventDetails : DetailGrid
    {
        public InventoryEventDetails(InventoryEventsPlugin plugin)
            : base(typeof(InventoryEvent), InventoryEventsPlugin.RegistryPath + @"\Details", "EventTimeUTC", "UserName", "QuantityDelta", "TotalQuantity", "Message")
        {
        }

        public void ClearSync() { Clear(); }

        public void Populate(InventoryEvent inventoryEvent)
        {
            // A null event leaves the grid as it was. Otherwise the criteria is built by appending
            // the item id's text, so item 42 gives [ItemId] = 42, and the results are sorted by
            // event time.
            if (inventoryEvent != null)
                Populate("[ItemId] = " + inventoryEvent.ItemId, "EventTimeUTC");
        }
    }
}
