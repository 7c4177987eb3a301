using System;
using System.Threading;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 在自己的线程和消息循环中运行的窗体(进度条、启动画面): 主界面线程忙时它照样刷新;
    /// 其他线程通过Invoke操作它
    /// </summary>
    internal class FormThread
    {
        private Form m_form;
        private volatile bool m_isRunning = false;

        /// <summary>
        /// 启动线程, 在线程中创建窗体; 窗体句柄建立后IsRunning为true
        /// </summary>
        /// <param name="createForm">创建窗体</param>
        /// <param name="show">是否立即显示</param>
        public FormThread(Func<Form> createForm, bool show)
        {
            Thread thread = new Thread(() =>
            {
                m_form = createForm();
                IntPtr handle = m_form.Handle;
                if (show) m_form.Show();
                m_isRunning = true;
                // 处理本线程的消息直到Close; 不用Application.Run/ExitThread: Mono把ExitThread的退出消息
                // 投递到第一个界面线程, 会结束主窗口的消息循环
                while (m_isRunning)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public bool IsRunning
        {
            get { return m_isRunning; }
        }

        /// <summary>
        /// 等待窗体建立, 最多等待timeout毫秒
        /// </summary>
        public bool WaitRunning(int timeout)
        {
            for (int i = 0; !m_isRunning && i < timeout / 10; i++) Thread.Sleep(10);
            return m_isRunning;
        }

        /// <summary>
        /// 在窗体的线程中执行(等待其完成); 窗体未运行时不执行
        /// </summary>
        public void Invoke(Action<Form> action)
        {
            if (!m_isRunning) return;
            try
            {
                m_form.Invoke(action, m_form);
            }
            catch (InvalidOperationException) { }   // 窗体已关闭(ObjectDisposedException也在此)
        }

        /// <summary>
        /// 关闭窗体并结束其消息循环
        /// </summary>
        public void Close()
        {
            Invoke(form =>
            {
                form.Close();
                form.Dispose();
                m_isRunning = false;
            });
        }
    }
}
