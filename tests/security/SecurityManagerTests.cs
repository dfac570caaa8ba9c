/*
 * Checks the security layer against a security document that each test puts in place with
 * SecurityDocument, which is disposed when the test ends. The tests cover three things. With no
 * licence found, every permission check passes. Allow and deny rights, SIDs and group rights
 * decide EffectivePermissionsManager's answers, and its poller refreshes an entry older than an
 * hour. SecurityManager takes its encryption keys from the document and reads the document again
 * after it changes. Other tests cover the SecurityXmlDoc round trip through ToXml, the system
 * database when its service is absent, dynamic file-state permissions and two message forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Security;
using Xunit;

namespace Seagull.Tests.Security
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these tests, which share static
    /// licensing state and the document, never overlap each other.
    /// </summary>
    [Collection("security")]
    public class SecurityManagerTests
    {
        /// <summary>
        /// Compared by reference below: when nothing is enforced, the manager must hand back this
        /// same array instance, not a filtered copy.
        /// </summary>
        static readonly SecurityPermission[] Requested =
        {
            SecurityPermission.BarTender_Run, SecurityPermission.BarTender_PrintPublishedLabelFormats, SecurityPermission.Librarian_Run
        };

        /// <summary>
        /// Refreshes the registry reader, then checks that every licence query reports nothing
        /// before asking SecurityManager for permissions.
        /// </summary>
        [Fact]
        public void WithoutLicenceEveryPermissionIsGranted()
        {
            // No licence key exists here: the registry reader sees no licence block.
            BarTenderLicensingRegistryInfo.Refresh();
            // Both must hold: the reader reports an expired trial and no valid one.
            Assert.True(BarTenderLicensingRegistryInfo.IsExpiredTrial());
            Assert.False(BarTenderLicensingRegistryInfo.ValidTrial);
            // The five edition queries are joined with ||, so any single true fails the assertion.
            Assert.False(BarTenderLicensingRegistryInfo.IsEnterpriseAutomationEdition() || BarTenderLicensingRegistryInfo.IsAutomationEdition()
                || BarTenderLicensingRegistryInfo.IsPro() || BarTenderLicensingRegistryInfo.IsBasic() || BarTenderLicensingRegistryInfo.IsUltraLite());
            Assert.True(BarTenderLicensingRegistryInfo.GetExpirationDate() < DateTime.Now);

            // The using statements dispose in reverse order, so the manager is disposed before the
            // document.
            using (new SecurityDocument())
            using (SecurityManager manager = new SecurityManager())
            {
                // The edition information is refreshed before Licensing is queried; the loop walks
                // every value of SecurityFeature, so a feature added to the enum is checked too.
                manager.RefreshEditionInformation();
                foreach (Licensing.SecurityFeature feature in Enum.GetValues(typeof(Licensing.SecurityFeature)))
                    Assert.False(Licensing.IsFeatureLicensed(feature));
                // ExpiredTrial stays false here even though the registry reader above reported an
                // expired trial.
                Assert.False(Licensing.ExpiredTrial);

                // The document gives the current user nothing, yet nothing is enforced.
                bool uiDisplayed;
                // IntPtr.Zero is passed as the window handle; the out flag must report that no UI
                // was shown.
                Assert.True(manager.HasPermission(SecurityPermission.BarTender_Run, IntPtr.Zero, false, out uiDisplayed));
                Assert.False(uiDisplayed);
                // PrintStation_Administer is not among the requested permissions, yet the
                // potential check also answers true.
                Assert.True(manager.HasPotentialPermission(SecurityPermission.PrintStation_Administer, true));
                Assert.Same(Requested, manager.HasPermissions(Requested));
                Assert.Same(Requested, manager.UserHasPermissions("bob", false, Requested));
            }
        }

        /// <summary>
        /// Asks EffectivePermissionsManager directly, without SecurityManager, so only the
        /// document's user rights decide the answers.
        /// </summary>
        [Fact]
        public void DocumentRightsDecideBehindTheLicenceCheck()
        {
            using (new SecurityDocument())
            {
                // Creating the manager gives it a polling thread, which the next test joins after
                // Stop. The finally block stops it whatever the assertions do.
                EffectivePermissionsManager permissions = new EffectivePermissionsManager();
                try
                {
                    Assert.True(permissions.userHasPermission("alice", SecurityPermission.BarTender_Run));
                    // Deny wins over allow.
                    Assert.False(permissions.userHasPermission("alice", SecurityPermission.BarTender_PrintPublishedLabelFormats));
                    Assert.False(permissions.userHasPermission("alice", SecurityPermission.Librarian_Run));
                    // The account written as MACHINE\bob is granted VaultAccess, while the plain
                    // name bob is refused DeleteFile.
                    Assert.True(permissions.userHasPermission(@"MACHINE\bob", SecurityPermission.VaultAccess));
                    Assert.False(permissions.userHasPermission("bob", SecurityPermission.DeleteFile));
                    // A domain account is found by its SID, not by its name.
                    Assert.True(permissions.userHasPermissionBySID("S-1-5-21-1-2-3-1001", SecurityPermission.BatchMaker_Run));
                    Assert.False(permissions.userHasPermission(@"CORP\carol", SecurityPermission.BatchMaker_Run));
                    // The Everyone group gives every account its rights.
                    Assert.True(permissions.userHasPermission("alice", SecurityPermission.ApplicationRun));
                    // The group gives ApplicationRun but not ApplicationExitFullscreen, so a group
                    // grants only the rights set for it.
                    Assert.False(permissions.userHasPermission("alice", SecurityPermission.ApplicationExitFullscreen));
                }
                finally
                {
                    permissions.Stop();
                }
            }
        }

        /// <summary>
        /// The manager's own polling is stopped so that the test can drive one pass by hand. It
        /// backdates alice's cached entry to 62 minutes old, two past the hour, and calls the
        /// private UpdatePermissions on a separate thread. Under Mono, the pass fails when it
        /// reaches the current user's SID. The stack trace naming WindowsIdentity therefore shows
        /// that the pass got as far as refreshing.
        /// </summary>
        [Fact]
        public void PollerRefreshesAnEntryOlderThanAnHour()
        {
            using (new SecurityDocument())
            {
                EffectivePermissionsManager permissions = new EffectivePermissionsManager();
                // The join waits until the background poller has ended, so it cannot touch the
                // cache while the test edits it.
                permissions.Stop();
                ((Thread)Field(permissions, "_pollingThread")).Join();
                permissions.userHasPermission("alice", SecurityPermission.BarTender_Run);
                // The cache is a Hashtable keyed by SecurityApplication, each value a Hashtable
                // keyed by user name. The entry's type is private, so LastUpdatedTime is set
                // through reflection.
                object entry = ((Hashtable)((Hashtable)Field(permissions, "_applicationPermissions"))[SecurityApplication.BarTender])["alice"];
                entry.GetType().GetProperty("LastUpdatedTime").SetValue(entry, DateTime.Now.AddMinutes(-62));

                // One pass of the poller on a document it has seen. The refresh starts with the
                // current user's SID, which Mono does not implement.
                Field(permissions, "_cacheFileLastUpdate", SecurityDocCache.CachedDocLastUpdateTime);
                Field(permissions, "_running", true);
                Exception refresh = null;
                // The pass runs on a background thread, and the join is limited to 3000 ms, so a
                // pass that blocks cannot hang the run. TargetInvocationException is unwrapped to
                // the exception that UpdatePermissions itself threw.
                Thread pass = new Thread(() =>
                {
                    try { typeof(EffectivePermissionsManager).GetMethod("UpdatePermissions", NonPublic).Invoke(permissions, null); }
                    catch (TargetInvocationException e) { refresh = e.InnerException; }
                }) { IsBackground = true };
                pass.Start();
                // True only if the pass returned, normally or by throwing, within 3000 ms.
                bool refreshed = pass.Join(3000);
                permissions.Stop();
                Assert.True(refreshed, "the entry was not refreshed");
                Assert.Contains("WindowsIdentity", refresh.StackTrace);
            }
        }

        /// <summary>
        /// Private instance members: these flags reach both the fields and UpdatePermissions.
        /// </summary>
        const BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads a private field of the manager, first writing value into it when value is not
        /// null. Null therefore means read only, and a field cannot be set to null this way. For
        /// example, Field(p, "_running", true) stores true and returns it boxed.
        /// </summary>
        static object Field(EffectivePermissionsManager permissions, string name, object value = null)
        {
            // A misspelled name makes GetField return null, and the next access throws
            // NullReferenceException.
            FieldInfo field = typeof(EffectivePermissionsManager).GetField(name, NonPublic);
            if (value != null)
                field.SetValue(permissions, value);
            return field.GetValue(permissions);
        }

        /// <summary>
        /// Reads the encryption settings through SecurityManager. The first key is fully readable
        /// and is the active one. The second key keeps its password but has its key bytes and date
        /// left at their defaults. Rewriting the document with security off then turns
        /// EncryptLabelFormats false on the same manager.
        /// </summary>
        [Fact]
        public void EncryptionKeysComeFromTheDocument()
        {
            using (SecurityDocument document = new SecurityDocument())
            using (SecurityManager manager = new SecurityManager())
            {
                Assert.True(manager.EncryptLabelFormats);
                var keys = manager.FormatEncryptionKeys;
                // The keys come in document order; index 0 is the key whose password is "first".
                Assert.Equal(2, keys.Count);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, keys[0].Key);
                Assert.Equal(EncryptionAlgorithm.AES, keys[0].Algorithm);
                Assert.Equal(new DateTime(2024, 5, 1), keys[0].CreationDate);
                // Unreadable values leave the defaults.
                Assert.Null(keys[1].Key);
                Assert.Equal(default(DateTime), keys[1].CreationDate);
                Assert.Equal("second", keys[1].Password);
                // The active key is the first key, not the last one listed.
                Assert.Equal("first", manager.ActiveFormatEncryptionKey.Password);

                // With security off the setting is not honoured; the changed file is read again.
                document.Write(SecurityDocument.Xml.Replace(@"<Security Enabled=""True"">", @"<Security Enabled=""False"">"));
                // The same manager instance is asked again; nothing new is constructed after the
                // write.
                Assert.False(manager.EncryptLabelFormats);
            }
        }

        /// <summary>
        /// Loads the test XML, writes it with ToXml and loads that text into a fresh
        /// SecurityXmlDoc, so every value asserted has survived one write and one read.
        /// </summary>
        [Fact]
        public void DocumentSurvivesSaveAndLoad()
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();
            Assert.True(doc.Load(SecurityDocument.Xml));
            SecurityXmlDoc copy = new SecurityXmlDoc();
            Assert.True(copy.Load(doc.ToXml()));

            Assert.True(copy.Security.SecurityEnabled);
            // Rights are indexed by account and then by application. Allow and Deny are separate
            // unsigned masks, and both are kept as written even where they share a bit.
            Assert.Equal(0xA00u, copy.UserRights["alice"].Application[SecurityApplication.BarTender].Allow);
            Assert.Equal(0x800u, copy.UserRights["alice"].Application[SecurityApplication.BarTender].Deny);
            // Accounts stored by SID are indexed by the SID string.
            Assert.Equal(AccountType.Group, copy.UserRights["S-1-1-0"].AccountType);
            Assert.Equal("CORP", copy.UserRights["S-1-5-21-1-2-3-1001"].Domain);
            Assert.Equal(0x200u, copy.Logging[SecurityApplication.BarTender].Actions);
            Assert.Equal(0x20u, copy.DigitalSignatures[SecurityApplication.Librarian].Actions);
            // Every application has a logging and a signature entry.
            Assert.Equal(0u, copy.Logging[SecurityApplication.PrintStation].Actions);
            Assert.True(copy.EncryptWhenSaving);
            Assert.Equal("AQIDBA==", copy.EncryptionKeys[0].KeyData);

            // Load answers false rather than throwing for a document whose root is some other
            // element.
            Assert.False(new SecurityXmlDoc().Load("<Other />"));
        }

        /// <summary>
        /// Runs with no system database service to reach. Each query reports the resource's
        /// connect-failure text through its ref parameter, and saving throws.
        /// </summary>
        [Fact]
        public void SystemDatabaseReportsWhenTheServiceIsNotRunning()
        {
            string errMsg = null;
            Assert.Null(SystemDatabase.GetSecurityXmlDocument(ref errMsg));
            Assert.Equal(Seagull.Security.Properties.Resources.DatabaseBssConnectFail, errMsg);

            // Reset before the call so the assertion sees the message that this call set.
            errMsg = null;
            Assert.False(SystemDatabase.CanConnect(ref errMsg));
            Assert.Equal(Seagull.Security.Properties.Resources.DatabaseBssConnectFail, errMsg);
            Assert.False(SystemDatabase.HasSettings);
            Assert.False(SystemDatabase.Configured);
            // xUnit's Assert.Throws<Exception> requires exactly Exception, so a derived exception
            // type would fail it.
            Assert.Throws<Exception>(() => SystemDatabase.SaveSecurityXml("<Security />"));
        }

        /// <summary>
        /// With no system database, no file states are known. The rebuilt dynamic list is empty,
        /// and the file-state masks in the loaded document are zeroed, while the ordinary masks
        /// keep their values.
        /// </summary>
        [Fact]
        public void DynamicPermissionsWithoutFileStatesClearTheirRights()
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();
            doc.Load(SecurityDocument.Xml);

            // No system database: no file states, so no file state permission remains.
            SecurityPermissions.RefreshDynamicPermissions();
            DynamicPermissionSupport.UpdateUserPermissions(doc);

            Assert.Empty(DynamicPermissionSupport.DynamicPermissions);
            Assert.Equal(0u, doc.Applications[SecurityApplication.LibrarianStates].UserDefinedPermissions);
            Assert.Equal(0u, doc.UserRights["alice"].Application[SecurityApplication.Librarian_FileStates].Allow);
            Assert.Equal(0u, doc.UserRights["alice"].Application[SecurityApplication.Librarian_FileStates].Deny);
            // Still the value loaded from the XML, so the update leaves rights other than the
            // file-state ones alone.
            Assert.Equal(0xA00u, doc.UserRights["alice"].Application[SecurityApplication.BarTender].Allow);
        }

        /// <summary>
        /// The Shown handler runs inside ShowDialog: it finds the center button, checks its caption
        /// and clicks it, which ends the dialog. With YesNoCancel the center button returns No,
        /// though its caption is the custom "&amp;Keep" text.
        /// </summary>
        [Fact]
        public void MessageFormReturnsTheClickedButton()
        {
            using (MessageForm form = new MessageForm(MessageBoxIcon.Question, MessageForm.CustomMessageBoxButtons.YesNoCancel, "Title", "Save the changes?", null, "&Keep"))
            {
                DialogResult result = DialogResult.None;
                form.Shown += delegate
                {
                    // Find with true searches nested controls too; Single fails if the name is
                    // missing or repeated.
                    Button keep = form.Controls.Find("m_centerButton", true).OfType<Button>().Single();
                    Assert.Equal("&Keep", keep.Text);
                    keep.PerformClick();
                };
                result = form.ShowDialog();

                Assert.Equal(DialogResult.No, result);
                Assert.Equal("Title", form.Text);
            }
        }

        /// <summary>
        /// ShowDelayMessage is expected to return only once the message has closed. The lower bound
        /// shows that it waited; the upper bound leaves room for a slow machine.
        /// </summary>
        [Fact]
        public void DelayMessageClosesAfterItsTime()
        {
            using (SecurityManager manager = new SecurityManager())
            {
                manager.DelayMessageTime = 1;
                DateTime start = DateTime.Now;
                manager.ShowDelayMessage(null);
                Assert.InRange((DateTime.Now - start).TotalSeconds, 0.5, 10);
            }
        }
    }
}
