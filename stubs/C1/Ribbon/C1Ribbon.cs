// Stand-in for ComponentOne's C1Ribbon, ribbon form and status bar, written from the program's callers: a quick-access ToolStrip over a TabControl of groups.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    public enum VisualStyle { Office2010Black, Office2010Blue, Office2010Silver }

    /// <summary>A form that carries a ribbon look; BackgroundColor is its back colour.</summary>
    public class C1RibbonForm : Form
    {
        /// <summary>
        /// VisualStyle and VisualStyleHolder are only stored: nothing in this stub reads them, so
        /// the form's look never changes by them. In ComponentOne's ribbon form, the look follows
        /// the visual style.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleHolder { get; set; }
        public Color BackgroundColor { get { return BackColor; } set { BackColor = value; } }
    }

    public class RibbonApplicationMenu : Component
    {
        public string Name { get; set; }
        /// <summary>
        /// Visible is only stored, and this stub draws no application menu at all. The ComponentOne
        /// ribbon shows or hides its application menu button by this property.
        /// </summary>
        public bool Visible { get; set; }
    }

    public class RibbonConfigToolBar : Component
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>The quick-access toolbar: ItemLinks are shown above the tabs.</summary>
    public class RibbonQat : Component
    {
        internal C1Ribbon Owner;

        public RibbonQat()
        {
            ItemLinks = new RibbonItemCollection(() => Owner?.ShowQat());
            HotItemLinks = new RibbonItemCollection(null);
        }

        public string Name { get; set; }
        public RibbonItemCollection ItemLinks { get; }
        public RibbonItemCollection HotItemLinks { get; }
    }

    /// <summary>
    /// The ribbon, docked at the top of its form. A click on a tab header of a minimized ribbon opens
    /// it, a double click minimizes or opens it. Buttons' ShortcutKeys work from anywhere on the form.
    /// </summary>
    public class C1Ribbon : Control, ISupportInitialize
    {
        private const int BodyHeight = 92;
        private readonly ToolStrip m_qatStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly TabControl m_tabControl = new TabControl { Dock = DockStyle.Fill };
        private RibbonQat m_qat;
        private bool m_minimized;
        private Form m_form;

        public C1Ribbon()
        {
            Tabs = new RibbonTabCollection(tab => { tab.Owner = this; ShowTabs(); });
            Dock = DockStyle.Top;
            Controls.Add(m_tabControl);
            Controls.Add(m_qatStrip);
            m_tabControl.MouseDown += (s, e) => { if (m_minimized) Minimized = false; };
            m_tabControl.MouseDoubleClick += (s, e) => Minimized = !m_minimized;
            FitHeight();
        }

        public RibbonTabCollection Tabs { get; }
        public RibbonApplicationMenu ApplicationMenuHolder { get; set; }
        public RibbonConfigToolBar ConfigToolBarHolder { get; set; }

        public RibbonQat QatHolder
        {
            get { return m_qat; }
            set
            {
                if (m_qat != null) m_qat.Owner = null;
                m_qat = value;
                if (m_qat != null) m_qat.Owner = this;
                ShowQat();
            }
        }

        /// <summary>A minimized ribbon shows only its tab headers.</summary>
        public bool Minimized { get { return m_minimized; } set { m_minimized = value; FitHeight(); } }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); FitHeight(); }

        private void FitHeight() { Height = m_qatStrip.Height + m_tabControl.Font.Height + 10 + (m_minimized ? 0 : BodyHeight); }

        internal void ShowQat()
        {
            if (m_qat == null) RibbonItemCollection.Clear(m_qatStrip.Items);
            else m_qat.ItemLinks.Fill(m_qatStrip.Items, ViewKind.Qat);
        }

        internal void ShowTabs()
        {
            TabPage selected = m_tabControl.SelectedTab;
            m_tabControl.TabPages.Clear();
            foreach (RibbonTab tab in Tabs.Where(t => t.Visible)) m_tabControl.TabPages.Add(tab.Page);
            if (selected != null && m_tabControl.TabPages.Contains(selected)) m_tabControl.SelectedTab = selected;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (m_form != null) m_form.KeyDown -= Form_KeyDown;
            m_form = FindForm();
            if (m_form == null) return;
            m_form.KeyPreview = true;
            m_form.KeyDown += Form_KeyDown;
        }

        private IEnumerable<RibbonItem> AllItems()
        {
            IEnumerable<RibbonItem> items = Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items);
            return m_qat == null ? items : m_qat.ItemLinks.Concat(items);
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            RibbonButton button = AllItems().OfType<RibbonButton>().FirstOrDefault(b => b.ShortcutKeys != Keys.None && b.ShortcutKeys == e.KeyData && b.Enabled && b.Visible);
            if (button == null) return;
            e.Handled = true;
            button.PerformClick();
        }
    }

    /// <summary>A status bar at the bottom of its form: the left pane's items, then the right pane's at the far end.</summary>
    public class C1StatusBar : StatusStrip, ISupportInitialize
    {
        public C1StatusBar()
        {
            SizingGrip = false;
            LeftPaneItems = new RibbonItemCollection(ShowItems);
            RightPaneItems = new RibbonItemCollection(ShowItems);
        }

        public RibbonItemCollection LeftPaneItems { get; }
        public RibbonItemCollection RightPaneItems { get; }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        private void ShowItems()
        {
            RibbonItemCollection.Clear(Items);
            LeftPaneItems.AddViews(Items, ViewKind.Status);
            Items.Add(new ToolStripStatusLabel { Spring = true });
            RightPaneItems.AddViews(Items, ViewKind.Status);
        }
    }
}
