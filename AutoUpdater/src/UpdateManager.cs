/*
 * Decides which programs in the server's update list need downloading or running, and hands them
 * to a CommandServer built from the caller's download handler. Init must run first, because
 * UpdateInfoList is null until then; it loads the list, and FilterUpdateInfo fills in each entry's
 * local version and NeedExcute flag. ProcessJobs then queues jobs from those flags, while
 * StartDownload and StartExecute pass straight through. UnInit writes the local version table back
 * and leaves out codes listed in ErrorInfoList.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace AutoUpdater
{
    public class UpdateManager
    {
        /// <summary>
        /// Init fills this list, and FilterUpdateInfo and GetTargetFile change its entries in
        /// place.
        /// </summary>
        public List<UpdateInfo> UpdateInfoList;
        private CommandServer commandServer = null;
        /// <summary>
        /// 存放那些程序在更新过程中出现了错误
        /// </summary>
        public List<string> ErrorInfoList = new List<string>();
        #region 构造函数以及属性
        string mainProgramVersion;
        private string MainProgramVersion
        {
            get { return mainProgramVersion; }
            set { this.mainProgramVersion = value; }
        }

        public UpdateManager(string mainProgramVersion,IDownLoadProcess  downloadProcess)
        {
            // FilterUpdateInfo uses this as the main application's local version, because that
            // program's version is not taken from the local version table.
            this.MainProgramVersion = mainProgramVersion;
            commandServer = new CommandServer(downloadProcess);
        }
        #endregion
        #region 获得更新命令，实质是获取程序信息
        /// <summary>
        /// 获得更新命令，实质是获取程序信息
        /// </summary>
        public bool Init()
        {
            // If CommandServer fails to start or the server list is null, Init returns false, and
            // the later steps must not be called.
            if (!commandServer.Init()) return false;
            this.UpdateInfoList = commandServer.GetUpdateCommands();
            if (this.UpdateInfoList == null) return false;
            this.FilterUpdateInfo(ref this.UpdateInfoList);
            return true;
        }

        /// <summary>
        /// 生成执行任务
        /// </summary>
        public int ProcessJobs()
        {
            // Only download jobs are counted, so two outdated updates plus one execute entry
            // return 2.
            int number = 0;
            foreach (UpdateInfo updateInfo in this.UpdateInfoList)
            {
                if (updateInfo.Operation == OperationType.Update)
                {
                    if (updateInfo.NeedExcute)
                    {
                        number++;
                        commandServer.AddDownloadJob(updateInfo);
                    }
                }
                else if (updateInfo.Operation == OperationType.Execute)
                {
                    // Execute entries are not checked against NeedExcute. One is queued only when
                    // an Update entry with the same Code is being downloaded, and it takes that
                    // entry's TargetPath; the first such match wins.
                    if (GetTargetFile(updateInfo))
                    {
                        commandServer.AddExecuteJob(updateInfo);
                    }
                }
            }
            return number;
        }


        public void StartDownload()
        {
            commandServer.StartDownload();
        }

        private bool GetTargetFile(UpdateInfo updatedata)
        {
            foreach (UpdateInfo dlupdatedata in this.UpdateInfoList)
            {
                if (dlupdatedata.NeedExcute == true && dlupdatedata.Operation == OperationType.Update && dlupdatedata.Code == updatedata.Code)
                {
                    updatedata.TargetPath = dlupdatedata.TargetPath;
                    return true;
                }
            }
            return false;
        }

        public void StartExecute()
        {

            commandServer.StartExecute();
            
        }
        #endregion

        public void UnInit()
        {
            List<UpdateInfo> updatedatalist = new List<UpdateInfo>();
            foreach (UpdateInfo updateData in this.UpdateInfoList)
            {
                if (updateData.NeedExcute && updateData.Operation == OperationType.Update &&
                    updateData.Code != AutoUpdateGlobalVariables.MainApplicationCode &&
                    updateData.Code != AutoUpdateGlobalVariables.AutoUpdateApplicationCode&&
                    !this.ErrorInfoList.Contains(updateData.Code))       // 存在于出错列表中的程序版本将不向本地注册表更新
                {
                    updatedatalist.Add(updateData);
                }
            }

            // A version is recorded for every Update entry, pending or not, except the main
            // application, the updater itself and codes in ErrorInfoList. Assigning through the
            // indexer lets a repeated Code overwrite the earlier value instead of throwing.
            Dictionary<string, string> tmp = new Dictionary<string, string>();
            foreach (UpdateInfo updateData in this.UpdateInfoList)
            {
                if (updateData.Operation == OperationType.Update &&
                    updateData.Code != AutoUpdateGlobalVariables.MainApplicationCode &&
                    updateData.Code != AutoUpdateGlobalVariables.AutoUpdateApplicationCode &&
                    !this.ErrorInfoList.Contains(updateData.Code))

                {

                    tmp[updateData.Code] = updateData.Version;
                }
            }
            this.commandServer.SaveLocalVersionInfo(tmp);
        }

        private void FilterUpdateInfo(ref List<UpdateInfo> UpdateInfos)
        {
            Dictionary<string, string> dictionary = this.commandServer.GetLocalVersionInfo();

            foreach (UpdateInfo updateInfo in UpdateInfos)
            {
                // Execute and Unknown entries are always flagged, and only Update entries are
                // compared by version.
                if (updateInfo.Operation == OperationType.Execute || updateInfo.Operation == OperationType.Unknown)
                {
                    updateInfo.NeedExcute = true;
                }
                else
                {
                    if (updateInfo.Code == AutoUpdateGlobalVariables.MainApplicationCode)
                    {
                        updateInfo.Version = this.MainProgramVersion;
                    }
                    else if (updateInfo.Code == AutoUpdateGlobalVariables.AutoUpdateApplicationCode)
                    {
                        updateInfo.Version = AutoUpdateGlobalVariables.Version;
                    }
                    else
                    {
                        // Other programs take their version from the local table only when it
                        // holds their Code and the target file exists under the updater's or the
                        // main application's directory; otherwise Version keeps its earlier value.
                        if (dictionary.ContainsKey(updateInfo.Code))
                        {
                            // The paths are built by plain concatenation, which relies on
                            // TargetPath starting with a backslash.
                            string path = AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory + updateInfo.TargetPath;
                            string path2 = AutoUpdateGlobalVariables.MainApplicationDirectory + updateInfo.TargetPath;
                            // 服务端上的版本文件在客户端电脑上存在时，如果版本旧，则替换新，如果新则忽略
                            if (File.Exists(path) || File.Exists(path2))
                            {
                                updateInfo.Version = dictionary[updateInfo.Code];
                            }
                        }
                    }
                    // NotExist and Unknown both count as needing an update. Local "1.0" against
                    // server "1.1" gives ExistOldVersion and so true, while "1.1" against "1.1"
                    // gives false.
                    updateInfo.NeedExcute = (updateInfo.UpdateInfoType != UpdateType.ExistLastVersion);
                }
            }
        }
    }
}
