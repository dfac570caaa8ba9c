using System;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Named settings blobs kept in the system database by the service.
    /// </summary>
    public interface ISystemData
    {
        byte[] GetData(string name, object data);

        void SaveData(string name, byte[] bytes, object data);

        bool CanConnect(ref string errMsg, object data);

        DateTime GetLastWriteTime(string name);

        /// <summary>
        /// The service's database connection string; configured tells whether one is set up (a
        /// plain bool: Mono's remoting loses an out bool?).
        /// </summary>
        string GetConnectionString(out bool configured);
    }
}
