// Stand-in for ComponentOne's C1DockingTab, written from the program's callers: a drawn tab strip over plain child pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public enum VisualStyle { Custom, Office2003, Office2007Black, Office2007Blue, Office2010Blue, Office2010Silver, Office2013 }

    public enum TabStyleEnum { Office2007, Office2010, Office2013, OneNote, VisualStudio, VisualStudio2005, VisualStudio2008, VS2012, Lotus, OutlookNavigator, TabStyleWinXPExplorerLikeNoBorder }

    /// <summary>Horizontal is the default; VerticalRight turns the text of side tabs.</summary>
    public enum TabTextDirectionEnum { Horizontal, VerticalRight }

    /// <summary>Tabs whose pages are its child controls; only the selected page is shown.</summary>
    public class C1DockingTab : Control, ISupportInitialize
    {
        private C1DockingTabPage m_selected;
        private C1DockingTabPage m_selectedAtBegin;
        private int m_selectedIndex = -1;
        private int m_update;
        private TabAlignment m_alignment;
        private TabTextDirectionEnum m_textDirection;
        private BorderStyle m_borderStyle;
        private bool m_showTabs = true;

        public C1DockingTab()
        {
            TabPages = new C1DockingTabPageCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public event EventHandler SelectedIndexChanged;

        public C1DockingTabPageCollection TabPages { get; }
        public int TabsSpacing { get; set; }
        /// <summary>
        /// TabStyle, VisualStyle and VisualStyleBase are only stored and never read by OnPaint,
        /// which always draws plain system-coloured boxes, whereas C1DockingTab draws its tabs in
        /// the chosen style.
        /// </summary>
        public TabStyleEnum TabStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }
        public TabAlignment Alignment { get { return m_alignment; } set { m_alignment = value; Relayout(); } }
        public TabTextDirectionEnum TextDirection { get { return m_textDirection; } set { m_textDirection = value; Relayout(); } }
        public BorderStyle BorderStyle { get { return m_borderStyle; } set { m_borderStyle = value; Relayout(); } }
        public bool ShowTabs { get { return m_showTabs; } set { m_showTabs = value; Relayout(); } }

        public C1DockingTabPage SelectedTab
        {
            get { return m_selected; }
            set { if (value == null || value.Parent == this) ShowPage(value); }
        }

        /// <summary>An index past the pages leaves the selection as it is.</summary>
        public int SelectedIndex
        {
            get { return Pages.IndexOf(m_selected); }
            set
            {
                List<C1DockingTabPage> pages = Pages;
                if (value < pages.Count) ShowPage(value < 0 ? null : pages[value]);
            }
        }

        /// <summary>Selection changes between BeginUpdate and EndUpdate raise one event at the end.</summary>
        public void BeginUpdate()
        {
            if (m_update++ == 0) m_selectedAtBegin = m_selected;
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout(true);
            if (--m_update > 0) return;
            m_update = 0;
            Invalidate();
            if (m_selected != m_selectedAtBegin) OnSelectedIndexChanged(EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        internal List<C1DockingTabPage> Pages => Controls.OfType<C1DockingTabPage>().ToList();

        internal void Remember() { m_selectedIndex = Pages.IndexOf(m_selected); }

        protected virtual void OnSelectedIndexChanged(EventArgs e) { SelectedIndexChanged?.Invoke(this, e); }

        private void ShowPage(C1DockingTabPage page)
        {
            if (page == m_selected) return;
            m_selected = page;
            foreach (C1DockingTabPage p in Pages) p.Visible = p == page;
            Remember();
            Invalidate();
            if (m_update == 0) OnSelectedIndexChanged(EventArgs.Empty);
        }

        private void Relayout()
        {
            PerformLayout();
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            C1DockingTabPage page = e.Control as C1DockingTabPage;
            if (page == null) return;
            if (m_selected == null) ShowPage(page);
            else page.Visible = false;
            Remember();
            Invalidate();
        }

        /// <summary>Removing the selected page selects the page that takes its place.</summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control == m_selected)
            {
                List<C1DockingTabPage> pages = Pages;
                ShowPage(pages.Count == 0 ? null : pages[Math.Min(Math.Max(m_selectedIndex, 0), pages.Count - 1)]);
            }
            Remember();
            Invalidate();
        }

        private bool Vertical => m_alignment == TabAlignment.Left || m_alignment == TabAlignment.Right;
        private bool Rotated => Vertical && m_textDirection == TabTextDirectionEnum.VerticalRight;

        private int TabLength(C1DockingTabPage page)
        {
            return TextRenderer.MeasureText(page.Text ?? "", Font).Width + 12 + TabsSpacing + (page.Image != null ? 20 : 0);
        }

        private int HeaderSize()
        {
            if (!m_showTabs) return 0;
            if (!Vertical || Rotated) return Font.Height + 10;
            return Pages.Select(TabLength).DefaultIfEmpty(0).Max();
        }

        private Rectangle PageBounds()
        {
            Rectangle r = ClientRectangle;
            int h = HeaderSize();
            switch (m_alignment)
            {
                case TabAlignment.Top: r.Y += h; r.Height -= h; break;
                case TabAlignment.Bottom: r.Height -= h; break;
                case TabAlignment.Left: r.X += h; r.Width -= h; break;
                case TabAlignment.Right: r.Width -= h; break;
            }
            if (m_borderStyle != BorderStyle.None) r.Inflate(-1, -1);
            return r;
        }

        private List<Rectangle> TabRects(List<C1DockingTabPage> pages)
        {
            List<Rectangle> rects = new List<Rectangle>();
            if (!m_showTabs) return rects;
            int thick = HeaderSize(), pos = 0;
            foreach (C1DockingTabPage p in pages)
            {
                int len = Vertical && !Rotated ? Font.Height + 10 : TabLength(p);
                rects.Add(Vertical
                    ? new Rectangle(m_alignment == TabAlignment.Left ? 0 : Width - thick, pos, thick, len)
                    : new Rectangle(pos, m_alignment == TabAlignment.Bottom ? Height - thick : 0, len, thick));
                pos += len;
            }
            return rects;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Rectangle r = PageBounds();
            foreach (C1DockingTabPage p in Pages) p.Bounds = r;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            List<C1DockingTabPage> pages = Pages;
            List<Rectangle> rects = TabRects(pages);
            for (int i = 0; i < rects.Count; i++)
            {
                Rectangle r = rects[i];
                C1DockingTabPage p = pages[i];
                g.FillRectangle(p == m_selected ? SystemBrushes.Window : SystemBrushes.ControlLight, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                if (p.Image != null)
                {
                    g.DrawImage(p.Image, Rotated ? new Rectangle(r.X + (r.Width - 16) / 2, r.Y + 4, 16, 16) : new Rectangle(r.X + 4, r.Y + (r.Height - 16) / 2, 16, 16));
                    if (Rotated) { r.Y += 20; r.Height -= 20; } else { r.X += 20; r.Width -= 20; }
                }
                using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                using (Brush b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                {
                    if (Rotated) f.FormatFlags = StringFormatFlags.DirectionVertical;
                    g.DrawString(p.Text, Font, b, r, f);
                }
            }
            if (m_borderStyle != BorderStyle.None)
            {
                Rectangle pr = PageBounds();
                g.DrawRectangle(SystemPens.ControlDark, pr.X - 1, pr.Y - 1, pr.Width + 1, pr.Height + 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            List<C1DockingTabPage> pages = Pages;
            List<Rectangle> rects = TabRects(pages);
            for (int i = 0; i < rects.Count; i++)
            {
                if (rects[i].Contains(e.Location)) { ShowPage(pages[i]); return; }
            }
        }
    }

    /// <summary>One page of a C1DockingTab: a panel whose Text and Image show on its tab.</summary>
    public class C1DockingTabPage : Panel
    {
        private Image m_image;

        public Image Image { get { return m_image; } set { m_image = value; Parent?.PerformLayout(); Parent?.Invalidate(); } }
        public string CaptionText { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Parent?.PerformLayout();
            Parent?.Invalidate();
        }
    }

    /// <summary>The pages of a C1DockingTab, in the order of its child controls.</summary>
    public class C1DockingTabPageCollection : IEnumerable
    {
        private readonly C1DockingTab m_owner;

        internal C1DockingTabPageCollection(C1DockingTab owner) { m_owner = owner; }

        public int Count => m_owner.Pages.Count;
        public C1DockingTabPage this[int index] => m_owner.Pages[index];
        public bool Contains(C1DockingTabPage page) => page != null && page.Parent == m_owner;
        public void Remove(C1DockingTabPage page) { m_owner.Controls.Remove(page); }
        public void RemoveAt(int index) { Remove(this[index]); }

        public void Insert(int index, C1DockingTabPage page)
        {
            m_owner.Controls.Add(page);
            m_owner.Controls.SetChildIndex(page, index);
            m_owner.Remember();
            m_owner.Invalidate();
        }

        public IEnumerator GetEnumerator() => m_owner.Pages.GetEnumerator();
    }
}
