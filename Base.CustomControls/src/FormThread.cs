/*
 * Runs a form on a background STA thread that creates the form and then loops over a queue of
 * actions sent by other threads. Invoke queues a wrapped action under the queue lock, wakes the
 * thread through m_signal, and blocks until the wrapper signals. Any exception from the action is
 * rethrown on the caller. Close queues closing and disposing the form and clears m_isRunning;
 * after that, Invoke does nothing and the loop makes one last pass before ending.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 在自己的线程中运行的窗体(进度条、启动画面): 主界面线程忙时, 每次交来的操作后刷新;
    /// 其他线程通过Invoke操作它(交给窗体线程执行, 不经消息循环)
    /// </summary>
    internal class FormThread
    {
        private Form m_form;
        private volatile bool m_isRunning = false;
        private readonly Queue<Action> m_work = new Queue<Action>();
        private readonly AutoResetEvent m_signal = new AutoResetEvent(false);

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
                // Reading Handle creates the window on this thread even when the form is not
                // shown.
                IntPtr handle = m_form.Handle;
                if (show) { m_form.Show(); Application.DoEvents(); }
                // Set only after creation, so no work is queued for a form that does not exist
                // yet.
                m_isRunning = true;
                // 执行交来的操作, 直到Close; 不用Application.Run/ExitThread: Mono把ExitThread的退出消息投递到
                // 第一个界面线程, 会结束主窗口的消息循环. 只在交来的操作中(调用线程等待时)处理消息: Mono下各界面
                // 线程共用X连接和绘图库, 两个线程同时处理消息或绘制会损坏其状态, 主窗口线程随后卡死
                while (m_isRunning)
                {
                    RunWork();
                    // Invoke and Close set the signal, so queued work starts without waiting out
                    // the 10 ms.
                    m_signal.WaitOne(10);
                }
                // After Close clears the flag, this pass runs the queued close and any work queued
                // before it.
                RunWork();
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
            // Polls in 10 ms steps; e.g. a timeout of 5000 allows up to 500 checks, and a timeout
            // under 10 does not wait at all.
            for (int i = 0; !m_isRunning && i < timeout / 10; i++) Thread.Sleep(10);
            return m_isRunning;
        }

        /// <summary>
        /// 在窗体的线程中执行, 窗体显示时随后处理其消息(等待其完成); 窗体未运行(已关闭)时不执行
        /// </summary>
        public void Invoke(Action<Form> action)
        {
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                lock (m_work)
                {
                    // Checked under the same lock as Close, so nothing is queued after the close
                    // action.
                    if (!m_isRunning) return;
                    m_work.Enqueue(() =>
                    {
                        // Re-checked when the action runs; after Close the action is skipped but
                        // the caller is still released.
                        try { if (m_isRunning) { action(m_form); if (m_isRunning && m_form.Visible) Application.DoEvents(); } }
                        catch (Exception e) { error = e; }
                        done.Set();
                    });
                }
                m_signal.Set();
                done.WaitOne();
            }
            if (error != null) throw error;
        }

        private void RunWork()
        {
            while (true)
            {
                Action work;
                lock (m_work)
                {
                    if (m_work.Count == 0) return;
                    work = m_work.Dequeue();
                }
                // Run outside the lock so other threads can keep queuing while it runs.
                work();
            }
        }

        /// <summary>
        /// 关闭窗体并结束其消息循环, 不等待其完成: Mono的Application.Exit(未处理的异常也调用它)持有窗体列表的锁
        /// 关闭各窗体, 窗体线程关闭窗体也要这个锁, 在其中等待会使程序卡死
        /// </summary>
        public void Close()
        {
            lock (m_work)
            {
                if (!m_isRunning) return;
                m_work.Enqueue(() => { m_form.Close(); m_form.Dispose(); });
                // Cleared inside the lock, so a later Invoke or Close returns at once.
                m_isRunning = false;
            }
            m_signal.Set();
        }
    }
}
