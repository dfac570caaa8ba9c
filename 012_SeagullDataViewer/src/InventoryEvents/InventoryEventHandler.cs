using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.InventoryEvents {
	/// <summary>
	/// Has a method that is designed to handle inventory events.
	/// </summary>
	/// <param name="sender">Sender of the event notifications.</param>
	/// <param name="inventoryEvent">An inventory event instance.</param>
	public delegate void InventoryEventHandler(object sender, InventoryEvent inventoryEvent);
}
