/*
 * Queues programs to launch after an update and starts them in one pass, skipping any whose file
 * never arrived.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace AutoUpdater
{
    /// <summary>
    /// 运行下载好的程序
    /// </summary>
    public class ExecuteTool
    {
        private List<ExecuteJob> m_jobList = new List<ExecuteJob>();

        public void AddJob(ExecuteJob job)
        {
            m_jobList.Add(job);
        }

        /// <summary>
        /// 依次启动下载目录中已下载的程序，未下载到的跳过
        /// </summary>
        public void StartExecuteJob()
        {
            // Each start has its own try block, so one failure does not stop the others. The queue
            // is cleared afterwards, so a second call starts nothing until jobs are added again.
            foreach (ExecuteJob job in m_jobList)
            {
                // Example: TargetPath \Setup.exe gives <main dir>\AutoUpdate\UpdateDLL\Setup.exe.
                string path = AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory + job.TargetPath;
                try
                {
                    if (File.Exists(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (Exception)
                {
                }
            }
            m_jobList.Clear();
        }
    }
}
