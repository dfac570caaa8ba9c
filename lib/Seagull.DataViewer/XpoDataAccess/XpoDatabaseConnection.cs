/*
 * Holds the process-wide XPO session for the system database; IsConnected means only that a
 * session is set. Connect drops any existing session and tests the connection string by opening
 * and closing one connection. It then stores the new session and raises OnConnectionChanged.
 * Disconnect raises OnBeforeDisconnect while Disconnecting is true, clears the session and raises
 * OnConnectionChanged.
 */
using System;
using System.Configuration;
using System.Data.Common;
using DevExpress.Xpo;

namespace Seagull.XpoDataAccess
{
    public delegate void DatabaseConnectionDelegate();

    /// <summary>
    /// The viewer's one connection to the system database: the provider and connection string
    /// that the program's .config names, and the session the persistent classes load through.
    /// </summary>
    public class XpoDatabaseConnection
    {
        public static readonly XpoDatabaseConnection Instance = new XpoDatabaseConnection();

        public event DatabaseConnectionDelegate OnBeforeDisconnect;
        public event DatabaseConnectionDelegate OnConnectionChanged;

        public Session Session { get; private set; }
        public bool Disconnecting { get; private set; }
        public bool IsConnected { get { return Session != null; } }
        public bool Connected { get { return IsConnected; } }
        public string ConnectionString { get { return Session == null ? string.Empty : Session.ConnectionString; } }

        /// <summary>Connects with the ProviderName setting and the SystemDatabase connection string.</summary>
        public void ConnectFromConfig()
        {
            // Needs a ProviderName app setting and a SystemDatabase connection string; a missing
            // connection string entry throws before any connection is tried.
            Connect(ConfigurationManager.AppSettings["ProviderName"], ConfigurationManager.ConnectionStrings["SystemDatabase"].ConnectionString);
        }

        public void Connect(string providerName, string connectionString)
        {
            Connect(DbProviderFactories.GetFactory(providerName), connectionString);
        }

        public void Connect(DbProviderFactory factory, string connectionString)
        {
            if (IsConnected)
                Disconnect();
            Session session = new Session(factory, connectionString);
            // The session is stored only after this open succeeds, so a bad connection string
            // leaves the object disconnected, with the old session already dropped.
            session.Open().Dispose();
            Session = session;
            if (OnConnectionChanged != null)
                OnConnectionChanged();
        }

        public void Disconnect()
        {
            // OnBeforeDisconnect handlers still see the session and Disconnecting as true. If a
            // handler throws, the session is kept and OnConnectionChanged is not raised.
            Disconnecting = true;
            try
            {
                if (OnBeforeDisconnect != null)
                    OnBeforeDisconnect();
                Session = null;
            }
            finally
            {
                Disconnecting = false;
            }
            if (OnConnectionChanged != null)
                OnConnectionChanged();
        }
    }
}
