/*
 * Runs one update session, either as a manual check or as the automatic check at startup.
 * CheckUpdate builds an UpdateManager that fetches the server list. RunUpdateProcess then shows
 * the update notes and the download list in a form it builds in code, and the update button passes
 * the chosen jobs to the manager, which downloads on a background thread. Progress, errors and
 * completion return through the IDownLoadProcess callbacks, and OnForm moves them onto the form's
 * thread. All of this state sits in one instance's fields, so CheckUpdate must run before the
 * button handler or any callback touches m_updateManager.
 */
using System;
using System.Windows.Forms;

namespace AutoUpdater
{
    /// <summary>
    /// 检查版本并执行升级：取服务器的更新列表，显示更新说明和下载列表，下载选中的文件
    /// </summary>
    public class CheckVertion : IDownLoadProcess
    {
        /// <summary>
        /// 手动升级（软件升级菜单或直接运行）；其他类型为主程序启动时的自动升级
        /// </summary>
        public const string ManualUpdateType = "manualUpdate";

        public const string ConnectErrorMessage = "无法连接升级服务器，请检查网络或升级配置！";

        private static CheckVertion m_instance;
        private UpdateManager m_updateManager;
        private Form m_form;
        private UserControlDownloadInfo m_downloadInfo;
        private Button m_buttonUpdate;
        private Button m_buttonClose;

        /// <summary>
        /// Lazily created single instance. UpdateManager receives this same object as its callback
        /// target, so its fields hold the state of the current session.
        /// </summary>
        public static CheckVertion getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new CheckVertion();
            }
            return m_instance;
        }

        /// <summary>
        /// 取服务器的更新列表并与本地版本比较
        /// </summary>
        /// <param name="version">主程序版本</param>
        /// <returns>出错时的提示，成功时为null</returns>
        public string CheckUpdate(string version)
        {
            // A new manager is made for every check and replaces the previous one, along with its
            // error list.
            m_updateManager = new UpdateManager(version, this);
            return m_updateManager.Init() ? null : ConnectErrorMessage;
        }

        public void RunUpdateProcess(string version, string type)
        {
            // Any type other than ManualUpdateType counts as the silent automatic check.
            bool isManual = type == ManualUpdateType;
            string message = CheckUpdate(version);
            if (message != null)
            {
                // 自动升级时不打扰用户
                if (isManual) MessageBox.Show(message, "软件升级", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Built before the form so IsNew is known. In automatic mode an up-to-date program
            // returns here without showing any window.
            UserControlUpdateInfo updateInfo = new UserControlUpdateInfo { Dock = DockStyle.Top };
            updateInfo.ShowUpdateInfo(m_updateManager.UpdateInfoList);
            if (!isManual && updateInfo.IsNew)
            {
                return;
            }
            m_downloadInfo = new UserControlDownloadInfo { Dock = DockStyle.Fill };
            m_downloadInfo.ShowDownoadInfo(m_updateManager.UpdateInfoList);
            // A manual check still shows the form when nothing is new, but the update button
            // starts disabled.
            m_buttonUpdate = new Button { Text = "开始更新", Width = 90, Enabled = !updateInfo.IsNew };
            m_buttonClose = new Button { Text = "关闭", Width = 90 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow the first control added sits at the right edge, so Close
            // ends up rightmost with the update button to its left.
            buttons.Controls.Add(m_buttonClose);
            buttons.Controls.Add(m_buttonUpdate);
            m_form = new Form { Text = "软件升级", Width = 620, Height = 640, StartPosition = FormStartPosition.CenterScreen };
            // The Fill control is added before the Top and Bottom ones. WinForms docks later-added
            // controls first, so the notes and buttons take their strips and the download list
            // fills what is left.
            m_form.Controls.Add(m_downloadInfo);
            m_form.Controls.Add(updateInfo);
            m_form.Controls.Add(buttons);
            m_buttonClose.Click += delegate { m_form.Close(); };
            m_buttonUpdate.Click += delegate
            {
                m_buttonUpdate.Enabled = false;
                m_downloadInfo.Editable = false;
                // Zero queued jobs means there is nothing to fetch, so completion runs at once.
                // Otherwise Close stays disabled until AllFinished re-enables it.
                if (m_updateManager.ProcessJobs() == 0)
                {
                    AllFinished();
                }
                else
                {
                    m_buttonClose.Enabled = false;
                    m_updateManager.StartDownload();
                }
            };
            // Runs a message loop for this form and blocks until the form closes, so the caller's
            // thread must not already be running one.
            Application.Run(m_form);
        }

        /// <summary>
        /// 下载线程的回调转到界面线程执行
        /// </summary>
        private void OnForm(MethodInvoker action)
        {
            // Only download-thread calls need marshalling. BeginInvoke queues the action without
            // waiting, so the download loop is not held up by the UI. Calls already on the UI
            // thread, such as AllFinished from the click handler, run inline.
            if (m_form != null && m_form.InvokeRequired)
            {
                m_form.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public void DownLoadProcess(string code, int down, int total, bool Isfinish = false)
        {
            OnForm(delegate { m_downloadInfo.DownLoadProcess(code, down, total, Isfinish); });
        }

        public void DownLoadError(string code)
        {
            OnForm(delegate
            {
                // The error list is only added to on the UI thread here, so it is complete and
                // unchanged when AllFinished reports it.
                m_updateManager.ErrorInfoList.Add(code);
                m_downloadInfo.DownLoadError(code);
            });
        }

        public void AllFinished()
        {
            OnForm(delegate
            {
                // Downloaded programs are started and the manager shut down before the blocking
                // message box appears.
                m_updateManager.StartExecute();
                m_updateManager.UnInit();
                m_buttonClose.Enabled = true;
                if (m_updateManager.ErrorInfoList.Count > 0)
                {
                    MessageBox.Show("以下文件下载失败：" + string.Join("，", m_updateManager.ErrorInfoList.ToArray()), "软件升级", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("更新文件下载完成，重启工程造价软件后生效！", "软件升级");
                }
            });
        }
    }
}
