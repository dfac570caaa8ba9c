/*
 * Checks the system database service across its lifetime through the shared SysDbService. Pausing
 * hides the print service and continuing brings it back. A security event logged just before a
 * stop is in the database once the service is started again. A purge plan set through the
 * service's XML settings deletes an old event but keeps a recent one. Events are told apart by
 * user names made unique with a GUID, and they are counted with SQL joining ScSecurityEvents to
 * Users.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.Librarian.Core;
using Xunit;

namespace Seagull.Tests.SysDb
{
    /// <summary>
    /// Tests sharing the "sysdb" fixture run one at a time, which matters because one test stops
    /// and restarts the shared service.
    /// </summary>
    [Collection("sysdb")]
    public class ServiceLifetimeTests
    {
        readonly SysDbService _db;

        /// <summary>
        /// xUnit builds a new instance for each test and passes in the same shared service every
        /// time.
        /// </summary>
        public ServiceLifetimeTests(SysDbService db)
        {
            _db = db;
        }

        [Fact]
        public void PauseContinueStopAndRestart()
        {
            // Command answers with the service's state text. While the service is paused, no print
            // service is handed out.
            Assert.Equal("paused", _db.Command("pause"));
            Assert.Null(_db.Services.GetPrintService());
            Assert.Equal("running", _db.Command("continue"));
            Assert.NotNull(_db.Services.GetPrintService());

            // A fresh name per run means that counts see only rows logged here, whatever the
            // database holds already.
            string user = "restart" + Guid.NewGuid().ToString("N");
            _db.Services.GetSecurityLog().LogSecurityEvent(1, 1, user, false, false, null, false, true, null);
            _db.Stop();
            // The count is read once, with Scalar rather than WaitFor, so the event logged before
            // the stop must already be stored when Start returns.
            _db.Start();
            // The event queued before the stop was written; the new process logs again.
            Assert.Equal("1", _db.Scalar("SELECT COUNT(*) FROM ScSecurityEvents e JOIN Users u ON u.UserID = e.UserID WHERE u.Name = '" + user + "'"));
            _db.Services.GetSecurityLog().LogSecurityEvent(1, 1, user, false, false, null, false, true, null);
            _db.WaitFor("SELECT COUNT(*) FROM ScSecurityEvents e JOIN Users u ON u.UserID = e.UserID WHERE u.Name = '" + user + "'", "2");
        }

        [Fact]
        public void PurgePlanRemovesOldRows()
        {
            // Two users, so that the purge can be shown to delete one user's event and keep the
            // other's.
            string oldUser = "old" + Guid.NewGuid().ToString("N"), newUser = "new" + Guid.NewGuid().ToString("N");
            ISecurityLog log = _db.Services.GetSecurityLog();
            log.LogSecurityEvent(1, 1, oldUser, false, false, null, false, true, null);
            log.LogSecurityEvent(1, 1, newUser, false, false, null, false, true, null);
            string count = "SELECT COUNT(*) FROM ScSecurityEvents e JOIN Users u ON u.UserID = e.UserID WHERE u.Name = '";
            // Both rows must exist before the UPDATE backdates one of them.
            _db.WaitFor(count + newUser + "'", "1");
            _db.WaitFor(count + oldUser + "'", "1");
            // EventUTC holds DateTime ticks. Three days back is past the plan's one-day limit, so
            // only oldUser's row qualifies.
            _db.Sql("UPDATE ScSecurityEvents e JOIN Users u ON u.UserID = e.UserID SET e.EventUTC = "
                + DateTime.UtcNow.AddDays(-3).Ticks + " WHERE u.Name = '" + oldUser + "'", _db.Database);

            // A daily purge of what is older than a day, set through the service's options.
            IServerProperties properties = _db.Services.GetProperties();
            // The current settings are deserialized, changed and serialized back, so the other
            // options keep their values.
            XmlSerializer serializer = new XmlSerializer(typeof(XmlDataService));
            XmlDataService options = (XmlDataService)serializer.Deserialize(new StringReader(properties.GetSettings()));
            // XmlSerializer writes an optional value member only when its matching Specified flag
            // is true, so each value set here comes with its flag.
            options.Maintenance = new DataServiceMaintenance { Enable = true, EnableSpecified = true };
            options.Maintenance.Tasks = new[] { new DataServiceMaintenanceTasksTask
            {
                Name = "Plan01", OlderThan = 1, OlderThanSpecified = true, PeriodUnit = PeriodUnitType.Day, PeriodUnitSpecified = true,
                Actions = new[] { new DataServiceMaintenanceTasksTaskAction { Category = DataServiceMaintenanceTasksTaskActionCategory.Purge } },
                Schedule = new DataServiceMaintenanceTasksTaskSchedule { Frequency = DataServiceMaintenanceTasksTaskFrequencyType.Daily, Time = DateTime.Today.AddHours(3) }
            } };
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, options);
            properties.SetSettings(xml.ToString());

            // The plans load asynchronously after the settings change; run now once they are there.
            IMaintainDb maintenance = _db.Services.GetMaintenance();
            int plan = 0;
            // The loop makes up to 50 tries 200 ms apart, about 10 s in all, and ends once the old
            // row is gone. A run is started only when none is running, because the plan may not
            // have loaded yet. plan keeps the id of the last run started.
            for (int i = 0; i < 50 && _db.Scalar(count + oldUser + "'") != "0"; i++, Thread.Sleep(200))
            {
                if (!maintenance.IsMaintenanceRunning())
                    plan = maintenance.RunImmediately();
            }
            Assert.Equal("0", _db.Scalar(count + oldUser + "'"));
            Assert.NotEqual(EPlanRunStatus.NEW, maintenance.GetPlanRunStatus(plan));
            // The recent event survives, so the purge went by age and not by table.
            Assert.Equal("1", _db.Scalar(count + newUser + "'"));
            Assert.False(string.IsNullOrEmpty(maintenance.GetBackupPath(null)));
        }
    }
}
