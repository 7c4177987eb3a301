/*
 * Callbacks that report download progress, completion and per-file errors by entry code.
 */
namespace AutoUpdater
{
    public interface IDownLoadProcess
    {
        void DownLoadProcess(string code, int down, int total, bool Isfinish=false);
        void AllFinished();
        void DownLoadError(string code);
    } 
}
