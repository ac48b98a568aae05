// Stands in for DevExpress.XtraNavBar: a side bar of groups (header buttons) whose items are WinForms link labels raising LinkClicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>The look of the bar; all views show the same plain WinForms links here.</summary>
    public class BaseViewInfoRegistrator { public virtual string ViewName { get { return GetType().Name; } } }
    public class XPExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class NavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class FlatViewInfoRegistrator : BaseViewInfoRegistrator { }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; private set; }
    }
    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);

    public class OptionsNavPane
    {
        /// <summary>
        /// These three options are only stored here. DevExpress uses them for the navigation pane's
        /// expanded width, its overflow panel and its expand button, none of which this stub draws.
        /// </summary>
        public int ExpandedWidth { get; set; }
        public bool ShowOverflowPanel { get; set; } = true;
        public bool ShowExpandButton { get; set; } = true;
    }

    /// <summary>A command of the bar; shown through its links in groups.</summary>
    public class NavBarItem : Component
    {
        private string caption = "";
        private bool enabled = true, visible = true;
        public NavBarItem() { }
        public NavBarItem(string caption) { this.caption = caption; }
        public NavBarControl NavBar { get; internal set; }
        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        /// <summary>
        /// The hint is stored but never shown here, while DevExpress shows an item's hint as a
        /// tooltip.
        /// </summary>
        public string Hint { get; set; }
        public bool CanDrag { get; set; } = true;
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public object Tag { get; set; }
        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;
        public NavBarItemLinkCollection Links
        {
            get
            {
                var l = new NavBarItemLinkCollection(null);
                if (NavBar != null) foreach (NavBarGroup g in NavBar.Groups) foreach (NavBarItemLink k in g.ItemLinks) if (k.Item == this) l.AddLink(k);
                return l;
            }
        }

        /// <summary>Clicks the item as a user clicks its link: raises LinkPressed and LinkClicked when the item is enabled.</summary>
        public void PerformClick()
        {
            NavBarItemLink link = null;
            foreach (NavBarItemLink k in Links) { link = k; break; }
            RaiseClick(link ?? new NavBarItemLink(this));
        }
        internal void RaiseClick(NavBarItemLink link)
        {
            if (!enabled) return;
            if (LinkPressed != null) LinkPressed(this, new NavBarLinkEventArgs(link));
            if (LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs(link));
            if (NavBar != null) NavBar.RaiseLinkClicked(link);
        }
        private void Changed() { if (NavBar != null) NavBar.UpdateLayout(); }
        public override string ToString() { return caption; }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }
        public NavBarControl NavBar { get { return Group != null ? Group.NavBar : Item.NavBar; } }
        public string Caption { get { return Item.Caption; } }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }
        public bool Visible { get { return Item.Visible; } set { Item.Visible = value; } }
        public override string ToString() { return Caption; }
    }

    public class NavBarItemLinkCollection : CollectionBase
    {
        private readonly NavBarGroup group;
        public NavBarItemLinkCollection(NavBarGroup group) { this.group = group; }
        public NavBarItemLink this[int index] { get { return (NavBarItemLink)List[index]; } }
        internal void AddLink(NavBarItemLink link) { InnerList.Add(link); }
        public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item); Add(l); return l; }
        public int Add(NavBarItemLink link) { return List.Add(link); }
        public void AddRange(NavBarItemLink[] links) { foreach (NavBarItemLink l in links) List.Add(l); }
        public void Remove(NavBarItemLink link) { List.Remove(link); }
        protected override void OnInsertComplete(int index, object value)
        {
            var l = (NavBarItemLink)value; l.Group = group;
            if (group != null && group.NavBar != null && l.Item.NavBar == null) group.NavBar.Items.Add(l.Item);
            if (group != null && group.NavBar != null) group.NavBar.UpdateLayout();
        }
        protected override void OnRemoveComplete(int index, object value) { if (group != null && group.NavBar != null) group.NavBar.UpdateLayout(); }
    }

    /// <summary>A group of links under a header; a click on the header expands or collapses it.</summary>
    public class NavBarGroup : Component
    {
        private string caption = "";
        private bool expanded, visible = true;
        public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(this); }
        public NavBarGroup(string caption) : this() { this.caption = caption; }
        public NavBarControl NavBar { get; internal set; }
        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value; Changed();
                if (NavBar != null) NavBar.RaiseGroupExpandedChanged(this);
            }
        }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        /// <summary>
        /// The style is stored but ignored, and every group lays out its links as one text list. In
        /// DevExpress the style picks large or small icons, a list, or a hosted control.
        /// </summary>
        public NavBarGroupStyle GroupStyle { get; set; }
        public string Hint { get; set; }
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public object Tag { get; set; }
        public NavBarItemLinkCollection ItemLinks { get; private set; }
        public NavBarItemLink AddItem() { var i = new NavBarItem(); if (NavBar != null) NavBar.Items.Add(i); return ItemLinks.Add(i); }
        private void Changed() { if (NavBar != null) NavBar.UpdateLayout(); }
        public override string ToString() { return caption; }
    }

    public class NavBarGroupCollection : CollectionBase
    {
        private readonly NavBarControl bar;
        public NavBarGroupCollection(NavBarControl bar) { this.bar = bar; }
        public NavBarGroup this[int index] { get { return (NavBarGroup)List[index]; } }
        public int Add(NavBarGroup group) { return List.Add(group); }
        public NavBarGroup Add() { var g = new NavBarGroup(); Add(g); return g; }
        public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup g in groups) List.Add(g); }
        public void Remove(NavBarGroup group) { List.Remove(group); }
        protected override void OnInsertComplete(int index, object value)
        {
            var g = (NavBarGroup)value; g.NavBar = bar;
            foreach (NavBarItemLink l in g.ItemLinks) if (l.Item.NavBar == null) bar.Items.Add(l.Item);
            bar.UpdateLayout();
        }
        protected override void OnRemoveComplete(int index, object value) { ((NavBarGroup)value).NavBar = null; bar.UpdateLayout(); }
    }

    public class NavBarItemCollection : CollectionBase
    {
        private readonly NavBarControl bar;
        public NavBarItemCollection(NavBarControl bar) { this.bar = bar; }
        public NavBarItem this[int index] { get { return (NavBarItem)List[index]; } }
        public int Add(NavBarItem item) { return List.Add(item); }
        public NavBarItem Add() { var i = new NavBarItem(); Add(i); return i; }
        public void AddRange(NavBarItem[] items) { foreach (NavBarItem i in items) if (!List.Contains(i)) List.Add(i); }
        protected override void OnInsertComplete(int index, object value) { ((NavBarItem)value).NavBar = bar; }
        protected override void OnRemoveComplete(int index, object value) { ((NavBarItem)value).NavBar = null; }
    }

    /// <summary>The side bar: each visible group is a header button followed, when expanded, by the
    /// link labels of its visible items; a click on an enabled link raises the item's LinkClicked.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        private int initCount;
        private readonly Dictionary<NavBarGroup, Button> headers = new Dictionary<NavBarGroup, Button>();
        private readonly Dictionary<NavBarItemLink, LinkLabel> labels = new Dictionary<NavBarItemLink, LinkLabel>();

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            Items = new NavBarItemCollection(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }
        public NavBarGroupCollection Groups { get; private set; }
        public NavBarItemCollection Items { get; private set; }
        /// <summary>
        /// The active group is only stored. In DevExpress it decides which group the navigation
        /// pane shows, but UpdateLayout here lays out every group regardless.
        /// </summary>
        public NavBarGroup ActiveGroup { get; set; }
        public object ContentButtonHint { get; set; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public ViewInfo.BaseViewInfoRegistrator View { get; set; }
        /// <summary>
        /// Only an ImageList is used here, and only for the small images of links. DevExpress also
        /// accepts its own image collections, and LargeImages is never read here.
        /// </summary>
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        /// <summary>
        /// Both flags are only stored, so no link is ever drawn as selected here. DevExpress can
        /// keep the clicked link highlighted.
        /// </summary>
        public bool LinkSelectionEnabled { get; set; }
        public bool AllowSelectedLink { get; set; }
        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarGroupEventHandler GroupExpanded;
        public event NavBarGroupEventHandler GroupCollapsed;

        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0) initCount--; UpdateLayout(); }
        public void BeginUpdate() { initCount++; }
        public void EndUpdate() { EndInit(); }

        internal void RaiseLinkClicked(NavBarItemLink link) { if (LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs(link)); }
        internal void RaiseGroupExpandedChanged(NavBarGroup g)
        {
            if (g.Expanded && GroupExpanded != null) GroupExpanded(this, new NavBarGroupEventArgs(g));
            if (!g.Expanded && GroupCollapsed != null) GroupCollapsed(this, new NavBarGroupEventArgs(g));
        }

        /// <summary>The label that shows a link (for tests and screen readers); null while hidden.</summary>
        public LinkLabel GetLinkControl(NavBarItemLink link) { LinkLabel l; return labels.TryGetValue(link, out l) && l.Visible ? l : null; }

        internal void UpdateLayout()
        {
            if (initCount > 0 || IsDisposed) return;
            SuspendLayout();
            var liveGroups = new HashSet<NavBarGroup>();
            var liveLinks = new HashSet<NavBarItemLink>();
            Point scroll = AutoScrollPosition;
            int y = scroll.Y, w = Math.Max(60, ClientSize.Width - (AutoScrollMinSize.Height > ClientSize.Height ? SystemInformation.VerticalScrollBarWidth : 0));
            foreach (NavBarGroup g in Groups)
            {
                liveGroups.Add(g);
                Button h;
                if (!headers.TryGetValue(g, out h))
                {
                    h = new Button { FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, TabStop = TabStop, Font = new Font(Font, FontStyle.Bold), BackColor = SystemColors.Control };
                    NavBarGroup gg = g;
                    h.Click += (s, e) => gg.Expanded = !gg.Expanded;
                    headers[g] = h; Controls.Add(h);
                }
                h.Text = (g.Expanded ? "\u25BC " : "\u25BA ") + g.Caption;
                h.Visible = g.Visible;
                if (g.Visible) { h.SetBounds(0, y, w, 24); y += 26; }
                foreach (NavBarItemLink link in g.ItemLinks)
                {
                    liveLinks.Add(link);
                    LinkLabel l;
                    if (!labels.TryGetValue(link, out l))
                    {
                        l = new LinkLabel { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, LinkBehavior = LinkBehavior.HoverUnderline };
                        NavBarItemLink lk = link;
                        l.LinkClicked += (s, e) => lk.Item.RaiseClick(lk);
                        labels[link] = l; Controls.Add(l);
                    }
                    bool show = g.Visible && g.Expanded && link.Item.Visible;
                    l.Text = link.Item.Caption;
                    l.Enabled = link.Item.Enabled;
                    l.Visible = show;
                    var il = SmallImages as ImageList;
                    l.Image = link.Item.SmallImage ?? (il != null && link.Item.SmallImageIndex >= 0 && link.Item.SmallImageIndex < il.Images.Count ? il.Images[link.Item.SmallImageIndex] : null);
                    l.ImageAlign = ContentAlignment.MiddleLeft;
                    l.Padding = new Padding(l.Image != null ? 20 : 0, 0, 0, 0);
                    if (show) { l.SetBounds(12, y, w - 12, 20); y += 21; }
                }
                if (g.Visible) y += 4;
            }
            foreach (var g in new List<NavBarGroup>(headers.Keys)) if (!liveGroups.Contains(g)) { Controls.Remove(headers[g]); headers[g].Dispose(); headers.Remove(g); }
            foreach (var k in new List<NavBarItemLink>(labels.Keys)) if (!liveLinks.Contains(k)) { Controls.Remove(labels[k]); labels[k].Dispose(); labels.Remove(k); }
            bool wasTall = AutoScrollMinSize.Height > ClientSize.Height;
            AutoScrollMinSize = new Size(0, y - scroll.Y);
            if (wasTall != (AutoScrollMinSize.Height > ClientSize.Height)) { ResumeLayout(); UpdateLayout(); return; }
            ResumeLayout();
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateLayout(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); UpdateLayout(); }
    }
}
