/*
 * Fetches the update list and update files over HTTP. DownloadFileToLocal blocks and returns the
 * path of a temporary copy. AddDownLoadJob and StartDownload queue jobs and run them in order on a
 * background thread. That thread reports each file's progress, success or failure, and finally the
 * end of the batch, through the IDownLoadProcess given to the constructor. The callbacks run on
 * that worker thread, so the receiver must marshal them itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace AutoUpdater
{
    /// <summary>
    /// 通过HTTP下载更新列表和更新文件
    /// </summary>
    public class HttpTool
    {
        private IDownLoadProcess m_downloadProcess;
        private List<DownloadJob> m_jobList = new List<DownloadJob>();

        public HttpTool(IDownLoadProcess downloadProcess)
        {
            m_downloadProcess = downloadProcess;
        }

        public void AddDownLoadJob(DownloadJob job)
        {
            m_jobList.Add(job);
        }

        /// <summary>
        /// 在后台线程中依次下载所有任务，逐个报告进度、完成或出错，最后报告全部结束
        /// </summary>
        public void StartDownload()
        {
            // Snapshot, then clear, so jobs added while a batch is running wait for the next
            // StartDownload instead of joining this one.
            List<DownloadJob> jobs = new List<DownloadJob>(m_jobList);
            m_jobList.Clear();
            Thread thread = new Thread(delegate()
            {
                foreach (DownloadJob job in jobs)
                {
                    // The download goes to a side file first and is copied over the target only
                    // when complete, so a failed transfer leaves the existing target untouched.
                    // Example: ...\a.dll is first written as ...\a.dll.download.
                    string tempPath = job.TargetPath + ".download";
                    try
                    {
                        int total = Download(job.SourceUrl, tempPath, job.Code);
                        // A failure here, such as a locked target, also lands in the catch and
                        // marks only this job as failed. The loop continues with the next job.
                        File.Copy(tempPath, job.TargetPath, true);
                        File.Delete(tempPath);
                        if (m_downloadProcess != null) m_downloadProcess.DownLoadProcess(job.Code, total, total, true);
                    }
                    catch (Exception)
                    {
                        if (File.Exists(tempPath)) File.Delete(tempPath);
                        if (m_downloadProcess != null) m_downloadProcess.DownLoadError(job.Code);
                    }
                }
                // Sent once after every job has been tried, whether or not any of them failed.
                if (m_downloadProcess != null) m_downloadProcess.AllFinished();
            });
            // As a background thread it does not keep the process alive once the form's loop ends.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 把指定地址的文件下载到临时文件
        /// </summary>
        /// <returns>临时文件路径，下载失败时为""</returns>
        public string DownloadFileToLocal(string url)
        {
            // GetTempFileName creates an empty file, which Download then overwrites. On failure
            // that file is deleted so the caller gets "" and no leftover file.
            string localPath = Path.GetTempFileName();
            try
            {
                Download(url, localPath, null);
            }
            catch (Exception)
            {
                File.Delete(localPath);
                return "";
            }
            return localPath;
        }

        /// <summary>
        /// 下载文件，code不为空时按K报告进度
        /// </summary>
        /// <returns>文件大小（K）</returns>
        private int Download(string url, string localPath, string code)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (FileStream file = new FileStream(localPath, FileMode.Create))
            {
                byte[] buffer = new byte[8192];
                long down = 0;
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, count);
                    down += count;
                    if (code != null && m_downloadProcess != null)
                    {
                        // The total is the larger of the bytes received and Content-Length,
                        // because ContentLength is -1 when the server sends no length, and the
                        // total then grows with the data. Example: 20480 bytes of 102400 reports
                        // 20 of 100. A report goes out after every read of up to 8192 bytes.
                        m_downloadProcess.DownLoadProcess(code, (int)(down / 1024), (int)(Math.Max(down, response.ContentLength) / 1024));
                    }
                }
                // Integer division rounds down, so a file under 1024 bytes reports 0.
                return (int)(down / 1024);
            }
        }
    }
}
