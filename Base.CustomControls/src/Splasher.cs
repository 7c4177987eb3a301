/*
 * Runs one splash form on its own FormThread while the main form starts up, and sends status text
 * to that form. Show, Status and Close all go through the single static m_thread, so a second Show
 * is ignored until Close has run.
 */
using System;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 启动画面: 在自己的线程中显示, 主窗体初始化时显示其进展, 初始化完毕后关闭
    /// </summary>
    public static class Splasher
    {
        private static FormThread m_thread;
        /// <summary>
        /// The last status is kept even with no splash shown, so setting Status before Show or
        /// after Close only stores the text.
        /// </summary>
        private static string m_status = string.Empty;

        /// <summary>
        /// 显示启动画面
        /// </summary>
        /// <param name="formType">启动画面的窗体类型(实现IFormSplashScreen)</param>
        public static void Show(Type formType)
        {
            if (m_thread != null) return;
            m_thread = new FormThread(() => (Form)Activator.CreateInstance(formType), true);
            m_thread.WaitRunning(5000);
        }

        /// <summary>
        /// 启动画面上显示的状态
        /// </summary>
        public static string Status
        {
            get { return m_status; }
            set
            {
                m_status = value;
                // The form must implement IFormSplashScreen, or this cast fails.
                if (m_thread != null) m_thread.Invoke(form => ((IFormSplashScreen)form).SetStatusInfo(value));
            }
        }

        /// <summary>
        /// 关闭启动画面
        /// </summary>
        public static void Close()
        {
            if (m_thread == null) return;
            m_thread.Close();
            m_thread = null;
        }
    }
}
