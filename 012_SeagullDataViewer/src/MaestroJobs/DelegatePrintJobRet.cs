using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.MaestroJobs {
	///  <summary>
	/// A delegate type for hooking up a method that returns a <see cref="PrintJob"/> object.
	/// </summary>
	internal delegate PrintJob DelegatePrintJobRet();
}
