using System.Windows.Controls;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// This class is the base class for a StepPanel. It is the Page that
    /// gets shown in the PrintWizard. It also consists of vital properties that
    /// PrintWizard uses to for navigation etc.
    /// </summary>
    public class PrintWizardPageItem : Page
    {
        #region Public Properties
        /// <summary>
        /// Every navigation helper below does nothing when this is null.
        /// </summary>
        public IPrintWizard IPrintWizard
        { get; set; }
        #endregion

        #region Public Functions
        /// <summary>
        /// Called when the page becomes the current wizard page; the base does nothing.
        /// </summary>
        public virtual void PageEntered()
        {  }

        public void NextPage()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.NextPage();
            }
        }

        public void PreviousPage()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.PreviousPage();
            }
        }

        public void Finish()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.Finish();
            }
        }

        public void Cancel()
        {
            if (this.IPrintWizard != null)
            {
                this.IPrintWizard.Cancel();
            }
        }
        #endregion
    }
}
