/*
 * Dock content for the quantity search panel: its close button is hidden and closing only hides
 * it, and its Show installs DockPanelTheme on the target panel unless that theme is already set.
 */
using WeifenLuo.WinFormsUI.Docking;

namespace ZalsaZa
{
    /// <summary>
    /// 组合件取用界面右侧的工程量搜索停靠窗体（Ctrl+F 显示/隐藏）
    /// </summary>
    public class FormDock : DockContent
    {
        public FormDock()
        {
            Text = TabText = "显示工程量搜索[Ctrl+F]";
            CloseButtonVisible = false;
            HideOnClose = true;
        }

        /// <summary>
        /// 停靠面板显示第一个窗体前必须设置主题
        /// </summary>
        public new void Show(DockPanel dockPanel)
        {
            if (!(dockPanel.Theme is DockPanelTheme))
            {
                dockPanel.Theme = new DockPanelTheme();
            }
            base.Show(dockPanel);
        }
    }
}
