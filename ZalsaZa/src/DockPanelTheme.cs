// The smallest docking theme DockPanelSuite accepts: its own themes ship in separate packages, and a DockPanel
// refuses to show content until a theme with every factory is set. Panes get no caption or tab strip (the
// search panel is toggled with Ctrl+F) and dragging shows no outline or indicators.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ZalsaZa
{
    /// <summary>
    /// 停靠面板的最简主题
    /// </summary>
    public class DockPanelTheme : ThemeBase,
        DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockIndicatorFactory,
        DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
        DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockWindowFactory, DockPanelExtender.IPaneIndicatorFactory,
        DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IWindowSplitterControlFactory, IPaletteFactory
    {
        /// <summary>
        /// One object serves as every factory. The constructor registers it on each Extender slot,
        /// so every dock part DockPanelSuite asks for is made by the Create methods below.
        /// </summary>
        public DockPanelTheme()
        {
            Skin = new DockPanelSkin();
            // The palette is given this object as its palette factory, which is how Initialize
            // below gets called.
            ColorPalette = new DockPanelColorPalette(this);
            Extender.AutoHideStripFactory = this;
            Extender.AutoHideWindowFactory = this;
            Extender.DockIndicatorFactory = this;
            Extender.DockOutlineFactory = this;
            Extender.DockPaneCaptionFactory = this;
            Extender.DockPaneSplitterControlFactory = this;
            Extender.DockPaneStripFactory = this;
            Extender.DockWindowFactory = this;
            Extender.PaneIndicatorFactory = this;
            Extender.PanelIndicatorFactory = this;
            Extender.WindowSplitterControlFactory = this;
        }

        public void Initialize(DockPanelColorPalette palette)
        {
            // Only the active main window background is set. Every other palette colour keeps its
            // default.
            palette.MainWindowActive.Background = SystemColors.Control;
        }

        /// <summary>
        /// The auto-hide strip has no height, no tab bounds and no hit target, so auto-hidden
        /// content offers no tab to click.
        /// </summary>
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new AutoHideWindow(panel); }
        /// <summary>
        /// The drag indicator is the library's own class. Only the pane and panel indicators are
        /// replaced by the hidden Indicator.
        /// </summary>
        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler); }
        public DockOutlineBase CreateDockOutline() { return new Outline(); }
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
        /// <summary>
        /// The pane splitter and the window splitter below use the base classes unchanged.
        /// </summary>
        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PaneStrip(pane); }
        public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new Window(dockPanel, dockState); }
        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new Indicator(); }
        /// <summary>
        /// The panel indicator keeps the DockStyle it was created for.
        /// </summary>
        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new Indicator { DockStyle = style }; }
        public SplitterBase CreateSplitterControl(ISplitterHost host) { return new SplitterBase(); }

        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel) { }
            protected override Rectangle GetTabBounds(Tab tab) { return Rectangle.Empty; }
            protected override IDockContent HitTest(Point point) { return null; }
            protected override int MeasureHeight() { return 0; }
        }

        private class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel dockPanel) : base(dockPanel) { }
        }

        private class Outline : DockOutlineBase
        {
            /// <summary>
            /// Show and close do nothing, so dragging paints no preview rectangle.
            /// </summary>
            protected override void OnShow() { }
            protected override void OnClose() { }
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }
            /// <summary>
            /// Zero caption height gives panes no title bar, so no caption text or buttons are
            /// drawn.
            /// </summary>
            protected override int MeasureHeight() { return 0; }
        }

        private class PaneStrip : DockPaneStripBase
        {
            public PaneStrip(DockPane pane) : base(pane) { }
            /// <summary>
            /// The outline is empty, and HitTest returns -1 for every point, so no tab is ever
            /// under the pointer. Pane tabs cannot be clicked or dragged, and zero height leaves
            /// all space to the content.
            /// </summary>
            public override GraphicsPath GetOutline(int index) { return new GraphicsPath(); }
            protected override Rectangle GetTabBounds(Tab tab) { return Rectangle.Empty; }
            protected override void EnsureTabVisible(IDockContent content) { }
            protected override int HitTest(Point point) { return -1; }
            protected override int MeasureHeight() { return 0; }
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>拖动时的停靠指示：不显示，也不命中任何位置</summary>
        private class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
        {
            /// <summary>
            /// Hidden from construction, and nothing in this class makes it visible.
            /// </summary>
            public Indicator() { Visible = false; }
            public DockStyle DockStyle { get; set; }
            public DockStyle Status { get; set; }
            /// <summary>
            /// A fresh empty path on every call, so nothing is drawn.
            /// </summary>
            public GraphicsPath DisplayingGraphicsPath { get { return new GraphicsPath(); } }
            /// <summary>
            /// None for every point means a drag never offers a dock target through these
            /// indicators.
            /// </summary>
            public DockStyle HitTest(Point pt) { return DockStyle.None; }
        }
    }
}
