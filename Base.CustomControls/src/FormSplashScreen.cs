/*
 * Borderless splash form, centred on the screen, with a status line docked along its bottom.
 * SetStatusInfo replaces that line's text and repaints it at once. OnPaint draws a one-pixel frame
 * because the form has no border of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 启动画面窗体
    /// </summary>
    public class FormSplashScreen : Form, IFormSplashScreen
    {
        private Label m_labelStatus = new Label();

        public FormSplashScreen()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 240);
            this.BackColor = Color.FromArgb(217, 233, 254);
            this.Font = new Font("宋体", 9F);
            m_labelStatus.Dock = DockStyle.Bottom;
            m_labelStatus.Height = 28;
            m_labelStatus.Padding = new Padding(10, 0, 0, 0);
            m_labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            m_labelStatus.Text = "正在启动...";
            this.Controls.Add(m_labelStatus);
        }

        /// <summary>
        /// 显示状态
        /// </summary>
        /// <param name="NewStatusInfo"></param>
        public void SetStatusInfo(string NewStatusInfo)
        {
            m_labelStatus.Text = NewStatusInfo;
            // Update repaints the label immediately instead of waiting for the message loop, so
            // the new status shows even while the calling thread is busy.
            m_labelStatus.Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after the base paint so the frame lies over the background.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.FromArgb(101, 147, 207), ButtonBorderStyle.Solid);
        }
    }
}
