/*
 * Holds one entry of the server's update list with its local state, and works out from the two
 * version strings whether the local copy is missing, current, older or not comparable.
 */
namespace AutoUpdater
{
    /// <summary>
    /// 服务器更新列表中的一项（update或execute节点）及其本地状态
    /// </summary>
    public class UpdateInfo
    {
        /// <summary>
        /// 操作类型：下载或执行
        /// </summary>
        public OperationType Operation = OperationType.Unknown;

        /// <summary>
        /// 程序代码（节点key）
        /// </summary>
        public string Code;

        /// <summary>
        /// 本地版本，本地不存在时为空
        /// </summary>
        public string Version;

        /// <summary>
        /// 服务器上的最新版本
        /// </summary>
        public string LastVersion;

        /// <summary>
        /// 更新说明
        /// </summary>
        public string Description;

        /// <summary>
        /// 服务器上的文件路径（相对UrlRoot）
        /// </summary>
        public string SourcePath;

        /// <summary>
        /// 本地文件路径（相对程序目录，以\开头）
        /// </summary>
        public string TargetPath;

        /// <summary>
        /// 是否需要下载或执行
        /// </summary>
        public bool NeedExcute;

        /// <summary>
        /// 下载状态
        /// </summary>
        public DownLoadType DownLoadInfoType = DownLoadType.NotDownLoad;

        /// <summary>
        /// 本地版本与最新版本比较的结果，版本号前的v/V不计
        /// </summary>
        public UpdateType UpdateInfoType
        {
            get
            {
                // A null or empty local version means nothing is installed, and it is checked
                // before any parsing.
                if (string.IsNullOrEmpty(Version))
                {
                    return UpdateType.NotExist;
                }
                System.Version local, last;
                // Both sides drop leading v or V characters and must parse as System.Version, so
                // "v1.2" equals "1.2"; a null LastVersion, or any text that does not parse, gives
                // Unknown.
                if (!System.Version.TryParse(Version.TrimStart('v', 'V'), out local) ||
                    !System.Version.TryParse((LastVersion ?? "").TrimStart('v', 'V'), out last))
                {
                    return UpdateType.Unknown;
                }
                // Versions are compared part by part, so local "1.2" against server "1.10" gives
                // ExistOldVersion because 2 is below 10. A local copy newer than the server's also
                // counts as the latest.
                return local >= last ? UpdateType.ExistLastVersion : UpdateType.ExistOldVersion;
            }
        }
    }
}
