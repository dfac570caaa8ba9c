/*
 * Checks the designer module's message-logging client against the system data service that the
 * sysdb fixture runs. Each test instance points the program's IPC port setting at the fixture's
 * port and restores the previous port on Dispose. The test logs a serialized message, waits until
 * it appears in the message tables, and then checks the setup state the server reports.
 */
extern alias designer;
extern alias licenseserver;
using System;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Server;
using Seagull.Tests.SysDb;
using Xunit;
using SMsgDataServices = designer::SMsgDataServices;

namespace Seagull.Tests.Native
{
    /// <summary>
    /// The designer module's logging client against the running system data service (sysdb fixture).
    /// </summary>
    [Collection("sysdb")]
    public unsafe class DataServicesClientTests : IDisposable
    {
        readonly SysDbService _db;
        /// <summary>
        /// This field initializer runs before the constructor body, so it keeps the port that was
        /// set before the fixture's port replaces it.
        /// </summary>
        readonly string _localPort = ServerStatelessConnection.LocalPortName;

        public DataServicesClientTests(SysDbService db)
        {
            _db = db;
            // The program's IPC port setting points at the fixture's service.
            ServerStatelessConnection.LocalPortName = db.Port;
        }

        public void Dispose()
        {
            ServerStatelessConnection.LocalPortName = _localPort;
        }

        [Fact]
        public void DesignerLogsMessageToDataService()
        {
            Assert.True(SMsgDataServices.IsEnabled());
            string text = "Designer " + Guid.NewGuid().ToString("N");
            // The random suffix makes the text unique, so the query below can only match this
            // message.
            string xml = PmtMessage.Serialize(new PmtMessage { Application = "Designer", Id = 77, Severity = "Error", Type = "Test", Text = text });
            fixed (char* p = xml)
                Assert.True(SMsgDataServices.LogMessageXml(p));
            // Waits until the row for this text shows Number 77, the Id that was logged.
            _db.WaitFor("SELECT m.Number FROM MessageLog m JOIN MessageStrings s ON s.MessageStringID = m.MessageStringID WHERE s.String = '" + text + "'", "77");

            Assert.True(SMsgDataServices.GetServerProperties().Settings.SystemDbIsSetup);
            Assert.True(licenseserver::Module1.IsSystemDatabaseSetup());
            Assert.False(licenseserver::Module1.IsUpgradeRequired(null));
        }
    }
}
