// Stand-in for the control suite's navigation bar: groups with captions and clickable link items, drawn as a panel of labels and links.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public class NavBarItem
    {
        private string _caption;
        private bool _enabled = true;

        public NavBarItem() { }
        public NavBarItem(string caption) { _caption = caption; }

        public event NavBarLinkEventHandler LinkClicked;
        internal event EventHandler Changed;

        public string Caption { get { return _caption; } set { _caption = value; OnChanged(); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; OnChanged(); } }
        public object Tag { get; set; }
        public int SmallImageIndex { get; set; }
        public string Name { get; set; }

        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            if (_enabled && LinkClicked != null)
                LinkClicked(this, new NavBarLinkEventArgs(link));
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item, NavBarGroup group) { Item = item; Group = group; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; private set; }
        public string Caption { get { return Item.Caption; } }
        public void PerformClick() { if (Group.NavBar != null) Group.NavBar.SelectedLink = this; Item.RaiseLinkClicked(this); }
    }

    public class NavLinkCollection : List<NavBarItemLink>
    {
        private readonly NavBarGroup _group;
        internal NavLinkCollection(NavBarGroup group) { _group = group; }

        public new NavBarItemLink Add(NavBarItem item)
        {
            NavBarItemLink link = new NavBarItemLink(item, _group);
            base.Add(link);
            _group.OnChanged();
            return link;
        }
    }

    public class NavBarGroup
    {
        private string _caption;

        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); Expanded = true; }
        public NavBarGroup(string caption) : this() { _caption = caption; }

        public string Caption { get { return _caption; } set { _caption = value; OnChanged(); } }
        public NavLinkCollection ItemLinks { get; private set; }
        /// <summary>
        /// Expanded is stored but never read by Rebuild, so a collapsed group still lists its
        /// links. In the library, a collapsed group hides its links.
        /// </summary>
        public bool Expanded { get; set; }
        public object Tag { get; set; }
        public string Name { get; set; }
        public NavBarControl NavBar { get; internal set; }

        internal void OnChanged() { if (NavBar != null) NavBar.Rebuild(); }
    }

    public class NavGroupCollection : List<NavBarGroup>
    {
        private readonly NavBarControl _owner;
        internal NavGroupCollection(NavBarControl owner) { _owner = owner; }

        public new NavBarGroup Add(NavBarGroup group)
        {
            group.NavBar = _owner;
            base.Add(group);
            _owner.Rebuild();
            return group;
        }

        public NavBarGroup Add() { return Add(new NavBarGroup()); }
    }

    public class NavItemCollection : List<NavBarItem>
    {
        private readonly NavBarControl _owner;
        internal NavItemCollection(NavBarControl owner) { _owner = owner; }

        public new NavBarItem Add(NavBarItem item)
        {
            item.Changed -= _owner.OnItemChanged;
            item.Changed += _owner.OnItemChanged;
            base.Add(item);
            return item;
        }

        public NavBarItem Add() { return Add(new NavBarItem()); }
    }

    /// <summary>The bar: each group's caption in bold, its links below; a click raises the item's LinkClicked.</summary>
    public class NavBarControl : Panel
    {
        private NavBarItemLink _selected;

        public NavBarControl()
        {
            Groups = new NavGroupCollection(this);
            Items = new NavItemCollection(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public NavGroupCollection Groups { get; private set; }
        public NavItemCollection Items { get; private set; }
        /// <summary>
        /// SmallImages here, and each item's SmallImageIndex, are never drawn in this stub. In the
        /// library, each link shows its small image beside the caption.
        /// </summary>
        public object SmallImages { get; set; }

        public NavBarItemLink SelectedLink
        {
            get { return _selected; }
            set { _selected = value; Rebuild(); }
        }

        internal void OnItemChanged(object sender, EventArgs e) { Rebuild(); }

        /// <summary>
        /// BeginUpdate does nothing in this stub, so every group added or caption changed still
        /// rebuilds the panel at once. The library defers repainting until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { Rebuild(); }

        internal void Rebuild()
        {
            SuspendLayout();
            Controls.Clear();
            int y = 4;
            foreach (NavBarGroup group in Groups)
            {
                Label caption = new Label { Text = group.Caption, Font = new Font(Font, FontStyle.Bold), Location = new Point(4, y), AutoSize = true, Tag = group };
                Controls.Add(caption);
                y += 22;
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    NavBarItemLink current = link;
                    LinkLabel label = new LinkLabel { Text = link.Item.Caption, Location = new Point(16, y), AutoSize = true, Enabled = link.Item.Enabled, Tag = link };
                    if (link == _selected)
                        label.Font = new Font(Font, FontStyle.Underline | FontStyle.Bold);
                    label.LinkClicked += (s, e) => current.PerformClick();
                    Controls.Add(label);
                    y += 20;
                }
                y += 8;
            }
            ResumeLayout();
        }
    }
}
