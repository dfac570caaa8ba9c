using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>The date editor of the system programs.</summary>
    public class SDateEdit : DateEdit
    {
    }

    /// <summary>A memo cell editor: read-only text shown whole in its popup.</summary>
    public class SRepositoryItemMemoExEdit : RepositoryItemMemoExEdit
    {
        public Control Parent { get; set; }

        public void Customize()
        {
            ReadOnly = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>
    /// The custom filter editor: a criteria string typed by the user (such as
    /// [ErrorOccurred] = true), applied to its source grid's main view.
    /// </summary>
    public class SFilterControl : UserControl
    {
        private readonly TextBox _text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

        public SFilterControl()
        {
            Controls.Add(_text);
        }

        public event EventHandler FilterChanged;

        public GridControl SourceControl { get; set; }
        public bool ShowGroupCommandsIcon { get; set; }
        public bool ShowOperandTypeIcon { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public string FilterString
        {
            get { return _text.Text; }
            set { _text.Text = value ?? string.Empty; }
        }

        public void ApplyFilter()
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = SourceControl == null ? null : SourceControl.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view != null)
                view.ActiveFilterString = FilterString;
            if (FilterChanged != null)
                FilterChanged(this, EventArgs.Empty);
        }

        public void FlushMenu() { }
    }
}
