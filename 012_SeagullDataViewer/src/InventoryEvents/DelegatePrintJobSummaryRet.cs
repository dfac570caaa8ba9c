using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.InventoryEvents {
	/// <summary>
	/// A delegate type for hooking up a method that returns a <see cref="PrintJobSummary"/> object.
	/// </summary>
	internal delegate PrintJobSummary DelegatePrintJobSummaryRet();
}
