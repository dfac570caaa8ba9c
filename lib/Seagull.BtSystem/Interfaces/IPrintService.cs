namespace Seagull.BtSystem
{
    /// <summary>
    /// Printer and inventory events logged by the service.
    /// </summary>
    public interface IPrintService
    {
        void LogPrinterEvent(string xml, object data);
        void LogInventoryEvent(string xml, object data);
    }
}
