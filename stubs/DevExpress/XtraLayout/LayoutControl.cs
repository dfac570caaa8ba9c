// Stand-in for the control suite's layout control: groups of items placed at their design locations (items at a group's right edge kept at the control's right edge), each item a caption and its control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left, Right, Top, Bottom;
    }
}

namespace DevExpress.XtraLayout
{
    using DevExpress.XtraLayout.Utils;

    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility _visibility;

        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public int TextToControlDistance { get; set; } = 5;
        public bool AllowHotTrack { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        /// <summary>
        /// SizeConstraintsType and Spacing are never read in this stub, and MinSize and MaxSize
        /// only decide whether an item at the right edge moves or stretches. The library keeps item
        /// sizes within the custom constraints.
        /// </summary>
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public LayoutControlGroup Parent { get; internal set; }

        public LayoutVisibility Visibility
        {
            get { return _visibility; }
            set { _visibility = value; OnVisibilityChanged(); }
        }

        internal bool Shown { get { return _visibility != LayoutVisibility.Never && _visibility != LayoutVisibility.OnlyInCustomization && (Parent == null || Parent.ItemsShown); } }

        protected virtual void OnVisibilityChanged() { LayoutControl owner = Owner; if (owner != null) owner.Arrange(); }

        internal LayoutControl Owner { get { BaseLayoutItem item = this; while (item.Parent != null) item = item.Parent; LayoutControlGroup root = item as LayoutControlGroup; return root == null ? null : root.OwnerControl; } }

        internal abstract void Arrange(Point origin, LayoutControl layout);

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A caption and its control.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private bool _contentVisible = true;
        internal Label CaptionLabel;

        public Control Control { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }

        public bool ContentVisible
        {
            get { return _contentVisible; }
            set { _contentVisible = value; OnVisibilityChanged(); }
        }

        internal override void Arrange(Point origin, LayoutControl layout)
        {
            bool shown = Shown && _contentVisible;
            int x = origin.X + Location.X + Padding.Left, y = origin.Y + Location.Y + Padding.Top, width = Size.Width;
            // An item at its group's right edge stays at the layout's right edge: a fixed-size item moves, others stretch.
            if (Parent != null && layout.Root != null && Location.X + Size.Width == Parent.Items.Max(i => i.Location.X + i.Size.Width))
            {
                int slack = layout.ClientSize.Width - layout.Root.Size.Width;
                if (MinSize.Width > 0 && MinSize == MaxSize) x += slack; else width += slack;
            }
            int height = Math.Max(20, Size.Height - Padding.Top - Padding.Bottom);
            int textWidth = TextVisible && TextSize.Width > 0 ? TextSize.Width + TextToControlDistance : 0;
            if (textWidth > 0)
            {
                if (CaptionLabel == null)
                {
                    CaptionLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                    layout.Controls.Add(CaptionLabel);
                }
                CaptionLabel.Text = Text;
                CaptionLabel.Bounds = new Rectangle(x, y, textWidth, Math.Min(height, 22));
                CaptionLabel.Visible = shown;
            }
            if (Control != null)
            {
                Control.Bounds = new Rectangle(x + textWidth, y, Math.Max(10, width - Padding.Left - Padding.Right - textWidth), height);
                Control.Visible = shown;
            }
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        internal override void Arrange(Point origin, LayoutControl layout) { }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem>
    {
        private readonly LayoutControlGroup _group;
        internal LayoutGroupItemCollection(LayoutControlGroup group) { _group = group; }
        public void AddRange(BaseLayoutItem[] items) { foreach (BaseLayoutItem item in items) { item.Parent = _group; Add(item); } }
    }

    /// <summary>A group of items; a group with a caption can be collapsed to its caption.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        private bool _expanded = true;
        private CheckBox _caption;

        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); }

        public LayoutGroupItemCollection Items { get; private set; }
        public bool ExpandButtonVisible { get; set; }
        /// <summary>
        /// GroupBordersVisible is never read in this stub, so no group frame is drawn and a group's
        /// caption appears only as the expand check box. In the library, a group with visible
        /// borders draws a frame with its caption.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        internal LayoutControl OwnerControl;

        public event EventHandler ExpandedChanged;

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value) return;
                _expanded = value;
                if (_caption != null) _caption.Checked = value;
                OnVisibilityChanged();
                if (ExpandedChanged != null) ExpandedChanged(this, EventArgs.Empty);
            }
        }

        internal bool ItemsShown { get { return Shown && _expanded; } }

        internal override void Arrange(Point origin, LayoutControl layout)
        {
            Point inner = new Point(origin.X + Location.X + Padding.Left, origin.Y + Location.Y + Padding.Top);
            if (TextVisible && ExpandButtonVisible)
            {
                if (_caption == null)
                {
                    _caption = new CheckBox { Appearance = Appearance.Normal, Checked = _expanded, AutoSize = true, FlatStyle = FlatStyle.Flat };
                    _caption.CheckedChanged += (s, e) => Expanded = _caption.Checked;
                    layout.Controls.Add(_caption);
                }
                _caption.Text = (_expanded ? "\u25BC " : "\u25B6 ") + Text;
                _caption.Location = inner;
                _caption.Visible = Shown;
                inner.Y += 24;
            }
            foreach (BaseLayoutItem item in Items)
                item.Arrange(inner, layout);
        }
    }

    /// <summary>The control that shows its root group's items.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        private LayoutControlGroup _root;

        public LayoutControlGroup Root
        {
            get { return _root; }
            set { _root = value; if (value != null) value.OwnerControl = this; }
        }

        /// <summary>
        /// Stored but never read in this stub. In the library, setting it to true lets a
        /// right-click open the layout customization menu.
        /// </summary>
        public bool AllowCustomizationMenu { get; set; }
        /// <summary>
        /// This look-and-feel object is never applied to any child control in this stub, unlike the
        /// library, where it sets the control's skin and style.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        internal void Arrange()
        {
            if (_root != null)
                _root.Arrange(Point.Empty, this);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Arrange();
        }

        public void BeginInit() { }
        public void EndInit() { Arrange(); }
    }
}
