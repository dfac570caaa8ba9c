/*
 * A queued work item that logs a finished print response. GetXml turns the stored bytes back into
 * text, inflating them first when Deflated is set. Execute parses that text and stores one job for
 * each print and reprint entry, using a fresh PrintJobLogger each time. An unreadable response
 * stops retries. A store failure with an exception is rethrown, and one without makes Execute
 * return false.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Logs a print response: each print and reprint of each command becomes a print job in the
	/// database (PrintJobLogger). The response is UTF-8 XML, deflate-compressed when Deflated.
	/// </summary>
	[Serializable]
	internal class PrintJobWorkItem : BaseUserWorkItem
	{
		public byte[] XmlPrintResponse { get; set; }
		public bool Deflated { get; set; }

		public string GetXml()
		{
			byte[] bytes = XmlPrintResponse;
			if (Deflated)
			{
				using (DeflateStream inflate = new DeflateStream(new MemoryStream(bytes), CompressionMode.Decompress))
				using (MemoryStream output = new MemoryStream())
				{
					inflate.CopyTo(output);
					bytes = output.ToArray();
				}
			}
			return Encoding.UTF8.GetString(bytes);
		}

		protected override bool Execute(object stateInfo)
		{
			// A response that fails to parse or has no Commands cannot be logged on any later try,
			// so retries are cancelled and the error is logged here.
			XmlResponse response = XmlResponse.Deserialize(GetXml());
			if (response == null || response.Commands == null)
			{
				CancelRetryMode();
				LogErrorMessage(MessagePrefix + BtStrings.IDS_SUBMISSION_INFORMATION_IS_UNAVAILABLE);
				return false;
			}
			bool bStored = true;
			foreach (ResponseCommand cmd in response.Commands)
			{
				// Prints and Reprints are walked the same way, and a null array of either is
				// skipped.
				foreach (ResponseCommandPrint[] prints in new[] { cmd.Prints, cmd.Reprints })
				{
					if (prints == null)
						continue;
					foreach (ResponseCommandPrint print in prints)
					{
						PrintJobLogger logger = new PrintJobLogger();
						logger.DataServices = cmd.DataServices;
						logger.SetResponse(response, print);
						// The logger is told whether this run is a retry, that is, whether
						// RetryCount is above zero.
						if (!logger.Store(RetryCount > 0))
						{
							if (logger.OpException != null)
								throw logger.OpException;
							// The remaining prints are still stored; the false result only
							// surfaces once all commands are done.
							bStored = false;
						}
					}
				}
			}
			return bStored;
		}

		public override string MessagePrefix
		{
			get { return BtStrings.IDS_CANNOT_LOG_PRINT_RESPONSE + ": "; }
		}

		public override int DataSize
		{
			// The size counts the stored bytes, which are compressed when Deflated is set.
			get { return XmlPrintResponse == null ? 0 : XmlPrintResponse.Length; }
		}
	}
}
