namespace Seagull.BtSystem
{
    /// <summary>
    /// The system database service's well-known remote object; each getter returns null unless
    /// the service is running.
    /// </summary>
    public interface IDataServices
    {
        IQuery GetQuery();

        ISystemData GetSystemData();

        ISecurityLog GetSecurityLog();

        IMessageLog GetMessageLog();

        IBtPrintJob GetBtPrintJob();

        IBtReprintJob GetReprintJob();

        IPrintService GetPrintService();

        IMaintainDb GetMaintenance();

        IServerProperties GetProperties();
    }
}
