/*
 * Drives one update run against a remote server. Init reads the server root URL and the config
 * path from an INI file. GetUpdateCommands then downloads the remote XML and turns the child nodes
 * for the current program type into UpdateInfo entries, which the caller queues as downloads or
 * executions and then starts. The HttpTool is built with the same IDownLoadProcess callback that
 * is kept here to report rejected targets. Local versions live in a small XML file that
 * GetLocalVersionInfo reads and SaveLocalVersionInfo rewrites in the same format, and the class
 * can also stop or detect a program by its exact executable path.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace AutoUpdater
{
    public class CommandServer
    {
        /// <summary>
        /// Queues and runs downloads; built with the same callback object that is kept in
        /// DownloadProcess.
        /// </summary>
        private HttpTool DownLoadTool = null;
        private ExecuteTool ExeTool = null;
        private IDownLoadProcess DownloadProcess = null;
        /// <summary>
        /// Set only by Init, and used as a prefix for every server path, so Init has to succeed
        /// before GetUpdateCommands or AddDownloadJob.
        /// </summary>
        private String UrlRoot;
        private String ConfigFilePath;

        public CommandServer(IDownLoadProcess downloadProcess)
        {
            DownLoadTool = new HttpTool(downloadProcess);
            DownloadProcess = downloadProcess;
            ExeTool = new ExecuteTool();
        }

        /// <summary>
        /// Returns null when the remote file can't be fetched or has no node for the current
        /// program type; otherwise one entry per child node in document order, which may be an
        /// empty list.
        /// </summary>
        public List<UpdateInfo> GetUpdateCommands()
        {
            //获取远程xml
            //首先获取所有的更新节点
            string url = UrlRoot+ConfigFilePath;
            XmlDocument remoteServerXml = this.GetRemoteXml(url);
            if (remoteServerXml == null)
            {
                return null;
            }

            // Example: with a MainProgramType of A, the path is UpdateRoot/A/root, selected from
            // the document node downward.
            String root = "UpdateRoot/"+AutoUpdateGlobalVariables.MainProgramType+"/root";
            XmlNode rootNode = remoteServerXml.SelectSingleNode(root);
            if (null == rootNode)
                return null;
            List<UpdateInfo> UpdateInfoList = new List<UpdateInfo>();
            UpdateInfo updateInfo;
            // ChildNodes also yields comment and text nodes, and TransformUpdateInfo sets no field
            // on the entries made from them.
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                 //特殊节点特殊处理
                 updateInfo = this.TransformUpdateInfo(node);
                 UpdateInfoList.Add(updateInfo);
            }

            return UpdateInfoList;
        }

        /// <summary>
        /// Resolves the target under the application directory; a target that lands outside it is
        /// reported through DownLoadError with the entry's code and is not queued.
        /// </summary>
        public void AddDownloadJob(UpdateInfo updateInfo)
        {
            String sourceUrl = UrlRoot + updateInfo.SourcePath;
            String targetPath =AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory + updateInfo.TargetPath;
            // Example: directory C:\App\ with target ..\x.dll resolves to C:\x.dll, which fails
            // the check.
            if (!IsInsideDirectory(AutoUpdateGlobalVariables.AutoUpdateApplicationDirectory, targetPath))
            {
                if (DownloadProcess != null)
                {
                    DownloadProcess.DownLoadError(updateInfo.Code);
                }
                return;
            }
            // Creates the target's folder before the job is queued, so the folder exists before
            // any download starts.
            this.CreateDownloadDirectory(targetPath);
            DownloadJob job = new DownloadJob(updateInfo.Code, sourceUrl, targetPath);
            DownLoadTool.AddDownLoadJob(job);
        }

        public void StartDownload()
        {
            this.DownLoadTool.StartDownload();
        }

        /// <summary>
        /// Compares fully resolved paths, so .. segments and relative parts are expanded before
        /// matching. Matching ignores case, and any path error, such as invalid characters, counts
        /// as outside.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            try
            {
                string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
                // The trailing separator keeps a sibling folder with the same prefix from
                // matching: C:\App becomes C:\App\, so C:\AppData\f is rejected.
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    baseFull += Path.DirectorySeparatorChar;
                }
                string pathFull = Path.GetFullPath(path);
                return pathFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Downloads the file through the HttpTool and parses the local copy; an empty path back
        /// from the download means failure and gives null.
        /// </summary>
        private XmlDocument GetRemoteXml(string url)
        {
            string fileLocalPath=DownLoadTool.DownloadFileToLocal(url);
            if ( fileLocalPath =="")
            {
                return null;
            }
            XmlDocument remoteServerXml = new XmlDocument();
            // No external resources are resolved while loading.
            remoteServerXml.XmlResolver = null;
            // DTDs are not processed, so a document type with nested entities cannot expand.
            using (XmlTextReader reader = new XmlTextReader(fileLocalPath))
            {
                reader.DtdProcessing = DtdProcessing.Ignore;
                remoteServerXml.Load(reader);
            }
            return remoteServerXml;
        }

        /// <summary>
        /// 将XmlNode转化为UpdateInfo集合
        /// 针对特殊节点进行特殊处理
        /// </summary>
        private UpdateInfo TransformUpdateInfo(XmlNode node)
        {
            UpdateInfo updateInfo = new UpdateInfo();
            // Node names are compared exactly. An update node supplies every download field, an
            // execute node only its key, and any other node gets none.
            if (node.Name == "update")
            {
                updateInfo.Operation = OperationType.Update;
                updateInfo.Code = node.Attributes["key"].Value;
                updateInfo.LastVersion = node.Attributes["version"].Value;
                updateInfo.Description = node.Attributes["description"].Value;
                updateInfo.SourcePath = node.Attributes["source"].Value;
                updateInfo.TargetPath = node.Attributes["destination"].Value;
            }
            else if (node.Name == "execute")
            {
                updateInfo.Operation = OperationType.Execute;
                updateInfo.Code = node.Attributes["key"].Value;
            }
            return updateInfo;
        }

        /// <summary>
        /// Only queues the job; nothing runs until StartExecute, and the result is always true.
        /// </summary>
        public bool AddExecuteJob(UpdateInfo updateInfo)
        {
            ExecuteJob job = new ExecuteJob(updateInfo.Code, updateInfo.TargetPath);
            ExeTool.AddJob(job);
            return true;
        }
        public void StartExecute()
        {
           ExeTool.StartExecuteJob();
        }

        private void CreateDownloadDirectory(string downloadPath)
        {
            // Creates only the folder part of the path; the file itself is written by the caller.
            string path = Path.GetDirectoryName(downloadPath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
        /// <summary>
        /// Maps each child's key to its version. A missing file gives an empty dictionary, and a
        /// later duplicate key overwrites the earlier one. A load or parse failure returns whatever
        /// was read before it.
        /// </summary>
        public Dictionary<string,string> GetLocalVersionInfo()
        {
            //从本地获取xml返回Dictionary<string,string>

            Dictionary<string, string> result = new Dictionary<string, string>();
            if (!File.Exists(AutoUpdateGlobalVariables.LocalConfigFilePath))
            {
                //即文件不存在
                return result;
            }

            // Resets attributes such as read-only, so that SaveLocalVersionInfo can later
            // overwrite the same file.
            File.SetAttributes(AutoUpdateGlobalVariables.LocalConfigFilePath, FileAttributes.Normal);
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(AutoUpdateGlobalVariables.LocalConfigFilePath);
                XmlNode rootNode = xmlDocument.SelectSingleNode("root");
                String key;
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    key = node.Attributes["key"].Value;
                    result[key] = node.Attributes["version"].Value;
                }
            }
            catch (Exception)
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Replaces the whole file with the format GetLocalVersionInfo reads back: a root element
        /// with one file element per pair. Any failure, including the save, returns false.
        /// </summary>
        public bool SaveLocalVersionInfo(Dictionary<string, string> localVersionDictionary)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                XmlElement root = document.CreateElement("root");
                document.AppendChild(root);
                XmlElement fileInfo;
                foreach (KeyValuePair<string, string> pair in localVersionDictionary)
                {
                    fileInfo = document.CreateElement("file");
                    fileInfo.SetAttribute("key", pair.Key);
                    fileInfo.SetAttribute("version", pair.Value);
                    root.AppendChild(fileInfo);
                }

                document.Save(AutoUpdateGlobalVariables.LocalConfigFilePath);

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false if the INI file is missing or reading it throws.
        /// </summary>
        public bool Init()
        {
            //获取自动配置信息，自动配置的必要信息
            try
            {

                IniClass.INIClass file = new IniClass.INIClass(AutoUpdateGlobalVariables.IniPath);
                if (!file.ExistINIFile())
                {
                    return false;
                }
                UrlRoot = file.IniReadValue(AutoUpdateGlobalVariables.IniGroup,"UrlRoot");
                ConfigFilePath = file.IniReadValue(AutoUpdateGlobalVariables.IniGroup, "ConfigFilePath");
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves a file by an overwriting copy followed by a delete, creating the target folder
        /// first. If the copy fails the source stays. If only the delete fails, the target is
        /// already written but false is returned.
        /// </summary>
        public bool RemoveFile(string sourcePath,string targetPath)
        {
            try
            {
                this.CreateDownloadDirectory(targetPath);
                File.Copy(sourcePath, targetPath, true);
                File.Delete(sourcePath);
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Kills every process running from exactly appPath and waits for each to end. No match
        /// returns true, and the first exception ends the loop and returns false.
        /// </summary>
        public bool ExitProgram(String appPath)
        {
            try
            {
                List<Process> processList = GetProcessesByPath(appPath);
                foreach (Process p in processList)
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }
        public bool CheckProgramIsRunning(String appPath)
        {
            List<Process> processList = GetProcessesByPath(appPath);
            if (processList.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Narrows by process name first, then by full path; e.g. C:\App\Main.exe searches for
        /// processes named Main.
        /// </summary>
        private List<Process> GetProcessesByPath(string appPath)
        {
            List<Process> result = new List<Process>();
            //取得文件名不带扩展名的文件名
            string processName = Path.GetFileNameWithoutExtension(appPath);
            //按文件名获取所有进程
            Process[] allProcess = Process.GetProcessesByName(processName);
            foreach (Process p in allProcess)
            {
                //检测是否是同一路径
                try
                {
                    // The comparison is ordinal and case-sensitive, so a path that differs only in
                    // case or uses / is not matched.
                    if (p.MainModule.FileName == appPath)
                    {
                        result.Add(p);
                    }
                }
                catch (Exception)
                {
                    //无法读取该进程的主模块，跳过
                }
            }
            return result;
        }
    }
}
