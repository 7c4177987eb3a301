/*
 * Shows one shared popup notification form, forwards status strings to event subscribers, and
 * appends timestamped lines to a log file. The static constructor creates the form and a timer.
 * After each ShowTime interval, the timer checks the form's position and hides it. Hovering over
 * the form or its content box stops the countdown, and leaving the form restarts it. PopupMessage
 * moves the call onto the form's thread when needed. PopupMessageInvoke then replaces the current
 * text and restarts the countdown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Base.BaseData;
using Aspose.Cells;
using System.Runtime.CompilerServices;

namespace Base.BaseSetting
{
    /// <summary>
    /// 弹出提示信息及写入日志文件
    /// </summary>
    public class PopMessage
    {
        /// <summary>
        /// 委托声明
        /// </summary>
        delegate void ShowUpMessage(string strMsg, string strTitle);

        /// <summary>
        /// Shared by every caller, and PopupMessage recreates it if it has been disposed.
        /// </summary>
        public static FormPopMessage messageForm;

        /// <summary>
        /// Starts disabled; PopupMessageInvoke enables it for each new message, and the Tick
        /// handler disables it once the form is hidden.
        /// </summary>
        public static System.Windows.Forms.Timer timer;

        /// <summary>
        /// 给提示信息设置显示时间
        /// </summary>
        public const Int32 ShowTime = 4000;

        /// <summary>
        /// Reused for every cross-thread Invoke, and points at PopupMessageInvoke.
        /// </summary>
        private static ShowUpMessage showUpMessage = new ShowUpMessage(PopupMessageInvoke);

        /// <summary>
        /// 日志文件路径
        /// </summary>
        public static string m_logFilePath = SystemPath.LogFile;

        /// <summary>
        /// Handlers run on the thread that calls PostMessageEvent.
        /// </summary>
        public static event PostMessageDelegate postMessageEvent;

        public static event PostMessageDelegate updateMessageEvent;

        /// <summary>
        /// 向框架发送处理信息
        /// </summary>
        public static void PostMessageEvent(string msg)
        {
            // Skipping the call when no handler is subscribed avoids invoking a null delegate.
            if (postMessageEvent != null)
            {
                postMessageEvent(msg);
            }
        }

        /// <summary>
        /// 向框架发送处理信息
        /// </summary>
        public static void UpdateMessageEvent(string msg)
        {
            if (updateMessageEvent != null)
            {
                updateMessageEvent(msg);
            }
        }

        // 静态类初始化
        static PopMessage()
        {
            if (PopMessage.messageForm == null || PopMessage.messageForm.IsDisposed)
                PopMessage.messageForm = new FormPopMessage();

            // Interval is ShowTime, so the first check happens 4000 ms after a popup starts.
            PopMessage.timer = new System.Windows.Forms.Timer { Interval = ShowTime, Enabled = false };
            PopMessage.timer.Tick += (a, b) =>
            {
                // Hides the form only when Position.Y is greater than Location.Y - 15. For
                // example, with Location.Y 700, a Position.Y of 690 hides it (690 > 685), while
                // 600 leaves the timer running so it checks again next tick.
                if (PopMessage.messageForm.Position.Y > PopMessage.messageForm.Location.Y - 15)
                {
                    PopMessage.messageForm.ShowDown();
                    PopMessage.timer.Enabled = false;
                }
            };

            // Stopping the timer keeps the popup open while the pointer is over it.
            PopMessage.messageForm.MouseEnter += (a, b) =>
            {
                PopMessage.timer.Enabled = false;
                PopMessage.messageForm.IsOnShow = true;
            };
            // The content box raises its own mouse events, so it needs separate handlers to pause
            // the timer.
            PopMessage.messageForm.ContentBox.MouseEnter += (a, b) =>
            {
                PopMessage.timer.Enabled = false;
                PopMessage.messageForm.IsOnShow = true;
            };
            PopMessage.messageForm.MouseLeave += (a, b) =>
            {
                // Re-enabling starts a full new interval rather than resuming the old one.
                PopMessage.timer.Enabled = true;
            };
            PopMessage.messageForm.ContentBox.MouseLeave += (a, b) =>
            {
                PopMessage.timer.Enabled = true;
            };

            // Show followed by Hide creates the window handle, so InvokeRequired and Invoke work
            // before the first popup.
            PopMessage.messageForm.Show();
            PopMessage.messageForm.Hide();
        }

        private static void PopupMessageInvoke(string strMsg, string strTitle)
        {
            // Hiding the form and stopping the timer first makes a new message replace one that is
            // already showing.
            PopMessage.messageForm.Hide();
            PopMessage.timer.Enabled = false;
            PopMessage.messageForm.Text = strTitle;
            PopMessage.messageForm.ContentBox.Text = strMsg ?? "";
            PopMessage.messageForm.ShowUp();

            //使定时器重新计时
            PopMessage.timer.Enabled = true;
        }

        /// <summary>
        /// 公共的弹出信息提示框
        /// </summary>
        public static void PopupMessage(string strMsg, string strTitle)
        {
            if (PopMessage.messageForm == null || PopMessage.messageForm.IsDisposed)
                PopMessage.messageForm = new FormPopMessage();

            if (!PopMessage.messageForm.InvokeRequired)
            {
                PopupMessageInvoke(strMsg, strTitle);
            }
            else
            {
                // Invoke is synchronous, so the caller waits until the form has been updated.
                PopMessage.messageForm.Invoke(showUpMessage, new object[] { strMsg, strTitle });
            }
        }

        /// <summary>
        /// 弹出提示框重载，使用默认标题
        /// </summary>
        public static void PopupMessage(string strMsg)
        {
            PopupMessage(strMsg, "提示");
        }

        /// <summary>
        /// 弹出信息和提示框并写日志
        /// </summary>
        public static void PopupMessage(string strMsg, bool bWriteLog)
        {
            if (bWriteLog) WriteLog(strMsg);
            PopupMessage(strMsg, "提示");
        }

        /// <summary>
        /// 写日志文件，只能处理异常
        /// </summary>
        public static void WriteLog(Exception ex)
        {
            WriteLog("错误信息:" + ex.Message + "    " + ex.StackTrace);
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static void WriteLog(string strInfo)
        {
            // An empty path turns logging off without error.
            if (m_logFilePath == String.Empty)
            {
                return;
            }

            // The Synchronized attribute makes concurrent callers write one line at a time.
            StreamWriter sw = null;
            try
            {
                // The true argument opens the file in append mode and creates it if it is missing.
                sw = new StreamWriter(PopMessage.m_logFilePath, true);
                sw.WriteLine(System.DateTime.Now.ToString() + "   " + strInfo);
                sw.Flush();
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
            }
            catch (Exception e)
            {
                // Closes the file before the exception reaches the caller.
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
                throw e;
            }
        }

        /// <summary>
        /// 初始化弹出式消息框
        /// </summary>
        public static void Init()
        {
            // Repeats the handle-creating Show and Hide.
            PopMessage.messageForm.Show();
            PopMessage.messageForm.Hide();
        }
    }
}
