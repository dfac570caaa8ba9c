/*
 * Declares the reprint contract; every member takes a trailing caller data object, and the four
 * request operations also take a request Guid.
 */
using System;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Reprint and preview of logged print jobs by the service.
    /// </summary>
    public interface IBtReprintJob
    {
        string Resubmit(string xml, Guid requestGuid, object data);
        string Validate(int printJobID, Guid requestGuid, object data);
        PreviewResult GeneratePreview(int labelID, bool labelBackside, string labelTemplate, string type, string colors, string dpi, Guid requestGuid, object data);
        void Abort(Guid requestGuid, object data);
        string GetPrinters(object data);
        /// <summary>
        /// Takes the same name, domain and partOfDomain triple that Peer carries, plus the
        /// spooler's job id and submission time.
        /// </summary>
        int FindPrintJobId(int spoolerId, string printerName, string computerName, string domain, bool partOfDomain, DateTime submittedTime, object data);
    }
}
