using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.DataAccess.SqlClient;

namespace Seagull.BtSystem.Wizard.LogDb
{
    public partial class ReadyToSetupPage : BaseActionPage
    {
        /// <summary>Set while the buttons are configured for a new activation.</summary>
        private bool m_bFirstUpdate = true;

        //===============================
        //Construction/destruction.
        //===============================

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ReadyToSetupPage()
        {
            BasicInitialization();
            // Only this constructor sets the title. The other one takes it from the base
            // constructor.
            Title = BtStrings.IDS_WIZARD_READY_SETUP;
        }

        /// <summary>
        /// Pass in the host object.
        /// </summary>
        /// <param name="sTitle">The title of the page. Not allowed to be empty.</param>
        /// <param name="parent">The UI being created by the wizard controller.</param>
        /// <param name="config">The configuration object for the UI.</param>
        internal ReadyToSetupPage(string sTitle, IWizardController parent, WizardConfiguration config) :
            base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        //==============================
        //IWizardPage implementation.
        //==============================
        /// <summary>
        /// Activate the page.
        /// </summary>
        /// <returns>We want to set the buttons only once per activation
        /// of the page.  Further refreshing of the data screen is just a screen
        /// update, not a change of state for the page.  So, if we're refreshing
        /// let the parent know we don't have any button changes to make, else
        /// set them for the screen.</returns>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            if (!base.Activate(direction, bRefresh))
                return false;
            // A refresh only redraws. The button text and label keep what the last activation set.
            if (bRefresh)
                return true;

            //Set up the flag for button behaviors.
            m_bFirstUpdate = true;

            //Connect the state of the screen to the buttons.
            UpdateButtons();

            //Let go of the flag.
            m_bFirstUpdate = false;

            // The flag is already cleared here, so UpdateButtons calls made outside activation
            // change nothing until the next activation.
            return true;
        }

        //=============================
        //For abstraction of the buttons.
        //=============================

        /// <summary>
        /// Updates the button to the needed message.
        /// </summary>
        protected override void UpdateButtons()
        {
            //Don't do this if not our first display.
            if (null == m_parent || m_bFirstUpdate == false)
                return;

            //Base on the initial value, but modify one thing.
            NavigationButtonMessage msg = NextButtonMessage;
            NavigationButtonEventArgs args = NavigationEventArgs;
            // Cleared so that only the Next message built below is sent.
            args.Clear();

            string sNext = string.Empty;
            // The order matters. After an earlier attempt the button always reads Next. Upgrade
            // shows only when an upgrade is required and the final server is local, so a remote
            // upgrade reads Setup.
            if (true == m_config.SetupAttempted)
                sNext = BtStrings.IDS_NEXT;
            else if ( (true == m_config.UpgradeRequired)
                && (true == DataSourceNameHelper.IsLocalSQLServer(m_config.FinalDataSourceServerName)) )
                sNext = BtStrings.IDS_UPGRADE;
            else
                sNext = BtStrings.IDS_SETUP;

            //Assign the text to the button.
            msg.Text = sNext;

            //Assign the message.
            args.Messages.Add(msg);

            //Message the end button.
            m_parent.UpdateNavigationButtons(args);

            //Update the confirmation message.
            ConfigureMessageLabel(sNext);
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
            UiHelper.ReplaceIDSString(lblReady);
        }

        /// <summary>
        /// What confirmation message do we want to display?
        /// </summary>
        /// <param name="sNext">The string value for the next action on display.  Setup or upgrade.</param>
        private void ConfigureMessageLabel(string sNext)
        {
            //Remove any ampersands from the string.
            string sNextCopy = sNext;
            // Removes mnemonic markers, either a bare "&" or a "(&X)" suffix. For example,
            // "&Upgrade" becomes "Upgrade", and "Upgrade (&U)" becomes "Upgrade " before the trim.
            sNextCopy = Regex.Replace(
                sNextCopy,
                @"(\&|\(\&\w\))", 
                "",
                RegexOptions.CultureInvariant);
            // Drops the space that a removed "(&X)" suffix leaves behind.
            sNextCopy = sNextCopy.Trim();

            //Assign the final string.
            lblReady.Text = String.Format(
                BtStrings.IDS_READY_SETUP,
                BtStrings.IDS_SYSTEM_DATABASE_WIZARD_NAME,
                sNextCopy);
        }
    }
}
