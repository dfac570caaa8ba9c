using System;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public partial class MaintenancePage : BaseActionPage
    {
        //===============================
        //Construction/destruction.
        //===============================

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MaintenancePage()
        {
            BasicInitialization();
            Title = BtStrings.IDS_WIZARD_DB_MAINTENANCE;
        }

        /// <summary>
        /// Pass in the host object.
        /// </summary>
        /// <param name="sTitle">The title of the page. Not allowed to be empty.</param>
        /// <param name="parent">The UI being created by the wizard controller.</param>
        /// <param name="config">The configuration object for the UI.</param>
        internal MaintenancePage(string sTitle, IWizardController parent, WizardConfiguration config) :
            base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        //===============================
        //IWizardPage implementation.
        //===============================

        /// <summary>
        /// Pass in new values for the User interface to display.
        /// </summary>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            // Refresh calls and arrivals by Back return early, so the user's checkbox choice
            // survives.
            if (!base.Activate(direction, bRefresh))
                return false;

            //Update the display on the screen.
            if (bRefresh || direction != ENavigation.Forward)
                return true;
            
            WizardEngine wizard = WizardEngine.Instance;

            //The age may have changed since startup.
            string sBase = lblDBMaintenance.Text;
            // The record age is read again on each forward arrival rather than kept from startup.
            int nDays = wizard.GetDefaultRecordAgeDays();
            // Every "30" in the label text becomes the current age. For example, with 90 days each
            // "30" reads "90".
            lblDBMaintenance.Text = sBase.Replace("30", nDays.ToString());

            //And check the active maintenance state once
            //more while initializing.
            DataServiceMaintenance maint = m_config.GetActiveMaintenance();            
            // Setting Checked raises CheckedChanged when the value changes, and that handler
            // enables or disables the setup button.
            m_chkEnableMaintenance.Checked = maint.Enable;

            return true;
        }

        /// <summary>
        /// Deactivate a Wizard page.
        /// </summary>
        /// <returns>Return false to prevent the deactivate.</returns>
        public override bool Deactivate(ENavigation direction)
        {
            if (!base.Deactivate(direction))
                return false;

            DataServiceMaintenance maint = m_config.GetActiveMaintenance();
            // Saved on every allowed leave, in either direction, so the choice is kept when the
            // page is shown again.
            maint.Enable = m_chkEnableMaintenance.Checked;
            return true;
        }

        //==============================
        //Manage the state of the dialog.
        //==============================
        /// <summary>The setup button is only usable while maintenance is enabled.</summary>
        private void m_chkEnableMaintenance_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts the box checked. The button state follows it through this
            // handler.
            m_btnSetupMaintenance.Enabled = m_chkEnableMaintenance.Checked;
        }

        /// <summary>Edit a copy of the active maintenance task.</summary>
        private void m_btnSetupMaintenance_Click(object sender, EventArgs e)
        {
            MaintenanceSetupForm setupDlg = new MaintenanceSetupForm(MaintenanceSetupForm.CallingApps.DatabaseWizard);
            // The dialog edits a clone of the first task, or of a new task, so Cancel leaves the
            // active task unchanged.
            DataServiceMaintenanceTasksTask task = GetCopyOfActiveTask();
            setupDlg.SetValue(task);

            DialogResult result = setupDlg.ShowDialog();
            // Only OK writes back. The edited task becomes the first task, or the only one if
            // there were none.
            if (DialogResult.OK == result)
                ReplaceActiveTask(setupDlg.GetValue() as DataServiceMaintenanceTasksTask);
        }

        //==============================
        //Common construction operations.
        //==============================

        /// <summary>
        /// Common initialization actions.
        /// </summary>
        private void BasicInitialization()
        {
            InitializeComponent();
            // Resource localization.
            UiHelper.ReplaceIDSString(lblDBMaintenance);
        }

        /// <summary>Returns a copy of the active maintenance task, or a new one if there is none.</summary>
        private DataServiceMaintenanceTasksTask GetCopyOfActiveTask()
        {
            //Pull out the active maintenance tasks.
            DataServiceMaintenance maint = m_config.GetActiveMaintenance();

            //Have maintenance info, but no Tasks?
            if (null == maint.Tasks || 0 == maint.Tasks.Length)
                return new DataServiceMaintenanceTasksTask();

            //Pull out the single instance of the task in the array.
            return (maint.Tasks[0].Clone() as DataServiceMaintenanceTasksTask);
        }

        /// <summary>Stores the task as the active maintenance task.</summary>
        private void ReplaceActiveTask(DataServiceMaintenanceTasksTask task)
        {
            //Pull out the active maintenance tasks.
            DataServiceMaintenance maint = m_config.GetActiveMaintenance();

            //Replace the task in the array with the new task, or
            //create a new array if only the tasks member was empty.
            if (null != maint.Tasks && 0 != maint.Tasks.Length)
                maint.Tasks[0] = task;
            else
                maint.Tasks = new DataServiceMaintenanceTasksTask[] { task };
        }
    }
}
