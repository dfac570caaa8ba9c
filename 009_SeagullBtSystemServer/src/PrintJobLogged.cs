using Seagull.BtSystem.Support;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// <c>ULongBitFlags</c> that indicate what happened when trying to log a BtPrintJob.
	/// </summary>
	internal static class PrintJobLogged
	{
        /// <summary>
        /// Bit positions 0 to 5, one for each logging step, used in a ULongBitFlags value.
        /// </summary>
        public const int CommandLine = 0;
        public const int MainJob = 1;
        public const int LicenseCheck = 2;
        public const int Messages = 3;
        public const int Options = 4;
        public const int Labels = 5;
	}
}
