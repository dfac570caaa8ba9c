// Stand-in for the control suite's toolbar manager: a tool strip docked at the top of the form holding the bar's items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }
    public enum BarStaticItemSize { None, Content, Spring }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    /// <summary>An item of a bar; its tool strip item shows the caption (or the edit).</summary>
    public class BarItem : Component
    {
        private string _caption;
        private bool _enabled = true;
        internal ToolStripItem StripItem;

        public event ItemClickEventHandler ItemClick;

        /// <summary>
        /// Only Caption and Enabled reach the tool strip item once it exists. Visibility,
        /// ImageIndex, ItemShortcut, SuperTip and the other properties are only stored. DevExpress
        /// acts on them, for example hiding an item whose Visibility is Never.
        /// </summary>
        public string Caption { get { return _caption; } set { _caption = value; if (StripItem != null) StripItem.Text = value; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; if (StripItem != null) StripItem.Enabled = value; } }
        public int Id { get; set; }
        public string Name { get; set; }
        public int ImageIndex { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public SuperToolTip SuperTip { get; set; } = new SuperToolTip();
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public object Tag { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }

        internal virtual ToolStripItem CreateStripItem(BarManager manager)
        {
            return new ToolStripLabel(_caption);
        }

        public void PerformClick() { if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this)); }
    }

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; }
        public int Width { get; set; }
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class BarButtonItem : BarItem
    {
        internal override ToolStripItem CreateStripItem(BarManager manager)
        {
            ToolStripButton button = new ToolStripButton(Caption);
            button.Click += (s, e) => PerformClick();
            return button;
        }
    }

    /// <summary>An editor in a bar: a text box or combo box built from its repository item.</summary>
    public class BarEditItem : BarItem
    {
        private object _editValue;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                _editValue = value;
                ToolStripComboBox combo = StripItem as ToolStripComboBox;
                if (combo != null && combo.SelectedItem != value) combo.SelectedItem = value;
                ToolStripTextBox text = StripItem as ToolStripTextBox;
                if (text != null && text.Text != (value == null ? "" : value.ToString())) text.Text = value == null ? "" : value.ToString();
                if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only a combo box repository item becomes a combo box. Every other repository item
        /// becomes a plain text box, whereas DevExpress builds the editor that its repository item
        /// describes.
        /// </summary>
        internal override ToolStripItem CreateStripItem(BarManager manager)
        {
            RepositoryItemComboBox items = Edit as RepositoryItemComboBox;
            if (items != null)
            {
                ToolStripComboBox combo = new ToolStripComboBox { DropDownStyle = items.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList, Width = Width > 0 ? Width : 150 };
                combo.TextChanged += (s, e) => { if (combo.DropDownStyle == ComboBoxStyle.DropDown) _editValue = combo.Text; };
                combo.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) PerformClick(); };
                foreach (object item in items.Items) combo.Items.Add(item);
                combo.SelectedItem = _editValue;
                combo.SelectedIndexChanged += (s, e) => { if (combo.SelectedItem != _editValue) EditValue = combo.SelectedItem; };
                return combo;
            }
            ToolStripTextBox box = new ToolStripTextBox { Width = Width > 0 ? Width : 150 };
            box.TextChanged += (s, e) => { _editValue = box.Text; };
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) PerformClick(); };
            return box;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// The arguments userDefine, caption, visible and visibleWhenCustomizing are ignored here,
        /// so the link always shows its item's own caption. DevExpress applies the user-defined
        /// values instead.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool visibleWhenCustomizing, int width)
        { Item = item; BeginGroup = beginGroup; Width = width; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
        public int Width { get; private set; }
    }

    [Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, Width = 2, PaintStyle = 4 }

    public class LinksInfo : List<LinkPersistInfo>
    {
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public void Focus() { if (Item.StripItem != null) Item.StripItem.Select(); }
    }

    public class BarItemLinkCollection : List<BarItemLink>
    {
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>One bar: its links, laid out as a tool strip.</summary>
    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public BarManager Manager { get; internal set; }
    }

    public class BarCollection : List<Bar>
    {
        private readonly BarManager _manager;
        internal BarCollection(BarManager manager) { _manager = manager; }
        public void AddRange(Bar[] bars) { foreach (Bar bar in bars) { bar.Manager = _manager; Add(bar); } }
    }

    public class BarItemCollection : List<BarItem>
    {
        public void AddRange(BarItem[] items) { base.AddRange(items); }
    }

    public class BarDockControl : Control
    {
    }

    public class BarDockControlCollection : List<BarDockControl>
    {
    }

    /// <summary>The bars of a form; when its form is set, each bar becomes a tool strip at the top of it.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private Control _form;

        public BarManager() { Bars = new BarCollection(this); }
        public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public BarCollection Bars { get; private set; }
        public BarItemCollection Items { get; } = new BarItemCollection();
        public BarDockControlCollection DockControls { get; } = new BarDockControlCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public bool ShowShortcutInScreenTips { get; set; }
        public bool UseAltKeyForMenu { get; set; }
        public bool UseF10KeyForMenu { get; set; }

        public Control Form
        {
            get { return _form; }
            set { _form = value; }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            if (_form == null)
                return;
            foreach (Bar bar in Bars)
            {
                // Every bar becomes a top-docked tool strip whatever its DockStyle, DockRow and
                // DockCol, whereas DevExpress places bars by these settings. Only links already in
                // LinksPersistInfo at EndInit appear, and nothing is built if Form is unset at
                // that point.
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    if (link.BeginGroup && strip.Items.Count > 0)
                        strip.Items.Add(new ToolStripSeparator());
                    ToolStripItem item = link.Item.CreateStripItem(this);
                    item.Enabled = link.Item.Enabled;
                    link.Item.StripItem = item;
                    strip.Items.Add(item);
                    bar.ItemLinks.Add(new BarItemLink(link.Item));
                }
                _form.Controls.Add(strip);
            }
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>A tooltip made of a title and text items.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
    }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public BaseToolTipItem Add(BaseToolTipItem item) { base.Add(item); return item; }
    }

    public class BaseToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class ToolTipTitleItem : BaseToolTipItem { }
    public class ToolTipItem : BaseToolTipItem { public int LeftIndent { get; set; } }
}
