/*
 * A small always-on-top tool window that pops up in the bottom-right corner of the primary
 * screen's working area without taking focus. ShowUp places and shows it and sets IsOnShow, and
 * ShowDown hides it and clears the flag, so callers read IsOnShow to know whether it is showing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Base.BaseSetting
{
    /// <summary>
    /// 屏幕右下角弹出的提示信息窗体, 由PopMessage显示和隐藏
    /// </summary>
    public class FormPopMessage : Form
    {
        private Label m_contentBox;

        /// <summary>
        /// 鼠标停在提示上, 提示保持显示
        /// </summary>
        public bool IsOnShow { get; set; }

        /// <summary>
        /// 提示内容
        /// </summary>
        public Label ContentBox
        {
            get { return m_contentBox; }
        }

        /// <summary>
        /// 弹出后的位置: 工作区右下角
        /// </summary>
        public Point Position
        {
            get
            {
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // Recomputed from the current size on every read, so a resize before ShowUp still
                // sits flush in the corner. Example: working area right 1920 and bottom 1040 with
                // size 280x140 gives (1640, 900).
                return new Point(area.Right - this.Width, area.Bottom - this.Height);
            }
        }

        public FormPopMessage()
        {
            m_contentBox = new Label { Dock = DockStyle.Fill, Padding = new Padding(8), TextAlign = ContentAlignment.MiddleLeft };
            this.Controls.Add(m_contentBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // Manual start position, so the Location set in ShowUp is used as given.
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Size = new Size(280, 140);
            this.Text = "提示";
        }

        /// <summary>
        /// 不抢占当前窗体的焦点
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// 在右下角弹出
        /// </summary>
        public void ShowUp()
        {
            this.Location = this.Position;
            this.Show();
            IsOnShow = true;
        }

        /// <summary>
        /// 收起
        /// </summary>
        public void ShowDown()
        {
            this.Hide();
            IsOnShow = false;
        }
    }
}
