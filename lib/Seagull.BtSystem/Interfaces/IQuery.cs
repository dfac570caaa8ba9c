using System.Data;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Queries against the system database run by the service.
    /// </summary>
    public interface IQuery
    {
        void FillTables(ref DataSet dataSet, object data);
    }
}
