/*
 * Builds an observable list of BarTenderMessage wrappers from engine messages, keeping only those
 * that the chosen severity level allows.
 */
using System.Collections.ObjectModel;
using PrintStation.Support;
using Seagull.BarTender.Print;

namespace PrintStation.UI.MessageResponse
{
	public class MessageCollection : ObservableCollection<BarTenderMessage>
	{
		public MessageCollection(Messages messages, AppData.SeverityLevel severityLevel)
		{
			bool includeMessage;
			foreach (Message message in messages)
			{
				// All keeps every message, ErrorsAndWarnings keeps errors and warnings, and Errors
				// keeps only errors; any other level keeps nothing, so the list comes out empty.
				includeMessage = false;
				if (severityLevel == AppData.SeverityLevel.All)
				{
					includeMessage = true;
				}
				else if (severityLevel == AppData.SeverityLevel.ErrorsAndWarnings)
				{
					if (message.Severity == MessageSeverity.Error ||
							message.Severity == MessageSeverity.Warning)
					{
						includeMessage = true;
					}
				}
				else if (severityLevel == AppData.SeverityLevel.Errors)
				{
					if (message.Severity == MessageSeverity.Error)
					{
						includeMessage = true;
					}
				}

				if (includeMessage)
				{
					this.Add(new BarTenderMessage(message));
				}
			}
		}
	}
}
