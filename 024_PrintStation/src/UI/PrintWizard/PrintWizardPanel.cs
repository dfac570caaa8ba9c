using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Shows the wizard's pages one at a time: the first when the panel loads, the next on
    /// NextPage (after the last page the wizard finishes).
    /// </summary>
    public class PrintWizardPanel : UserControl, IPrintWizard
    {
        public event EventHandler WizardFinished;
        public event EventHandler WizardCanceled;

        private readonly PrintWizardPageCollection _pages = new PrintWizardPageCollection();
        private readonly Frame _frame = new Frame { NavigationUIVisibility = NavigationUIVisibility.Hidden };
        private int _currentPage = -1;

        public PrintWizardPanel()
        {
            Content = _frame;
            Loaded += (sender, e) => { if (_currentPage < 0 && _pages.Count > 0) ShowPage(0); };
            // Pages outlive one wizard; a hidden wizard lets go of its page so the next one can show it.
            IsVisibleChanged += (sender, e) => { if (!IsVisible) _frame.Content = null; };
        }

        public void Add(PrintWizardPageItem page)
        {
            page.IPrintWizard = this;
            _pages.Add(page);
        }

        public void NextPage()
        {
            if (_currentPage + 1 < _pages.Count)
                ShowPage(_currentPage + 1);
            else
                Finish();
        }

        public void PreviousPage()
        {
            if (_currentPage > 0)
                ShowPage(_currentPage - 1);
        }

        public void Finish()
        {
            if (WizardFinished != null)
                WizardFinished(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            if (WizardCanceled != null)
                WizardCanceled(this, EventArgs.Empty);
        }

        private void ShowPage(int index)
        {
            _currentPage = index;
            PrintWizardPageItem page = _pages[index];
            Frame oldFrame = page.Parent as Frame;
            if (oldFrame != null && oldFrame != _frame)
                oldFrame.Content = null;
            _frame.Navigate(page);
            page.PageEntered();
        }
    }
}
