/*
 * Describes one download: the file at SourceUrl is written to TargetPath, and Code identifies the
 * job in progress and error callbacks.
 */
namespace AutoUpdater
{
    /// <summary>
    /// 一个下载任务
    /// </summary>
    public class DownloadJob
    {
        public string Code;
        public string SourceUrl;
        public string TargetPath;

        public DownloadJob(string code, string sourceUrl, string targetPath)
        {
            Code = code;
            SourceUrl = sourceUrl;
            TargetPath = targetPath;
        }
    }
}
