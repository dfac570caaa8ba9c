// Stand-in for the control suite's layout control: a panel whose items hold a control and its caption.
using System.Windows.Forms;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
}

namespace DevExpress.XtraLayout
{
    using DevExpress.XtraLayout.Utils;

    public class LayoutControl : Panel
    {
    }

    /// <summary>An item of the layout: its control, caption and visibility (hiding the item hides the control).</summary>
    public class LayoutControlItem
    {
        private LayoutVisibility _visibility;

        public Control Control { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }

        public LayoutVisibility Visibility
        {
            get { return _visibility; }
            set { _visibility = value; if (Control != null) Control.Visible = value != LayoutVisibility.Never; }
        }
    }
}
