using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using Seagull.BtSystem.Network;

namespace Seagull.BtSystem.Client
{
    /// <summary>
    /// Client side of the system database service: reaches its well-known IDataServices object
    /// over IPC on this machine or over TCP on a peer, and hands out the service interfaces.
    /// </summary>
    public class ServerStatelessConnection
    {
        /// <summary>IPC port name and object URI the service host registers under.</summary>
        public const string IpcPortName = "SeagullSystemDataService";
        public const string ObjectUri = "DataServices.rem";
        public const int TcpPort = 5170;

        /// <summary>
        /// IPC port of the service on this machine: the program's "IpcPortName" setting, as the
        /// host reads it, else IpcPortName.
        /// </summary>
        public static string LocalPortName = System.Configuration.ConfigurationManager.AppSettings["IpcPortName"] ?? IpcPortName;

        static readonly object _channelLock = new object();
        static bool _ipcRegistered, _tcpRegistered;

        readonly Peer _peer;
        string _url;

        public ServerStatelessConnection(Peer peer)
        {
            _peer = peer;
        }

        public Peer Peer
        {
            get { return _peer; }
        }

        /// <summary>
        /// Connects over TCP to the service on the peer.
        /// </summary>
        public void Connect()
        {
            RegisterChannel(false);
            _url = string.Format("tcp://{0}:{1}/{2}", _peer.Name, TcpPort, ObjectUri);
        }

        /// <summary>
        /// Connects over IPC to the service on this machine.
        /// </summary>
        public void ConnectLocal()
        {
            RegisterChannel(true);
            _url = string.Format("ipc://{0}/{1}", LocalPortName, ObjectUri);
        }

        static void RegisterChannel(bool ipc)
        {
            lock (_channelLock)
            {
                if (ipc && !_ipcRegistered)
                {
                    IDictionary properties = new Hashtable();
                    properties["name"] = "ipc client";
                    ChannelServices.RegisterChannel(new IpcClientChannel(properties, null), false);
                    _ipcRegistered = true;
                }
                else if (!ipc && !_tcpRegistered)
                {
                    IDictionary properties = new Hashtable();
                    properties["name"] = "tcp client";
                    ChannelServices.RegisterChannel(new TcpClientChannel(properties, null), false);
                    _tcpRegistered = true;
                }
            }
        }

        /// <summary>
        /// The remote service object. Building the proxy does not reach the service; the first
        /// call on it does, and throws when the service is not running.
        /// </summary>
        public IDataServices DataServices
        {
            get
            {
                if (_url == null)
                    throw new InvalidOperationException("Not connected.");

                return (IDataServices)Activator.GetObject(typeof(IDataServices), _url);
            }
        }

        /// <summary>
        /// Returns the service interface T (IQuery, ISystemData or ISecurityLog); null while the
        /// service is not running.
        /// </summary>
        public T GetDataService<T>() where T : class
        {
            IDataServices services = DataServices;
            object service = null;

            if (typeof(T) == typeof(ISystemData))
                service = services.GetSystemData();
            else if (typeof(T) == typeof(ISecurityLog))
                service = services.GetSecurityLog();
            else if (typeof(T) == typeof(IQuery))
                service = services.GetQuery();
            else
                throw new NotSupportedException(typeof(T).Name);

            return (T)service;
        }

        /// <summary>
        /// The service's database connection string; configured tells whether the service has
        /// a database set up.
        /// </summary>
        public string GetConnectionString(out bool? configured)
        {
            ISystemData systemData = GetDataService<ISystemData>();

            if (systemData == null)
                throw new InvalidOperationException("The system database service is not running.");

            bool isSetUp;
            string connectionString = systemData.GetConnectionString(out isSetUp);
            configured = isSetUp;
            return connectionString;
        }
    
        /// <summary>Drops the connection; the next call needs Connect or ConnectLocal again.</summary>
        public void Disconnect()
        {
            _url = null;
        }

        /// <summary>The service's options document (XML); null while the service is not running.</summary>
        public string GetDataServiceOptions(bool reserved, int version, object data)
        {
            IServerProperties properties = DataServices.GetProperties();
            return properties == null ? null : properties.GetServiceProperties(reserved, version, data);
        }

        public void RefreshMaintanancePlans(ref Exception exception)
        {
            Maintain(m => { m.RefreshPlans(); return true; }, false, ref exception);
        }

        /// <summary>Queues a backup plan on the service; int.MaxValue when it could not be queued.</summary>
        public int Backup(string connectionString, string backupFile, bool differential, ref Exception exception)
        {
            return Maintain(m => m.RunBackup(connectionString, backupFile, differential), int.MaxValue, ref exception);
        }

        public string GetBackupPath(string connectionString, ref Exception exception)
        {
            return Maintain(m => m.GetBackupPath(connectionString) ?? string.Empty, string.Empty, ref exception);
        }

        public Support.DbMaintenanceInfo GetQueuedPlanInfo(int planId, ref Exception exception)
        {
            return Maintain(m => m.GetQueuedPlanInfo(planId), null, ref exception);
        }

        public bool IsMaintenanceRunning(ref Exception exception)
        {
            return Maintain(m => m.IsMaintenanceRunning(), false, ref exception);
        }

        /// <summary>The call's result on the service's maintenance; failed (and the error in exception) when it throws.</summary>
        T Maintain<T>(Func<IMaintainDb, T> call, T failed, ref Exception exception)
        {
            try
            {
                return call(Maintenance());
            }
            catch (Exception e)
            {
                exception = e;
                return failed;
            }
        }

        IMaintainDb Maintenance()
        {
            IMaintainDb maintenance = DataServices.GetMaintenance();
            if (maintenance == null)
                throw new InvalidOperationException("The system database service is not running.");
            return maintenance;
        }
    }
}
