using System.Collections;
using System.Collections.Generic;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.BarTender
{
    /// <summary>The front and back sides of duplex printed labels.</summary>
    static class DuplexLabelHelper
    {
        /// <summary>True when the other label is the other side of the same label of the job.</summary>
        public static bool IsComplementaryLabel(ILabelDetails label, ILabelDetails other, EDuplexType duplexType)
        {
            if (duplexType == EDuplexType.None || duplexType == EDuplexType.Uninitialized)
                return false;
            return label.PrintJobID == other.PrintJobID && label.Back != other.Back
                && (duplexType == EDuplexType.Full ? label.JobLabelNumber == other.JobLabelNumber : label.PrintedPageNumber == other.PrintedPageNumber);
        }

        /// <summary>
        /// The label ids with, for each page that has no label of its own among the details
        /// (a blank side), the ids of the details' labels of that page added in order.
        /// </summary>
        public static List<int> GetRecordsAndBlankPages(List<int> labelIds, IList labelDetails, object options)
        {
            List<int> result = new List<int>(labelIds);
            HashSet<int> pages = new HashSet<int>();
            foreach (object item in labelDetails)
            {
                ILabelDetails details = item as ILabelDetails;
                if (details != null && labelIds.Contains(details.PrintedLabelID))
                    pages.Add(details.PrintedPageNumber);
            }
            foreach (object item in labelDetails)
            {
                ILabelDetails details = item as ILabelDetails;
                if (details != null && pages.Contains(details.PrintedPageNumber) && !result.Contains(details.PrintedLabelID))
                    result.Add(details.PrintedLabelID);
            }
            return result;
        }
    }
}
