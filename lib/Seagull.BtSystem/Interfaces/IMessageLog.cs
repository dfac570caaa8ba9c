namespace Seagull.BtSystem
{
    /// <summary>
    /// Application messages written to the system database by the service.
    /// </summary>
    public interface IMessageLog
    {
        void LogMessageXml(string xml, object data);
    }
}
