/*
 * Shows a severity-filtered list of engine messages and can copy all of them to the clipboard as
 * plain text.
 */
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using Seagull.BarTender.Print;

namespace PrintStation.UI.MessageResponse
{
	/// <summary>
	/// Interaction logic for MessagesPanel.xaml
	/// </summary>
	public partial class MessagesPanel : UserControl
	{
		private MessageCollection _messages;

		public MessagesPanel()
		{
			InitializeComponent();
		}

		public bool HasMessages
		{
			get
			{
				// SetMessages must run first; until then _messages is null and this throws.
				return (_messages.Count > 0);
			}
		}

		public void SetMessages(Messages messages, AppData.SeverityLevel severityFilter)
		{
			_messages = new MessageCollection(messages, severityFilter);
			_listMessages.DataContext = _messages;
		}

		public void CopyMessagesToClipboard()
		{
			string messagesToCopy = "";
			foreach (BarTenderMessage barTenderMessage in _messages)
			{
				if (!string.IsNullOrEmpty(messagesToCopy))
				{
					// Three line breaks go between messages, added only once some text has been
					// gathered, so the copy has no leading gap.
					messagesToCopy += "\r\n\r\n\r\n";
				}

				messagesToCopy += barTenderMessage.ToString();
			}

			System.Windows.Clipboard.SetText(messagesToCopy);
		}
	}
}
