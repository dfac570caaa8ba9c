/*
 * Describes one wizard step: its identifier, the page it shows, enabled, first and last flags,
 * equality, choosing the next step, and enter and leave hooks that take a navigation direction.
 */
using
Seagull.BtSystem.Client;

namespace Seagull.BtSystem.Wizard.LogDb
{
    #region WizardStep
    internal interface IWizardStep : System.IEquatable<IWizardStep>
    {
        #region Properties
        EWizardSteps Id { get; }
        IWizardPage Page { get; set; }
        bool Enabled { get; set; }
        bool IsFirst { get; set; }
        bool IsLast { get; set; }
        #endregion

        #region Methods
        IWizardStep CalculateNext();
        bool OnEnter(ENavigation direction, bool bRefresh);
        bool OnLeave(ENavigation direction);
        #endregion
    }
    #endregion
}
