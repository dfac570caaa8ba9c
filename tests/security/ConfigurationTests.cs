using System;
using System.Linq;
using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Security;
using Seagull.Security.Configuration;
using Xunit;
using ConfigurationResources = Seagull.Security.Configuration.Properties.Resources;

namespace Seagull.Tests.Security
{
    /// <summary>
    /// These tests share an xunit collection with the other security tests, so they run one at a
    /// time. They all read and replace the same stored security document and licence state.
    /// </summary>
    [Collection("security")]
    public class ConfigurationTests
    {
        [Fact]
        public void DialogRefusesWithoutLicence()
        {
            string caption = null;
            // A Windows Forms timer ticks only while messages are pumped, so it fires inside
            // whatever modal box Show opens. 300 ms gives that box time to appear.
            Timer timer = new Timer { Interval = 300 };
            // Closes whatever the dialog shows, so a missing refusal fails instead of hanging.
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    // Only the first visible form's caption is kept; any later one is closed
                    // without overwriting it.
                    caption = caption ?? open.Text;
                    open.Close();
                }
            };
            timer.Start();

            Licensing.Refresh();
            bool ok = new SecurityConfigurationDialog(BtEdition.EnterpriseAutomation).Show((IWin32Window)null);
            // Disposed as soon as Show returns, so it cannot close forms that later tests open.
            timer.Dispose();

            Assert.False(ok);
            Assert.Equal(ConfigurationResources.SecurityCenterName, caption);
        }

        static DataGridViewRow Row(DataGridView grid, SecurityPermission permission)
        {
            // Each row carries its permission in Tag. Single throws if the permission has no row
            // or has two.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => (SecurityPermission)r.Tag == permission);
        }

        [Fact]
        public void SecurityCenterSavesTheDocument()
        {
            using (new SecurityDocument())
            {
                SecurityXmlDoc doc = StorageManager.GetSecurityXmlDocument();
                using (SecurityCenterForm form = new SecurityCenterForm(doc, BtEdition.EnterpriseAutomation))
                {
                    form.Show();
                    ListBox accounts = form.Controls.OfType<ListBox>().Single();
                    ComboBox applications = form.Controls.OfType<ComboBox>().Single();
                    DataGridView grid = form.Controls.OfType<DataGridView>().Single();

                    // The account is chosen before the application, so the grid shows this
                    // account's rights for that application when the cells are edited.
                    accounts.SelectedIndex = accounts.Items.IndexOf("bob");
                    applications.SelectedIndex = applications.Items.IndexOf(SecurityPermissions.ApplicationMap[SecurityApplication.BarTender]);
                    Row(grid, SecurityPermission.BarTender_SaveFormat).Cells["Allow"].Value = true;
                    Row(grid, SecurityPermission.BarTender_Run).Cells["Log"].Value = false;
                    Row(grid, SecurityPermission.BarTender_Run).Cells["Signature"].Value = true;

                    // OK is found by its caption, so the resource text must stay unique among the
                    // buttons.
                    form.Controls.OfType<Button>().Single(b => b.Text == ConfigurationResources.OK).PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }

                SecurityXmlDoc saved = StorageManager.GetSecurityXmlDocument();
                uint saveBit = SecurityManager.GetPermissionBit(SecurityPermission.BarTender_SaveFormat);
                uint runBit = SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Run);
                // This is equality, not a bit test: after saving, bob's allow mask holds the save
                // bit and nothing else.
                Assert.Equal(saveBit, saved.UserRights["bob"].Application[SecurityApplication.BarTender].Allow);
                Assert.Equal(0u, saved.Logging[SecurityApplication.BarTender].Actions);
                Assert.Equal(runBit, saved.DigitalSignatures[SecurityApplication.BarTender].Actions);
                // Editing bob must leave another account's mask exactly as the document had it.
                Assert.Equal(0xA00u, saved.UserRights["alice"].Application[SecurityApplication.BarTender].Allow);
            }
        }

        [Fact]
        public void LoggingAndSignaturesNeedTheEnterpriseEdition()
        {
            using (new SecurityDocument())
            using (SecurityCenterForm form = new SecurityCenterForm(StorageManager.GetSecurityXmlDocument(), BtEdition.Automation))
            {
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                // Without the enterprise edition, the logging and signature columns are locked
                // while Allow stays editable.
                Assert.True(grid.Columns["Log"].ReadOnly);
                Assert.True(grid.Columns["Signature"].ReadOnly);
                Assert.False(grid.Columns["Allow"].ReadOnly);
            }
        }
    }
}
