/*
 * Holds the shared paths and constants for the updater. Every path property is built from
 * MainApplicationDirectory on each read and nothing is cached, so assigning that field first moves
 * the download folder, the local version record and the INI file together. The constants name the
 * INI section, the program's entry in the server's update list and the updater's own version.
 */
using System.Windows.Forms;

namespace AutoUpdater
{
    /// <summary>
    /// 自动升级的全局设置，升级程序与主程序在同一目录
    /// </summary>
    public static class AutoUpdateGlobalVariables
    {
        /// <summary>
        /// 主程序目录（不带结尾的\）
        /// </summary>
        public static string MainApplicationDirectory = Application.StartupPath;

        /// <summary>
        /// 下载目录，主程序下次启动时把其中的文件复制到主程序目录
        /// </summary>
        public static string AutoUpdateApplicationDirectory
        {
            // Plain concatenation with no separator check, so MainApplicationDirectory must not
            // end with a backslash.
            get { return MainApplicationDirectory + @"\AutoUpdate\UpdateDLL"; }
        }

        /// <summary>
        /// 本地已下载程序的版本记录
        /// </summary>
        public static string LocalConfigFilePath
        {
            get { return MainApplicationDirectory + @"\AutoUpdate\UpdateConfig.xml"; }
        }

        /// <summary>
        /// 升级服务器配置所在的INI文件（[AutoUpdate] UrlRoot、ConfigFilePath）
        /// </summary>
        public static string IniPath
        {
            get { return MainApplicationDirectory + @"\system.ini"; }
        }

        /// <summary>
        /// Section name read from the INI file at IniPath.
        /// </summary>
        public const string IniGroup = "AutoUpdate";

        /// <summary>
        /// 服务器更新列表中本软件的节点名
        /// </summary>
        public const string MainProgramType = "TaxVersion";

        public const string MainApplicationCode = "主程序";

        public const string AutoUpdateApplicationCode = "升级程序";

        /// <summary>
        /// 升级程序自身的版本
        /// </summary>
        public const string Version = "v1.0.0.1";
    }
}
