using BarTenderLicenseDetection = Seagull.BtSystem.Support;
/// <summary>
/// Task that reports whether the engine is connected to its license server.
/// </summary>
public class BtTask_CheckLS : Seagull.BtPool.BtTask
    {
        // Output data

        private bool m_connected;

        // C'tor

        /// <summary>
        /// Class to query the license server properties
        /// </summary>
        public BtTask_CheckLS()
        {
            this.m_connected = false;
        }

        // Properties

        public bool IsConnected
        {
            get
            {
                return this.m_connected;
            }
        }

        // Methods

        public override bool OnRun()
        {
            // If the queue is alive
            if (IsAlive())
            {
                BarTender.Application btApp = BarTenderApplication.Application;

                // Get LS info - Get the connection status of license server 
                if (BarTenderLicenseDetection.BarTenderLicensingRegistryInfo.GetExpirationDate() > System.DateTime.Now)
                {
                    // When trial version, do not try to contact the license server. The task would return false.
                    this.m_connected = true;
                }
                else
                {
                    this.m_connected = btApp.LicenseServer.IsConnected;
                    if (!this.m_connected)
                    {
                        // A single connect attempt is made, and then the status is read again.
                        btApp.LicenseServer.Connect();
                        this.m_connected = btApp.LicenseServer.IsConnected;
                    }
                }
            }
            // Call base
            return base.OnRun();
        }
    }
