using System.IO;

namespace Seagull.BtSystem.Wizard.LogDb
{
    #region Enumerations
    /// <summary>
    /// SQL authentication modes
    /// </summary>
    enum ESqlAuthenticationType
    {
        /// <summary>
        /// The numeric values are fixed at 0 and 1, so code that stores or compares them as
        /// integers keeps working.
        /// </summary>
        Windows = 0,    // Windows authentication
        SqlServer = 1   // SQL server authentication
    };

    /// <summary>
    /// EWizardSteps: we can't use the workflow classes because of all kinds of restrictions:
    /// no access to File, Directory, Registry and other operating system level services. This
    /// is exactly what we need for the installation phase.
    /// </summary>
    public enum EWizardSteps
    {
        /// <summary>
        /// Undefined is 0, so a default value never refers to a real step.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Order of the remaining members follows the wizard flow; inserting a member shifts the
        /// numbers of all those after it.
        /// </summary>
        Welcome,
        SQLConnectOrInstall,
        SQLDownload,
        SQLInstallInstance,
        SQLInstallFail,
        SQLSelectServer,
        SelectDB,
        NewDBName,
        Upgrade,
        Maintenance,
        RemoteMaintenance,
        ReadyToSetup,
        SetupProgress,
        SetupFail,
        SetupSuccess,
        UnprivilegedUser,
        UnprivilegedUpgrader
    }

    /// <summary>
    /// Messages may be sent to forms by the wizard manager. Each form must process them 
    /// accordingly (if possible/useful).
    /// </summary>
    public enum EFormNotification
    {
        Activate = 0,       // The form was let known it will be activated
        Deactivate,         // The form was let known it will be deactivated
        MoveBegin,          // Are we about to move the dialog?
        MoveEnd             // Did we just finish moving the dialog?
    }

    public enum ENavigation
    {
        Backward = 0,   // Are we about to go back?
        Forward,        // We are going forward to the next step
        /// <summary>
        /// Both and None describe navigation in either direction or none at all, rather than a
        /// single move.
        /// </summary>
        Both,
        None
    }

    /// <summary>
    /// Backward, Forward, Cancel
    /// </summary>
    public enum ENavigationButtons
    {
        /// <summary>
        /// Values are 0 to 2, in the order Backward, Forward, Cancel.
        /// </summary>
        Backward = 0,
        Forward,
        Cancel,
    }
    #endregion
}
