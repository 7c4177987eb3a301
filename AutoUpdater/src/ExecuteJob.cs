/*
 * Describes a program to launch after the update. ExecuteTool appends TargetPath directly to the
 * download directory, so it must begin with a path separator.
 */
namespace AutoUpdater
{
    /// <summary>
    /// 下载完成后要运行的程序
    /// </summary>
    public class ExecuteJob
    {
        public string Code;

        /// <summary>
        /// 程序路径（相对下载目录）
        /// </summary>
        public string TargetPath;

        public ExecuteJob(string code, string targetPath)
        {
            Code = code;
            TargetPath = targetPath;
        }
    }
}
