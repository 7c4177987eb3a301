// Stand-in for ComponentOne's C1OutBar, written from the program's callers: stacked page titles, the selected page's content below its title.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>An outlook-style bar whose pages are its child controls; a click on a title selects that page.</summary>
    public class C1OutBar : Control, ISupportInitialize
    {
        private C1OutPage m_selected;
        private int m_pageTitleHeight = 20;

        public C1OutBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public event EventHandler SelectedIndexChanged;

        public HorizontalAlignment Align { get; set; }
        public bool ShowScrollButtons { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }
        public int PageTitleHeight { get { return m_pageTitleHeight; } set { m_pageTitleHeight = value; PerformLayout(); Invalidate(); } }

        public C1OutPage SelectedPage => m_selected;

        /// <summary>The index counts every page, shown or not.</summary>
        public int SelectedIndex
        {
            get { return Pages.IndexOf(m_selected); }
            set { List<C1OutPage> pages = Pages; if (value >= 0 && value < pages.Count) ShowPage(pages[value]); }
        }

        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        private List<C1OutPage> Pages => Controls.OfType<C1OutPage>().ToList();
        private List<C1OutPage> Shown => Pages.Where(p => p.PageVisible).ToList();

        private void ShowPage(C1OutPage page)
        {
            if (page == m_selected) return;
            m_selected = page;
            PerformLayout();
            Invalidate();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (m_selected == null && e.Control is C1OutPage) ShowPage((C1OutPage)e.Control);
        }

        /// <summary>Titles of the pages up to the selected one stack at the top, the rest at the bottom.</summary>
        private List<Rectangle> TitleRects(List<C1OutPage> shown)
        {
            int sel = shown.IndexOf(m_selected);
            List<Rectangle> rects = new List<Rectangle>();
            for (int i = 0; i < shown.Count; i++)
            {
                int y = i <= sel ? i * m_pageTitleHeight : Height - (shown.Count - i) * m_pageTitleHeight;
                rects.Add(new Rectangle(0, y, Width, m_pageTitleHeight));
            }
            return rects;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            List<C1OutPage> shown = Shown;
            int sel = shown.IndexOf(m_selected);
            foreach (C1OutPage p in Pages)
            {
                p.Visible = p == m_selected && p.PageVisible;
                if (p.Visible) p.Bounds = new Rectangle(0, (sel + 1) * m_pageTitleHeight, Width, Math.Max(0, Height - shown.Count * m_pageTitleHeight));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<C1OutPage> shown = Shown;
            List<Rectangle> rects = TitleRects(shown);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | (Align == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : Align == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
            for (int i = 0; i < rects.Count; i++)
            {
                e.Graphics.FillRectangle(shown[i] == m_selected ? SystemBrushes.ControlLight : SystemBrushes.Control, rects[i]);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rects[i].X, rects[i].Y, rects[i].Width - 1, rects[i].Height - 1);
                TextRenderer.DrawText(e.Graphics, shown[i].Text, Font, rects[i], ForeColor, flags);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            List<C1OutPage> shown = Shown;
            List<Rectangle> rects = TitleRects(shown);
            for (int i = 0; i < rects.Count; i++)
            {
                if (rects[i].Contains(e.Location)) { ShowPage(shown[i]); return; }
            }
        }
    }

    /// <summary>One page of a C1OutBar: a panel whose Text is its title.</summary>
    public class C1OutPage : Panel
    {
        private bool m_pageVisible = true;

        public bool PageVisible { get { return m_pageVisible; } set { m_pageVisible = value; Parent?.PerformLayout(); Parent?.Invalidate(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Parent?.Invalidate();
        }
    }

    /// <summary>Links a command into a bar; the program only creates one.</summary>
    public class C1CommandLink : Component
    {
    }
}
