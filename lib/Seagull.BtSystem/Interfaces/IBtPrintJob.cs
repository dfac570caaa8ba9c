using System;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Print job logging by the service; calls queue the work and return.
    /// </summary>
    public interface IBtPrintJob
    {
        void LogPrintResponse(byte[] encodedXmlPrintResponse, bool deflated, object data);
        void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber, bool labelBack, object data);
        void LogLabelFormat(Guid formatGuid, int checksumAll, string path, byte[] format, object data);
        void StartPrintJobMonitor(string xml, object data);
        void CompleteLogging(Guid printJobGuid, object data);
        void LogImage(Guid printJobGuid, byte[] image, string imageType, byte[] key, object data);
    }
}
