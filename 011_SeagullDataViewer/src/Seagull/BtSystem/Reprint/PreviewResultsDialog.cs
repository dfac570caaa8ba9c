/*
 * Shows the messages of a PmtResult in a multi-message dialog with a resource title; a null result
 * yields an empty message list.
 */
using System.Collections.Generic;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
    public class PreviewResultsDialog : MultiMessageDialog
    {
        public PreviewResultsDialog(PmtResult result)
        {
            Text = BtStrings.IDS_PREVIEW_MESSAGES;

            Messages = new List<PmtMessage>();

            if (result != null)
            {
                Messages.AddRange(result.Messages);
            }
        }
    }
}
