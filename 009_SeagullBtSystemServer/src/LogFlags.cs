namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The stages of storing a print job, at the bit positions of PrintJobLogged.
	/// </summary>
	internal enum LogFlags
	{
		CommandLine = PrintJobLogged.CommandLine,
		MainJob = PrintJobLogged.MainJob,
		LicenseCheck = PrintJobLogged.LicenseCheck,
		Messages = PrintJobLogged.Messages,
		Options = PrintJobLogged.Options,
		Pages = PrintJobLogged.Labels
	}
}
