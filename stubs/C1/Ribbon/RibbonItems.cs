// Stand-in for ComponentOne's ribbon items, written from the program's callers: each item shows as ToolStrip items wherever it is placed.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>ImageBeforeText is the default; ImageAboveText shows the large image over the text.</summary>
    public enum TextImageRelation { ImageBeforeText, ImageAboveText }

    /// <summary>Where a view of an item stands: in a group, the quick-access toolbar, a drop-down menu or the status bar.</summary>
    internal enum ViewKind { Group, Qat, Menu, Status }

    /// <summary>
    /// A ribbon element. Its properties are kept here and copied to every ToolStrip item that shows
    /// it (the same button may stand in a group and in the quick-access toolbar); a click on any
    /// of them raises Click with the item as sender.
    /// </summary>
    public class RibbonItem : Component
    {
        internal readonly Dictionary<ToolStripItem, ViewKind> Views = new Dictionary<ToolStripItem, ViewKind>();
        private string m_name;
        private string m_text;
        private string m_toolTip;
        private bool m_enabled = true;
        private bool m_visible = true;
        private Image m_smallImage;
        private Image m_largeImage;
        private TextImageRelation m_textImageRelation;
        private Font m_font;

        public event EventHandler Click;

        public string Name { get { return m_name; } set { m_name = value; Sync(); } }
        public string Text { get { return m_text; } set { m_text = value; Sync(); } }
        public string ToolTip { get { return m_toolTip; } set { m_toolTip = value; Sync(); } }
        public string Description { get; set; }
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; Sync(); } }
        public bool Visible { get { return m_visible; } set { m_visible = value; Sync(); } }
        public Image SmallImage { get { return m_smallImage; } set { m_smallImage = value; Sync(); } }
        public Image LargeImage { get { return m_largeImage; } set { m_largeImage = value; Sync(); } }
        public TextImageRelation TextImageRelation { get { return m_textImageRelation; } set { m_textImageRelation = value; Sync(); } }
        public Font Font { get { return m_font; } set { m_font = value; Sync(); } }

        internal ToolStripItem CreateView(ViewKind kind)
        {
            ToolStripItem view = NewView(kind);
            view.Tag = this;
            Views[view] = kind;
            Apply(view, kind);
            return view;
        }

        internal virtual ToolStripItem NewView(ViewKind kind)
        {
            ToolStripItem view = kind == ViewKind.Menu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            view.Click += (s, e) => PerformClick();
            return view;
        }

        internal virtual void Apply(ToolStripItem view, ViewKind kind)
        {
            bool above = kind == ViewKind.Group && m_textImageRelation == TextImageRelation.ImageAboveText;
            Image image = above && m_largeImage != null ? m_largeImage : m_smallImage ?? (kind == ViewKind.Menu ? null : m_largeImage);
            view.Name = m_name;
            view.Text = m_text;
            view.ToolTipText = m_toolTip;
            view.Enabled = m_enabled;
            view.Available = m_visible;
            view.Image = image;
            view.ImageScaling = above ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
            view.TextImageRelation = above ? System.Windows.Forms.TextImageRelation.ImageAboveText : System.Windows.Forms.TextImageRelation.ImageBeforeText;
            view.DisplayStyle = kind == ViewKind.Qat && image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (m_font != null) view.Font = m_font;
        }

        internal virtual void Sync()
        {
            foreach (KeyValuePair<ToolStripItem, ViewKind> v in Views) Apply(v.Key, v.Value);
        }

        internal virtual void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class RibbonButton : RibbonItem
    {
        /// <summary>Keys that click the button from anywhere on the ribbon's form.</summary>
        public Keys ShortcutKeys { get; set; }
    }

    /// <summary>A button that stays pressed until clicked again.</summary>
    public class RibbonToggleButton : RibbonButton
    {
        private bool m_pressed;

        public event EventHandler PressedChanged;

        public bool Pressed
        {
            get { return m_pressed; }
            set
            {
                if (m_pressed == value) return;
                m_pressed = value;
                Sync();
                PressedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override void Apply(ToolStripItem view, ViewKind kind)
        {
            base.Apply(view, kind);
            if (view is ToolStripButton) ((ToolStripButton)view).Checked = m_pressed;
            else ((ToolStripMenuItem)view).Checked = m_pressed;
        }

        internal override void PerformClick()
        {
            Pressed = !Pressed;
            base.PerformClick();
        }
    }

    /// <summary>A check box; a click turns Checked over before Click is raised.</summary>
    public class RibbonCheckBox : RibbonItem
    {
        private bool m_checked;

        public bool Checked { get { return m_checked; } set { m_checked = value; Sync(); } }

        internal override ToolStripItem NewView(ViewKind kind)
        {
            if (kind == ViewKind.Menu) return base.NewView(kind);
            CheckBox box = new CheckBox { AutoCheck = false, AutoSize = true, BackColor = Color.Transparent };
            box.Click += (s, e) => PerformClick();
            return new ToolStripControlHost(box);
        }

        internal override void Apply(ToolStripItem view, ViewKind kind)
        {
            base.Apply(view, kind);
            ToolStripControlHost host = view as ToolStripControlHost;
            if (host != null) ((CheckBox)host.Control).Checked = m_checked;
            else ((ToolStripMenuItem)view).Checked = m_checked;
        }

        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class RibbonLabel : RibbonItem
    {
        internal override ToolStripItem NewView(ViewKind kind) => new ToolStripLabel();
    }

    /// <summary>A toolbar inside a group; the program adds nothing to it, so it shows as a divider.</summary>
    public class RibbonToolBar : RibbonItem
    {
        /// <summary>
        /// The toolbar has no Items of its own here and always shows as a bare separator.
        /// C1Ribbon's toolbar lays out the items it holds in a row.
        /// </summary>
        internal override ToolStripItem NewView(ViewKind kind) => new ToolStripSeparator();
    }

    /// <summary>A drop-down of items; DropDown is raised as it opens, before its items are shown.</summary>
    public class RibbonMenu : RibbonItem
    {
        public RibbonMenu()
        {
            Items = new RibbonItemCollection(() =>
            {
                foreach (ToolStripItem view in Views.Keys) Items.Fill(((ToolStripDropDownItem)view).DropDownItems, ViewKind.Menu);
            });
        }

        public event EventHandler DropDown;

        public RibbonItemCollection Items { get; }

        internal override ToolStripItem NewView(ViewKind kind)
        {
            ToolStripDropDownItem view = kind == ViewKind.Menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            view.DropDownOpening += (s, e) => DropDown?.Invoke(this, EventArgs.Empty);
            Items.Fill(view.DropDownItems, ViewKind.Menu);
            return view;
        }
    }

    /// <summary>A titled block of items on a tab: a ToolStrip over a caption.</summary>
    public class RibbonGroup : RibbonItem
    {
        internal readonly Panel Panel = new Panel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BorderStyle = BorderStyle.FixedSingle, Margin = new Padding(2) };
        private readonly ToolStrip m_strip = new ToolStrip { Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, AutoSize = true };
        private readonly Label m_caption = new Label { AutoSize = false, Height = 16, Top = 66, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };

        public RibbonGroup()
        {
            Items = new RibbonItemCollection(() => Items.Fill(m_strip.Items, ViewKind.Group));
            m_strip.SizeChanged += (s, e) => FitCaption();
            Panel.Controls.Add(m_strip);
            Panel.Controls.Add(m_caption);
        }

        public RibbonItemCollection Items { get; }
        /// <summary>
        /// Both launcher properties are only stored, so this stub draws no launcher button on the
        /// group. C1Ribbon shows one when HasLauncherButton is true.
        /// </summary>
        public bool HasLauncherButton { get; set; }
        public string LauncherToolTip { get; set; }

        private void FitCaption() { m_caption.Width = Math.Max(m_strip.Width, TextRenderer.MeasureText(Text ?? "", m_caption.Font).Width + 8); }

        internal override void Sync()
        {
            m_caption.Text = Text;
            Panel.Name = Name;
            Panel.Enabled = Enabled;
            Panel.Visible = Visible;
            FitCaption();
        }
    }

    /// <summary>A tab of the ribbon: a TabPage holding its groups side by side.</summary>
    public class RibbonTab : RibbonItem
    {
        internal readonly TabPage Page = new TabPage();
        internal C1Ribbon Owner;
        private readonly FlowLayoutPanel m_groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };

        public RibbonTab()
        {
            Groups = new RibbonGroupCollection(() =>
            {
                m_groups.Controls.Clear();
                foreach (RibbonGroup group in Groups) m_groups.Controls.Add(group.Panel);
            });
            Page.Controls.Add(m_groups);
        }

        public RibbonGroupCollection Groups { get; }

        internal override void Sync()
        {
            Page.Text = Text;
            Page.Name = Name;
            Page.Enabled = Enabled;
            if (Owner != null && (Page.Parent != null) != Visible) Owner.ShowTabs();
        }
    }

    /// <summary>Items of a group, menu, toolbar or status pane; every change rebuilds the owner's views.</summary>
    public class RibbonItemCollection : Collection<RibbonItem>
    {
        private readonly Action m_changed;

        internal RibbonItemCollection(Action changed) { m_changed = changed; }

        protected override void InsertItem(int index, RibbonItem item) { base.InsertItem(index, item); m_changed?.Invoke(); }
        protected override void SetItem(int index, RibbonItem item) { base.SetItem(index, item); m_changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); m_changed?.Invoke(); }

        /// <summary>Removes the first item with this text.</summary>
        public void Remove(string text)
        {
            RibbonItem item = this.FirstOrDefault(i => i.Text == text);
            if (item != null) Remove(item);
        }

        internal static void Clear(ToolStripItemCollection target)
        {
            foreach (ToolStripItem view in target) (view.Tag as RibbonItem)?.Views.Remove(view);
            target.Clear();
        }

        internal void AddViews(ToolStripItemCollection target, ViewKind kind)
        {
            foreach (RibbonItem item in this) target.Add(item.CreateView(kind));
        }

        internal void Fill(ToolStripItemCollection target, ViewKind kind)
        {
            Clear(target);
            AddViews(target, kind);
        }
    }

    public class RibbonGroupCollection : Collection<RibbonGroup>
    {
        private readonly Action m_changed;

        internal RibbonGroupCollection(Action changed) { m_changed = changed; }

        /// <summary>
        /// Only insertion reaches the tab. Removing, replacing or clearing groups leaves the old
        /// panels on the page, unlike C1Ribbon, where the tab follows every change to Groups.
        /// </summary>
        protected override void InsertItem(int index, RibbonGroup item) { base.InsertItem(index, item); m_changed(); }
    }

    public class RibbonTabCollection : Collection<RibbonTab>
    {
        private readonly Action<RibbonTab> m_added;

        internal RibbonTabCollection(Action<RibbonTab> added) { m_added = added; }

        /// <summary>
        /// Only an added tab is passed on. Removing or replacing a tab here never reaches the
        /// ribbon, unlike C1Ribbon, where a removed tab leaves the ribbon.
        /// </summary>
        protected override void InsertItem(int index, RibbonTab item) { base.InsertItem(index, item); m_added(item); }
    }
}
