/*
 * Static progress window that runs on its own FormThread, so it keeps repainting while the main UI
 * thread is busy. Init starts the thread with the form hidden. Run starts the thread when needed,
 * waits up to five seconds for the form, then runs the action on the form's thread through Invoke
 * and blocks until it finishes. Show resets the bar to 0 of 100 and shows the form, while
 * UpdateStatus sets values without showing it. Close ends the thread, so a later call starts a new
 * one.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 进度窗口: 窗口在自己的线程中运行, 主界面线程做耗时工作时仍能显示进度
    /// </summary>
    public static class ProgressBarExtend
    {
        /// <summary>
        /// Only one window thread exists at a time; the field is null before Init and after Close.
        /// </summary>
        private static FormThread m_thread;

        /// <summary>
        /// 进度窗口是否已经运行
        /// </summary>
        public static bool IsRunning
        {
            get { return m_thread != null && m_thread.IsRunning; }
        }

        /// <summary>
        /// 启动进度窗口的线程(窗口隐藏), 不等待其建立
        /// </summary>
        public static void Init()
        {
            // Not restarted while running; after Close a new thread and form are created.
            if (IsRunning) return;
            m_thread = new FormThread(() => new FormProgressBar(), false);
        }

        private static void Run(System.Action<IFormProgressBar> action)
        {
            if (!IsRunning)
            {
                Init();
                // If the form is still not running after the wait, Invoke returns without running
                // the action.
                m_thread.WaitRunning(5000);
            }
            // FormThread hands out a Form, which is cast to the progress interface that
            // FormProgressBar implements.
            m_thread.Invoke(form => action((IFormProgressBar)form));
        }

        /// <summary>
        /// 显示进度窗口
        /// </summary>
        /// <param name="bTopMost">是否置于最前</param>
        public static void Show(bool bTopMost)
        {
            Run(form =>
            {
                form.SetStatusInfo(new Status { MaxValue = 100, Value = 0, Text = "" });
                form.SetWindowPos(bTopMost);
                ((Form)form).Show();
            });
        }

        /// <summary>
        /// 更新进度
        /// </summary>
        /// <param name="maxValue">最大值</param>
        /// <param name="value">当前值</param>
        /// <param name="text">显示的文字</param>
        /// <param name="bTopMost">是否置于最前</param>
        public static void UpdateStatus(int maxValue, int value, string text, bool bTopMost = true)
        {
            Run(form =>
            {
                form.SetStatusInfo(new Status { MaxValue = maxValue, Value = value, Text = text });
                form.SetWindowPos(bTopMost);
            });
        }

        /// <summary>
        /// 隐藏进度窗口
        /// </summary>
        public static void Hide()
        {
            // Unlike Show and UpdateStatus, Hide never starts the window when it is not running.
            if (IsRunning) m_thread.Invoke(form => form.Hide());
        }

        /// <summary>
        /// 关闭进度窗口, 结束其线程
        /// </summary>
        public static void Close()
        {
            if (m_thread == null) return;
            // Returns without waiting, so the form closes on its own thread afterwards.
            m_thread.Close();
            m_thread = null;
        }

        /// <summary>
        /// 进度窗体
        /// </summary>
        private class FormProgressBar : Form, IFormProgressBar
        {
            private Label m_label = new Label();
            private ProgressBar m_progressBar = new ProgressBar();

            public FormProgressBar()
            {
                this.Text = "请稍候";
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                this.ControlBox = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.ClientSize = new Size(400, 70);
                this.Font = new Font("宋体", 9F);
                m_label.SetBounds(12, 10, 376, 20);
                m_label.AutoEllipsis = true;
                m_progressBar.SetBounds(12, 36, 376, 20);
                this.Controls.Add(m_label);
                this.Controls.Add(m_progressBar);
            }

            public void SetStatusInfo(Status statusInfo)
            {
                // A maximum of 0 or less falls back to 100.
                m_progressBar.Maximum = statusInfo.MaxValue > 0 ? statusInfo.MaxValue : 100;
                // Clamped to 0..Maximum because ProgressBar rejects values outside its range; e.g.
                // 150 of 100 shows 100, and -5 shows 0.
                m_progressBar.Value = System.Math.Max(0, System.Math.Min(statusInfo.Value, m_progressBar.Maximum));
                m_label.Text = statusInfo.Text;
                // Repaints at once, within the action running on the form's thread.
                this.Update();
            }

            public void SetWindowPos(bool bTopMost)
            {
                this.TopMost = bTopMost;
            }
        }
    }
}
