using System;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public partial class MaintenancePageRemote : BaseActionPage
    {
        //===============================
        //Construction/destruction.
        //===============================

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MaintenancePageRemote()
        {
            BasicInitialization();
            // Only this constructor sets the title. The other one takes it from the base
            // constructor.
            Title = BtStrings.IDS_WIZARD_DB_REMOTE_MAINTENANCE;
        }

        /// <summary>
        /// Pass in the host object.
        /// </summary>
        /// <param name="sTitle">The title of the page. Not allowed to be empty.</param>
        /// <param name="parent">The UI being created by the wizard controller.</param>
        /// <param name="config">The configuration object for the UI.</param>
        internal MaintenancePageRemote(string sTitle, IWizardController parent, WizardConfiguration config) :
            base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        //==============================
        //Common construction operations.
        //==============================
        private void OnRemoteHelp(object sender, EventArgs e)
        {
            // The help file is chosen for the application's current culture.
            var thisCulture = System.Windows.Forms.Application.CurrentCulture;
            string strHelpFile =
                UiHelper.GetLocalizedFilename(@"Help\BtSystem.Configure.chm", thisCulture, false);
            // Opens the remote maintenance topic inside the compiled help file. On failure the
            // user is shown a message naming the file.
            if (false ==
                UiHelper.ShowHelpFileWithTopic(ParentControllerForm, strHelpFile, "CommonFiles/Remote_Maintenance.htm"))
            {
                SeagullMessage.Show(SeagullMessage.MsgNum.HELP_COMPILED_TOPIC_LAUNCH_FAILURE_2,
                    strHelpFile);
            }
        }

        /// <summary>
        /// Common initialization actions.
        /// </summary>
        private void BasicInitialization()
        {
            InitializeComponent();
            // Resource localization.
            UiHelper.ReplaceIDSString(lblRemoteDBMaintenance);
            // Both labels take their text from resources, so each needs its own replacement.
            UiHelper.ReplaceIDSString(lblRemoteMaint2);
        }
    }
}
