/*
 * Defines the contracts between wizard pages and the window that hosts them. A page gets activate,
 * deactivate, idle and form-notification hooks plus a link back to its controller. The controller
 * lets a page take and return control, change the navigation buttons and switch wait mode. A
 * separate validator checks text and reports an error message.
 */
using Seagull.BtSystem.Wizard.LogDb.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{
    #region ITextValidator
    public interface ITextValidator
    {
        string ErrorMessage { get; }
        bool Validate(string curText);
    }
    #endregion

    #region IWizardController
    public interface IWizardController
    {
        Rectangle ClientRectangle { get; }
        void SurrenderControl();
        /// <summary>
        /// The direction says which way the page was moving when it hands control back.
        /// </summary>
        void ResumeControl(ENavigation direction);

        void ResetNavigationButtons();
        void UpdateNavigationButtons(NavigationButtonEventArgs args);
        void EnableVisibleMessages(bool bOnOff);
        void ShowWaitMode(bool bOnOff);
    }
    #endregion

    #region IWizardPage
    public interface IWizardPage
    {
        string Name { get; set; }
        void OnIdle();
        void OnFormEvent(EFormNotification notification);
        bool Activate(ENavigation direction, bool bRefresh);
        bool Deactivate(ENavigation direction);

        string Title { get; set; }
        bool IsFirst { get; set; }
        bool IsLast { get; set; }
        IWizardController Controller { get; }
    }
    #endregion
}
