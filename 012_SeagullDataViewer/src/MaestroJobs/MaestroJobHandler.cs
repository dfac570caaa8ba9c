using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.MaestroJobs {
	/// <summary>
	/// Has a method that is designed to handle maestro job related events.
	/// </summary>
	/// <param name="sender">Sender of the event notifications.</param>
	/// <param name="maestroJobID">Maestro job identifier related to the event call.</param>
	public delegate void MaestroJobHandler(object sender, int maestroJobID);
}
