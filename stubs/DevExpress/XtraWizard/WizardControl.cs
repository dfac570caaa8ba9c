// Stand-in for the control suite's wizard: shows its pages one at a time under a title bar, with Back/Next/Cancel/Finish buttons and the paging events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public class WizardAppearanceCollection
    {
        private readonly AppearanceObject _page = new AppearanceObject();
        private readonly AppearanceObject _pageTitle = new AppearanceObject();
        public AppearanceObject Page { get { return _page; } }
        public AppearanceObject PageTitle { get { return _pageTitle; } }
    }

    public class WizardPageCollection : List<BaseWizardPage>
    {
        private readonly WizardControl _owner;
        internal WizardPageCollection(WizardControl owner) { _owner = owner; }

        public new void Add(BaseWizardPage page)
        {
            base.Add(page);
            _owner.AttachPage(page);
        }

        public new void AddRange(IEnumerable<BaseWizardPage> pages)
        {
            foreach (BaseWizardPage page in pages)
                Add(page);
        }
    }

    public class WizardControl : Control, ISupportInitialize
    {
        private const int HeaderHeight = 64;
        private const int FooterHeight = 44;

        private readonly WizardPageCollection _pages;
        private readonly WizardAppearanceCollection _appearance = new WizardAppearanceCollection();
        private readonly UserLookAndFeel _lookAndFeel = new UserLookAndFeel();
        private readonly Panel _header = new Panel();
        private readonly Label _titleLabel = new Label();
        private readonly Label _descriptionLabel = new Label();
        private readonly Panel _footer = new Panel();
        private readonly Button _backButton = new Button();
        private readonly Button _nextButton = new Button();
        private readonly Button _cancelButton = new Button();
        private BaseWizardPage _selectedPage;
        private bool _initializing;

        public WizardControl()
        {
            _pages = new WizardPageCollection(this);
            NextText = "&Next >";
            PreviousText = "< &Back";
            CancelText = "Cancel";
            FinishText = "&Finish";

            _header.BackColor = SystemColors.Window;
            _titleLabel.Font = new Font(SystemFonts.DefaultFont.FontFamily, 11f, FontStyle.Bold);
            _titleLabel.SetBounds(12, 8, 400, 22);
            _descriptionLabel.SetBounds(24, 32, 400, 30);
            _header.Controls.Add(_titleLabel);
            _header.Controls.Add(_descriptionLabel);

            foreach (Button button in new Button[] { _backButton, _nextButton, _cancelButton })
            {
                button.Size = new Size(88, 26);
                _footer.Controls.Add(button);
            }
            _backButton.Click += delegate { MovePrevious(); };
            _nextButton.Click += delegate { if (IsLastPage) Finish(); else MoveNext(); };
            _cancelButton.Click += delegate { CancelWizard(); };

            Controls.Add(_header);
            Controls.Add(_footer);
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardPageCollection Pages { get { return _pages; } }
        public WizardAppearanceCollection Appearance { get { return _appearance; } }
        /// <summary>
        /// This look-and-feel object is never applied to the header, footer, buttons or pages in
        /// this stub. In the library, it sets the wizard's skin and style.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get { return _lookAndFeel; } }

        public string NextText { get; set; }
        public string PreviousText { get; set; }
        public string CancelText { get; set; }
        public string FinishText { get; set; }

        public BaseWizardPage SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                if (value == null || value == _selectedPage)
                    return;
                Direction direction = _pages.IndexOf(value) >= _pages.IndexOf(_selectedPage) ? Direction.Forward : Direction.Backward;
                ChangePage(value, direction);
            }
        }

        public int SelectedPageIndex
        {
            get { return _pages.IndexOf(_selectedPage); }
            set { SelectedPage = _pages[value]; }
        }

        private bool IsLastPage { get { return _pages.IndexOf(_selectedPage) == _pages.Count - 1; } }

        #endregion

        #region Events

        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;

        #endregion

        #region Navigation

        /// <summary>Next: NextClick, the page's validation and commit, then the change to the following page.</summary>
        public void MoveNext()
        {
            if (_selectedPage == null || !_selectedPage.AllowNext || IsLastPage)
                return;
            WizardCommandButtonClickEventArgs click = new WizardCommandButtonClickEventArgs(_selectedPage);
            if (NextClick != null)
                NextClick(this, click);
            if (click.Handled || !_selectedPage.RaisePageValidating(Direction.Forward))
                return;
            _selectedPage.RaisePageCommit();
            ChangePage(_pages[_pages.IndexOf(_selectedPage) + 1], Direction.Forward);
        }

        /// <summary>Back: PrevClick, the page's validation and rollback, then the change to the page before.</summary>
        public void MovePrevious()
        {
            int index = _pages.IndexOf(_selectedPage);
            if (_selectedPage == null || !_selectedPage.AllowBack || index <= 0)
                return;
            WizardCommandButtonClickEventArgs click = new WizardCommandButtonClickEventArgs(_selectedPage);
            if (PrevClick != null)
                PrevClick(this, click);
            if (click.Handled || !_selectedPage.RaisePageValidating(Direction.Backward))
                return;
            _selectedPage.RaisePageRollback();
            ChangePage(_pages[index - 1], Direction.Backward);
        }

        /// <summary>Finish: FinishClick, the last page's validation and commit, then the form closes with OK.</summary>
        public void Finish()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (FinishClick != null)
                FinishClick(this, e);
            if (e.Cancel || !_selectedPage.RaisePageValidating(Direction.Forward))
                return;
            _selectedPage.RaisePageCommit();
            CloseForm(DialogResult.OK);
        }

        public void CancelWizard()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (CancelClick != null)
                CancelClick(this, e);
            if (!e.Cancel)
                CloseForm(DialogResult.Cancel);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form == null)
                return;
            form.DialogResult = result;
            if (!form.Modal)
                form.Close();
        }

        private void ChangePage(BaseWizardPage page, Direction direction)
        {
            BaseWizardPage previous = _selectedPage;
            if (previous != null)
            {
                WizardPageChangingEventArgs changing = new WizardPageChangingEventArgs(previous, page, direction);
                if (SelectedPageChanging != null)
                    SelectedPageChanging(this, changing);
                // A handler may cancel, or set SelectedPage itself, which has already moved on.
                if (changing.Cancel || changing.Page == null || _selectedPage != previous)
                    return;
                page = changing.Page;
            }
            ShowPage(page);
            if (SelectedPageChanged != null)
                SelectedPageChanged(this, new WizardPageChangedEventArgs(previous, page, direction));
        }

        private void ShowPage(BaseWizardPage page)
        {
            _selectedPage = page;
            foreach (BaseWizardPage other in _pages)
            {
                if (other != page)
                    other.Visible = false;
            }
            page.Visible = true;
            PerformLayout();
            page.RaisePageInit();
            UpdateButtons();
        }

        #endregion

        #region Layout

        internal void AttachPage(BaseWizardPage page)
        {
            if (page.Parent != this)
                Controls.Add(page);
            if (_selectedPage == null && !_initializing)
                ShowPage(page);
        }

        internal void UpdateButtons()
        {
            if (_selectedPage == null)
                return;
            int index = _pages.IndexOf(_selectedPage);
            bool last = index == _pages.Count - 1;
            _backButton.Text = PreviousText;
            _nextButton.Text = last ? FinishText : NextText;
            _cancelButton.Text = CancelText;
            _backButton.Enabled = index > 0 && _selectedPage.AllowBack;
            _nextButton.Enabled = last ? _selectedPage.AllowFinish : _selectedPage.AllowNext;
            _cancelButton.Enabled = _selectedPage.AllowCancel;

            bool outerPage = _selectedPage is WelcomeWizardPage || _selectedPage is CompletionWizardPage;
            _titleLabel.Text = _selectedPage.Text;
            // Of each appearance, this stub applies only the font, and only when UseFont is set.
            // The library also applies the colors and other appearance settings.
            if (_appearance.PageTitle.Options.UseFont && _appearance.PageTitle.Font != null)
                _titleLabel.Font = _appearance.PageTitle.Font;
            _descriptionLabel.Text = outerPage ? string.Empty : _selectedPage.DescriptionText;
            if (_appearance.Page.Options.UseFont && _appearance.Page.Font != null)
                _selectedPage.Font = _appearance.Page.Font;

            // Welcome and completion pages show their own text in the page area.
            if (outerPage)
            {
                WelcomeWizardPage welcome = _selectedPage as WelcomeWizardPage;
                CompletionWizardPage completion = _selectedPage as CompletionWizardPage;
                string text = welcome != null ? welcome.IntroductionText : completion.FinishText;
                string proceed = welcome != null ? welcome.ProceedText : completion.ProceedText;
                Label label = _selectedPage.Controls["wizardPageText"] as Label;
                if (label == null)
                {
                    label = new Label();
                    label.Name = "wizardPageText";
                    label.Dock = DockStyle.Fill;
                    label.Padding = new Padding(12);
                    _selectedPage.Controls.Add(label);
                }
                label.Text = (text ?? string.Empty) + Environment.NewLine + Environment.NewLine + (proceed ?? string.Empty);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int width = ClientSize.Width;
            _header.SetBounds(0, 0, width, HeaderHeight);
            _titleLabel.Width = _descriptionLabel.Width = Math.Max(0, width - 36);
            _footer.SetBounds(0, ClientSize.Height - FooterHeight, width, FooterHeight);
            _cancelButton.Location = new Point(width - 100, 9);
            _nextButton.Location = new Point(width - 200, 9);
            _backButton.Location = new Point(width - 292, 9);
            if (_selectedPage != null)
                _selectedPage.SetBounds(0, HeaderHeight + 1, width, Math.Max(0, ClientSize.Height - HeaderHeight - FooterHeight - 2));
        }

        // Designer code sets the size while layout is suspended and resumes without layout.
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight, ClientSize.Width, HeaderHeight);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, ClientSize.Height - FooterHeight - 1, ClientSize.Width, ClientSize.Height - FooterHeight - 1);
        }

        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            if (_selectedPage == null && _pages.Count > 0)
                ShowPage(_pages[0]);
        }

        #endregion
    }
}
