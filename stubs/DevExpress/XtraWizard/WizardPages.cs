// Stand-in for the control suite's wizard pages: panels with title, description and the commit/rollback/validating events.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }

    public class BaseWizardPage : Panel
    {
        public BaseWizardPage()
        {
            AllowNext = AllowBack = AllowCancel = AllowFinish = true;
            Visible = false;
        }

        private bool _allowNext, _allowBack, _allowCancel, _allowFinish;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return base.Text; } set { base.Text = value; OnStateChanged(); } }

        /// <summary>
        /// Setting DescriptionText does not refresh the header in this stub. A change to the shown
        /// page appears only after the next UpdateButtons, while the library's header shows the new
        /// text at once.
        /// </summary>
        public string DescriptionText { get; set; }
        public bool AllowNext { get { return _allowNext; } set { _allowNext = value; OnStateChanged(); } }
        public bool AllowBack { get { return _allowBack; } set { _allowBack = value; OnStateChanged(); } }
        public bool AllowCancel { get { return _allowCancel; } set { _allowCancel = value; OnStateChanged(); } }
        public bool AllowFinish { get { return _allowFinish; } set { _allowFinish = value; OnStateChanged(); } }

        public WizardControl Owner { get { return Parent as WizardControl; } }

        public event EventHandler PageInit;
        public event EventHandler PageCommit;
        public event EventHandler PageRollback;
        public event WizardPageValidatingEventHandler PageValidating;

        private void OnStateChanged()
        {
            if (Owner != null)
                Owner.UpdateButtons();
        }

        internal void RaisePageInit() { if (PageInit != null) PageInit(this, EventArgs.Empty); }
        internal void RaisePageCommit() { if (PageCommit != null) PageCommit(this, EventArgs.Empty); }
        internal void RaisePageRollback() { if (PageRollback != null) PageRollback(this, EventArgs.Empty); }

        internal bool RaisePageValidating(Direction direction)
        {
            WizardPageValidatingEventArgs e = new WizardPageValidatingEventArgs(direction);
            if (PageValidating != null)
                PageValidating(this, e);
            if (!e.Valid && !string.IsNullOrEmpty(e.ErrorText))
                MessageBox.Show(this, e.ErrorText);
            return e.Valid;
        }
    }

    public class WizardPage : BaseWizardPage
    {
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
        public string IntroductionText { get; set; }
        public string ProceedText { get; set; }
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; }
        public string ProceedText { get; set; }
    }

    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; Valid = true; }
        public Direction Direction { get; private set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }

    public class WizardPageChangingEventArgs : CancelEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage; Page = page; Direction = direction;
        }
        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; private set; }
    }

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage; Page = page; Direction = direction;
        }
        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; private set; }
        public Direction Direction { get; private set; }
    }

    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);
}
