/*
 * Starts AutoUpdater.exe from the application folder, passing the software version and a mode
 * argument. Only the process from the automatic start is kept in the static field, so
 * ExitAutoUpdate can kill it when the main program exits. A manual start is not tracked.
 */
using System.Diagnostics;
using System.IO;
using Base.BaseSetting;

namespace ZalsaZa
{
    /// <summary>
    /// 启动升级程序 AutoUpdater.exe：主程序启动时自动检查（有新版本才提示），软件升级菜单手动检查
    /// </summary>
    public static class AutoUpdate
    {
        private const string UPDATER_FILE = "AutoUpdater.exe";

        /// <summary>
        /// 启动时打开的自动升级进程，主程序退出时关闭
        /// </summary>
        private static Process m_autoUpdateProcess = null;

        /// <summary>
        /// 启动时自动检查升级
        /// </summary>
        public static void ExecuteAutoUpdate()
        {
            // Stays null if the updater is missing or fails to start.
            m_autoUpdateProcess = StartUpdater("autoUpdate");
        }

        /// <summary>
        /// 手动检查升级
        /// </summary>
        public static void ExecuteManualUpdate()
        {
            if (StartUpdater("manualUpdate") == null)
            {
                // A message is shown only on a manual check; a missing updater at startup is
                // silent.
                PopMessage.PopupMessage("未发现升级程序，请与软件厂家联系！");
            }
        }

        /// <summary>
        /// 主程序退出时关闭仍在运行的自动升级进程
        /// </summary>
        public static void ExitAutoUpdate()
        {
            try
            {
                // The process can still exit between the check and Kill; that exception is logged,
                // not raised.
                if (m_autoUpdateProcess != null && !m_autoUpdateProcess.HasExited)
                {
                    m_autoUpdateProcess.Kill();
                }
            }
            catch (System.Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
            // Cleared in every case, so a second call does nothing.
            m_autoUpdateProcess = null;
        }

        /// <summary>
        /// 以"版本号" 升级类型为参数启动升级程序，升级程序不存在或启动失败时返回null
        /// </summary>
        private static Process StartUpdater(string updateType)
        {
            string updater = Path.Combine(SystemPath.ApplicationPath, UPDATER_FILE);
            if (!File.Exists(updater)) return null;
            try
            {
                // The version is quoted so that it reaches the updater as one argument, followed
                // by the mode.
                ProcessStartInfo info = new ProcessStartInfo(updater, "\"" + SystemPathConfig.SoftVersion + "\" " + updateType);
                info.UseShellExecute = false;
                // The updater runs directly, not through the shell, with the application folder as
                // its working directory.
                info.WorkingDirectory = SystemPath.ApplicationPath;
                return Process.Start(info);
            }
            catch (System.Exception ex)
            {
                PopMessage.WriteLog(ex);
                return null;
            }
        }
    }
}
