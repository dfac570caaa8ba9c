using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Thrown by any service in the datService
	/// </summary>
	internal class ServiceException : BtSystemException
	{
		/// <summary>
		/// The number is passed to the base exception as given; this class only changes the
		/// application name reported with it.
		/// </summary>
		public ServiceException(string message, MsgNum number)
			: base(message, number)
		{
		}

		/// <summary>
		/// Reports errors under the data service name instead of the base class default.
		/// </summary>
		protected override string AppName
		{
			get
			{
				return BtStrings.IDS_DATASERVICE_NAME;
			}
		}		
	}
}
